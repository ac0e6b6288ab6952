using UnityForms;

/// <summary>
/// The small chat strip of the lobby; its notice mark says a new message came.
/// </summary>
public class MiniChat_DLG : Form
{
	public void Update_ChatNotice(bool notice)
	{
		AutoSpriteControlBase mark = base.GetControl("DT_ChatNotice");
		if (mark != null)
		{
			mark.Visible = notice;
		}
	}
}
