/*
 * A content control that is visible while open and stays visible through an optional close
 * animation. Open and Hide run the animations and set :opening or :closing. Changing IsOpen,
 * through a property subscription, updates visibility and raises Opened or Closed.
 * UpdateVisibility treats :closing as visible until the animation callback clears it. Setting
 * Theme swaps in a ModernTheme using an accent colour found in the parent's or the application's
 * resources.
 */
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Threading;
using BradaVan.Desktop.Extensions;
using BradaVan.Visual;
using System;
using System.ComponentModel;

namespace BradaVan.Desktop.Controls
{
    public class ModalOverlay : ContentControl, IStyleable
    {
        /// <summary>
        /// OverlayPanel looks for the same pseudo-class names on its children to work out its own
        /// state.
        /// </summary>
        public const string OpeningState = ":opening";
        public const string ClosingState = ":closing";

        public static readonly AvaloniaProperty<bool> IsOpenProperty =
            AvaloniaProperty.Register<ModalOverlay, bool>("IsOpen", defaultValue: false);

        public static readonly AvaloniaProperty<ThemeMode?> ThemeProperty =
            AvaloniaProperty.Register<ModalOverlay, ThemeMode?>("Theme");

        public static readonly AvaloniaProperty<Animation?> OpenAnimationProperty =
            AvaloniaProperty.Register<ModalOverlay, Animation?>("OpenAnimation");

        public static readonly AvaloniaProperty<Animation?> CloseAnimationProperty =
            AvaloniaProperty.Register<ModalOverlay, Animation?>("CloseAnimation");

        public bool? IsOpen
        {
            get => GetValue(IsOpenProperty) as bool?;
            set => SetValue(IsOpenProperty, value);
        }

        public ThemeMode? Theme
        {
            get => GetValue(ThemeProperty) as ThemeMode?;
            set => SetValue(ThemeProperty, value);
        }

        public Animation? OpenAnimation
        {
            get => GetValue(OpenAnimationProperty) as Animation;
            set => SetValue(OpenAnimationProperty, value);
        }

        public Animation? CloseAnimation
        {
            get => GetValue(CloseAnimationProperty) as Animation;
            set => SetValue(CloseAnimationProperty, value);
        }

        public event EventHandler? Opened;
        public event EventHandler<CancelEventArgs>? Closing;
        public event EventHandler? Closed;

        public ModalOverlay()
        {
            // GetObservable emits the current value on subscribe, so OnOpenOrClosed(false) runs
            // once here and raises Closed before any Open.
            this.GetObservable(IsOpenProperty).Subscribe(OnOpenOrClosed);
            this.GetObservable(IsVisibleProperty).Subscribe(o => UpdateVisibility());
            this.GetObservable(ThemeProperty).Subscribe(UpdateTheme);
            UpdateVisibility();
        }

        public void Open()
        {
            if (IsOpen ?? false)
                return;

            // The opposite pseudo-class is cleared first, so an overlay reopened during its close
            // animation never carries both.
            if (OpenAnimation is not null)
            {
                PseudoClasses.Set(ClosingState, false);
                PseudoClasses.Set(OpeningState, true);

                OpenAnimation.ApplyTo(this, true)
                    .Then(Dispatcher.UIThread, () =>
                    {
                        if (Classes.Contains(OpeningState))
                            PseudoClasses.Set(OpeningState, false);
                    });
            }
            // Setting IsOpen triggers OnOpenOrClosed through the subscription, which shows the
            // control and raises Opened.
            IsOpen = true;
        }

        public void Hide()
        {
            if (IsOpen == false)
                return;

            // A handler can set Cancel to keep the overlay open; this is checked before any
            // animation or state change.
            CancelEventArgs cancelArgs = new();
            Closing?.Invoke(this, cancelArgs);

            if (cancelArgs.Cancel)
                return;

            // :closing is set before IsOpen turns false, so OnOpenOrClosed keeps the control
            // visible until the animation callback hides it.
            if (CloseAnimation is not null)
            {
                PseudoClasses.Set(OpeningState, false);
                PseudoClasses.Set(ClosingState, true);

                CloseAnimation.ApplyTo(this, true)
                    .Then(Dispatcher.UIThread, () =>
                    {
                        // If Open ran in the meantime, :closing is already cleared and the
                        // callback leaves the reopened overlay visible.
                        if (Classes.Contains(ClosingState))
                        {
                            PseudoClasses.Set(ClosingState, false);
                            UpdateVisibility();
                        }
                    });
            }
            IsOpen = false;
        }

        protected virtual void OnOpened()
        {
        }

        protected virtual void OnClosed()
        {
        }

        private void OnOpenOrClosed(bool isOpen)
        {
            UpdateVisibility();
            if (isOpen)
            {
                OnOpened();
                Opened?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnClosed();
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateVisibility()
        {
            if (Design.IsDesignMode)
                return;
            // Visible while open, or while the close animation still marks it :closing.
            bool visible = IsOpen.GetValueOrDefault() || Classes.Contains(ClosingState);
            if (IsVisible != visible)
                IsVisible = visible;
        }

        private void UpdateTheme(ThemeMode? theme)
        {
            // Removes every ModernTheme from this control's own Styles; i-- rechecks the index
            // that the next style shifted into.
            for (int i = 0; i < Styles.Count; i++)
            {
                if (Styles[i] is ModernTheme)
                {
                    Styles.RemoveAt(i);
                    i--;
                }
            }

            if (Theme.HasValue)
            {
                Color? accentColor = default(Color?);
                // A resource that is not a Color gives null here, so the application's resources
                // are tried next; if neither has one, the setter throws.
                if (Parent is not null && Parent.TryFindResource("SystemAccentColor", out object resource))
                    accentColor = resource as Color?;
                if (!accentColor.HasValue && Application.Current is not null && Application.Current.TryFindResource("SystemAccentColor", out object applicationResource))
                    accentColor = applicationResource as Color?;

                if (!accentColor.HasValue)
                    throw new InvalidOperationException("Unable to find accent color");

                Styles.Add(new ModernTheme(default(Uri))
                {
                    Accent = accentColor.Value,
                    Mode = Theme.Value
                });
            }
        }
    }
}
