/*
 * Serves as the window procedure for the hotkey window. A WM_HOTKEY whose id matches an active
 * hotkey raises that hotkey's Pressed event and returns 0. Every other message goes to the
 * fallback set by WindowsPlatform.RegisterServices.
 */
using BradaVan.Desktop.Hotkeys;
using System;
using System.Runtime.Versioning;

namespace BradaVan.Desktop.Windows;

[SupportedOSPlatform("Windows")]
internal static class WndProcHandler
{
    internal static void SetFallbackWndProc(MessageHandler wndProc) => fallback = wndProc;

    internal static IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
    {
        if (msg == 0x0312)
        {
            uint id = (uint)wParam;

            foreach (var hotkey in HotkeyManager.Hotkeys)
            {
                if (hotkey.State == HotkeyState.Active && WindowsPlatform.GetIdForCombo(hotkey.Combo) == id)
                {
                    HotkeyManager.OnHotkeyPressed(hotkey);
                    // Stops at the first match, whereas the Win32PlatformHelper loop raises
                    // Pressed on every matching hotkey.
                    return 0;
                }
            }
        }

        // A hotkey message with no matching active hotkey also reaches the fallback.
        if (fallback != null)
            return fallback(hWnd, msg, wParam, lParam);
        else
            throw new InvalidOperationException("Fallback WndProc was not set.");
    }

    public static MessageHandler? WndProcDelegate = WndProc;
    private static MessageHandler? fallback;
    public delegate IntPtr MessageHandler(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
}
