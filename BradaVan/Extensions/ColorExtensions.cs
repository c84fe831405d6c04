using System;
using System.Drawing;

namespace BradaVan.Extensions
{
	public static class ColorExtensions
	{
		/// <summary>
		/// Gets the hue in degrees and the saturation and value from 0 to 1; alpha is ignored.
		/// </summary>
		public static (double hue, double saturation, double value) ToHSV(this Color color)
		{
			int max = Math.Max(color.R, Math.Max(color.G, color.B));
			int min = Math.Min(color.R, Math.Min(color.G, color.B));
			double saturation = max == 0 ? 0 : 1 - (double)min / max;
			return (color.GetHue(), saturation, max / 255.0);
		}

		/// <summary>
		/// Whether the perceived brightness of the colour is below half.
		/// </summary>
		public static bool IsDark(this Color color) =>
			(0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255 < 0.5;

		/// <summary>
		/// Shifts each channel by the channel of <paramref name="other" /> for contrast: towards
		/// light on a dark colour, towards dark on a light one, the other way when reversed. Alpha
		/// is kept.
		/// </summary>
		public static Color Transform(this Color color, Color other, bool reverse = false)
		{
			int sign = color.IsDark() != reverse ? 1 : -1;
			return Color.FromArgb(color.A,
				Math.Clamp(color.R + sign * other.R, 0, 255),
				Math.Clamp(color.G + sign * other.G, 0, 255),
				Math.Clamp(color.B + sign * other.B, 0, 255));
		}
	}
}
