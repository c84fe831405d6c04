/*
 * A window base class that extends its client area into the title bar, requests an acrylic-blur
 * backdrop and exposes styled brush properties for the title and caption buttons in active and
 * non-active states, some with light and dark variants. Setting WindowIcon stores the image and,
 * for bitmaps, turns it into the native window Icon. A class handler registered in the static
 * constructor mirrors StartupLocation into WindowStartupLocation. Applying the template attaches
 * the ModernCaptionButtons part to the window.
 */
using System;
using System.Drawing;
using System.IO;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using BradaVan.Windows;

namespace BradaVan.Desktop.Controls;

public class AppWindow : Window
{
	/// <summary>
	/// Holds any IImage, but the setter only updates the native Icon when the value is a Bitmap.
	/// </summary>
	public static readonly AvaloniaProperty<IImage?> WindowIconProperty =
		AvaloniaProperty.Register<AppWindow, IImage?>(nameof(WindowIcon));

	public static readonly AvaloniaProperty<bool> ShowIconProperty =
		AvaloniaProperty.Register<AppWindow, bool>(nameof(ShowIcon), true);

	public static readonly AvaloniaProperty<bool> CanCloseProperty =
		AvaloniaProperty.Register<AppWindow, bool>(nameof(CanClose), true);

	public static readonly AvaloniaProperty<bool> CanMinimizeProperty =
		AvaloniaProperty.Register<AppWindow, bool>(nameof(CanMinimize), true);

	/// <summary>
	/// Changing StartupLocation copies it into WindowStartupLocation through the property-changed
	/// handler.
	/// </summary>
	public static readonly AvaloniaProperty<WindowStartupLocation> StartupLocationProperty =
		AvaloniaProperty.Register<AppWindow, WindowStartupLocation>(nameof(StartupLocation));

	/// <summary>
	/// The brush properties below are registered by literal name with no CLR accessor in this
	/// class, so styles and templates set and read them by property.
	/// </summary>
	public static readonly AvaloniaProperty<IBrush?> TitleForegroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("TitleForeground");

	public static readonly AvaloniaProperty<IBrush?> NonActiveTitleForegroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("NonActiveTitleForeground");

	public static readonly AvaloniaProperty<IBrush?> TitleBackgroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("TitleBackground");

	public static readonly AvaloniaProperty<IBrush?> NonActiveTitleBackgroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("NonActiveTitleBackground");

	public static readonly AvaloniaProperty<IBrush?> CommandsForegroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsForeground");

	public static readonly AvaloniaProperty<IBrush?> NonActiveCommandsForegroundProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("NonActiveCommandsForeground");

	public static readonly AvaloniaProperty<IBrush?> CommandsMouseOverBgProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsMouseOverBg");

	public static readonly AvaloniaProperty<IBrush?> CommandsMouseOverBgLightProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsMouseOverBgLight");

	public static readonly AvaloniaProperty<IBrush?> CommandsMouseOverBgDarkProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsMouseOverBgDark");

	public static readonly AvaloniaProperty<IBrush?> NonActiveCommandsMouseOverBgProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("NonActiveCommandsMouseOverBg");

	public static readonly AvaloniaProperty<IBrush?> CommandsMouseOverFgProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsMouseOverFg");

	public static readonly AvaloniaProperty<IBrush?> NonActiveCommandsMouseOverFgProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("NonActiveCommandsMouseOverFg");

	public static readonly AvaloniaProperty<IBrush?> CommandsPressedBgProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsPressedBg");

	public static readonly AvaloniaProperty<IBrush?> CommandsPressedBgLightProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsPressedBgLight");

	public static readonly AvaloniaProperty<IBrush?> CommandsPressedBgDarkProperty =
		AvaloniaProperty.Register<AppWindow, IBrush?>("CommandsPressedBgDark");

	/// <summary>
	/// The type check makes this a no-op for any object that is not an AppWindow.
	/// </summary>
	private static void UpdateStartupLocation(AvaloniaObject element, bool flag)
	{
		if (element is AppWindow window)
			window.WindowStartupLocation = window.StartupLocation;
	}

	public IImage? WindowIcon
	{
		get => GetValue(WindowIconProperty) as IImage;
		set
		{
			SetValue(WindowIconProperty, value);

			// Other IImage kinds are stored in the property but leave the native Icon unchanged.
			if (value is Bitmap bitmap)
			{
				using Stream stream = new MemoryStream();

				bitmap.Save(stream);
				// Save leaves the stream at its end, so it is rewound before the icon reads it;
				// without this the icon would be built from no data.
				stream.Position = 0;

				Icon = new(stream);
			}
		}
	}

	public bool ShowIcon
	{
		// An unset or non-bool value reads as false here, even though the registered default is
		// true.
		get => GetValue(ShowIconProperty) as bool? == true;
		set => SetValue(ShowIconProperty, value);
	}

	public bool CanClose
	{
		get => GetValue(CanCloseProperty) as bool? == true;
		set => SetValue(CanCloseProperty, value);
	}

	public bool CanMinimize
	{
		get => GetValue(CanMinimizeProperty) is true;
		set => SetValue(CanMinimizeProperty, value);
	}

	public WindowStartupLocation StartupLocation
	{
		// An unset or non-enum value falls back to default(WindowStartupLocation).
		get => GetValue(StartupLocationProperty) as WindowStartupLocation? ?? default;
		set => SetValue(StartupLocationProperty, value);
	}

	/// <summary>
	/// Subclasses are styled under the AppWindow key, so a control theme keyed on AppWindow applies
	/// to every one of them.
	/// </summary>
	protected override Type StyleKeyOverride => typeof(AppWindow);

	static AppWindow()
	{
		// Fires for every change on any AppWindow, including values set in markup, so
		// WindowStartupLocation follows StartupLocation.
		StartupLocationProperty.Changed.AddClassHandler<AppWindow>((window, _) => UpdateStartupLocation(window, true));
	}

	/// <summary>
	/// The caption buttons of the template act on this window.
	/// </summary>
	protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
	{
		base.OnApplyTemplate(e);
		// With the null-conditional call, a template lacking PART_CaptionButtons simply leaves no
		// buttons attached.
		e.NameScope.Find<ModernCaptionButtons>("PART_CaptionButtons")?.Attach(this);
	}

	public AppWindow()
	{
		// Lets the template draw its own title bar and caption buttons over the area the system
		// decorations would use.
		ExtendClientAreaToDecorationsHint = true;
		TransparencyLevelHint = new[] { WindowTransparencyLevel.AcrylicBlur };
	}
}
