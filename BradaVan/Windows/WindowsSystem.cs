using System;

namespace BradaVan.Windows
{
	public static class WindowsSystem
	{
		/// <summary>
		/// The standard buttons of a message dialog.
		/// </summary>
		[Flags]
		public enum DialogButtons
		{
			Ok = 1,
			Yes = 2,
			No = 4,
			Cancel = 8,
			Retry = 16,
			Close = 32
		}

		/// <summary>
		/// The button that closed a message dialog; None when it was closed otherwise.
		/// </summary>
		public enum DialogStandardResult
		{
			None,
			Ok,
			Yes,
			No,
			Cancel,
			Retry,
			Close
		}
	}
}
