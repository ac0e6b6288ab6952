using UnityForms;

/// <summary>
/// The menu icons of the main screen; the down button shows once the player reached what it leads
/// to. A challenge quest that opened it names itself in ChallengeQuestUnique.
/// </summary>
public class MenuIconDlg : Form
{
	public short ChallengeQuestUnique;

	private Button m_btDown;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Main/DLG_MenuIcon", G_ID.MENUICON_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_btDown = base.GetControl("BT_Down") as Button;
		this.m_btDown.Visible = false;
	}

	public void ShowDownButton(bool bShow)
	{
		this.m_btDown.Visible = bShow;
	}
}
