using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.Threading;
using BradaVan.Desktop;
using BradaVan.Desktop.Controls;

[assembly: AvaloniaTestApplication(typeof(BradaVan.Desktop.Tests.TestApp))]
// One application for the run, started once as a program starts it: a per-test application would
// leave its startup work running into the next test's.
[assembly: AvaloniaTestIsolation(AvaloniaTestIsolationLevel.PerAssembly)]
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BradaVan.Desktop.Tests;

/// <summary>
/// The program the tests run in, started the way a program starts the library, on the headless
/// platform.
/// </summary>
public class TestApp : BaseApp
{
    public static AppBuilder BuildAvaloniaApp() =>
        BuildAvaloniaApp<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });

    /// <summary>
    /// The lifetime a program's StartApp would give, so BaseApp shows the main window.
    /// </summary>
    public override void RegisterServices()
    {
        ApplicationLifetime = new ClassicDesktopStyleApplicationLifetime();
        base.RegisterServices();
    }

    public override void Initialize() => Styles.Add(new ModernTheme());

    protected override DesktopApp CreateApp() => new TestDesktopApp();

    /// <summary>
    /// Runs the UI thread's loop, timers included, until the condition holds, for at most five
    /// seconds.
    /// </summary>
    public static bool WaitFor(System.Func<bool> condition)
    {
        var end = System.DateTime.Now.AddSeconds(5);
        while (!condition() && System.DateTime.Now < end)
        {
            var frame = new DispatcherFrame();
            DispatcherTimer.RunOnce(() => frame.Continue = false, System.TimeSpan.FromMilliseconds(10));
            Dispatcher.UIThread.PushFrame(frame);
        }
        return condition();
    }
}

public class TestDesktopApp : DesktopApp
{
    public readonly List<string> Steps = new();

    protected internal override Window? InitializeUI()
    {
        Steps.Add("InitializeUI");
        var window = new AppWindow { Title = "Main" };
        window.Opened += (_, _) => Steps.Add("Shown");
        return window;
    }

    public override void OnFrameworkInitialized()
    {
        Steps.Add("OnFrameworkInitialized");
        base.OnFrameworkInitialized();
    }

    protected override void InitializeApp()
    {
        System.Threading.Thread.Sleep(100);
        Steps.Add("InitializeApp");
    }

    public void RequireElevation(string message) => OnElevationRequired(message);
}
