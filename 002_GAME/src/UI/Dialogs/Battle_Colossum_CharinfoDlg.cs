/*
 * SetComponent binds the two name labels and the start-count texture and hides the texture. Set
 * fills both names, and SetStartCountEffect only reveals the texture, which nothing in this class
 * hides again.
 */
using UnityForms;

/// <summary>
/// Shows the names of the two colosseum sides and, for players, the start count effect.
/// </summary>
public class Battle_Colossum_CharinfoDlg : Form
{
	private Label m_lbAlly0Name;

	private Label m_lbAlly1Name;

	private DrawTexture m_dtStartCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Colosseum_Charinfo", G_ID.BATTLE_COLOSSEUM_CHARINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbAlly0Name = base.GetControl("LB_Ally0Name") as Label;
		this.m_lbAlly1Name = base.GetControl("LB_Ally1Name") as Label;
		this.m_dtStartCount = base.GetControl("DT_StartCount") as DrawTexture;
		this.m_dtStartCount.Visible = false;
	}

	public void Set(string ally0Name, string ally1Name)
	{
		this.m_lbAlly0Name.SetText(ally0Name);
		this.m_lbAlly1Name.SetText(ally1Name);
	}

	public void SetStartCountEffect()
	{
		this.m_dtStartCount.Visible = true;
	}
}
