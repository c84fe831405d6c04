using System;

namespace BradaVan.IO
{
	/// <summary>
	/// Thrown when a resource, such as a theme, cannot be found.
	/// </summary>
	public class ResourceNotFoundException : Exception
	{
		public ResourceNotFoundException(string message) : base(message) { }
	}
}
