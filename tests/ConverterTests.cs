/*
 * Checks the converters in Converters by calling Convert directly with the invariant culture and a
 * target type of object, so each assertion sees the raw result a binding would receive. The two
 * Convert helpers cover single-value and multi-value converters, and ColorOf reads the colour of a
 * brush result.
 */
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Layout;
using Avalonia.Media;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class ConverterTests
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    private static object? Convert(Avalonia.Data.Converters.IValueConverter converter, object? value, object? parameter = null) =>
        converter.Convert(value, typeof(object), parameter, Culture);

    private static object? Convert(Avalonia.Data.Converters.IMultiValueConverter converter, params object?[] values) =>
        converter.Convert(values, typeof(object), null, Culture);

    private static Color ColorOf(object? brush) => ((ISolidColorBrush)brush!).Color;

    [AvaloniaFact]
    public void AutoCollapseHidesEmptyValues()
    {
        // Null, the empty string and Orientation.Horizontal count as empty and give false;
        // Vertical and non-empty text give true.
        Assert.Equal(false, Convert(Converters.AutoCollapse, null));
        Assert.Equal(false, Convert(Converters.AutoCollapse, ""));
        Assert.Equal(false, Convert(Converters.AutoCollapse, Orientation.Horizontal));
        Assert.Equal(true, Convert(Converters.AutoCollapse, Orientation.Vertical));
        Assert.Equal(true, Convert(Converters.AutoCollapse, "text"));
    }

    [AvaloniaFact]
    public void ColorTransformShiftsForContrast()
    {
        var gray = new SolidColorBrush(Color.Parse("#808080"));
        // The parameter is a colour shift. #808080 is not dark, so #33 (51) is taken off each
        // channel: 128 - 51 = 77 = #4D. A leading minus reverses the direction: 128 + 51 = 179 =
        // #B3.
        Assert.Equal(Color.Parse("#4D4D4D"), ColorOf(Convert(Converters.ColorTransform, gray, "#333333")));
        Assert.Equal(Color.Parse("#B3B3B3"), ColorOf(Convert(Converters.ColorTransform, gray, "-#333333")));
        // Navy is dark, so the shift is added and clamped: 0 + 255 and 128 + 255 both cap at 255,
        // giving white.
        Assert.Equal(Colors.White, ColorOf(Convert(Converters.ColorTransform, Brushes.Navy, "#FFFFFF")));
        // Given a Color rather than a brush, the result is expected to be the shared Brushes.Black
        // instance.
        Assert.Same(Brushes.Black, Convert(Converters.ColorTransform, Colors.White, "#FFFFFF"));
    }

    [AvaloniaFact]
    public void MultiValueConvertersPickByTheirFirstValue()
    {
        // The first value picks between the second and the third; when the third choice is missing
        // the result is null.
        Assert.Same(Brushes.Red, Convert(Converters.WindowActive, true, Brushes.Red, Brushes.Blue));
        Assert.Same(Brushes.Blue, Convert(Converters.WindowActive, false, Brushes.Red, Brushes.Blue));
        Assert.Null(Convert(Converters.WindowActive, true, Brushes.Red));

        // Navy is dark and gets the third brush, Yellow is light and gets the second; a null among
        // the choices yields Brushes.Black.
        Assert.Same(Brushes.Blue, Convert(Converters.LightOrDark, Brushes.Navy, Brushes.Red, Brushes.Blue));
        Assert.Same(Brushes.Red, Convert(Converters.LightOrDark, Brushes.Yellow, Brushes.Red, Brushes.Blue));
        Assert.Same(Brushes.Black, Convert(Converters.LightOrDark, Brushes.Yellow, Brushes.Red, null));

        var margin = new Thickness(0, 30, 0, 0);
        // The margin applies only when the window state is Maximized; without a state the result
        // is a zero Thickness.
        Assert.Equal(margin, Convert(Converters.WindowContentMargin, margin, WindowState.Maximized));
        Assert.Equal(new Thickness(), Convert(Converters.WindowContentMargin, margin));
    }

    [AvaloniaFact]
    public void NumberConvertersFallBackToZero()
    {
        // A Thickness yields its left value, 3; other inputs such as a bare double or a string
        // yield 0.
        Assert.Equal(3.0, Convert(Converters.ThicknessToDouble, new Thickness(3, 1, 2, 4)));
        Assert.Equal(0.0, Convert(Converters.ThicknessToDouble, 3.0));
        Assert.Equal(-2.5, Convert(Converters.InvertDouble, 2.5));
        Assert.Equal(0.0, Convert(Converters.InvertDouble, "2.5"));
    }
}
