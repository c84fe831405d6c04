/*
 * Tests for HotkeyBox editing and for the registration states of Hotkey. Keys are fed by raising
 * KeyDown on the box's inner text box. Registration goes through DesktopPlatform; one test swaps
 * its static current platform for a recording one through reflection and puts the original back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Threading;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Hotkeys;
using BradaVan.Threading.Tasks;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class HotkeyTests
{
    /// <summary>
    /// Raises KeyDown on the inner text box, carrying the modifiers the keyboard would report for
    /// the press.
    /// </summary>
    private static void Press(HotkeyBox box, Key key, KeyModifiers modifiers) =>
        box.Box.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = key, KeyModifiers = modifiers });

    [AvaloniaFact]
    public void HotkeyBoxPreviewsModifiersAndCommitsACombo()
    {
        var hotkey = new Hotkey(Key.F5, KeyModifiers.Control);
        var box = new HotkeyBox { Hotkey = hotkey };
        var window = new Window { Content = new StackPanel { Children = { box, new Button() } } };
        window.Show();
        Hotkey? changed = null;
        box.HotkeyChanged += h => changed = h;
        // The text lists the modifiers first, then the key, joined by " + ".
        Assert.Equal("Control + F5", box.Box.Text);

        box.Box.Focus();
        // Focusing clears the text, and a modifier pressed alone is only previewed with a trailing
        // separator.
        Assert.Equal("", box.Box.Text);
        Press(box, Key.LeftShift, KeyModifiers.Shift);
        Assert.Equal("Shift + ", box.Box.Text);
        Press(box, Key.K, KeyModifiers.Control | KeyModifiers.Shift);

        // A non-modifier key commits: the same Hotkey object receives the new combo and is passed
        // to HotkeyChanged, focus leaves the box, and the text lists Control before Shift.
        Assert.Equal(new KeyCombo(Key.K, KeyModifiers.Control | KeyModifiers.Shift), hotkey.Combo);
        Assert.Same(hotkey, changed);
        Assert.False(box.Box.IsFocused);
        Assert.Equal("Control + Shift + K", box.Box.Text);
    }

    [AvaloniaFact]
    public void ReturnLeavesTheBoxKeepingTheCombo()
    {
        var hotkey = new Hotkey(Key.F6, KeyModifiers.Alt);
        var box = new HotkeyBox { Hotkey = hotkey };
        var window = new Window { Content = box };
        window.Show();
        box.Box.Focus();

        // Return ends editing without a new combo, and the old text comes back.
        Press(box, Key.Return, KeyModifiers.None);

        Assert.False(box.Box.IsFocused);
        Assert.Equal(new KeyCombo(Key.F6, KeyModifiers.Alt), hotkey.Combo);
        Assert.Equal("Alt + F6", box.Box.Text);
    }

    [AvaloniaFact]
    public void ShiftWithANumPadKeyIsInvalidAndShownWithTheErrorBorder()
    {
        var hotkey = new Hotkey(Key.NumPad1, KeyModifiers.Shift);
        var box = new HotkeyBox { Hotkey = hotkey };
        var window = new Window { Content = box };
        window.Show();

        // Shift with a number-pad key is refused on activation; RunJobs processes the queued UI
        // work before the box's error flag and red border are checked.
        hotkey.Activate();
        Dispatcher.UIThread.RunJobs();

        Assert.Equal(HotkeyState.Invalid, hotkey.State);
        Assert.True(box.Errored);
        Assert.Equal(Color.Parse("#FFC42B1C"), ((ISolidColorBrush)box.Box.BorderBrush!).Color);
    }

    [AvaloniaFact]
    public void HotkeysSharingACombinationAreBothInvalid()
    {
        var first = new Hotkey(Key.F7, KeyModifiers.Control);
        var second = new Hotkey(Key.F7, KeyModifiers.Control);

        // Linux cannot register a global hotkey.
        Assert.Throws<PlatformNotSupportedException>(first.Activate);
        // The second hotkey with the same combo leaves both marked Invalid, even though the first
        // one threw on activation.
        second.Activate();

        Assert.Equal(HotkeyState.Invalid, first.State);
        Assert.Equal(HotkeyState.Invalid, second.State);
    }

    /// <summary>
    /// A platform that registers hotkeys, as Windows does, and keeps the combos it holds.
    /// </summary>
    private class RegisteringPlatform : DesktopPlatform
    {
        /// <summary>
        /// Holds the combos currently registered; the other overrides do nothing.
        /// </summary>
        public readonly HashSet<KeyCombo> Registered = new();
        internal override void RegisterServices() { }
        internal override void SetTaskBarProgressState(IntPtr window, ProgressState state) { }
        internal override void SetTaskBarProgressValue(IntPtr window, double value) { }
        internal override void RegisterHotkey(KeyCombo combo) => Registered.Add(combo);
        internal override void UnregisterHotkey(KeyCombo combo) => Registered.Remove(combo);
        protected override void PlaySystemSound(SystemSounds sound, bool async) { }
    }

    [AvaloniaFact]
    public void AnInactiveHotkeyLeavingACombinationKeepsItsActiveHolderRegistered()
    {
        // currentPlatform is static and shared by every test; test parallelization is off for the
        // assembly, and the finally block restores the previous value so later tests keep their
        // platform.
        var current = typeof(DesktopPlatform).GetField("currentPlatform", BindingFlags.NonPublic | BindingFlags.Static)!;
        var linux = current.GetValue(null);
        var platform = new RegisteringPlatform();
        current.SetValue(null, platform);
        try
        {
            var active = new Hotkey(Key.F8, KeyModifiers.Control);
            active.Activate();
            var inactive = new Hotkey(Key.F8, KeyModifiers.Control);

            // Moving a never-activated hotkey off F8 must leave the active holder untouched, still
            // Active and still registered.
            inactive.Combo = new KeyCombo(Key.F9, KeyModifiers.Control);

            Assert.Equal(HotkeyState.Active, active.State);
            Assert.Contains(active.Combo, platform.Registered);
            active.Deactivate();
            // Deactivating the holder unregisters F8 and the set ends empty, so the inactive
            // hotkey's move to F9 registered nothing.
            Assert.Empty(platform.Registered);
        }
        finally
        {
            current.SetValue(null, linux);
        }
    }
}
