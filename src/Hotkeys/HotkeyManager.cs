/*
 * Keeps a static list of activated hotkeys and keeps the platform's hotkey registrations in step
 * with it. A combo is registered only while exactly one listed hotkey holds it; when two or more
 * share a combo, any active holder is freed and all of them become Invalid. Activate, Update
 * (called from the Combo setter) and Deactivate each change the list or a combo and then re-check
 * the affected combos through UpdateHotkeys. Every State assignment here can raise the hotkey's
 * StateChanged event, and the Windows message handlers read Hotkeys to find which hotkey was
 * pressed.
 */
using Avalonia.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BradaVan.Desktop.Hotkeys;

internal static class HotkeyManager
{
    /// <summary>
    /// Hotkey.Activate calls in only while the hotkey is Inactive.
    /// </summary>
    private static readonly List<Hotkey> hotkeys = new();

    /// <summary>
    /// A collection of all of the <see cref="Hotkey"/>s that are currently active.
    /// </summary>
    public static IEnumerable<Hotkey> Hotkeys => new ReadOnlyCollection<Hotkey>(hotkeys);

    internal static void Activate(Hotkey hotkey)
    {
        hotkeys.Add(hotkey);
        // If another listed hotkey already uses this combo, both end up Invalid instead of
        // registered.
        UpdateHotkeys(hotkey.Combo);
    }

    internal static void Update(Hotkey hotkey, KeyCombo oldCombo)
    {
        // Frees the old combo only where this hotkey held it, so an active sibling keeps its
        // registration; on Linux this frees nothing.
        if (hotkey.State == HotkeyState.Active)
            Free(oldCombo);
        // A hotkey that was never activated is not in the list, so neither call below touches it.
        hotkey.State = HotkeyState.Inactive;

        // Re-checking the old combo lets a sibling left Invalid by the clash be registered.
        // Example: A and B both use Ctrl+K and are Invalid; A moves to Ctrl+L, so B is registered
        // under Ctrl+K and A under Ctrl+L.
        UpdateHotkeys(oldCombo);
        UpdateHotkeys(hotkey.Combo);
    }

    internal static void Deactivate(Hotkey hotkey)
    {
        // Removing the hotkey first means the re-check below sees only the remaining holders, so a
        // lone sibling gets registered.
        hotkeys.Remove(hotkey);
        Unregister(hotkey);
        UpdateHotkeys(hotkey.Combo);
    }

    internal static void OnHotkeyPressed(Hotkey hotkey)
    {
        hotkey.Press();
    }

    private static void Register(Hotkey hotkey)
    {
        try
        {
            // A combo with Shift and a NumPad key is rejected here and becomes Invalid.
            if (!hotkey.Combo.IsValid)
                throw new InvalidHotkeyException();

            // On Windows, a failed native registration also throws InvalidHotkeyException, which
            // lands in the catch below.
            DesktopPlatform.CurrentPlatform.RegisterHotkey(hotkey.Combo);
            hotkey.State = HotkeyState.Active;
        }
        catch (InvalidHotkeyException)
        {
            hotkey.State = HotkeyState.Invalid;
        }
    }

    private static void Unregister(Hotkey hotkey)
    {
        Free(hotkey.Combo);
        hotkey.State = HotkeyState.Inactive;
    }

    private static void Free(KeyCombo combo)
    {
        DesktopPlatform.CurrentPlatform.UnregisterHotkey(combo);
    }

    private static void UpdateHotkeys(KeyCombo combo)
    {
        var hotkeys = GetHotkeys(combo);
        // With no matching hotkeys, the loop in the else branch runs zero times and nothing
        // changes.
        if (hotkeys.Count == 1)
        {
            if (hotkeys[0].State != HotkeyState.Active)
                Register(hotkeys[0]);
        }
        else
        {
            foreach (var hotkey in hotkeys)
            {
                if (hotkey.State == HotkeyState.Active)
                {
                    Free(hotkey.Combo);
                }

                hotkey.State = HotkeyState.Invalid;
            }
        }
    }

    private static List<Hotkey> GetHotkeys(KeyCombo combo)
    {
        List<Hotkey> result = new List<Hotkey>();
        foreach (var hotkey in hotkeys)
        {
            // The == operator compares Key and Modifiers, so separate KeyCombo instances with the
            // same keys match.
            if (hotkey.Combo == combo)
            {
                result.Add(hotkey);
            }
        }

        return result;
    }
}
