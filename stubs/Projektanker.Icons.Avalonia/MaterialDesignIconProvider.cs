// Stand-in providers for Projektanker.Icons.Avalonia: mdi- glyphs come from the served
// Material.Icons package, fa- glyphs from the Font Awesome data (icons.json) carried by the served
// Projektanker.Icons.Avalonia.FontAwesome assembly, read as a resource without loading its types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text.Json;
using Material.Icons;

namespace Projektanker.Icons.Avalonia.MaterialDesign
{
    public class MaterialDesignIconProvider : IIconProvider
    {
        /// <summary>
        /// "mdi-alert-circle" gives the data of MaterialIconKind.AlertCircle.
        /// </summary>
        public string? GetIconPath(string value)
        {
            if (!value.StartsWith("mdi-", StringComparison.Ordinal))
                return null;
            string kind = string.Concat(Array.ConvertAll(value["mdi-".Length..].Split('-'),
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
        /// <summary>
        /// Path data by icon name and alias name, read once.
        /// </summary>
        private static readonly Lazy<Dictionary<string, string>> Paths = new(ReadPaths);

        /// <summary>
        /// "fa-circle-down" or its alias "fa-arrow-alt-circle-down" gives that icon's solid path
        /// data, or its first style's where it has no solid one.
        /// </summary>
        public string? GetIconPath(string value) =>
            value.StartsWith("fa-", StringComparison.Ordinal) && Paths.Value.TryGetValue(value["fa-".Length..], out string? path)
                ? path
                : null;

        private static Dictionary<string, string> ReadPaths()
        {
            using var assembly = typeof(FontAwesomeIconProvider).Assembly.GetManifestResourceStream("FontAwesome.dll")!;
            using var pe = new PEReader(assembly);
            MetadataReader metadata = pe.GetMetadataReader();
            ManifestResource icons = metadata.ManifestResources.Select(metadata.GetManifestResource)
                .First(resource => metadata.GetString(resource.Name) == "Projektanker.Icons.Avalonia.FontAwesome.Assets.icons.json");
            // A resource is its length followed by its bytes, at its offset in the resources directory.
            PEMemoryBlock resources = pe.GetSectionData(pe.PEHeaders.CorHeader!.ResourcesDirectory.RelativeVirtualAddress);
            BlobReader reader = resources.GetReader((int)icons.Offset, resources.Length - (int)icons.Offset);
            using var json = JsonDocument.Parse(reader.ReadBytes(reader.ReadInt32()));

            var paths = new Dictionary<string, string>();
            foreach (JsonProperty icon in json.RootElement.EnumerateObject())
            {
                JsonElement styles = icon.Value.GetProperty("svg");
                JsonElement style = styles.TryGetProperty("solid", out JsonElement solid) ? solid : styles.EnumerateObject().First().Value;
                string path = style.GetProperty("path").GetString()!;
                paths[icon.Name] = path;
                if (icon.Value.TryGetProperty("aliases", out JsonElement aliases) && aliases.TryGetProperty("names", out JsonElement names))
                    foreach (JsonElement name in names.EnumerateArray())
                        paths.TryAdd(name.GetString()!, path);
            }
            return paths;
        }
    }
}
