using UnityForms;

/// <summary>
/// Shows the babel tower character info the battle sent.
/// </summary>
public class Battle_Babel_CharinfoDlg : Form
{
	private Label m_lbCharInfo;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Babel_Charinfo", G_ID.BATTLE_BABEL_CHARINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbCharInfo = base.GetControl("LB_CharInfo") as Label;
	}

	public void SetData(int babelCharInfo)
	{
		this.m_lbCharInfo.SetText(babelCharInfo.ToString());
	}
}
