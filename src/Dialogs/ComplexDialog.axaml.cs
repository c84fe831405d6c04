/*
 * Builds a message dialog with a main text, an optional subtitle, collapsible details, an optional
 * check box and a set of options, and reports which option was picked. The static Show and
 * ShowOption entry points move onto the UI thread when needed, construct the dialog and await
 * Dialog<T>.Show. The Localized variants first pull the app's I18nManager. The constructor fills
 * the controls and turns each DialogOption into a button or a command tile, and OnHostAttached
 * later adjusts title visibility and icon colours to suit the host. Clicking any option calls
 * OnButtonClicked, which closes the dialog with a ComplexDialogResult holding the option name and
 * the check box state.
 */
using System;
using System.Reactive;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Avalonia.Media;
using Avalonia.Styling;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Extensions;
using Projektanker.Icons.Avalonia;
using BradaVan.Visual;

namespace BradaVan.Desktop.Dialogs
{
    public partial class ComplexDialog : Dialog<ComplexDialogResult>
    {
        /// <summary>
        /// Same as the i18n overload but with no localization, so message, title and subtitle are
        /// shown exactly as given.
        /// </summary>
        public static Task<string> Show(Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, params DialogOption[] options)
        {
            return Show(null, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, options);
        }
        
        public static Task<string> Show(I18nManager? i18n, Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, params DialogOption[] options)
        {
            // Off the UI thread the whole call is posted again through InvokeAsync. On the UI
            // thread the dialog is built and shown directly.
            if (Dispatcher.UIThread.CheckAccess())
            {
                // Adapts the Task<ComplexDialogResult> from Dialog<T>.Show into a Task<string>
                // that carries only the option name.
                var taskSource = new TaskCompletionSource<string>();
                // If the dialog ends without a ComplexDialogResult (result is null), the task
                // completes with null.
                new ComplexDialog(i18n, message, title, subtitle, icon, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, null, options)
                    .Show(parent)
                    .ContinueWith(t => taskSource.SetResult(t.Result?.SelectedOption!));
                return taskSource.Task;
            }
            
            // The lambda returns the inner Task<string>, so the returned task carries the selected
            // option name rather than just marking the dispatch.
            return Dispatcher.UIThread.InvokeAsync(() => Show(i18n, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, options), DispatcherPriority.Normal);
        }

        /// <summary>
        /// Unlike Show, this returns the whole ComplexDialogResult, so callers can read
        /// CheckboxChecked. A checkBoxText that is null or whitespace hides the check box.
        /// </summary>
        public static Task<ComplexDialogResult> ShowOption(Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, string? checkBoxText = null, params DialogOption[] options)
        {
            return ShowOption(null, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, checkBoxText, options);
        }
        
        public static Task<ComplexDialogResult> ShowOption(I18nManager? i18n, Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, string? checkBoxText = null, params DialogOption[] options)
        {
            // On the UI thread the Dialog<ComplexDialogResult> task is returned as is. Otherwise
            // the call runs itself again on the UI thread.
            if (Dispatcher.UIThread.CheckAccess())
                return new ComplexDialog(i18n, message, title, subtitle, icon, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, checkBoxText, options).Show(parent);
            return Dispatcher.UIThread.InvokeAsync(() => ShowOption(i18n, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, checkBoxText, options), DispatcherPriority.Normal);
        }

        public static Task<string> ShowLocalized(Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, params DialogOption[] options)
        {
            // Uses the running app's I18nManager. When DesktopApp.Current is null, this behaves
            // like the unlocalized Show.
            return Show(DesktopApp.Current?.I18n, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, options);
        }
        
        public static Task<ComplexDialogResult> ShowOptionLocalized(Control parent, string message, string title, DialogIcon icon = DialogIcon.Information, string? subtitle = null, string? details = null, bool detailsExpanded = false, string? detailsExpandedText = null, string? detailsCollapsedText = null, string? checkBoxText = null, params DialogOption[] options)
        {
            // Same fallback as ShowLocalized: with no current app, nothing is localized.
            return ShowOption(DesktopApp.Current?.I18n, parent, message, title, icon, subtitle, details, detailsExpanded, detailsExpandedText, detailsCollapsedText, checkBoxText, options);
        }
        
        #region Public properties
        public string? Subtitle
        {
            get => SubtitleText.Text;
            set => SubtitleText.Text = value;
        }

        public string Text
        {
            get => MainText.Text;
            set => MainText.Text = value;
        }

        public string? Details
        {
            get => DetailsText.Text;
            set => DetailsText.Text = value;
        }
        
        /// <summary>
        /// The expanded state is just the visibility of DetailsText, so setting it does not change
        /// the toggle label or the arrow icon. The constructor and OnDetailsToggled set those.
        /// </summary>
        public bool DetailsExpanded
        {
            get => DetailsText.IsVisible;
            set => DetailsText.IsVisible = value;
        }

