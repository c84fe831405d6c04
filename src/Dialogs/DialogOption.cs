namespace BradaVan.Desktop.Dialogs
{
    /// <summary>
    /// Represents a button or command for a dialog
    /// </summary>
    public abstract class DialogOption
    {
        public string Name
        {
            get;
        }

        public DialogOption(string name)
        {
            Name = name;
        }

        /// <summary>
        /// A plain string converts to a button, never to a command.
        /// </summary>
        public static implicit operator DialogOption(string name) => new DialogButton(name, false);
    }
}
