/*
 * Holds XAML converters as nested classes with internal constructors, exposed as shared static
 * instances at the end of the class so that markup uses one instance of each. The single-value
 * converters are one-way: ConvertBack returns AvaloniaProperty.UnsetValue. The multi-value
 * converters read their inputs at fixed positions in the bound list and fall back to null, black
 * or an empty thickness when the inputs have the wrong count or type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using BradaVan.Desktop.Extensions;
using BradaVan.Extensions;
using Color = Avalonia.Media.Color;

namespace BradaVan.Desktop
{

	/// <summary>
	/// Class to hold various Avalonia Converters to use in XAML.
	/// </summary>
	public static class Converters
	{

        public class AutoCollapseConverter : IValueConverter
        {
            internal AutoCollapseConverter() { }

            /// <summary>
            /// Returns false for null, the empty string, or an enum whose integer value is 0, and
            /// true for anything else; a non-empty string or an enum value of 2 gives true.
            /// </summary>
            public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value != null && !value.Equals("") && (value is not Enum || System.Convert.ToInt32(value) != 0);

            public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                AvaloniaProperty.UnsetValue;
        }

		/// <summary>
		/// Returns correct background for window (dependent of whether it is active)
		/// </summary>
		public class WindowActiveConverter : IMultiValueConverter
		{
			internal WindowActiveConverter() { }

			/// <summary>
			/// Expects the active flag at index 0, the value for an active window at 1 and the
			/// value for an inactive one at 2; fewer than three values or a non-bool flag gives
			/// null.
			/// </summary>
			public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
			{
				if (values.Count >= 3 && values[0] is bool active)
				{
					return !active ? values[2] : values[1];
				}
				return null;
			}
		}

		public class ColorTransformConverter : IValueConverter
		{
			internal ColorTransformConverter() { }

			private static readonly System.Drawing.ColorConverter ColorConverter = new System.Drawing.ColorConverter();

			public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
			{
				// The parameter is a color string parsed by System.Drawing.ColorConverter; a
				// leading "-" is stripped and turns on the reverse flag passed to Transform.
				if (value is ISolidColorBrush brush && parameter is string hex)
				{
					bool reverse = false;
					if (hex.StartsWith("-"))
					{
						reverse = true;
						hex = hex.Substring(1);
					}
					return brush.Color.ToColor().Transform((System.Drawing.Color) ColorConverter.ConvertFromString(hex)!, reverse).ToBrush();
				}
				// Any other input, such as a non-solid brush or a missing parameter, yields a
				// black brush.
				return Brushes.Black;
			}

			public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
				AvaloniaProperty.UnsetValue;
		}

		public class LightOrDarkConverter : IMultiValueConverter
		{
			internal LightOrDarkConverter() { }

			/// <summary>
			/// Returns the brush at index 2 when the color at index 0 is dark by IsDark, otherwise
			/// the one at index 1; all three entries must have the expected types.
			/// </summary>
			public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
			{
				if (values.Count >= 3 && values[0] is ISolidColorBrush brush
				                      && values[1] is IBrush && values[2] is IBrush)
				{
					return brush.Color.ToColor().IsDark() ? values[2] : values[1];
				}
				return Brushes.Black;
			}
		}

		public class WindowContentMarginConverter : IMultiValueConverter
		{
			internal WindowContentMarginConverter() { }

			/// <summary>
			/// A 31 unit top margin that replaces the bound margin only on Windows while the window
			/// is maximized.
			/// </summary>
			private static readonly Thickness WindowsMaximizedMargin = new Thickness(0, 31, 0, 0);

			public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
			{
				// Index 0 holds the normal margin and index 1 the window state; any other state or
				// OS passes the margin through unchanged.
				if (values.Count >= 2 && values[0] is Thickness margin && values[1] is WindowState state)
				{
					if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) &&
					    state == WindowState.Maximized)
						return WindowsMaximizedMargin;
					return margin;
				}
				return new Thickness();
			}
		}

		public class ThicknessToDoubleConverter : IValueConverter
		{
			internal ThicknessToDoubleConverter() { }

			public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
			{
				// Only the left side is used: a Thickness of (4, 8, 4, 8) gives 4.0, and any
				// non-Thickness gives 0.0.
				if (value is Thickness thickness)
					return thickness.Left;
				return 0.0;
			}
			public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
				AvaloniaProperty.UnsetValue;
		}

		public class InvertDoubleConverter : IValueConverter
		{
			internal InvertDoubleConverter() { }

			public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
			{
				// Negates a double, so 12.5 gives -12.5; any other input yields 0.0.
				if (value is double dbl)
					return -dbl;
				return 0.0;
			}
			public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
				AvaloniaProperty.UnsetValue;
		}

		/// <summary>
		/// Shared instances for markup, created once with the class's static fields.
		/// </summary>
		public static readonly AutoCollapseConverter AutoCollapse = new AutoCollapseConverter();
        public static readonly WindowActiveConverter WindowActive = new WindowActiveConverter();
        public static readonly ColorTransformConverter ColorTransform = new ColorTransformConverter();
        public static readonly LightOrDarkConverter LightOrDark = new LightOrDarkConverter();
        public static readonly WindowContentMarginConverter WindowContentMargin = new WindowContentMarginConverter();
        public static readonly ThicknessToDoubleConverter ThicknessToDouble = new ThicknessToDoubleConverter();
        public static readonly InvertDoubleConverter InvertDouble = new InvertDoubleConverter();
	}

}
