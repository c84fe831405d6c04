using Avalonia;
using BradaVan.IO;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for <see cref="Application"/>.
/// </summary>
public static class ApplicationExtensions
{
    /// <summary>
    /// Sets the <see cref="I18nManager"/> for a <see cref="Application"/>.
    /// </summary>
    /// <param name="app"></param>
    /// <param name="i18n"></param>
    public static void SetI18n(this Application app, I18nManager i18n)
    {
        // The key "I18n" must match the one GetI18n looks up.
        app.Resources["I18n"] = i18n;
    }

    /// <summary>
    /// Gets a theme by type.
    /// </summary>
    /// <typeparam name="T">The type of the theme.</typeparam>
    /// <returns>The theme.</returns>
    /// <exception cref="ResourceNotFoundException"></exception>
    public static T GetTheme<T>(this Application app)
    {
        // Returns the first style assignable to T in collection order; nested style groups are not
        // searched.
        foreach (var style in app.Styles)
        {
            if (style is T theme)
            {
                return theme;
            }
        }

        throw new ResourceNotFoundException("The theme of type " + typeof(T).Name + " could not be found.");
    }
}
