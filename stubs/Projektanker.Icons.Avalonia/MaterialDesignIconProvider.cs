// Stand-in providers for Projektanker.Icons.Avalonia: the glyphs come from the served
// Material.Icons package. No FontAwesome glyph data is served, so fa- names are looked up among
// the Material Design kinds of the same name and give no icon where there is none.
using System;
using System.Globalization;
using Material.Icons;

namespace Projektanker.Icons.Avalonia.MaterialDesign
{
    public class MaterialDesignIconProvider : IIconProvider
    {
        public string? GetIconPath(string value) => MaterialPath("mdi-", value);

        /// <summary>
        /// "mdi-alert-circle" with prefix "mdi-" gives the data of MaterialIconKind.AlertCircle.
        /// </summary>
        internal static string? MaterialPath(string prefix, string value)
        {
            if (!value.StartsWith(prefix, StringComparison.Ordinal))
                return null;
            string kind = string.Concat(Array.ConvertAll(value[prefix.Length..].Split('-'),
                part => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(part)));
            return Enum.TryParse(kind, out MaterialIconKind icon) && Enum.IsDefined(icon)
                ? MaterialIconDataProvider.GetData(icon)
                : null;
        }
    }
}

namespace Projektanker.Icons.Avalonia.FontAwesome
{
    public class FontAwesomeIconProvider : IIconProvider
    {
        public string? GetIconPath(string value) => MaterialDesign.MaterialDesignIconProvider.MaterialPath("fa-", value);
    }
}
