namespace BradaVan.Visual
{
	public enum ThemeMode
	{
		Light,
		Dark,
		Accent
	}
}
