/*
 * Tests for the dispatcher, task and control extension methods on the headless UI thread. Each
 * test checks that a callback runs, and on which thread, pumping the UI loop with TestApp.WaitFor
 * where the callback is queued.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Styling;
using Avalonia.Threading;
using BradaVan.Desktop.Extensions;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class HelperTests
{
    [AvaloniaFact]
    public void DispatcherAndTaskExtensionsRunOnTheUiThread()
    {
        int uiThread = Environment.CurrentManagedThreadId;
        // The worker asks the UI thread to run the lambda and gets its thread id back. Result is
        // read only after WaitFor saw the task complete, so reading it does not block the UI
        // thread that the call needs.
        var fromWorker = Task.Run(() => Dispatcher.UIThread.Execute(() => Environment.CurrentManagedThreadId));
        Assert.True(TestApp.WaitFor(() => fromWorker.IsCompleted));
        Assert.Equal(uiThread, fromWorker.Result);

        int continuedOn = 0;
        // Then continues on the given dispatcher, so the recorded id must be the UI thread's;
        // Schedule runs its action after a 20 ms delay.
        Task.Run(() => 1).Then(Dispatcher.UIThread, _ => continuedOn = Environment.CurrentManagedThreadId);
        bool scheduled = false;
        Dispatcher.UIThread.Schedule(() => scheduled = true, TimeSpan.FromMilliseconds(20));
        Assert.True(TestApp.WaitFor(() => continuedOn != 0 && scheduled));
        Assert.Equal(uiThread, continuedOn);
    }

    [AvaloniaFact]
    public void ControlExtensionsFollowTheirControls()
    {
        double value = 0;
        var slider = new Slider();
        // Both registrations fire synchronously on the property change, as the assertions right
        // after each assignment show.
        slider.RegisterValueChanged(v => value = v);
        slider.Value = 30;
        Assert.Equal(30, value);

        var window = new Window();
        WindowState state = WindowState.Normal;
        window.RegisterStateChanged(s => state = s);
        window.WindowState = WindowState.Maximized;
        Assert.Equal(WindowState.Maximized, state);

        var border = new Border();
        var animation = new Animation
        {
            Duration = TimeSpan.FromMilliseconds(10),
            Children = { new KeyFrame { Cue = new Cue(1), Setters = { new Setter(Avalonia.Visual.OpacityProperty, 0.25) } } }
        };
        // The 10 ms animation ends at opacity 0.25, which WaitFor polls for while pumping the
        // loop.
        animation.ApplyTo(border);
        Assert.True(TestApp.WaitFor(() => border.Opacity == 0.25));
    }
}
