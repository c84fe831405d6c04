namespace BradaVan.Desktop
{
	/// <summary>
	/// System sounds that DesktopPlatform.PlaySound plays.
	/// </summary>
	public enum SystemSounds
	{
		Asterisk,
		Hand
	}
}
