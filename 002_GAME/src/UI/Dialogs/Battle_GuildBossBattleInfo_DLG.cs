using UnityForms;

/// <summary>
/// The guild boss battle bar: the player's rank and the damage of the ranker just above.
/// </summary>
public class Battle_GuildBossBattleInfo_DLG : Form
{
	private Label m_lbRank;

	private Label m_lbUpperRankerDamage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_GuildBossBattleInfo", G_ID.BATTLE_GUILDBOSS_BAR_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbRank = base.GetControl("LB_Rank") as Label;
		this.m_lbUpperRankerDamage = base.GetControl("LB_UpperRankerDamage") as Label;
	}

	public void UpdateUpperRankerInfo(int rank, int upperRankerDamage, long upperRankerPersonID)
	{
		this.m_lbRank.SetText(rank.ToString());
		this.m_lbUpperRankerDamage.SetText(upperRankerDamage.ToString());
	}
}
