/*
 * Windows implementation of the desktop platform. RegisterServices creates a message-only window,
 * and global hotkeys are registered on that window under ids derived from each combo. Progress
 * states are mapped to taskbar states, and progress values are scaled to a fixed maximum. System
 * sounds are played by alias. RegisterServices has to run before hotkeys are registered, because
 * RegisterHotkey and UnregisterHotkey use the window handle it stores.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Platform;
using BradaVan.Desktop.Hotkeys;
using BradaVan.Threading.Tasks;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace BradaVan.Desktop.Windows;

[SupportedOSPlatform("Windows")]
internal class WindowsPlatform : DesktopPlatform
{
    /// <summary>
    /// A progress value is scaled against this maximum, so 0.5 becomes 30000 of 60000.
    /// </summary>
    private const int TaskBarProgressMax = 60000;
    private const string HotkeyWindowClass = "BradaVanHotkeys";

    /// <summary>
    /// The message-only window that hotkeys are registered on; its messages reach WndProcHandler.
    /// </summary>
    private IntPtr hotkeyWindow;

    /// <summary>
    /// The fallback must be set before the window exists, because WndProc throws for any message
    /// that arrives while no fallback is set.
    /// </summary>
    internal override void RegisterServices()
    {
        // Created on the UI thread, whose dispatcher loop then delivers WM_HOTKEY to the window.
        WndProcHandler.SetFallbackWndProc(Win32.DefWindowProc);
        // lpfnWndProc takes the delegate held in a static field, which keeps it reachable while
        // native code holds its pointer.
        var windowClass = new Win32.WNDCLASSEX
        {
            cbSize = Marshal.SizeOf<Win32.WNDCLASSEX>(),
            lpfnWndProc = WndProcHandler.WndProcDelegate!,
            hInstance = Win32.GetModuleHandle(null),
            lpszClassName = HotkeyWindowClass
        };
        // The result of this call is not checked; a failure can only appear as a zero handle from
        // CreateWindowEx below.
        Win32.RegisterClassEx(ref windowClass);
        // The HWND_MESSAGE parent makes the window message-only: it is invisible and exists to
        // receive messages such as WM_HOTKEY.
        hotkeyWindow = Win32.CreateWindowEx(0, HotkeyWindowClass, "", 0, 0, 0, 0, 0, Win32.HWND_MESSAGE, IntPtr.Zero, windowClass.hInstance, IntPtr.Zero);
        if (hotkeyWindow == IntPtr.Zero)
            throw new InvalidOperationException($"Unable to create the hotkey window. Error Code: {Marshal.GetLastWin32Error()}");
    }

    internal override void SetTaskBarProgressState(nint window, ProgressState state)
    {
        // Busy is shown as the paused taskbar state; any state not listed here leaves the taskbar
        // unchanged.
        if (state == ProgressState.NoProgress)
            Win32.TaskbarList.SetProgressState(window, Win32.TaskbarProgressBarState.NoProgress);
        else if (state == ProgressState.Determinate)
            Win32.TaskbarList.SetProgressState(window, Win32.TaskbarProgressBarState.Normal);
        else if (state == ProgressState.Indeterminate)
            Win32.TaskbarList.SetProgressState(window, Win32.TaskbarProgressBarState.Indeterminate);
        else if (state == ProgressState.Busy)
            Win32.TaskbarList.SetProgressState(window, Win32.TaskbarProgressBarState.Paused);
        else if (state == ProgressState.Error)
            Win32.TaskbarList.SetProgressState(window, Win32.TaskbarProgressBarState.Error);
    }
    /// <summary>
    /// Example: 0.25 becomes 15000 of 60000.
    /// </summary>
    internal override void SetTaskBarProgressValue(nint window, double value) => Win32.TaskbarList.SetProgressValue(window, (ulong)(value * TaskBarProgressMax), TaskBarProgressMax);

    internal override void RegisterHotkey(KeyCombo combo)
    {
        // 0x4000 is MOD_NOREPEAT, so holding the keys does not repeat the message. The cast
        // assumes KeyModifiers bits line up with the Win32 modifier flags. WM_HOTKEY goes to the
        // hotkey window.
        bool result = Win32.RegisterHotKey(hotkeyWindow, GetIdForCombo(combo), 0x4000 | (uint)combo.Modifiers, KeyInterop.VirtualKeyFromKey(combo.Key));
        // The failure surfaces as InvalidHotkeyException, which HotkeyManager.Register turns into
        // the Invalid state.
        if (!result)
            throw new InvalidHotkeyException();
    }

    internal override void UnregisterHotkey(KeyCombo combo)
    {
        // The result is ignored, so freeing a combo that was never registered goes unnoticed.
        Win32.UnregisterHotKey(hotkeyWindow, GetIdForCombo(combo));
    }

    /// <summary>
    /// The virtual key fills the low 16 bits and the modifiers sit above them. Example: A (0x41)
    /// with Control (2) gives 0x41 + 0x20000 = 0x20041. The WM_HOTKEY wParam is matched against
    /// this same id.
    /// </summary>
    internal static uint GetIdForCombo(KeyCombo combo)
    {
        return KeyInterop.VirtualKeyFromKey(combo.Key) + ((uint)combo.Modifiers * 0x10000);
    }


    protected override void PlaySystemSound(SystemSounds sound, bool async)
    {
        // The alias is "System" followed by the enum member's name. Flag 1 is SND_ASYNC, and 0
        // makes the call wait until the sound finishes.
        Win32.PlaySound("System" + sound, UIntPtr.Zero, (uint)(async ? 1 : 0));
    }
}
