using System;

namespace BradaVan
{
	/// <summary>
	/// Writes warnings and errors to the standard error stream.
	/// </summary>
	public static class Log
	{
		public static void Warn(string message) => Write("WARN", message);

		public static void Error(string message) => Write("ERROR", message);

		private static void Write(string level, string message) => Console.Error.WriteLine($"[{DateTime.Now:HH:mm:ss}] {level}: {message}");
	}
}
