/*
 * Wraps another threading interface and forwards timers, signals and loop-thread checks to it. It
 * replaces that interface's message loop with its own GetMessage loop. The loop takes WM_HOTKEY
 * messages and raises Pressed on every active hotkey whose id matches, and it dispatches all other
 * messages normally.
 */
using Avalonia;
using Avalonia.Platform;
using Avalonia.Threading;
using BradaVan.Desktop.Hotkeys;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading;

namespace BradaVan.Desktop.Windows;

[SupportedOSPlatform("Windows")]
internal class Win32PlatformHelper : IPlatformThreadingInterface
{
    private readonly IPlatformThreadingInterface platform;

    public bool CurrentThreadIsLoopThread => platform.CurrentThreadIsLoopThread;

    public event Action<DispatcherPriority?>? Signaled;
    public Win32PlatformHelper(IPlatformThreadingInterface platform)
    {
        this.platform = platform;
        // Re-raises the wrapped interface's signal so that subscribers of this wrapper receive it.
        this.platform.Signaled += priority => Signaled?.Invoke(priority);
    }

    public void RunLoop(CancellationToken cancellationToken)
    {
        int ret = 0;
        while (!cancellationToken.IsCancellationRequested)
        {
            // GetMessage returns 0 for WM_QUIT and -1 on error, and both end the loop.
            // Cancellation is only checked between messages.
            var status = Win32.GetMessage(out var msg, IntPtr.Zero, 0, 0);
            ret = status;
            if (status <= 0)
                break;

            // Hotkey messages are consumed here and never dispatched.
            if (msg.message == 0x0312)
            {
                // Get registered hotkeys and see if it matches by id
                uint id = (uint)msg.wParam;
                foreach (var hotkey in HotkeyManager.Hotkeys)
                {
                    if (hotkey.State == HotkeyState.Active && WindowsPlatform.GetIdForCombo(hotkey.Combo) == id)
                    {
                        HotkeyManager.OnHotkeyPressed(hotkey);
                    }
                }
            }
            else
            {
                Win32.TranslateMessage(ref msg);
                Win32.DispatchMessage(ref msg);
            }
        }

        // A zero result or a cancellation ends the loop without logging.
        if (ret < 0)
        {
            Log.Error($"Unmanaged error in {nameof(RunLoop)}. Error Code: {Marshal.GetLastWin32Error()}");
        }
    }

    public IDisposable StartTimer(DispatcherPriority priority, TimeSpan interval, Action tick)
    {
        return platform.StartTimer(priority, interval, tick);
    }

    public void Signal(DispatcherPriority priority)
    {
        platform.Signal(priority);
    }
}
