using Avalonia;
using Avalonia.Controls;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for an <see cref="IResourceHost"/>.
/// </summary>
public static class ResourceHostExtensions
{
    /// <summary>
    /// Gets the <see cref="I18nManager"/> for this resource node.
    /// </summary>
    /// <param name="host"></param>
    /// <returns>The <see cref="I18nManager"/>, or null.</returns>
    public static I18nManager? GetI18n(this IResourceHost host)
    {
        // Lookup walks the resource tree; a resource that is not an I18nManager yields null, not a
        // fallback.
        if (host.TryFindResource("I18n", out var result))
        {
            return result as I18nManager;
        }
        else if (host is not Application)
        {
            // Falls back to the application's resources; the Application check stops the same
            // lookup from recursing.
            var app = Application.Current;
            return app?.GetI18n();
        }
        else
            return null;
    }
}
