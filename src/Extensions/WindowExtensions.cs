using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform;
using System;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for <see cref="Window"/>.
/// </summary>
public static class WindowExtensions
{
    /// <summary>
    /// Gets the platform specific handle of the window.
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentException"></exception>
    public static nint GetHandle(this Window window)
    {
        // Throws when the platform implementation is gone, for example after the window has
        // closed.
        return window.TryGetPlatformHandle()?.Handle ?? throw new ArgumentException("Invalid window");
    }

    /// <summary>
    /// Registers the provided <see cref="Action"/> when the <see cref="Window.WindowState"/> changes.
    /// </summary>
    /// <param name="window"></param>
    /// <param name="action"></param>
    public static void RegisterStateChanged(this Window window, Action<WindowState> action)
    {
        // The subscription is never disposed, so it lives as long as the window.
        window.GetObservable(Window.WindowStateProperty).Subscribe(action);
    }
}
