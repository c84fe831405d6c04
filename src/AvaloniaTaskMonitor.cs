/*
 * Implements a task monitor by forwarding progress state and value to an AvaloniaProgressBar,
 * which does its own thread marshalling, and by showing messages in a Label.
 */
using System;
using Avalonia.Threading;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop
{

	public class AvaloniaTaskMonitor : ITaskMonitor
	{
		private readonly AvaloniaProgressBar bar;
		private readonly Avalonia.Controls.Label label;

		public ProgressState ProgressState { get => bar.ProgressState; set => bar.ProgressState = value; }

		public double Progress { get => bar.Progress; set => bar.Progress = value; }

		/// <summary>
		/// The cast uses AvaloniaProgressBar's implicit conversion, so a new wrapper is made around
		/// the control.
		/// </summary>
		public AvaloniaTaskMonitor(Avalonia.Controls.ProgressBar bar, Avalonia.Controls.Label label) : this((AvaloniaProgressBar)bar, label)
		{
		}

		public AvaloniaTaskMonitor(AvaloniaProgressBar bar, Avalonia.Controls.Label label)
		{
			this.bar = bar;
			this.label = label;
		}

		public void OnMessageSent(string message)
		{
			// Off the UI thread the update is posted and the method returns without waiting.
			if (!label.CheckAccess())
			{
				Dispatcher.UIThread.InvokeAsync(() => label.Content = message, DispatcherPriority.Normal);
				return;
			}
			label.Content = message;
		}
	}

}
