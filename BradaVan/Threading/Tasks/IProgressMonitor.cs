namespace BradaVan.Threading.Tasks
{
	/// <summary>
	/// Shows the state and progress (0 to 1) of work.
	/// </summary>
	public interface IProgressMonitor
	{
		ProgressState ProgressState { get; set; }

		double Progress { get; set; }
	}

	/// <summary>
	/// A progress monitor that also shows the messages of the work.
	/// </summary>
	public interface ITaskMonitor : IProgressMonitor
	{
		void OnMessageSent(string message);
	}
}
