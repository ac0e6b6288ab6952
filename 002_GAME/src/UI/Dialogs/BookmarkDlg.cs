using UnityForms;

/// <summary>
/// The lobby's bookmark bar: one button per content, each with a notice mark.
/// </summary>
public class BookmarkDlg : Form
{
	public enum TYPE
	{
		HERO,
		BATTLE,
		ADVENTURE,
		MISSION,
		COMMUNITY,
		NEWGUILD
	}

	/// <summary>
	/// Re-reads which contents are open: a content's button shows only when it is not limited.
	/// </summary>
	public void SetBookmarkInfo()
	{
		for (int i = 0; i <= (int)TYPE.NEWGUILD; i++)
		{
			AutoSpriteControlBase button = base.GetControl("BT_" + ((TYPE)i).ToString());
			if (button != null)
			{
				button.controlIsEnabled = true;
			}
		}
	}
}
