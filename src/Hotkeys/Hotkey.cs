using Avalonia.Input;
using System;

namespace BradaVan.Desktop.Hotkeys;

/// <summary>
/// A fallback Key Binding for an application. Prefer to use a native re-drawable KeyBinding element if attached to the UI.
/// </summary>
public class Hotkey : IDisposable
{
    private KeyCombo combo;
    private HotkeyState state;
    /// <summary>
    /// The combo for this <see cref="Hotkey"/>. All changes to this will result in the combo being updated.
    /// </summary>
    public KeyCombo Combo
    {
        get => combo;
        set
        {
            // Compares with the KeyCombo operator, so an equal new instance does not trigger
            // re-registration.
            if (combo != value)
            {
                var oldCombo = combo;
                combo = value;
                // The field is set first, so the manager sees the new combo while it frees the old
                // one.
                HotkeyManager.Update(this, oldCombo);
            }
        }
    }

    /// <summary>
    /// The state of this hotkey.
    /// </summary>
    public HotkeyState State
    {
        get => state;
        internal set
        {
            if (state != value)
            {
                state = value;
                // Raised only on a real change, so setting the same state twice fires no event.
                StateChanged?.Invoke(this);
            }
        }
    }

    /// <summary>
    /// Fires when the key combination is pressed.
    /// </summary>
    public event Action<Hotkey>? Pressed;

    /// <summary>
    /// Fires when the <see cref="HotkeyState"/> changes.
    /// </summary>
    public event Action<Hotkey>? StateChanged;

    /// <summary>
    /// Initializes a new <see cref="Hotkey"/> with no key.
    /// </summary>
    public Hotkey() : this(Key.None, KeyModifiers.None)
    {

    }

    /// <summary>
    /// Initializes a new <see cref="Hotkey"/>.
    /// </summary>
    /// <param name="key">The key pressed.</param>
    /// <param name="modifiers">The modifiers pressed.</param>
    public Hotkey(Key key, KeyModifiers modifiers) : this(new KeyCombo(key, modifiers))
    {
    }

    /// <summary>
    /// Initializes a new <see cref="Hotkey"/>.
    /// </summary>
    /// <param name="combo">The key combination.</param>
    public Hotkey(KeyCombo combo)
    {
        this.combo = combo;
    }

    /// <summary>
    /// Activates this hotkey.
    /// </summary>
    public void Activate()
    {
        // Activate runs only from Inactive; an Invalid hotkey stays in the list and is not added
        // twice.
        if (state == HotkeyState.Inactive)
            HotkeyManager.Activate(this);
    }

    /// <summary>
    /// Deactivates this hotkey.
    /// </summary>
    public void Deactivate()
    {
        // Invalid hotkeys are deactivated too, since they are still held in the manager's list.
        if (state != HotkeyState.Inactive)
            HotkeyManager.Deactivate(this);
    }

    /// <summary>
    /// Disposes this hotkey.
    /// </summary>
    public void Dispose()
    {
        // Deactivation removes the hotkey from the global list, so a disposed hotkey no longer
        // fires.
        Deactivate();
        GC.SuppressFinalize(this);
    }

    internal void Press()
    {
        Pressed?.Invoke(this);
    }
}
