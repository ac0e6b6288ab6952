using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The battle result's details panel: here, the bounty hunt clear rank won.
/// </summary>
public class Battle_ResultDlg_Content : Form
{
	private Label m_lbBountyRank;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_Result_Content", G_ID.BATTLE_RESULT_CONTENT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbBountyRank = base.GetControl("LB_BountyRank") as Label;
	}

	public void SetNewBountyReward(GS_NEWBOUNTYHUNT_REWARD_NFY kReward)
	{
		this.m_lbBountyRank.SetText(((eBATTLE_RANK)kReward.i8ClearRank).ToString());
	}
}
