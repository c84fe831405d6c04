namespace BradaVan.Desktop.Hotkeys;

public enum HotkeyState
{
    /// <summary>
    /// Not registered.
    /// </summary>
    Inactive,

    /// <summary>
    /// Registered and firing.
    /// </summary>
    Active,

    /// <summary>
    /// Not registrable: an invalid combo, a clash with another hotkey or a refusal of the system.
    /// </summary>
    Invalid
}
