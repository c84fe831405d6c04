/*
 * Tests for how a dialog picks its host and what it shows. A window whose content holds an
 * OverlayManager shows the dialog as an overlay, while a plain window or a null parent gets a
 * separate DialogWindow. Each test opens a dialog through its static Show and reaches the dialog
 * object through the overlay or the opened window. It then drives the dialog with clicks or a
 * background task and checks the task that Show returned. Results that come asynchronously are
 * awaited with TestApp.WaitFor, which pumps the UI loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Dialogs;
using Projektanker.Icons.Avalonia;
using Xunit;
using static BradaVan.Windows.WindowsSystem;

namespace BradaVan.Desktop.Tests;

public class DialogTests
{
    private static void Click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    /// <summary>
    /// Matches a button by its string Content; Single fails if that text is missing or repeated.
    /// </summary>
    private static Button ButtonNamed(StackPanel panel, string text) =>
        panel.Children.OfType<Button>().Single(b => b.Content as string == text);

    /// <summary>
    /// Whether the laid-out icon paints any pixel.
    /// </summary>
    internal static bool Draws(Icon icon)
    {
        // The size comes from the laid-out bounds, truncated to whole pixels, so the icon must
        // already have been measured and arranged.
        var size = new PixelSize((int)icon.Bounds.Width, (int)icon.Bounds.Height);
        using var bitmap = new RenderTargetBitmap(size);
        bitmap.Render(icon);
        // Four bytes per pixel with a stride of Width * 4. CopyPixels takes a raw address, so the
        // array is pinned to keep the garbage collector from moving it during the copy, then
        // released.
        var pixels = new byte[size.Width * size.Height * 4];
        var handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
        bitmap.CopyPixels(new PixelRect(size), handle.AddrOfPinnedObject(), pixels.Length, size.Width * 4);
        handle.Free();
        // Any nonzero byte in any channel, alpha included, counts as painted; a fully transparent
        // render gives false.
        return Array.Exists(pixels, b => b != 0);
    }

    /// <summary>
    /// A shown window whose content panel holds an OverlayManager, as a program lays one out.
    /// </summary>
    private static (Window, OverlayManager) WindowWithOverlays()
    {
        var manager = new OverlayManager();
        var window = new Window { Content = new Grid { Children = { new Button(), manager } } };
        window.Show();
        return (window, manager);
    }

    /// <summary>
    /// Expects exactly one DialogOverlay in the manager and casts its content to the requested
    /// dialog type, so the cast fails if a different dialog is showing.
    /// </summary>
    private static T InOverlay<T>(OverlayManager manager) where T : Dialog =>
        (T)manager.Dialogs.OfType<DialogOverlay>().Single().DialogContent.Content!;

    [AvaloniaFact]
    public void HandlerIsChosenFromTheParent()
    {
        var (withOverlays, manager) = WindowWithOverlays();
        var plain = new Window();

        // As tested: an OverlayManager in the window's content wins, a plain window gets a
        // WindowDialogHandler, a null parent gets the shared GlobalDialogHandler, and a control
        // whose content holds the manager also resolves to it.
        Assert.Same(manager, Dialog.GetHandlerFor(withOverlays));
        Assert.IsType<WindowDialogHandler>(Dialog.GetHandlerFor(plain));
        Assert.Same(GlobalDialogHandler.Instance, Dialog.GetHandlerFor(null!));
        Assert.Same(manager, Dialog.GetHandlerFor(new ContentControl { Content = withOverlays.Content }));
    }

    [AvaloniaFact]
    public void MessageDialogInAnOverlayClosesWithTheClickedButton()
    {
        var (window, manager) = WindowWithOverlays();
        var result = MessageDialog.Show(window, "Save changes?", "Editor", DialogIcon.Question,
            DialogButtons.Yes | DialogButtons.No | DialogButtons.Cancel);
        var dialog = InOverlay<MessageDialog>(manager);

        // While the dialog is open, the manager's content carries DialogOpenClass; the class is
        // removed once the dialog closes.
        Assert.Contains(OverlayManager.DialogOpenClass, ((Control)manager.Content!).Classes);
        // The Dark overlay draws its own background and text over the Light window.
        Assert.Equal(Colors.Black, ((ISolidColorBrush)manager.Dialogs.OfType<DialogOverlay>().Single().Background!).Color);
        Assert.Equal(Colors.White, ((ISolidColorBrush)dialog.MainText.Foreground!).Color);
        Assert.True(dialog.TitleText.IsVisible);
        Assert.Equal("Editor", dialog.TitleText.Content);
        // The button panel lists the flags in the order Yes, No, Cancel; ShowDetails stays hidden
        // because no details text was given.
        Assert.Equal(new[] { "Yes", "No", "Cancel" }, dialog.ButtonPanel.Children.OfType<Button>().Select(b => b.Content));
        Assert.False(dialog.ShowDetails.IsVisible);

        Click(ButtonNamed(dialog.ButtonPanel, "No"));

        // For an overlay message dialog, the result task is already complete when the click
        // returns, with no pumping of the UI loop.
        Assert.True(result.IsCompleted);
        Assert.Equal(DialogStandardResult.No, result.Result);
        Assert.DoesNotContain(OverlayManager.DialogOpenClass, ((Control)manager.Content!).Classes);
    }

    [AvaloniaFact]
    public void MessageDialogInAWindowIsOwnedLocalizedAndTogglesItsDetails()
    {
        var owner = new Window();
        owner.Show();
        DialogWindow? host = null;
        // Records the DialogWindow as it opens; disposing the handler at the end of the test keeps
        // later tests' windows from being captured.
        using var opened = Window.WindowOpenedEvent.AddClassHandler<DialogWindow>((w, _) => host = w);
        // The texts are looked up as keys: the message "Full" through Dialog.Full, the title
        // "Disk" through Dialog.Title.Disk, and Ok through Button.Ok; the details label uses the
        // two Label keys.
        var i18n = new I18nManager(new Dictionary<string, string>
        {
            ["Dialog.Title.Disk"] = "Disque",
            ["Dialog.Full"] = "Le disque est plein",
            ["Button.Ok"] = "D'accord",
            ["Label.DetailsCollapsed"] = "Afficher",
            ["Label.DetailsExpanded"] = "Masquer"
        });

        var result = MessageDialog.Show(i18n, owner, "Full", "Disk", DialogIcon.Error, DialogButtons.Ok,
            details: "0 bytes free");
        Assert.True(TestApp.WaitFor(() => host is not null));
        var dialog = (MessageDialog)host!.DialogContent.Content!;

        // In a window the title goes to the window caption and the in-dialog TitleText is hidden,
        // the reverse of the overlay case.
        Assert.Same(owner, host.Owner);
        Assert.Equal("Disque", host.Title);
        Assert.False(dialog.TitleText.IsVisible);
        Assert.Equal("Le disque est plein", dialog.Text);
        Assert.Equal("Afficher", dialog.ShowDetailsLabel.Content);
        // The expander icon must paint in both the collapsed and the expanded state, checked
        // through Draws after each toggle.
        Assert.True(Draws(dialog.ShowDetailsIcon));
        Click(dialog.ShowDetails);
        Assert.True(dialog.DetailsExpanded);
        Assert.Equal("Masquer", dialog.ShowDetailsLabel.Content);
        Assert.True(Draws(dialog.ShowDetailsIcon));
        Click(dialog.ShowDetails);
        Assert.False(dialog.DetailsExpanded);

        Click(ButtonNamed(dialog.ButtonPanel, "D'accord"));
        Assert.True(TestApp.WaitFor(() => result.IsCompleted));
        Assert.Equal(DialogStandardResult.Ok, result.Result);
    }

    [AvaloniaFact]
    public void DialogClosedByItsWindowGivesTheDefaultResult()
    {
        DialogWindow? host = null;
        using var opened = Window.WindowOpenedEvent.AddClassHandler<DialogWindow>((w, _) => host = w);

        // A null parent gives a window with no owner; closing that window without clicking a
        // button yields DialogStandardResult.None.
        var result = MessageDialog.Show(null!, "Done", "Copy");
        Assert.True(TestApp.WaitFor(() => host is not null));
        Assert.Null(host!.Owner);
        host.Close();

        Assert.True(TestApp.WaitFor(() => result.IsCompleted));
        Assert.Equal(DialogStandardResult.None, result.Result);
    }

    [AvaloniaFact]
    public void ComplexDialogReturnsTheChosenOptionAndTheCheckbox()
    {
        var (window, manager) = WindowWithOverlays();
        // The DialogCommand becomes a command tile showing its header and info; the DialogButton
        // and the plain string "Cancel" become the two buttons in ButtonPanel. Giving checkBoxText
        // makes the checkbox visible.
        var result = ComplexDialog.ShowOption(window, "How to go on?", "Update", DialogIcon.Warning,
            checkBoxText: "Remember", options: new DialogOption[]
            {
                new DialogCommand("Install", true, "Needs administrator rights"),
                new DialogButton("Later", true),
                "Cancel"
            });
        var dialog = InOverlay<ComplexDialog>(manager);

        var tile = dialog.Commands.Children.OfType<CommandButton>().Single();
        Assert.Equal(("Install", "Needs administrator rights"), (tile.Header, tile.Info));
        Assert.Equal(2, dialog.ButtonPanel.Children.Count);
        Assert.True(dialog.CheckBox.IsVisible);
        dialog.CheckBoxChecked = true;

        // The tile is clicked through the Button found in its logical tree; the result carries the
        // chosen option together with the checkbox state set just before.
        tile.GetLogicalDescendants().OfType<Button>().Single().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        Assert.True(result.IsCompleted);
        Assert.Equal("Install", result.Result.SelectedOption);
        Assert.True(result.Result.CheckboxChecked);
    }

    [AvaloniaFact]
    public void ComplexDialogWithoutOptionsHasAnOkButtonAndReturnsItsName()
    {
        var (window, manager) = WindowWithOverlays();
        // With no options the dialog has a single Ok button and returns its name as a string; the
        // command area and checkbox stay hidden.
        var result = ComplexDialog.Show(window, "Saved", "Editor");
        var dialog = InOverlay<ComplexDialog>(manager);

        Assert.False(dialog.Commands.IsVisible);
        Assert.False(dialog.CheckBox.IsVisible);
        Click(ButtonNamed(dialog.ButtonPanel, "Ok"));

        Assert.True(TestApp.WaitFor(() => result.IsCompleted));
        Assert.Equal("Ok", result.Result);
    }

    [AvaloniaFact]
    public void TaskDialogShowsTheTaskAndClosesWhenItEnds()
    {
        var (window, manager) = WindowWithOverlays();
        var dialog = new TaskDialog("Copying", "Files", "Starting");
        var shown = dialog.Show(window);
        // Holds the task open so the dialog can be checked while the task runs.
        using var step = new ManualResetEventSlim();

        dialog.Tasks.Run(() =>
        {
            dialog.Tasks.ProgressState = BradaVan.Threading.Tasks.ProgressState.Normal;
            dialog.Tasks.Progress = 0.5;
            dialog.Tasks.OnMessageSent("Half way");
            step.Wait();
        });

        // Progress 0.5 shows as 50 on the bar, and the message sent from the task becomes the
        // dialog text; WaitFor pumps the loop while these updates arrive from the task's thread.
        Assert.True(TestApp.WaitFor(() => dialog.Text == "Half way" && dialog.Bar.Value == 50));
        Assert.False(shown.IsCompleted);
        step.Set();
        // Releasing the task lets it end; the dialog then completes and its overlay closes without
        // any click.
        Assert.True(TestApp.WaitFor(() => shown.IsCompleted));
        Assert.False(manager.Dialogs.OfType<DialogOverlay>().Single().IsOpen);
    }

    [AvaloniaFact]
    public void TaskDialogCancelStopsTheTask()
    {
        var (window, _) = WindowWithOverlays();
        var dialog = new TaskDialog("Copying");
        var shown = dialog.Show(window);
        var task = dialog.Tasks.Run(() =>
        {
            // The task polls the dialog's cancellation token every 10 ms, so it ends only once
            // cancellation is requested.
            while (!dialog.Tasks.Token.IsCancellationRequested)
                Thread.Sleep(10);
        });

        Click(dialog.Cancel);

        // Cancel disables itself at once; by the time the dialog completes, the task has finished
        // too.
        Assert.False(dialog.Cancel.IsEnabled);
        Assert.True(TestApp.WaitFor(() => shown.IsCompleted));
        Assert.True(task.IsCompleted);
    }
}
