using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The notice icons of the main screen (mail, present, quest...): which of them are lit.
/// </summary>
public class NoticeIconDlg : Form
{
	private static HashSet<GAME.ICON_TYPE> s_ShowIcons = new HashSet<GAME.ICON_TYPE>();

	public static void SetIcon(GAME.ICON_TYPE eIcon, bool bShow)
	{
		if (bShow)
		{
			NoticeIconDlg.s_ShowIcons.Add(eIcon);
		}
		else
		{
			NoticeIconDlg.s_ShowIcons.Remove(eIcon);
		}
	}

	public static bool IsShowIcon(GAME.ICON_TYPE eIcon)
	{
		return NoticeIconDlg.s_ShowIcons.Contains(eIcon);
	}
}
