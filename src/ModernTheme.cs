/*
 * Builds a theme whose only child is a four-part Styles: generated accent resources, the Fluent
 * base, a light, dark or accent-derived mode part, and the modern styles, each loaded from an
 * avares resource. The accent colour is expanded into translucent, darker and lighter variants. In
 * Accent mode, a light or dark part is paired with a background taken from the accent. Changes to
 * Accent or Mode swap the affected slots in place, and resource lookups search the slots in a
 * fixed order of their own.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Media;
using Avalonia.Styling;
using BradaVan.Desktop.Extensions;
using BradaVan.Extensions;
using BradaVan.Visual;
using Color = System.Drawing.Color;

namespace BradaVan.Desktop;

/// <summary>
/// A theme that implements the Modern Windows 11 styles. It holds its parts in Loaded, which is
/// its only child.
/// </summary>
public class ModernTheme : Styles, IResourceNode {
    /// <summary>
    /// The alpha of this colour is ignored, because AccentStyle forces it to 255 before deriving
    /// any variant.
    /// </summary>
    public static readonly StyledProperty<Avalonia.Media.Color> AccentProperty =
        AvaloniaProperty.Register<ModernTheme, Avalonia.Media.Color>(nameof(Accent), Avalonia.Media.Color.FromUInt32(0x00_00_63_B1));

    /// <summary>
    /// With Accent, the choice between the light and dark parts follows how dark the accent's Dark1
    /// shade is.
    /// </summary>
    public static readonly StyledProperty<ThemeMode> ModeProperty =
        AvaloniaProperty.Register<ModernTheme, ThemeMode>(nameof(Mode), ThemeMode.Light);

    private static readonly Uri FluentThemeBaseUri = new("avares://BradaVan.Desktop/Resources/Fluent/FluentThemeBase.axaml");
    private static readonly Uri LightModeUri = new("avares://BradaVan.Desktop/Resources/Modes/Light.axaml");
    private static readonly Uri DarkModeUri = new("avares://BradaVan.Desktop/Resources/Modes/Dark.axaml");
    private static readonly Uri ModernThemeUri = new("avares://BradaVan.Desktop/Resources/ModernTheme.axaml");

    /// <summary>
    /// Positions of the parts inside Loaded; they must match the initializer order there, where
    /// slot 1 holds the Fluent base, which is reached through the fluent field instead.
    /// </summary>
    private const int AccentStyleIndex = 0;
    private const int ModeStyleIndex = 2;
    private const int ModernStyleIndex = 3;
    
    /// <summary>
    /// Cached accent resources, rebuilt only when the opaque accent differs from lastAccent.
    /// </summary>
    private Style? accentStyle;
    private readonly Uri? baseUri;
    private readonly IServiceProvider? provider;
    private readonly IStyle fluent;
    private readonly IStyle darkMode;
    private readonly IStyle lightMode;
    private readonly IStyle modern;
    /// <summary>
    /// Mode part for ThemeMode.Accent, rebuilt together with accentStyle; it stays null until
    /// AccentStyle is first read.
    /// </summary>
    private Styles? accentMode;
    private Color? lastAccent;
    private IStyle? loaded;

    /// <summary>
    /// Gets or sets the accent base color of the theme.
    /// </summary>
    public Avalonia.Media.Color Accent {
        get => GetValue(AccentProperty);
        set => SetValue(AccentProperty, value);
    }

    /// <summary>
    /// Gets or sets the theme mode of the theme.
    /// </summary>
    public ThemeMode Mode {
        get => GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    /// <summary>
    /// Built once on first read, which both constructors trigger. The AccentStyle entry comes
    /// before ModeStyle, so accentMode already exists when ModeStyle needs it.
    /// </summary>
    public IStyle Loaded {
        get {
            if (loaded is null) {
                loaded = new Styles {
                    AccentStyle,
                    fluent,
                    ModeStyle,
                    modern
                };
            }
            return loaded;
        }
    }

    private Style AccentStyle {
        get {
            // Forcing alpha to 255 makes the cache comparison and every derived shade depend on
            // RGB alone.
            Color color = Color.FromArgb(255, Accent.ToColor());
            if(accentStyle is null || lastAccent is null || lastAccent != color) {
                (double hue, double saturation, double value) = color.ToHSV();
                // Same RGB at alpha 204, 153, 102 and 51, that is 80, 60, 40 and 20 percent
                // opacity.
                Color color1 = ColorUtil.FromARGB(204, color.R, color.G, color.B);
                Color color2 = ColorUtil.FromARGB(153, color.R, color.G, color.B);
                Color color3 = ColorUtil.FromARGB(102, color.R, color.G, color.B);
                Color color4 = ColorUtil.FromARGB(51, color.R, color.G, color.B);
                // Dark shades keep hue and saturation and scale value, so a value v becomes
                // 0.726v, 0.536v and 0.298v. Light shades cut saturation to 70, 50 and 34 percent
                // while raising value by 6, 10 and 20 percent.
                Color darkColor1 = ColorUtil.FromHSV(hue, saturation, value * 0.726);
                Color darkColor2 = ColorUtil.FromHSV(hue, saturation, value * 0.536);
                Color darkColor3 = ColorUtil.FromHSV(hue, saturation, value * 0.298);
                Color lightColor1 = ColorUtil.FromHSV(hue, 0.7 * saturation, 1.06 * value);
                Color lightColor2 = ColorUtil.FromHSV(hue, 0.5 * saturation, 1.1 * value);
                Color lightColor3 = ColorUtil.FromHSV(hue, 0.34 * saturation, 1.2 * value);
                accentStyle = new Style {
                    Resources = {
                        ["SystemAccentColor"] = color.ToAvalonia(),
                        ["SystemAccentColor1"] = color1.ToAvalonia(),
                        ["SystemAccentColor2"] = color2.ToAvalonia(),
                        ["SystemAccentColor3"] = color3.ToAvalonia(),
                        ["SystemAccentColor4"] = color4.ToAvalonia(),
                        ["SystemAccentColorDark1"] = darkColor1.ToAvalonia(),
                        ["SystemAccentColorDark2"] = darkColor2.ToAvalonia(),
                        ["SystemAccentColorDark3"] = darkColor3.ToAvalonia(),
                        ["SystemAccentColorLight1"] = lightColor1.ToAvalonia(),
                        ["SystemAccentColorLight2"] = lightColor2.ToAvalonia(),
                        ["SystemAccentColorLight3"] = lightColor3.ToAvalonia(),
                        ["SystemAccentBrush"] = color.ToBrush(),
                        ["SystemAccentBrush1"] = color1.ToBrush(),
                        ["SystemAccentBrush2"] = color2.ToBrush(),
                        ["SystemAccentBrush3"] = color3.ToBrush(),
                        ["SystemAccentBrush4"] = color4.ToBrush(),
                        ["SystemAccentBrushDark1"] = darkColor1.ToBrush(),
                        ["SystemAccentBrushDark2"] = darkColor2.ToBrush(),
                        ["SystemAccentBrushDark3"] = darkColor3.ToBrush(),
                        ["SystemAccentBrushLight1"] = lightColor1.ToBrush(),
                        ["SystemAccentBrushLight2"] = lightColor2.ToBrush(),
                        ["SystemAccentBrushLight3"] = lightColor3.ToBrush()
                    }  
                };
                // A dark Dark1 selects the dark part; otherwise the light part is used.
                IStyle modeStyle = darkColor1.IsDark() ? darkMode : lightMode;
                // Placed after modeStyle so its keys win inside accentMode. It uses the computed
                // Dark1 as the background and makes Dark1 resolve to the base accent. Because the
                // mode slot is searched before the accent slot, these entries override the ones in
                // accentStyle.
                Style bgStyle = new() {
                    Resources = {
                        ["IdealBackgroundColor"] = darkColor1.ToAvalonia(),
                        ["IdealBackgroundBrush"] = darkColor1.ToBrush(),
                        ["SystemAccentColorDark1"] = color.ToAvalonia(),
                        ["SystemAccentBrushDark1"] = color.ToBrush()
                    }
                };
                accentMode = new Styles {
                    modeStyle,
                    bgStyle
                };
                // Recorded only after both accentStyle and accentMode are rebuilt, which keeps the
                // cache check at the top consistent.
                lastAccent = color;
            }
            return accentStyle;
        }
    }

    /// <summary>
    /// Accent mode needs accentMode, which exists once AccentStyle has been read; any other
    /// unlisted enum value throws ArgumentException.
    /// </summary>
    private IStyle ModeStyle => Mode switch {
        ThemeMode.Light => lightMode,
        ThemeMode.Dark => darkMode,
        ThemeMode.Accent => accentMode ?? throw new InvalidOperationException("Unable to get the accent mode Styles before the accent color is initialized"),
        _ => throw new ArgumentException($"Invalid modern theme mode: {Mode}")
    };
    
    /// <summary>
    /// Creates a <see cref="ModernTheme" /> instance.
    /// </summary>
    /// <param name="baseUri">The base URL for the XAML context.</param>
    public ModernTheme(Uri? baseUri = null) {
        // Without a given base, the modern theme resource serves as the context for resolving
        // includes. Leaving provider null sends IncludeStyle down its base-URI branch.
        this.baseUri = baseUri ?? ModernThemeUri;
        provider = null;
        fluent = IncludeStyle(FluentThemeBaseUri);
        lightMode = IncludeStyle(LightModeUri);
        darkMode = IncludeStyle(DarkModeUri);
        modern = IncludeStyle(ModernThemeUri);
        // Must follow the field assignments, since building Loaded reads fluent, both mode parts
        // and modern.
        Add(Loaded);
    }

    /// <summary>
    /// Creates a <see cref="ModernTheme" /> instance.
    /// </summary>
    /// <param name="provider">An <see cref="IServiceProvider" /> that provides an <see cref="IUriContext" />.</param>
    public ModernTheme(IServiceProvider provider) {
        // With no base URI, every include resolves through the provider, and a null provider makes
        // IncludeStyle throw.
        baseUri = null;
        this.provider = provider;
        fluent = IncludeStyle(FluentThemeBaseUri);
        lightMode = IncludeStyle(LightModeUri);
        darkMode = IncludeStyle(DarkModeUri);
        modern = IncludeStyle(ModernThemeUri);
        Add(Loaded);
    }

    /// <summary>
    /// Looks in the modern and mode parts, then in the accent part before the fluent base, whose
    /// own accent colours the accent part replaces; the collection itself asks the last part first.
    /// </summary>
    bool IResourceNode.TryGetResource(object key, ThemeVariant? theme, out object? value) {
        // The cast holds because Loaded only ever returns the Styles built in its getter.
        var styles = (Styles)Loaded;
        return styles[ModernStyleIndex].TryGetResource(key, theme, out value)
               || styles[ModeStyleIndex].TryGetResource(key, theme, out value)
               || styles[AccentStyleIndex].TryGetResource(key, theme, out value)
               || fluent.TryGetResource(key, theme, out value);
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change) {
        base.OnPropertyChanged(change);
        if (Loaded is not Styles styles) 
            return;
        // Changing the accent also rebuilds accentMode, so in Accent mode the mode slot is
        // replaced too.
        if (change.Property == AccentProperty)
            styles[AccentStyleIndex] = AccentStyle;
        // Runs after the accent slot update, so in Accent mode ModeStyle reads the accentMode just
        // rebuilt. A change to Mode alone reuses the existing parts, for example darkMode when
        // switching to Dark.
        if (change.Property == ModeProperty || (change.Property == AccentProperty && Mode == ThemeMode.Accent))
            styles[ModeStyleIndex] = ModeStyle;
    }
        
    private StyleInclude IncludeStyle(Uri uri) {
        // A base URI takes precedence over a provider. Each include keeps its absolute Source,
        // with the base or the provider serving only as its context.
        if (baseUri != null) {
            return new StyleInclude(baseUri)
            {
                Source = uri
            };
        } else if (provider != null) {
            return new StyleInclude(provider)
            {
                Source = uri
            };
        } else {
            throw new InvalidOperationException("Unable to get context base URI.");
        }
    }
}
