/*
 * Base class for desktop apps built on App that run inside Avalonia. InitializeFramework records
 * the instance in Current before the base initialization, and OnFrameworkInitialized runs the base
 * work and then blocks until InitializeApp finishes on the task manager. An elevation request
 * shows a dialog and can relaunch the running executable as administrator.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;
using BradaVan.Desktop.Dialogs;
using BradaVan.Desktop.Extensions;
using BradaVan.IO;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop
{

	public abstract class DesktopApp : App
	{
		internal static DesktopApp? Current { get; private set; }
		protected override bool UseExternalFramework => true;
		internal Window? MainWindow { get; set; }

		protected internal abstract Window? InitializeUI();

		public override void OnFrameworkInitialized()
		{
			base.OnFrameworkInitialized();
			//optional: run startup actions; waited for, so BaseApp shows the window after them
			TaskManager.Run(InitializeApp).Wait();
		}

		protected override void InitializeFramework()
		{
			// Set before the base call so code run during framework initialization can reach this
			// instance.
			Current = this;
			base.InitializeFramework();
		}

		/// <summary>
		/// Override hook for startup work; it runs through the task manager while
		/// OnFrameworkInitialized waits for it.
		/// </summary>
		protected virtual void InitializeApp() {}

        protected override void OnElevationRequired(string message)
        {
	        var title = I18n != null ? I18n.Localize("Dialog.Title.Info") : "Information";
	        // Only the "Ok" button relaunches the app, and the handle of the started process is
	        // disposed right away; Cancel returns without action, and a missing executable path
	        // throws.
	        var launchAdmin = ComplexDialog.Show(null, message, title, DialogIcon.Shield, null, null, false, null, null,
		        new DialogButton("Ok", true), "Cancel");
	        if (launchAdmin.Result == "Ok") {
		        using var current = System.Diagnostics.Process.GetCurrentProcess();
		        var filename = current.MainModule?.FileName;
		        if (filename != null) {
			        ProcessHelper.StartAsAdmin(filename)?.Dispose();
		        } else {
			        throw new Exception("Unable to find the application's executable");
		        }
	        }
        }
	}

}
