namespace BradaVan.Desktop.Dialogs
{
    /// <summary>
    /// Represents a button for a dialog
    /// </summary>
    public class DialogButton : DialogOption
    {
        /// <summary>
        /// Whether to use an elevation icon
        /// </summary>
        public bool UseElevationIcon
        {
            get;
        }

        public DialogButton(string name, bool useElevatedIcon = false) : base(name)
        {
            UseElevationIcon = useElevatedIcon;
        }
        
        /// <summary>
        /// Lets a plain string stand in for a button, as in params DialogOption[] arguments.
        /// </summary>
        public static implicit operator DialogButton(string name) => new DialogButton(name, false);
    }
}
