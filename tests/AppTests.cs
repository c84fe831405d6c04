using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using BradaVan.Desktop.Dialogs;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class AppTests
{
    [AvaloniaFact]
    public void MainWindowIsShownOnlyAfterTheStartupWork()
    {
        // The test application started as a program does; its main window is shown last.
        var steps = ((TestDesktopApp)DesktopApp.Current!).Steps;
        Assert.True(TestApp.WaitFor(() => steps.Contains("Shown")));
        Assert.Equal(new[] { "InitializeUI", "OnFrameworkInitialized", "InitializeApp", "Shown" }, steps);
        var lifetime = (ClassicDesktopStyleApplicationLifetime)Application.Current!.ApplicationLifetime!;
        Assert.Equal("Main", lifetime.MainWindow!.Title);
    }

    [AvaloniaFact]
    public void ElevationAsksWithAShieldDialogAndCancelStartsNothing()
    {
        DialogWindow? window = null;
        using var opened = Window.WindowOpenedEvent.AddClassHandler<DialogWindow>((w, _) => window = w);
        var desktop = (TestDesktopApp)DesktopApp.Current!;

        var task = desktop.TaskManager.Run(() => desktop.RequireElevation("Admin rights are needed"));
        Assert.True(TestApp.WaitFor(() => window is not null));
        var dialog = window!.GetVisualDescendants().OfType<ComplexDialog>().Single();
        Assert.Equal(DialogIcon.Shield, dialog.Icon);
        Assert.True(DialogTests.Draws(dialog.IconImage));
        var buttons = dialog.GetVisualDescendants().OfType<Button>().Where(b => b.Parent is StackPanel { Name: "ButtonPanel" }).ToList();
        Assert.Equal(2, buttons.Count);
        Assert.True(DialogTests.Draws(buttons[0].GetVisualDescendants().OfType<Projektanker.Icons.Avalonia.Icon>().Single()));
        buttons.Last().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        Assert.True(TestApp.WaitFor(() => task.IsCompleted));
        Assert.True(task.IsCompletedSuccessfully);
        Assert.False(window.IsVisible);
    }
}
