using BradaVan.Threading.Tasks;

namespace BradaVan
{
	/// <summary>
	/// Core of a program: its localizer, its task manager and the hooks a framework calls at start.
	/// </summary>
	public abstract class App
	{
		/// <summary>
		/// The program's localizer; null until the program sets one.
		/// </summary>
		public I18nManager? I18n { get; set; }

		/// <summary>
		/// Runs the program's work, such as the startup actions.
		/// </summary>
		public ProgressManager TaskManager { get; } = new();

		/// <summary>
		/// True when another framework drives the app and calls OnFrameworkInitialized itself.
		/// </summary>
		protected virtual bool UseExternalFramework => false;

		protected App()
		{
			// Runs here, so an external framework finds the app set up as soon as it is built.
			if (UseExternalFramework)
				InitializeFramework();
		}

		protected virtual void InitializeFramework() { }

		public virtual void OnFrameworkInitialized() { }

		/// <summary>
		/// Called by the program when an operation needs administrator rights.
		/// </summary>
		protected virtual void OnElevationRequired(string message)
		{
			Log.Warn($"Elevation required: {message}");
		}
	}
}
