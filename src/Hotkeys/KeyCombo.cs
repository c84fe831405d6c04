using Avalonia.Input;
using BradaVan.IO.Serialization;
using System;
using System.Text;

namespace BradaVan.Desktop.Hotkeys;

/// <summary>
/// A combination of a key, and a series of modifier keys.
/// </summary>
public class KeyCombo
{
    /// <summary>
    /// The key of this combination.
    /// </summary>
    public Key Key { get; private set; }

    /// <summary>
    /// The modifier keys of this combination.
    /// </summary>
    public KeyModifiers Modifiers { get; private set; }

    /// <summary>
    /// Whether or not this key combination is valid.
    /// </summary>
    [IgnoreData]
    public bool IsValid
    {
        get
        {
            // Disallow shift + numpad key
            if ((Modifiers & KeyModifiers.Shift) == KeyModifiers.Shift)
                return !Key.ToString().StartsWith("NumPad");

            return true;
        }
    }

    /// <summary>
    /// Initializes a new <see cref="KeyCombo"/>.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="modifiers">The modifiers.</param>
    public KeyCombo(Key key, KeyModifiers modifiers)
    {
        Key = key;
        Modifiers = modifiers;
    }

    /// <summary>
    /// Compares 2 <see cref="KeyCombo"/>s.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator ==(KeyCombo? a, KeyCombo? b)
    {
        // "is null" compares references, so the null tests do not call this operator again.
        if (a is null && b is null)
        {
            return true;
        }
        else if (a is null || b is null)
        {
            return false;
        }

        return a.Key == b.Key && a.Modifiers == b.Modifiers;
    }

    /// <summary>
    /// Compares 2 <see cref="KeyCombo"/>s.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator !=(KeyCombo? a, KeyCombo? b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Compares this KeyCombo to another KeyCombo.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object? obj)
    {
        var other = obj as KeyCombo;
        if (other == null)
        {
            return false;
        }

        return other.Key == Key && other.Modifiers == Modifiers;
    }

    /// <summary>
    /// Gets the hash of this object.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        // Product of the two hashes; equal combos give equal hashes, but any combo whose key or
        // modifiers hash to zero gives zero.
        return Key.GetHashCode() * Modifiers.GetHashCode();
    }

    /// <summary>
    /// Converts this value to a string.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        // Lists modifiers in enum order with " + " after each, so Control with A gives "Control +
        // A".
        foreach (var modifier in Enum.GetValues(typeof(KeyModifiers)))
        {
            // The None flag is always zero in the mask test and so is never printed.
            if ((Modifiers & (KeyModifiers)modifier) != KeyModifiers.None)
                builder.Append(modifier.ToString() + " + ");
        }

        // With Key.None the text ends in a trailing " + ", or is empty when there are no
        // modifiers.
        if (Key != Key.None)
            builder.Append(Key);

        return builder.ToString();
    }
}
