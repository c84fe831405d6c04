/*
 * Tests the I18nManager localization helpers on LocalizedView, whose XAML exposes a Save button
 * and a Hint text block. Setting a manager on the window or on the application updates the view's
 * texts. Without a manager the key itself is shown. SetLocalizedValue fills format arguments.
 */
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using BradaVan.Desktop.Extensions;
using Xunit;

namespace BradaVan.Desktop.Tests;

public partial class LocalizedView : UserControl
{
    public LocalizedView() => InitializeComponent();
}

public class LocalizationTests
{
    /// <summary>
    /// Each manager adds its suffix to every message, so the asserts can tell which language is in
    /// effect.
    /// </summary>
    private static I18nManager Language(string suffix) => new(new Dictionary<string, string>
    {
        ["Button.Save"] = "Save" + suffix,
        ["Button.Tip.Save"] = "Saves the file" + suffix,
        ["TextBlock.Text"] = "Hint" + suffix,
        ["Files.Count"] = "{0} files" + suffix
    });

    [AvaloniaFact]
    public void I18nInXamlFollowsTheReplacedResource()
    {
        var view = new LocalizedView();
        var window = new Window { Content = view };
        window.SetI18n(Language(" (en)"));
        window.Show();

        Assert.Equal("Save (en)", view.Save.Content);
        Assert.Equal("Saves the file (en)", ToolTip.GetTip(view.Save));
        Assert.Equal("Hint (en)", view.Hint.Text);

        // Replacing the manager after the window is shown updates the texts already displayed.
        window.SetI18n(Language(" (fr)"));
        Assert.Equal("Save (fr)", view.Save.Content);
        Assert.Equal("Hint (fr)", view.Hint.Text);
    }

    [AvaloniaFact]
    public void I18nComesFromTheApplicationAndShowsTheKeyWithoutAMessage()
    {
        var view = new LocalizedView();
        var window = new Window { Content = view };
        window.Show();
        Assert.Equal("Button.Save", view.Save.Content);
        Assert.Null(view.GetI18n());

        var i18n = Language("");
        // The application-level manager is stored in the application's resources under "I18n",
        // which is removed at the end so later tests start without it.
        Application.Current!.SetI18n(i18n);
        Assert.Equal("Save", view.Save.Content);
        Assert.Same(i18n, view.GetI18n());
        // Localize returns the key itself when the dictionary has no entry for it.
        Assert.Equal("Unknown.Key", i18n.Localize("Unknown.Key"));
        Application.Current.Resources.Remove("I18n");
    }

    [AvaloniaFact]
    public void SetLocalizedValueFormatsItsArguments()
    {
        var text = new TextBlock();

        // The "{0} files" entry is formatted with 3 as its argument.
        text.SetLocalizedValue(TextBlock.TextProperty, Language(""), "Files.Count", 3);

        Assert.Equal("3 files", text.Text);
    }
}
