/*
 * Builds a modal message box on Dialog<DialogStandardResult>: the main constructor fills the text,
 * title, subtitle and optional details, picks an icon glyph and creates a button for each set flag
 * of DialogButtons, each closing the dialog with the matching result. The static Show overloads
 * construct the dialog through Dispatcher.UIThread.Execute and return the task of showing it on
 * the parent control; ShowLocalized takes the I18nManager of the current DesktopApp. When a host
 * attaches, it decides whether the title text is embedded and whether the icon is tinted with a
 * per-icon brush. Opening plays a system sound for some icons, and the details toggle swaps the
 * arrow glyph, label and details visibility.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using BradaVan.Desktop.Extensions;
using BradaVan.Windows;
using static BradaVan.Windows.WindowsSystem;

namespace BradaVan.Desktop.Dialogs;

public partial class MessageDialog : Dialog<DialogStandardResult>
{
	public string Subtitle
	{
		get => SubtitleText.Text;
		set => SubtitleText.Text = value;
	}

	public string Text
	{
		get => MainText.Text;
		set => MainText.Text = value;
	}

	public string Details
	{
		get => DetailsText.Text;
		set => DetailsText.Text = value;
	}

	/// <summary>
	/// Reads and writes the visibility of DetailsText directly, so it stays in step with the toggle
	/// handler.
	/// </summary>
	public bool DetailsExpanded
	{
		get => DetailsText.IsVisible;
		set => DetailsText.IsVisible = value;
	}

	/// <summary>
	/// Label shown on the toggle while details are visible; DetailsCollapsedText is shown while
	/// they are hidden.
	/// </summary>
	public string? DetailsExpandedText
	{ get; set; }

	public string? DetailsCollapsedText
	{ get; set; }

	public DialogButtons Buttons
	{ get; set; }

	public DialogIcon Icon
	{ get; set; }

	public MessageDialog()
	{
		if (!Design.IsDesignMode)
			throw new InvalidOperationException("This constructor should only be used by the designer");

		InitializeComponent();
	}

	/// <summary>
	/// With i18n the message, title and subtitle are keys under the "Dialog.", "Dialog.Title." and
	/// "Dialog.Subtitle." prefixes and the button labels keys under "Button.", as in ComplexDialog.
	/// </summary>
	public MessageDialog(I18nManager? i18n, string message, string title, string? subtitle, DialogIcon icon,
	                     DialogButtons buttons, string? details, bool detailsExpanded, string? detailsExpandedText,
	                     string? detailsCollapsedText)
	{
		InitializeComponent();

		Text = i18n is not null ? i18n.Localize($"Dialog.{message}") : message;
		Title = i18n is not null ? i18n.Localize($"Dialog.Title.{title}") : title;
		// Localized only when both a subtitle and an i18n manager exist; a null subtitle stays
		// null.
		Subtitle = subtitle is not null && i18n is not null ? i18n.Localize($"Dialog.Subtitle.{subtitle}") : subtitle;
		Icon = icon;
		Buttons = buttons;
		Details = details;
		DetailsExpanded = detailsExpanded;
		// An explicit text wins over localization; without i18n the English fallbacks "Hide
		// details" and "Show details" are used.
		DetailsExpandedText = detailsExpandedText ?? (i18n is not null ? i18n.Localize("Label.DetailsExpanded") : "Hide details");
		DetailsCollapsedText = detailsCollapsedText ?? (i18n is not null ? i18n.Localize("Label.DetailsCollapsed") : "Show details");
		// The toggle is hidden for null, empty or whitespace-only details.
		ShowDetails.IsVisible = !string.IsNullOrWhiteSpace(details);
		ShowDetailsLabel.Content = DetailsExpanded ? DetailsExpandedText : DetailsCollapsedText;

		// Any other icon value leaves IconImage.Value as set in markup.
		if (Icon == DialogIcon.Shield)
			IconImage.Value = "fa-shield-halved";
		else if (Icon == DialogIcon.Information)
			IconImage.Value = "mdi-information";
		else if (Icon == DialogIcon.Error)
			IconImage.Value = "mdi-alert-octagon";
		else if (Icon == DialogIcon.Warning)
			IconImage.Value = "mdi-alert-circle";

		// One button per flag, in the order of the flags.
		foreach (DialogButtons button in Enum.GetValues<DialogButtons>())
		{
			// For Yes | No, two buttons are added, labelled with the keys Button.Yes and Button.No
			// when localized, or Yes and No otherwise.
			if (!buttons.HasFlag(button))
				continue;
			var control = new Button { Content = i18n is not null ? i18n.Localize($"Button.{button}") : button.ToString() };
			// Each foreach iteration has its own button variable, so each handler closes with its
			// own flag.
			control.Click += (_, _) => OnButtonClicked(button);
			ButtonPanel.Children.Add(control);
		}
	}

	/// <summary>
	/// Without an i18n manager, message, title and subtitle are shown as given.
	/// </summary>
	public static Task<DialogStandardResult> Show(Control parent, string message, string title,
	                                              DialogIcon icon = DialogIcon.Information,
	                                              DialogButtons buttons = DialogButtons.Ok, string? subtitle = null,
	                                              string? details = null, bool detailsExpanded = false,
	                                              string? detailsExpandedText = null,
	                                              string? detailsCollapsedText = null) =>
		Show(null, parent, message, title, icon, buttons, subtitle, details, detailsExpanded, detailsExpandedText,
		     detailsCollapsedText);

	public static Task<DialogStandardResult> Show(I18nManager? i18n, Control parent, string message, string title,
	                                              DialogIcon icon = DialogIcon.Information,
	                                              DialogButtons buttons = DialogButtons.Ok, string? subtitle = null,
	                                              string? details = null, bool detailsExpanded = false,
	                                              string? detailsExpandedText = null,
	                                              string? detailsCollapsedText = null) =>
		Dispatcher.UIThread.Execute(() =>
			                            new MessageDialog(i18n, message, title, subtitle, icon, buttons, details,
			                                              detailsExpanded, detailsExpandedText, detailsCollapsedText)
				                            .Show(parent));

	/// <summary>
	/// When DesktopApp.Current is null, the i18n argument is null and the texts are shown
	/// unlocalized.
	/// </summary>
	public static Task<DialogStandardResult> ShowLocalized(Control parent, string message, string title,
	                                                       DialogIcon icon = DialogIcon.Information,
	                                                       DialogButtons buttons = DialogButtons.Ok,
	                                                       string? subtitle = null, string? details = null,
	                                                       bool detailsExpanded = false,
	                                                       string? detailsExpandedText = null,
	                                                       string? detailsCollapsedText = null) =>
		Show(DesktopApp.Current?.I18n, parent, message, title, icon, buttons, subtitle, details, detailsExpanded,
		     detailsExpandedText, detailsCollapsedText);

	protected override void OnHostAttached(IDialogHost? host)
	{
		base.OnHostAttached(host);

		if (host is null)
			return;

		TitleText.IsVisible = host.DialogEmbedTitle;

		// The resource key is built from the icon name, so Error uses "ErrorDialogBrush"; a
		// resource reference keeps the tint following theme changes.
		if (host.DialogUseColoredIcons)
			IconImage.SetResourceReference(TemplatedControl.ForegroundProperty, Icon.ToString() + "DialogBrush");
		else
			IconImage.SetResourceReference(TemplatedControl.ForegroundProperty, "SystemControlBackgroundBaseHighBrush");
	}

	protected override void OnTitleChanged(string? title)
	{
		base.OnTitleChanged(title);

		TitleText.Content = title;
	}

	private void OnDialogOpened(object? sender, EventArgs e)
	{
		// Shield and any other icon play no sound.
		if (Icon == DialogIcon.Information)
			DesktopPlatform.PlaySound(SystemSounds.Asterisk, true);

		else if (Icon is DialogIcon.Error or DialogIcon.Warning)
			DesktopPlatform.PlaySound(SystemSounds.Hand, true);
	}

	private void OnDetailsToggled(object? sender, RoutedEventArgs e)
	{
		// The current visibility decides the direction, so each click flips details, glyph and
		// label together.
		if (DetailsText.IsVisible)
		{
			ShowDetailsIcon.Value = "fa-arrow-alt-circle-down";
			ShowDetailsLabel.Content = DetailsCollapsedText;
			DetailsText.IsVisible = false;
		}
		else
		{
			ShowDetailsIcon.Value = "fa-arrow-alt-circle-up";
			ShowDetailsLabel.Content = DetailsExpandedText;
			DetailsText.IsVisible = true;
		}
	}

	/// <summary>
	/// A flag with no branch here leaves the dialog open.
	/// </summary>
	private void OnButtonClicked(DialogButtons button)
	{
		if (button == DialogButtons.Ok)
			Close(DialogStandardResult.Ok);
		else if (button == DialogButtons.Yes)
			Close(DialogStandardResult.Yes);
		else if (button == DialogButtons.No)
			Close(DialogStandardResult.No);
		else if (button == DialogButtons.Cancel)
			Close(DialogStandardResult.Cancel);
		else if (button == DialogButtons.Retry)
			Close(DialogStandardResult.Retry);
		else if (button == DialogButtons.Close)
			Close(DialogStandardResult.Close);
	}
}
