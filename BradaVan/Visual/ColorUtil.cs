using System;
using System.Drawing;

namespace BradaVan.Visual
{
	public static class ColorUtil
	{
		public static Color FromRGB(int r, int g, int b) => Color.FromArgb(255, r, g, b);

		public static Color FromARGB(int a, int r, int g, int b) => Color.FromArgb(a, r, g, b);

		/// <summary>
		/// Builds an opaque colour from a hue in degrees and a saturation and value from 0 to 1;
		/// saturation and value outside that range are limited to it.
		/// </summary>
		public static Color FromHSV(double hue, double saturation, double value)
		{
			saturation = Math.Clamp(saturation, 0, 1);
			value = Math.Clamp(value, 0, 1);
			hue = ((hue % 360) + 360) % 360 / 60;
			int sector = (int)Math.Floor(hue) % 6;
			double f = hue - Math.Floor(hue);
			double p = value * (1 - saturation);
			double q = value * (1 - f * saturation);
			double t = value * (1 - (1 - f) * saturation);
			(double r, double g, double b) = sector switch
			{
				0 => (value, t, p),
				1 => (q, value, p),
				2 => (p, value, t),
				3 => (p, q, value),
				4 => (t, p, value),
				_ => (value, p, q)
			};
			return FromRGB((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
		}
	}
}
