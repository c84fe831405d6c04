namespace BradaVan.IO
{
	/// <summary>
	/// A resource: the name of the provider that holds it and its path inside that provider.
	/// Two paths are equal when both parts are.
	/// </summary>
	public record ResourcePath(string Provider, string Path);
}
