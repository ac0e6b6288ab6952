using UnityForms;

/// <summary>
/// Tells the player their guild boss damage rank went up: the rank before and the new one.
/// </summary>
public class Battle_BossRankUp_DLG : Form
{
	private Label m_lbBeforeRank;

	private Label m_lbNewRank;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_BossRankUp", G_ID.BATTLE_BOSS_RANKUP_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbBeforeRank = base.GetControl("LB_BeforeRank") as Label;
		this.m_lbNewRank = base.GetControl("LB_NewRank") as Label;
	}

	public void SetData(int beforeRank, int newRank)
	{
		this.m_lbBeforeRank.SetText(beforeRank.ToString());
		this.m_lbNewRank.SetText(newRank.ToString());
	}
}
