/*
 * Presents a content object holding a flyout panel and a dialog panel. Flyouts come from XAML
 * content, and dialogs are added on demand as DialogOverlay hosts. Dialog panel state changes are
 * mirrored into a DialogOpen class on the content for styles.
 */
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Metadata;
using BradaVan.Desktop.Controls.Internal;
using BradaVan.Desktop.Dialogs;
using System;

namespace BradaVan.Desktop.Controls
{
    public class OverlayManager : ContentPresenter, IDialogHandler
    {
        public const string DialogOpenClass = "DialogOpen";

        private readonly OverlayManagerContent content;

        [Content]
        public Avalonia.Controls.Controls Flyouts => content.FlyoutPanel.Children;
        public Avalonia.Controls.Controls Dialogs => content.DialogPanel.Children;

        public OverlayManager()
        {
            if (Design.IsDesignMode)
                IsHitTestVisible = false;

            content = new(); 
            Content = content;
            content.DialogPanel.StateChanged += OnDialogPanelStateChanged;
        }

        public IDialogHost CreateHostForDialog(Dialog dialog)
        {
            DialogOverlay overlay = new(dialog, content.DialogPanel);
            Dialogs.Add(overlay);
            return overlay;
        }

        private void OnDialogPanelStateChanged(object? sender, EventArgs e)
        {
            // Counts as open only while visible and not closing, so the class is removed when a
            // close animation starts, not when it ends.
            bool newOpen = content.DialogPanel.IsVisible && !content.DialogPanel.Classes.Contains(OverlayPanel.ClosingState);
            if (newOpen != content.Classes.Contains(DialogOpenClass))
            {
                if (newOpen)
                    content.Classes.Add(DialogOpenClass);
                else
                    content.Classes.Remove(DialogOpenClass);
            }
        }
    }
}
