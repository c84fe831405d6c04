using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BradaVan.Threading.Tasks
{
	/// <summary>
	/// Runs tasks and hands the state, progress and messages they report on to every added
	/// monitor. Disposing it cancels its token, which the running tasks watch.
	/// </summary>
	public class ProgressManager : ITaskMonitor, IDisposable
	{
		private readonly List<IProgressMonitor> monitors = new();
		private readonly CancellationTokenSource cancellation = new();
		private ProgressState progressState;
		private double progress;
		private int running;

		/// <summary>
		/// Raised when the last running task ends.
		/// </summary>
		public event Action? TasksCompleted;

		/// <summary>
		/// Cancelled once this manager is disposed.
		/// </summary>
		public CancellationToken Token => cancellation.Token;

		public ProgressState ProgressState
		{
			get => progressState;
			set
			{
				progressState = value;
				foreach (var monitor in Monitors())
					monitor.ProgressState = value;
			}
		}

		public double Progress
		{
			get => progress;
			set
			{
				progress = value;
				foreach (var monitor in Monitors())
					monitor.Progress = value;
			}
		}

		public void AddMonitor(IProgressMonitor monitor)
		{
			lock (monitors)
				monitors.Add(monitor);
		}

		public void OnMessageSent(string message)
		{
			foreach (var monitor in Monitors())
				if (monitor is ITaskMonitor taskMonitor)
					taskMonitor.OnMessageSent(message);
		}

		public Task Run(Action action)
		{
			Interlocked.Increment(ref running);
			return NewTask.Run(() =>
			{
				try
				{
					action();
				}
				finally
				{
					if (Interlocked.Decrement(ref running) == 0)
						TasksCompleted?.Invoke();
				}
			});
		}

		public void Dispose()
		{
			cancellation.Cancel();
			GC.SuppressFinalize(this);
		}

		private List<IProgressMonitor> Monitors()
		{
			lock (monitors)
				return new List<IProgressMonitor>(monitors);
		}
	}
}
