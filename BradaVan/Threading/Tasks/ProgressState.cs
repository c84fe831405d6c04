namespace BradaVan.Threading.Tasks
{
	/// <summary>
	/// The state of a progress; names that the monitors use for the same state are aliases.
	/// </summary>
	public enum ProgressState
	{
		Idle = 0,
		NoProgress = Idle,
		Normal = 1,
		Determinate = Normal,
		Indefinite = 2,
		Indeterminate = Indefinite,
		Pause = 3,
		Busy = Pause,
		Error = 4
	}
}
