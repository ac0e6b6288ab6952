namespace UnityForms
{
	/// <summary>
	/// Which picture of a character a texture shows.
	/// </summary>
	public enum eCharImageType
	{
		SMALL,
		LARGE,
		PORTRAIT,
		FULL,
		SLOT,
		SMALLIMAGE,
		BIG,
		F_BIG,
		GRAY,
		HEAD,
		ICON,
		RANK,
		SCRIPT,
		SELECTION,
		WINDOW,
		CUSTOM,
		EXPAND,
		CIT_PORTRAIT,
		eCharcterImageType_Portrait
	}
}
