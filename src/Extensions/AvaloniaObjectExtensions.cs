using Avalonia;
using Avalonia.Data;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for <see cref="AvaloniaObject"/>.
/// </summary>
public static class AvaloniaObjectExtensions
{
    /// <summary>
    /// Sets a localized value by name via an <see cref="I18nManager"/>.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="property"></param>
    /// <param name="i18n"></param>
    /// <param name="message"></param>
    /// <param name="format"></param>
    public static void SetLocalizedValue(this AvaloniaObject target, AvaloniaProperty property, I18nManager i18n, string message, params object[] format)
    {
        // Resolves the message through GetMessage with the format arguments and binds the result,
        // so the value can update through the binding.
        SetLocalizedValue(target, property, i18n.GetMessage(message, format));
    }

    /// <summary>
    /// Sets a localized value by name via an <see cref="I18nManager"/>.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="property"></param>
    /// <param name="message"></param>
    public static void SetLocalizedValue(this AvaloniaObject target, AvaloniaProperty property, LocalizedMessage message)
    {
        // LocalValue priority makes the binding override styles, as a direct SetValue would.
        target.Bind(property, message, BindingPriority.LocalValue);
    }
}
