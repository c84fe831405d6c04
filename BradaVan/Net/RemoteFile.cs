using System.IO;

namespace BradaVan.Net
{
	/// <summary>
	/// A file to download.
	/// </summary>
	public interface IRemoteFile
	{
		string Url { get; }

		/// <summary>
		/// Gets the file's data from the downloaded stream.
		/// </summary>
		Stream GetDataStream(Stream downloaded);
	}

	/// <summary>
	/// A file whose download is its data.
	/// </summary>
	public class RemoteFile : IRemoteFile
	{
		public string Url { get; }

		public string? Name { get; }

		/// <summary>
		/// The size in bytes; 0 when unknown.
		/// </summary>
		public long Size { get; }

		public RemoteFile(string url, string? name, long size)
		{
			Url = url;
			Name = name;
			Size = size;
		}

		public Stream GetDataStream(Stream downloaded) => downloaded;
	}
}
