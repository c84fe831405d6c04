/*
 * Hosts a dialog in its own window. With a parent window it is modal and centred on the owner;
 * otherwise it is a free-standing window centred on screen. It reports that the caption shows the
 * title and that icons are coloured.
 */
using System;
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Extensions;
using BradaVan.Visual;

namespace BradaVan.Desktop.Dialogs
{
    public partial class DialogWindow : AppWindow, IDialogHost
    {
        public bool DialogEmbedTitle => false;
        public bool DialogUseColoredIcons => true;

        public DialogWindow()
        {
            if (!Design.IsDesignMode)
                throw new InvalidOperationException("This constructor should only be used by the designer");
            InitializeComponent(true);
        }

        public DialogWindow(Dialog dialog, Window? parentWindow = null)
        {
            this.parentWindow = parentWindow;
            InitializeComponent(true);
            StartupLocation = parentWindow is not null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            DialogContent.Content = dialog;
        }

        public void Show()
        {
            if (parentWindow is not null)
                this.ShowDialog(parentWindow);
            else
                base.Show();
        }

        private readonly Window? parentWindow;

        /// <summary>
        /// These explicit members route the IDialogHost title, Opened, Closing and Close straight
        /// to the window's own members.
        /// </summary>
        string IDialogHost.Title { get => base.Title; set => base.Title = value; }
        event EventHandler? IDialogHost.Opened { add => Opened += value; remove => Opened -= value; }
        event EventHandler<CancelEventArgs>? IDialogHost.Closing { add => Closing += value; remove => Closing -= value; }
        void IDialogHost.Close() => Close();
    }
}
