/*
 * Hosts a dialog as an overlay inside an OverlayPanel, with Show and Close mapped to the overlay's
 * Open and Hide. It reports that the title is drawn inside the dialog and that icons stay
 * uncoloured. Watching IsVisible, it removes itself from its panel the first time it is hidden
 * after having been shown.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Extensions;

namespace BradaVan.Desktop.Dialogs
{
    public partial class DialogOverlay : ModalOverlay, IDialogHost
    {
        public bool DialogEmbedTitle => true;
        public bool DialogUseColoredIcons => false;
        
        public string Title { get; set; } = "Dialog";
        
        public DialogOverlay()
        {
            if (!Design.IsDesignMode)
                throw new InvalidOperationException("This constructor should only be used by the designer");
            panel = null;
            InitializeComponent(true);
        }
        
        public DialogOverlay(Dialog dialog, OverlayPanel panel)
        {
            this.panel = panel;
            InitializeComponent(true);
            DialogContent.Content = dialog;
            
            this.GetObservable(IsVisibleProperty)
                .Subscribe(o => OnVisibilityChanged());
        }

        public void Show() => Open();

        public void Close() => Hide();

        /// <summary>
        /// wasVisible prevents removal while the overlay is still invisible before its first Open.
        /// </summary>
        private void OnVisibilityChanged()
        {
            if (IsVisible)
                wasVisible = true;
            else if (wasVisible)
            {
                panel?.Children.Remove(this);
            }
        }

        private readonly OverlayPanel? panel;
        private bool wasVisible;
    }
}
