/*
 * Checks the System.Drawing colour helpers: the darkness test, channel shifting with clamping, and
 * the HSV round trip.
 */
using System.Drawing;
using BradaVan.Extensions;
using BradaVan.Visual;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class CoreTests
{
    [Fact]
    public void ColourRules()
    {
        Assert.True(Color.FromArgb(255, 0, 0, 128).IsDark());
        Assert.False(Color.FromArgb(255, 255, 255, 0).IsDark());

        var dark = Color.FromArgb(200, 16, 32, 48);
        // A dark colour is lightened, 16 + 51 = 67, and alpha 200 is kept; passing true reverses
        // the shift, and 16 - 51 clamps to 0.
        Assert.Equal(Color.FromArgb(200, 67, 83, 99), dark.Transform(Color.FromArgb(51, 51, 51)));
        Assert.Equal(Color.FromArgb(200, 0, 0, 0), dark.Transform(Color.FromArgb(51, 51, 51), true));
        Assert.Equal(Color.FromArgb(255, 204, 204, 0), Color.FromArgb(255, 255, 255, 0).Transform(Color.FromArgb(51, 51, 51)));

        var colour = Color.FromArgb(255, 30, 144, 200);
        var (hue, saturation, value) = colour.ToHSV();
        Assert.Equal(colour, ColorUtil.FromHSV(hue, saturation, value));
        // Hue 360 wraps to red and value 1.2 is held at 1, so red is 255 and the other channels
        // come out at half that, 128.
        Assert.Equal(Color.FromArgb(255, 255, 128, 128), ColorUtil.FromHSV(360, 0.5, 1.2));
    }
}
