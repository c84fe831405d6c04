using Avalonia.Input;

namespace BradaVan.Desktop.Windows;

internal static class KeyInterop
{
    /// <summary>
    /// The Win32 virtual key of a key; 0 for a key that has none.
    /// </summary>
    internal static uint VirtualKeyFromKey(Key key) => (uint)Avalonia.Win32.Input.KeyInterop.VirtualKeyFromKey(key);
}
