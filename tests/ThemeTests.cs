/*
 * Tests ModernTheme and ModalOverlay theming through resources resolved for an element's actual
 * theme variant. A window shown with a light theme is switched to dark, and the background
 * resource and caption-button layout are checked after the restyle. In Accent mode the accent
 * shades and the background are derived from the accent colour, and they are derived again when
 * the accent changes. A ModalOverlay with a Theme restyles only its own subtree, leaving the
 * window light.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Threading;
using Avalonia.VisualTree;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Extensions;
using BradaVan.Visual;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class ThemeTests
{
    /// <summary>
    /// Resolves a resource as it would apply under the element's current theme variant, or null if
    /// it is not found.
    /// </summary>
    private static object? Find(StyledElement element, string key) =>
        element.TryFindResource(key, element.ActualThemeVariant, out var value) ? value : null;

    [AvaloniaFact]
    public void ModeChangesRestyleAnOpenWindow()
    {
        var theme = new ModernTheme { Mode = ThemeMode.Light };
        var content = new Border();
        var window = new AppWindow { Width = 600, Content = content };
        window.Styles.Add(theme);
        window.Show();
        // Single also asserts that the AppWindow has exactly one set of caption buttons in its
        // visual tree.
        var captionButtons = window.GetVisualDescendants().OfType<ModernCaptionButtons>().Single();
        var captionBounds = captionButtons.Bounds;

        Assert.Equal(ThemeVariant.Light, content.ActualThemeVariant);
        Assert.Equal(Color.Parse("#FFF3F3F3"), Find(content, "IdealBackgroundColor"));
        Assert.Same(theme, window.GetTheme<ModernTheme>());

        theme.Mode = ThemeMode.Dark;
        // Running the queued UI jobs applies the mode change before the asserts read the
        // resources.
        Dispatcher.UIThread.RunJobs();
        Assert.Equal(ThemeVariant.Dark, content.ActualThemeVariant);
        Assert.Equal(Color.Parse("#FF202020"), Find(content, "IdealBackgroundColor"));
        // The restyle keeps the caption buttons where they were, at the right edge.
        window.UpdateLayout();
        Assert.Equal(captionBounds, captionButtons.Bounds);
        window.Close();
    }

    [AvaloniaFact]
    public void AccentModeDerivesItsShadesAndBackgroundFromTheAccent()
    {
        var theme = new ModernTheme { Mode = ThemeMode.Accent, Accent = Color.FromRgb(0, 0, 255) };
        var content = new Border();
        var window = new Window { Content = content };
        window.Styles.Add(theme);
        window.Show();

        Assert.Equal(Color.FromRgb(0, 0, 255), Find(content, "SystemAccentColor"));
        Assert.Equal(Color.FromArgb(102, 0, 0, 255), Find(content, "SystemAccentColor3"));
        Assert.Equal(Color.FromRgb(0, 0, 137), Find(content, "SystemAccentColorDark2"));
        Assert.Equal(Color.FromRgb(128, 128, 255), Find(content, "SystemAccentColorLight2"));
        // Dark1 is the background in Accent mode, dark enough for the dark base resources.
        Assert.Equal(Color.FromRgb(0, 0, 185), Find(content, "IdealBackgroundColor"));
        Assert.Equal(Color.FromRgb(0, 0, 255), Find(content, "SystemAccentColorDark1"));
        // A pure blue accent puts the content in the dark variant.
        Assert.Equal(ThemeVariant.Dark, content.ActualThemeVariant);

        // Changing the accent recomputes the accent resources and the background.
        theme.Accent = Color.FromRgb(255, 255, 0);
        Dispatcher.UIThread.RunJobs();
        Assert.Equal(Color.FromRgb(255, 255, 0), Find(content, "SystemAccentColor"));
        Assert.Equal(Color.FromRgb(185, 185, 0), Find(content, "IdealBackgroundColor"));
        window.Close();
    }

    [AvaloniaFact]
    public void AModalOverlayWithAThemeShowsItsSubtreeInThatMode()
    {
        var inner = new Border();
        var overlay = new ModalOverlay { Content = inner };
        var window = new Window { Content = overlay };
        window.Show();
        overlay.Open();
        // Before a Theme is set, the overlay's content follows the window's light variant.
        Assert.Equal(ThemeVariant.Light, inner.ActualThemeVariant);

        // The overlay's Theme applies only inside it: its content turns dark with a white
        // foreground while the window stays light.
        overlay.Theme = ThemeMode.Dark;
        Dispatcher.UIThread.RunJobs();

        Assert.Equal(ThemeVariant.Dark, inner.ActualThemeVariant);
        Assert.Equal(Color.Parse("#FF202020"), Find(inner, "IdealBackgroundColor"));
        Assert.Equal(Colors.White, ((ISolidColorBrush)overlay.Foreground!).Color);
        Assert.Equal(ThemeVariant.Light, window.ActualThemeVariant);
        window.Close();
    }
}
