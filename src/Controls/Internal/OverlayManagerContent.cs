using Avalonia.Controls;

namespace BradaVan.Desktop.Controls.Internal
{
    /// <summary>
    /// The content of an OverlayManager: the flyout panel under the dialog panel.
    /// </summary>
    public class OverlayManagerContent : Panel
    {
        public OverlayPanel FlyoutPanel { get; } = new();
        public OverlayPanel DialogPanel { get; } = new();

        public OverlayManagerContent()
        {
            Children.Add(FlyoutPanel);
            Children.Add(DialogPanel);
        }
    }
}
