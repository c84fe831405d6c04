/*
 * Lets the user record a key combination for a Hotkey by pressing it while the text box has focus.
 * Assigning Hotkey moves the StateChanged subscription to the new object, and Update then keeps
 * the text and error border in step with it. Focus deactivates an active hotkey, key presses show
 * a live preview, and a finished combo is stored and reported through HotkeyChanged. Losing focus
 * reactivates the hotkey and shows its stored combo again.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using BradaVan.Desktop.Extensions;
using BradaVan.Desktop.Hotkeys;
using System;

namespace BradaVan.Desktop.Controls
{
    public class HotkeyBox : UserControl, IDisposable
    {
        public Hotkey Hotkey
        {
            get => hotkey;
            // Unsubscribes from the previous hotkey before replacing it, so its state changes stop
            // reaching this box; a null value disables the box and empties its text.
            set => Dispatcher.UIThread.Execute(() =>
            {
                if (hotkey is not null)
                    hotkey.StateChanged -= Update;
                hotkey = value;
                if (hotkey is not null)
                    hotkey.StateChanged += Update;

                Box.IsEnabled = hotkey is not null;
                Combo = hotkey?.Combo;

                Update(hotkey);
            });
        }

        private Hotkey? hotkey = null;

        public event Action<Hotkey>? HotkeyChanged;

        internal UserControl ThisBox;
        internal TextBox Box;

        private KeyCombo? Combo
        {
            set
            {
                if (value != null)
                    Box.Text = value.ToString();
                else
                    Box.Text = "";
            }
        }

        private bool errored;
        public bool Errored
        {
            get => errored;
            set
            {
                if (errored != value)
                    Dispatcher.UIThread.Execute(() =>
                    {
                        Box.SetResourceReference(TextBox.BorderBrushProperty, value ? "ErrorColorBrush" : "TextControlBorderBrush");
                        errored = value;
                    });
            }
        }

        public HotkeyBox()
        {
            InitializeComponent();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                RemoveFocus();
                return;
            }

            // Needs a modifier held and a main key that is not itself a modifier. Ctrl+Shift+K
            // stores K with Control|Shift, while Ctrl alone or a plain K falls to the preview
            // branch.
            if (e.KeyModifiers != KeyModifiers.None && e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl && e.Key != Key.LeftShift && e.Key != Key.RightShift && e.Key != Key.LeftAlt && e.Key != Key.RightAlt && e.Key != Key.LWin && e.Key != Key.RWin)
            {
                if (hotkey is not null)
                {
                    hotkey.Combo = new(e.Key, e.KeyModifiers);
                    Combo = hotkey.Combo;
                    // Removing focus runs OnFocusLost, which reactivates the hotkey if focusing
                    // had deactivated it.
                    RemoveFocus();
                    HotkeyChanged?.Invoke(hotkey);
                }
                else
                    RemoveFocus();
            }
            else
                Combo = new(Key.None, e.KeyModifiers);
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (hotkey is not null)
                Combo = new(Key.None, e.KeyModifiers);
        }

        private bool wasActive = false;

        private void OnFocusGained(object sender, GotFocusEventArgs e)
        {
            // wasActive records the deactivation so that OnFocusLost restores only a hotkey that
            // was active before.
            if (hotkey is not null && hotkey.State == HotkeyState.Active)
            {
                wasActive = true;
                hotkey.Deactivate();
            }
            Combo = null;
        }

        private void OnFocusLost(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (wasActive)
            {
                wasActive = false;
                if (hotkey is not null)
                    hotkey.Activate();
            }
            // Restores the stored combo's text, replacing any preview left by an unfinished entry.
            Combo = hotkey?.Combo;
        }

        /// <summary>
        /// The parameter shadows the field, so the text and border follow the hotkey passed in;
        /// Errored is true only for State Invalid and false for null.
        /// </summary>
        private void Update(Hotkey? hotkey)
            => Dispatcher.UIThread.Execute(() =>
            {
                this.Combo = hotkey?.Combo;
                this.Errored = hotkey?.State == HotkeyState.Invalid;
            });

        /// <summary>
        /// Clears the window's focus, which makes the box lose focus and so runs OnFocusLost.
        /// </summary>
        private void RemoveFocus()
        {
            TopLevel.GetTopLevel(this)?.FocusManager?.ClearFocus();
        }


        public void Dispose()
        {
            if (hotkey is not null)
                hotkey.StateChanged -= Update;
            GC.SuppressFinalize(this);
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
            ThisBox = this.FindControl<UserControl>("ThisBox");
            Box = this.FindControl<TextBox>("Box");
        }
    }
}
