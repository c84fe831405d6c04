/*
 * Base for dialogs shown inside an IDialogHost that is chosen from the parent control.
 * GetHandlerFor walks from the parent to an IDialogHandler, and Show asks that handler for a host.
 * Show then attaches forwarding of Opened, Closing and Closed, shows the host, and returns a task
 * finished by the host's first Closed event. Close closes, detaches and clears the host, so a
 * dialog is open at most once at a time. Dialog<T> adds a result, stored by Close(T) before
 * closing, which its Show task delivers.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Styling;
using Avalonia.Threading;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Extensions;

namespace BradaVan.Desktop.Dialogs
{
    public class Dialog : ContentControl
    {
        /// <summary>
        /// Search order: null gives the global handler, and a control that is a handler is used as
        /// is. Next, one level of content (ContentControl.Content or Decorator.Child) is scanned
        /// for an OverlayManager inside a Panel. Then a Window gets a WindowDialogHandler, then the
        /// search recurses into the content, and finally the global handler is used. A Window whose
        /// content is a Panel holding an OverlayManager therefore gets the overlay, not a separate
        /// window.
        /// </summary>
        public static IDialogHandler GetHandlerFor(Control control)
        {
            if (control is null)
                return GlobalDialogHandler.Instance;
            
            if (control is IDialogHandler handler)
                return handler;

            var content = control;
            if (content is ContentControl contentControl)
                content = contentControl.Content as Control;
            else if (content is Decorator decorator)
                content = decorator.Child;

            if (content is Panel panel)
            {
                foreach (var child in panel.Children)
                    if (child is OverlayManager overlay)
                        return overlay;
            }

            if (control is Window window)
                return new WindowDialogHandler(window);

            // Each call descends one level, so the recursion stops at a control that has no
            // content.
            if (content is not null && content != control && content is Control view)
                return GetHandlerFor(view);
            
            return GlobalDialogHandler.Instance;
        }
        
        #region Public properties
        /// <summary>
        /// Set by Show and cleared by Close. While it is set, Show throws.
        /// </summary>
        protected internal IDialogHost? host;

        public new string Title
        {
            get => title;
            set
            {
                // Only a real change is forwarded, and the host update runs through
                // Dispatcher.UIThread.Execute.
                if (title != value)
                {
                    title = value;
                    Dispatcher.UIThread.Execute(() => OnTitleChanged(value));
                }
            }
        }
        #endregion

        public event EventHandler? Opened;
        public event EventHandler? Closing;
        public event EventHandler? Closed;
        
        /// <summary>
        /// The returned task completes on the host's first Closed event, whether it comes through
        /// Close or from the host itself.
        /// </summary>
        public Task Show(Control? parent = null)
        {
            if (host is not null)
                throw new InvalidOperationException("This dialog has already been opened");
            
            var handler = GetHandlerFor(parent);
            // A local copy, so the Closed handler can still be detached after Close clears the field.
            var shown = this.host = handler.CreateHostForDialog(this);

            // Attaching before host.Show gives the host the title and forwards Opened.
            OnHostAttached(host);
            
            var taskSource = new TaskCompletionSource();
            Observable.FromEventPattern(x => shown.Closed += x, x => shown.Closed -= x)
                .Take(1)
                .Subscribe(_ => taskSource.SetResult());
            host.Show();
            return taskSource.Task;
        }

        /// <summary>
        /// Detaching comes after host.Close, so Closed events raised while closing still reach
        /// subscribers. Clearing host afterwards allows Show to be called again.
        /// </summary>
        public void Close()
        {
            if (host is null)
                throw new InvalidOperationException("This dialog is not open");
            
            host.Close();
            OnHostDetached(host);
            host = null;
        }

        /// <summary>
        /// Overrides must call base to keep title syncing and event forwarding.
        /// </summary>
        protected virtual void OnHostAttached(IDialogHost host)
        {
            if (host is null)
                throw new InvalidOperationException("No dialog host was created");

            host.Title = Title;
            host.Opened += OnHostOpened;
            host.Closing += OnHostClosing;
            host.Closed += OnHostClosed;
        }

        protected virtual void OnHostDetached(IDialogHost host)
        {
            if (host is null)
                throw new InvalidOperationException("No dialog host was created");
            
            host.Opened -= OnHostOpened;
            host.Closing -= OnHostClosing;
            host.Closed -= OnHostClosed;
        }

        protected virtual void OnTitleChanged(string title)
        {
            if (host is not null)
                host.Title = title;
        }

        /// <summary>
        /// Host events are raised again with the dialog as sender.
        /// </summary>
        private void OnHostOpened(object? sender, EventArgs e) => Opened?.Invoke(this, e);
        private void OnHostClosing(object? sender, CancelEventArgs e) => Closing?.Invoke(this, e);
        private void OnHostClosed(object? sender, EventArgs e) => Closed?.Invoke(this, e);

        private string title = "Dialog";
    }

    /// <summary>
    /// Adds a typed result. The Show task yields whatever Close(T) stored, or default(T) when the
    /// host closed without it.
    /// </summary>
    public class Dialog<T> : Dialog
    {
        public new Task<T> Show(Control? parent = null)
        {
            if (host is not null)
                throw new InvalidOperationException("This dialog has already been opened");
            
            var handler = GetHandlerFor(parent);
            // A local copy, so the Closed handler can still be detached after Close clears the field.
            var shown = this.host = handler.CreateHostForDialog(this);

            OnHostAttached(host);
            
            var taskSource = new TaskCompletionSource<T>();
            Observable.FromEventPattern(x => shown.Closed += x, x => shown.Closed -= x)
                .Take(1)
                .Subscribe(_ => taskSource.SetResult(result));
            host.Show();
            return taskSource.Task;
        }

        /// <summary>
        /// The result is stored before Close(), so it is already in place when the host raises
        /// Closed.
        /// </summary>
        protected void Close(T result)
        {
            this.result = result;
            Close();
        }
        
        private T result;
    }
}
