using Avalonia;
using Avalonia.Controls;
using BradaVan.IO;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Contains extension methods for <see cref="StyledElement"/>.
/// </summary>
public static class StyledElementExtension
{
    /// <summary>
    /// Binds to a value in the resource dictionary.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="property"></param>
    /// <param name="resourceKey"></param>
    public static void SetResourceReference(this StyledElement target, AvaloniaProperty property, string resourceKey)
    {
        // Binds to the resource observable, so the property follows later changes to the resource.
        target.Bind(property, target.GetResourceObservable(resourceKey, (o) => o).ToBinding());
    }

    /// <summary>
    /// Sets the <see cref="I18nManager"/>
    /// </summary>
    /// <param name="element"></param>
    /// <param name="i18n"></param>
    public static void SetI18n(this StyledElement element, I18nManager i18n)
    {
        // Stored under "I18n", the key GetI18n searches for.
        element.Resources["I18n"] = i18n;
    }

    /// <summary>
    /// Gets a theme by type.
    /// </summary>
    /// <typeparam name="T">The type of the theme.</typeparam>
    /// <returns>The theme.</returns>
    /// <exception cref="ResourceNotFoundException"></exception>
    public static T GetTheme<T>(this StyledElement element)
    {
        // Only this element's own styles are searched, not its ancestors' or the application's.
        foreach (var style in element.Styles)
        {
            if (style is T theme)
            {
                return theme;
            }
        }

        throw new ResourceNotFoundException("The theme of type " + typeof(T).Name + " could not be found.");
    }

}
