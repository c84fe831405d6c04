using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;

namespace BradaVan.Desktop.Dialogs;

/// <summary>
/// Represents a command tile button.
/// </summary>
public class CommandButton : UserControl
{
    /// <summary>
    /// A reference to this command button.
    /// </summary>
    internal UserControl ThisControl;

    /// <summary>
    /// The <see cref="StyledProperty{TValue}"/> for <see cref="Icon"/>.
    /// </summary>
    public static readonly AvaloniaProperty<string> IconProperty =
        AvaloniaProperty.Register<CommandButton, string>(nameof(Icon), defaultValue: "fa-arrow-right");

    /// <summary>
    /// The <see cref="StyledProperty{TValue}"/> for <see cref="Header"/>.
    /// </summary>
    public static readonly AvaloniaProperty<string?> HeaderProperty =
        AvaloniaProperty.Register<CommandButton, string?>(nameof(Header), defaultValue: null);

    /// <summary>
    /// The <see cref="StyledProperty{TValue}"/> for <see cref="Info"/>.
    /// </summary>
    public static readonly AvaloniaProperty<string?> InfoProperty =
        AvaloniaProperty.Register<CommandButton, string?>(nameof(Info), defaultValue: null);

    /// <summary>
    /// Invoked when this control is clicked.
    /// </summary>
    public event EventHandler? Click;

    /// <summary>
    /// Gets or sets the icon.
    /// </summary>
    public string Icon
    {
        // A null icon reads back as an empty string, never null.
        get => GetValue(IconProperty) as string ?? "";
        set => SetValue(IconProperty, value);
    }

    /// <summary>
    /// Gets or sets the header.
    /// </summary>
    public string? Header
    {
        get => GetValue(HeaderProperty) as string;
        set => SetValue(HeaderProperty, value);
    }

    /// <summary>
    /// Gets or sets the info.
    /// </summary>
    public string? Info
    {
        get => GetValue(InfoProperty) as string;
        set => SetValue(InfoProperty, value);
    }

    /// <summary>
    /// Initializes a new <see cref="CommandButton"/>.
    /// </summary>
    public CommandButton()
    {
        // The XAML must load before ThisControl can be found.
        InitializeComponent();
    }
    /// <summary>
    /// Re-raises the tile's routed click as this control's Click, with the control as sender.
    /// </summary>
    private void OnTileClicked(object sender, RoutedEventArgs e)
    {
        Click?.Invoke(this, e);
    }

    /// <summary>
    /// Loads the XAML component.
    /// </summary>
    /// <param name="loadXaml">True to load the XAML now, otherwise false.</param>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
            AvaloniaXamlLoader.Load(this);

        ThisControl = this.FindControl<UserControl>("ThisControl")!;
    }
}
