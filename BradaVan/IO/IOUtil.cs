using System.IO;

namespace BradaVan.IO
{
	public static class IOUtil
	{
		/// <summary>
		/// Copies the rest of a stream into memory, rewound to its start.
		/// </summary>
		public static MemoryStream LoadInMemory(Stream stream)
		{
			var memory = new MemoryStream();
			stream.CopyTo(memory);
			memory.Position = 0;
			return memory;
		}

		/// <summary>
		/// Writes the rest of a stream to a file, creating its directory when missing.
		/// </summary>
		public static void WriteToFile(Stream stream, string path)
		{
			string? directory = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(directory))
				Directory.CreateDirectory(directory);
			using var file = File.Create(path);
			stream.CopyTo(file);
		}
	}
}
