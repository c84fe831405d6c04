using System;
using System.ComponentModel;

namespace BradaVan.Desktop.Dialogs
{
    /// <summary>
    /// What shows a dialog: a window or an in-window overlay.
    /// </summary>
    public interface IDialogHost
    {
        string Title { get; set; }

        /// <summary>
        /// Whether the dialog shows its title itself, because the host has no title bar.
        /// </summary>
        bool DialogEmbedTitle { get; }

        bool DialogUseColoredIcons { get; }

        event EventHandler? Opened;
        event EventHandler<CancelEventArgs>? Closing;
        event EventHandler? Closed;

        void Show();

        void Close();
    }
}
