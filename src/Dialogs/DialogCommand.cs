namespace BradaVan.Desktop.Dialogs
{
    /// <summary>
    /// A command for a dialog
    /// </summary>
    public class DialogCommand : DialogOption
    {
        /// <summary>
        /// Whether to use an elevation icon
        /// </summary>
        public bool UseElevationIcon
        {
            get;
        }
        
        /// <summary>
        /// Information to display in the item
        /// </summary>
        public string? Info
        {
            get;
        }
        
        /// <summary>
        /// Info is extra text shown in the command item; it may be null.
        /// </summary>
        public DialogCommand(string name, bool useElevatedIcon = false, string? info = null) : base(name)
        {
            UseElevationIcon = useElevatedIcon;
            Info = info;
        }
    }
}
