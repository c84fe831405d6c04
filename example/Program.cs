using System;
using Avalonia.Controls;
using Avalonia.Threading;
using BradaVan.Desktop;
using BradaVan.Desktop.Controls;
using BradaVan.Desktop.Dialogs;

namespace Example;

public static class Program
{
    [STAThread]
    public static void Main(string[] args) => BaseApp.StartApp(BaseApp.BuildAvaloniaApp<App>(), args);
}

public class App : BaseApp
{
    public override void Initialize() => Styles.Add(new ModernTheme { Mode = BradaVan.Visual.ThemeMode.Light });

    protected override DesktopApp CreateApp() => new ExampleApp();
}

public class ExampleApp : DesktopApp
{
    private AppWindow? window;

    protected override Window? InitializeUI()
    {
        var button = new Button { Content = "Say hello" };
        window = new AppWindow { Title = "Starting…", Width = 640, Height = 400, Content = button };
        button.Click += (_, _) => MessageDialog.Show(window, "Hello from BradaVan.Desktop.", "Example");
        return window;
    }

    // Runs on the task manager before the window is shown.
    protected override void InitializeApp() => Dispatcher.UIThread.Invoke(() => window!.Title = "BradaVan.Desktop example");
}
