/*
 * UpdateDamageInfo adds each increment to a running total kept on the dialog and shows the sum,
 * while UpdatePartyBestDamge simply overwrites the best name and damage.
 */
using UnityForms;

/// <summary>
/// The myth raid battle bar: the damage dealt so far and the party's best record.
/// </summary>
public class Battle_MythRaidBattleInfo_DLG : Form
{
	private Label m_lbTotalDamage;

	private Label m_lbBestName;

	private Label m_lbBestDamage;

	private long m_i64TotalDamage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_MythRaidBattleInfo", G_ID.BATTLE_MYTHRAID_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTotalDamage = base.GetControl("LB_TotalDamage") as Label;
		this.m_lbBestName = base.GetControl("LB_BestName") as Label;
		this.m_lbBestDamage = base.GetControl("LB_BestDamage") as Label;
	}

	public void UpdateDamageInfo(long addDamage)
	{
		// Calls with 100 and then 250 show 100, then 350.
		this.m_i64TotalDamage += addDamage;
		this.m_lbTotalDamage.SetText(this.m_i64TotalDamage.ToString());
	}

	public void UpdatePartyBestDamge(string bestUserName, int bestDamage)
	{
		this.m_lbBestName.SetText(bestUserName);
		this.m_lbBestDamage.SetText(bestDamage.ToString());
	}
}