        /// <summary>
        /// Labels for the details toggle. If left null, the constructor fills them with localized
        /// text or English defaults.
        /// </summary>
        public string? DetailsExpandedText
        {
            get;
            set;
        }

        public string? DetailsCollapsedText
        {
            get;
            set;
        }

        /// <summary>
        /// Reads back null whenever Content holds something other than a string.
        /// </summary>
        public string? CheckBoxText
        {
            get => CheckBox.Content as string;
            set => CheckBox.Content = value;
        }

        /// <summary>
        /// An indeterminate (null) check state counts as unchecked.
        /// </summary>
        public bool CheckBoxChecked
        {
            get => CheckBox.IsChecked ?? false;
            set => CheckBox.IsChecked = value;
        }

        /// <summary>
        /// The glyph is picked from this only in the constructor. Later changes affect only the
        /// colour key in OnHostAttached and the sound in OnDialogOpened.
        /// </summary>
        public DialogIcon Icon
        {
            get;
            set;
        }
        #endregion
        
        /// <summary>
        /// Glyph used for elevation icons on both plain buttons and command tiles.
        /// </summary>
        private const string ElevationIcon = "fa-shield-halved";
        /// <summary>
        /// Shield icons inside plain buttons, kept so OnHostAttached can colour them once the host
        /// is known.
        /// </summary>
        private readonly List<Icon> shieldIcons = new List<Icon>();
        public ComplexDialog()
        {
            // Only the XAML previewer may use the parameterless constructor; at run time it
            // throws.
            if (!Design.IsDesignMode)
                throw new InvalidOperationException("This constructor should only be used by the designer");
            InitializeComponent(true);
        }
        
        /// <summary>
        /// Fills the controls in order: texts, details, check box, options, icon, then toggle
        /// labels. The labels come last because they depend on DetailsExpanded and on the i18n
        /// fallback.
        /// </summary>
        public ComplexDialog(I18nManager? i18n, string message, string title, string? subtitle, DialogIcon icon, string? details, bool detailsExpanded, string? detailsExpandedText, string? detailsCollapsedText, string? checkBoxText, params DialogOption[] options)
        {
            InitializeComponent(true);

            // With i18n present, message and title act as lookup keys. For example, title "Error"
            // is looked up as "Dialog.Title.Error".
            Text = i18n is not null ? i18n.Localize($"Dialog.{message}") : message;
            Title = i18n is not null ? i18n.Localize($"Dialog.Title.{title}") : title;
            // A null subtitle stays null even when i18n is set, so no key is looked up.
            Subtitle = subtitle is not null && i18n is not null ? i18n.Localize($"Dialog.Subtitle.{subtitle}") : subtitle;
            Icon = icon;
            Details = details;
            DetailsExpanded = detailsExpanded;
            DetailsExpandedText = detailsExpandedText;
            DetailsCollapsedText = detailsCollapsedText;
            CheckBoxText = checkBoxText;
            // The details toggle and the check box are hidden when their text is null, empty or
            // whitespace.
            ShowDetails.IsVisible = !string.IsNullOrWhiteSpace(Details);
            CheckBox.IsVisible = !string.IsNullOrWhiteSpace(CheckBoxText);
                
            // With no options a single "Ok" button is added, so the dialog always has at least one
            // option that closes it.
            if (options.Length == 0)
                AddOption(new DialogButton("Ok"), i18n);
            else
                foreach (var option in options)
                    AddOption(option, i18n);
            // Commands holds only command tiles, so the panel is hidden when every option is a
            // plain button.
            Commands.IsVisible = Commands.Children.Count > 0;

            // Any other DialogIcon value leaves IconImage.Value untouched.
            if (Icon == DialogIcon.Shield)
                IconImage.Value = "fa-shield-halved";
            else if (Icon == DialogIcon.Information)
                IconImage.Value = "mdi-information";
            else if (Icon == DialogIcon.Error)
                IconImage.Value = "mdi-alert-octagon";
            else if (Icon == DialogIcon.Warning)
                IconImage.Value = "mdi-alert-circle";

            // Without a passed i18n, falls back to this.GetI18n() for the toggle labels only.
            // Message, title and subtitle were already set unlocalized above.
            i18n ??= this.GetI18n();
            if (DetailsText is not null)
            {
                // Fills only labels the caller left null, so explicit texts take precedence over
                // the Label.Details lookups.
                DetailsCollapsedText ??= i18n is not null ? i18n.Localize("Label.DetailsCollapsed") : "Show details";
                DetailsExpandedText ??= i18n is not null ? i18n.Localize("Label.DetailsExpanded") : "Hide details";
                // The label matches the starting state: the expanded text when details are
                // visible, the collapsed text otherwise.
                ShowDetailsLabel.Content = DetailsExpanded ? DetailsExpandedText : DetailsCollapsedText;
            }
        }

