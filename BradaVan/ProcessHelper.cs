using System;
using System.Diagnostics;

namespace BradaVan
{
	public static class ProcessHelper
	{
		/// <summary>
		/// Starts a program with administrator rights: the runas verb on Windows, pkexec elsewhere.
		/// </summary>
		public static Process? StartAsAdmin(string fileName)
		{
			var info = OperatingSystem.IsWindows()
				? new ProcessStartInfo(fileName) { UseShellExecute = true, Verb = "runas" }
				: new ProcessStartInfo("pkexec", $"\"{fileName}\"");
			return Process.Start(info);
		}
	}
}
