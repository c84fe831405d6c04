/*
 * Tests the progress monitors. AvaloniaProgressBar maps progress and state onto a ProgressBar's
 * value, colour and indeterminate mode. ProgressManager runs a task and passes its progress, state
 * and messages to every added monitor, here a bar with a label and a cursor on a Border.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Media;
using BradaVan.Threading.Tasks;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class ProgressTests
{
    [AvaloniaFact]
    public void ProgressBarShowsEachStateAndTheScaledValueFromAnyThread()
    {
        // Maximum is 200, so a progress of 0.25 becomes a bar value of 50.
        var bar = new ProgressBar { Maximum = 200 };
        var monitor = new AvaloniaProgressBar(bar);

        // Progress is set from a pool thread, and the bar is updated through the UI loop, so the
        // test waits for it; the Progress getter still returns 0.25, not 50.
        Task.Run(() => monitor.Progress = 0.25).Wait();
        Assert.True(TestApp.WaitFor(() => bar.Value == 50));
        Assert.Equal(0.25, monitor.Progress);

        // Pause and Error only recolour the bar, and the value stays at 50.
        monitor.ProgressState = ProgressState.Pause;
        Assert.Equal(monitor.PauseColor, ((ISolidColorBrush)bar.Foreground!).Color);
        Assert.Equal(50, bar.Value);
        monitor.ProgressState = ProgressState.Error;
        Assert.Equal(monitor.ErrorColor, ((ISolidColorBrush)bar.Foreground!).Color);
        monitor.ProgressState = ProgressState.Indeterminate;
        Assert.True(bar.IsIndeterminate);
        // Indeterminate clears the locally set foreground rather than setting another colour.
        Assert.False(bar.IsSet(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty));
        monitor.ProgressState = ProgressState.Idle;
        Assert.False(bar.IsIndeterminate);
        Assert.Equal(0, bar.Value);
    }

    [AvaloniaFact]
    public void AnExplicitBarColourComesBackAfterAnError()
    {
        var bar = new ProgressBar { Foreground = Brushes.Green };
        // An implicit conversion wraps the ProgressBar in a monitor.
        AvaloniaProgressBar monitor = bar;

        // The green brush set before the Error state returns with the Normal state.
        monitor.ProgressState = ProgressState.Error;
        monitor.ProgressState = ProgressState.Normal;

        Assert.Equal(Colors.Green, ((ISolidColorBrush)bar.Foreground!).Color);
    }

    [AvaloniaFact]
    public void ManagerHandsTaskProgressAndMessagesToTheMonitors()
    {
        var bar = new ProgressBar();
        var label = new Label();
        var element = new Border();
        var cursor = new ProgressCursor(element);
        var manager = new ProgressManager();
        manager.AddMonitor(new AvaloniaTaskMonitor(bar, label));
        manager.AddMonitor(cursor);

        // Waited for with the UI thread's loop running, since the cursor monitor sets the cursor
        // on the UI thread and waits for it.
        var task = manager.Run(() =>
        {
            manager.ProgressState = ProgressState.Normal;
            manager.Progress = 0.5;
            manager.OnMessageSent("Copying");
        });

        // The updates arrive from the task's thread, so every expected effect is awaited in one
        // condition.
        Assert.True(TestApp.WaitFor(() => task.IsCompleted && bar.Value == 50 && (string?)label.Content == "Copying"));
        Assert.NotNull(element.Cursor);
        // Returning to Idle removes the cursor from the element.
        manager.ProgressState = ProgressState.Idle;
        Assert.Null(element.Cursor);
    }
}