        /// <summary>
        /// A button goes to the button row, keeping its shield icon for OnHostAttached; a command
        /// becomes a tile. Both close the dialog with the option's name, their text localized
        /// under "Button." when i18n is given.
        /// </summary>
        private void AddOption(DialogOption option, I18nManager? i18n)
        {
            // The lookup key is "Button." plus the name, for example "Button.Cancel".
            // OnButtonClicked still reports the unlocalized name.
            string text = i18n is not null ? i18n.Localize($"Button.{option.Name}") : option.Name;
            if (option is DialogCommand command)
            {
                var tile = new CommandButton { Header = text, Info = command.Info };
                // Command tiles receive the glyph name directly, and OnHostAttached does not
                // recolour them.
                if (command.UseElevationIcon)
                    tile.Icon = ElevationIcon;
                tile.Click += (_, _) => OnButtonClicked(option.Name);
                Commands.Children.Add(tile);
            }
            else
            {
                var button = new Button { Content = text };
                // Elevated buttons replace the plain text content with a row holding the shield
                // icon and the text.
                if (option is DialogButton { UseElevationIcon: true })
                {
                    var shield = new Icon { Value = ElevationIcon };
                    shieldIcons.Add(shield);
                    button.Content = new StackPanel
                    {
                        Orientation = Orientation.Horizontal,
                        Spacing = 6,
                        Children = { shield, new TextBlock { Text = text } }
                    };
                }
                button.Click += (_, _) => OnButtonClicked(option.Name);
                ButtonPanel.Children.Add(button);
            }
        }

        protected override void OnHostAttached(IDialogHost host)
        {
            base.OnHostAttached(host);
            if (host is null)
                return;

            // Hosts that draw the title themselves (DialogEmbedTitle false) hide the in-dialog
            // title.
            TitleText.IsVisible = host.DialogEmbedTitle;

            // Coloured hosts use a brush per icon kind; for example, DialogIcon.Warning looks up
            // "WarningDialogBrush". Other hosts use a neutral base brush. A resource reference
            // keeps the colour following theme changes.
            if (host.DialogUseColoredIcons)
                IconImage.SetResourceReference(TemplatedControl.ForegroundProperty, Icon.ToString() + "DialogBrush");
            else
                IconImage.SetResourceReference(TemplatedControl.ForegroundProperty, "SystemControlBackgroundBaseHighBrush");
            
            // In uncoloured hosts the local value is cleared, so shield icons fall back to the
            // button's own foreground.
            foreach (var icon in shieldIcons)
                if (host.DialogUseColoredIcons)
                    icon.SetResourceReference(TemplatedControl.ForegroundProperty, "ShieldDialogBrush");
                else
                    icon.ClearValue(TemplatedControl.ForegroundProperty);
        }

        protected override void OnTitleChanged(string title)
        {
            base.OnTitleChanged(title);
            // Copies the title into TitleText, which is visible only when the host embeds the
            // title.
            TitleText.Content = title;
        }

        /// <summary>
        /// Plays a system sound that matches the icon. Shield dialogs stay silent.
        /// </summary>
        private void OnDialogOpened(object sender, EventArgs e)
        {
            if (Icon == DialogIcon.Information)
                DesktopPlatform.PlaySound(SystemSounds.Asterisk, true);
            else if (Icon is DialogIcon.Error or DialogIcon.Warning)
                DesktopPlatform.PlaySound(SystemSounds.Hand, true);
        }

        /// <summary>
        /// Flips the details visibility and keeps label and arrow in step: the arrow points down
        /// while collapsed and up while expanded.
        /// </summary>
        private void OnDetailsToggled(object sender, RoutedEventArgs e)
        {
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
        /// The check box is read at click time. Close(T) stores the result before closing, so the
        /// pending Show task receives it.
        /// </summary>
        private void OnButtonClicked(string name)
        {
            this.Close(new ComplexDialogResult(name, CheckBoxChecked));
        }
    }

    /// <summary>
    /// Outcome of a ComplexDialog: the Name of the clicked option (not its localized text) and
    /// whether the check box was ticked.
    /// </summary>
    public class ComplexDialogResult
    {
        public string SelectedOption
        {
            get;
        }
        
        public bool CheckboxChecked
        {
            get;
        }

        public ComplexDialogResult(string selectedOption, bool checkboxChecked)
        {
            SelectedOption = selectedOption;
            CheckboxChecked = checkboxChecked;
        }
    }
}
