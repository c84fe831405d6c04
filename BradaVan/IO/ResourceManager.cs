using System;
using System.Collections.Generic;
using System.IO;

namespace BradaVan.IO
{
	/// <summary>
	/// Opens resources through named providers, each turning a relative path into a stream.
	/// </summary>
	public class ResourceManager
	{
		private readonly Dictionary<string, Func<string, Stream?>> providers = new();

		/// <summary>
		/// Adds a provider that returns null for a path it does not hold.
		/// </summary>
		public void AddProvider(string name, Func<string, Stream?> provider) => providers[name] = provider;

		public bool TryGetResourceStream(ResourcePath path, out Stream stream)
		{
			stream = providers.TryGetValue(path.Provider, out var provider) ? provider(path.Path)! : null!;
			return stream != null;
		}
	}
}
