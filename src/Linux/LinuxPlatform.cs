using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Platform;
using BradaVan.Desktop.Hotkeys;
using BradaVan.Threading.Tasks;
using System;
using System.Runtime.Versioning;

namespace BradaVan.Desktop.Linux;


/// <summary>
/// Linux placeholder: progress and sound calls do nothing, and hotkey registration throws.
/// </summary>
[SupportedOSPlatform("Linux")]
public class LinuxPlatform : DesktopPlatform
{
    internal override void RegisterServices()
    {
    }

    internal override void SetTaskBarProgressState(nint window, ProgressState state)
    {
    }

    internal override void SetTaskBarProgressValue(nint window, double value)
    {
    }

    internal override void RegisterHotkey(KeyCombo combo)
    {
        // HotkeyManager catches only InvalidHotkeyException, so this escapes from Activate.
        throw new PlatformNotSupportedException();
    }

    /// <summary>
    /// Nothing can be registered here, so there is nothing to free: a Combo change of a hotkey
    /// that was never activated works, while one whose Activate threw stays listed and throws
    /// again on its next Combo change.
    /// </summary>
    internal override void UnregisterHotkey(KeyCombo combo)
    {
    }

    protected override void PlaySystemSound(SystemSounds sound, bool async)
    {

    }
}
