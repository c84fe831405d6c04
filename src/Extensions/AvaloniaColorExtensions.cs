using BradaVan.Visual;
using System.Drawing;

namespace BradaVan.Desktop.Extensions;

/// <summary>
/// Extension methods for Avalonia colors.
/// </summary>
public static class AvaloniaColorExtensions
{
    /// <summary>
    /// Returns <see cref="System.Drawing.Color"/> in RGB format.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Color ToRGB(this Color color)
    {
        // Drops the alpha channel, so the result always comes from R, G and B only.
        return ColorUtil.FromRGB(color.R, color.G, color.B);
    }

    /// <summary>
    /// Converts <see cref="System.Drawing.Color"/> to <see cref="Avalonia.Media.Color"/>.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Avalonia.Media.Color ToAvalonia(this Color color)
    {
        return new Avalonia.Media.Color(color.A, color.R, color.G, color.B);
    }

    /// <summary>
    /// Creates a <see cref="Avalonia.Media.Brush"/> from a color.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Avalonia.Media.Brush ToBrush(this Color color)
    {
        // Opacity 1 means the brush has no extra transparency; the colour's own alpha still
        // applies.
        return new Avalonia.Media.SolidColorBrush(color.ToAvalonia(), 1);
    }

    /// <summary>
    /// Converts <see cref="Avalonia.Media.Color"/> to <see cref="System.Drawing.Color"/>.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Color ToColor(this Avalonia.Media.Color color)
    {
        return ColorUtil.FromARGB(color.A, color.R, color.G, color.B);
    }
}
