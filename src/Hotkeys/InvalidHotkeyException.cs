using Avalonia.Input;
using System;

namespace BradaVan.Desktop.Hotkeys;

/// <summary>
/// An <see cref="Exception"/> thrown when trying to register a <see cref="Hotkey"/> with an invalid <see cref="KeyCombo"/>.
/// </summary>
public class InvalidHotkeyException : Exception
{
    /// <summary>
    /// Initializes a new <see cref="InvalidHotkeyException"/>.
    /// </summary>
    public InvalidHotkeyException() : base("The provided hotkey was invalid")
    {
    }
}
