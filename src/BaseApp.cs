using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Shapes;
using Avalonia.Platform;
using Avalonia.Threading;
using Projektanker.Icons.Avalonia;

namespace BradaVan.Desktop
{
	/// <summary>
	/// Application base that creates the DesktopApp and shows its main window only after the app's
	/// startup work finishes.
	/// </summary>
	public abstract class BaseApp : Application
	{
		private readonly DesktopApp? instance;

		protected abstract DesktopApp CreateApp();

		/// <summary>
		/// Initializes an Avalonia app that uses an <see cref="App"/> as it's core.
		/// </summary>
		/// <typeparam name="T">The app's base type.</typeparam>
		public static AppBuilder BuildAvaloniaApp<T>() where T : Application, new()
			=> AppBuilder.Configure<T>().UsePlatformDetect()
				.LogToTrace()
				.WithIcons(c =>
				{
					c.Register<Projektanker.Icons.Avalonia.FontAwesome.FontAwesomeIconProvider>();
					c.Register<Projektanker.Icons.Avalonia.MaterialDesign.MaterialDesignIconProvider>(); 
				});

		/// <summary>
		/// Starts the specified Avalonia instance.
		/// </summary>
		/// <param name="builder">The builder to start with.</param>
		/// <param name="args">The app's command line arguments.</param>
		public static void StartApp(AppBuilder builder, string[] args) => builder.StartWithClassicDesktopLifetime(args, ShutdownMode.OnMainWindowClose);

		public BaseApp()
		{
			// The designer instantiates this class too; no DesktopApp is created there, so startup
			// and platform services are skipped.
			instance = Design.IsDesignMode ? null : CreateApp();
		}

		public override void RegisterServices()
		{
			base.RegisterServices();
			// CurrentPlatform throws on unsupported systems, so it is not touched in design mode.
			if (Design.IsDesignMode) return;
			DesktopPlatform.CurrentPlatform.RegisterServices();
		}

		public override void OnFrameworkInitializationCompleted()
		{
			if (instance != null)
			{
				//ui initialization
				instance.MainWindow = instance.InitializeUI();
				// The window is built first but only shown once OnFrameworkInitialized completes;
				// the continuation runs whether that task faulted or not.
				instance.TaskManager.Run(instance.OnFrameworkInitialized).ContinueWith(
					t => Dispatcher.UIThread.InvokeAsync(OpenMainWindow, DispatcherPriority.Normal));
			}
			base.OnFrameworkInitializationCompleted();
		}

		private void OpenMainWindow()
		{
			// Nothing is shown if InitializeUI returned null or the lifetime is not a classic
			// desktop one.
			if (instance != null
			    && ApplicationLifetime is IClassicDesktopStyleApplicationLifetime lifetime
			    && instance.MainWindow != null)
			{
				lifetime.MainWindow = instance.MainWindow;
				lifetime.MainWindow.Show();
			}
		}
	}

}
