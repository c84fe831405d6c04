/*
 * A panel that accepts only ModalOverlay children and derives its own state from them. It listens
 * to each child's Opened, Closed and IsVisible changes. It is visible if any child is, and
 * :opening or :closing only when every child has that state. StateChanged is raised whenever any
 * of these changes.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using System;
using System.Collections.Specialized;

namespace BradaVan.Desktop.Controls
{
    public class OverlayPanel : Panel
    {
        public const string OpeningState = ":opening";
        public const string ClosingState = ":closing";

        public static readonly AvaloniaProperty<bool> ModalProperty = AvaloniaProperty.Register<ModalOverlay, bool>("Modal", defaultValue: false);

        public bool? Modal
        {
            get => GetValue(ModalProperty) as bool?;
            set => SetValue(ModalProperty, value);
        }

        public event EventHandler? StateChanged;

        public OverlayPanel()
        {
            // Recomputing after any outside visibility change restores the derived value; the set
            // inside UpdateState triggers this once more, but then nothing differs and no loop
            // follows.
            this.GetObservable(IsVisibleProperty).Subscribe(o => UpdateState());
            UpdateState();
        }

        protected override void ChildrenChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            base.ChildrenChanged(sender, e);
            // A move keeps the same children, so no subscriptions or state change.
            if (e.Action == NotifyCollectionChangedAction.Move)
                return;

            // Any child that is not a ModalOverlay throws InvalidOperationException.
            if (e.NewItems is not null)
                foreach (object? item in e.NewItems)
                    if (item is ModalOverlay overlay)
                    {
                        overlay.Opened += OnOverlayStateChanged;
                        overlay.Closed += OnOverlayStateChanged;
                        overlay.PropertyChanged += OnOverlayPropertyChanged;
                    }
                    else
                        throw new InvalidOperationException("A FlyoutManager can only contain children of type ModalFlyout");

            // Unsubscribing means a removed overlay no longer updates this panel; a Replace passes
            // through both loops.
            if (e.OldItems is not null)
                foreach (object? item in e.OldItems)
                    if (item is ModalOverlay overlay)
                    {
                        overlay.Opened -= OnOverlayStateChanged;
                        overlay.Closed -= OnOverlayStateChanged;
                        overlay.PropertyChanged -= OnOverlayPropertyChanged;
                    }

            if (e.NewItems is not null || e.OldItems is not null)
                UpdateState();
        }

        private void UpdateState()
        {
            if (Design.IsDesignMode)
            {
                IsVisible = false;
                return;
            }

            // Opening and closing start true and any child lacking the class clears them, so they
            // mean every child.
            bool newVisible = false;
            bool newOpen = true;
            bool newClose = true;
            foreach (Control control in Children)
            {
                if (control is ModalOverlay overlay)
                {
                    if (overlay.IsVisible)
                        newVisible = true;
                    if (!overlay.Classes.Contains(OpeningState))
                        newOpen = false;
                    if (!overlay.Classes.Contains(ClosingState))
                        newClose = false;
                }
            }
            // Both remain true when no child cleared them, such as with no ModalOverlay children,
            // and then neither pseudo-class is set.
            if (newOpen && newClose)
            {
                newOpen = false;
                newClose = false;
            }

            bool changed = false;

            if (IsVisible != newVisible)
            {
                IsVisible = newVisible;
                changed = true;
            }

            if (Classes.Contains(OpeningState) != newOpen)
            {
                if (newOpen)
                    PseudoClasses.Set(OpeningState, true);
                else
                    PseudoClasses.Set(OpeningState, false);
                changed = true;
            }
            if (Classes.Contains(ClosingState) != newClose)
            {
                if (newClose)
                    PseudoClasses.Set(ClosingState, true);
                else
                    PseudoClasses.Set(ClosingState, false);
                changed = true;
            }

            // Raised only on an actual change; OverlayManager uses it to update its DialogOpen
            // class.
            if (changed)
                StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnOverlayStateChanged(object? sender, EventArgs e)
        {
            UpdateState();
        }

        private void OnOverlayPropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e)
        {
            // An overlay with a close animation is hidden only when the animation ends, after its
            // Closed event.
            if (e.Property == IsVisibleProperty)
                UpdateState();
        }
    }
}
