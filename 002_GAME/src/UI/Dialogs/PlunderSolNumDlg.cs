using UnityForms;

/// <summary>
/// The battle set-up bar: the chosen soldier combination, the allies' summed fight power and, for the
/// guild boss, the member now fighting it.
/// </summary>
public class PlunderSolNumDlg : Form
{
	/// <summary>
	/// A combination the server synced while this window was closed; it is taken on opening.
	/// </summary>
	public static int _syncSolCombinationUniqueKey;

	private Label m_lbCombination;

	private Label m_lbSumFightPower;

	private Label m_lbGuildBossUser;

	private int m_nSolCombinationUnique;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderSolNum", G_ID.PLUNDERSOLNUM_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbCombination = (base.GetControl("LB_Combination") as Label);
		this.m_lbSumFightPower = (base.GetControl("LB_SumFightPower") as Label);
		this.m_lbGuildBossUser = (base.GetControl("LB_GuildBossUser") as Label);
		this.RenewCompleteCombinationLabel(PlunderSolNumDlg._syncSolCombinationUniqueKey, 0);
	}

	public int GetSelectedSolCombinationUniqueKey()
	{
		return this.m_nSolCombinationUnique;
	}

	/// <summary>
	/// Names the member fighting the guild boss now (empty when nobody is).
	/// </summary>
	public void GuildBossBattleUserName()
	{
		NewGuildMember kMember = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromPersonID(SoldierBatch.GUILDBOSS_INFO.m_i64CurPlayer);
		this.m_lbGuildBossUser.Text = ((kMember == null) ? string.Empty : kMember.GetCharName());
	}

	/// <summary>
	/// Height of the middle strip of this window that the batch window lays itself under.
	/// </summary>
	public float GetMiddleHeight()
	{
		return this.GetSizeY() / 2f;
	}

	/// <summary>
	/// The combination now chosen; the start position index the callers pass (always 0) shows nothing here.
	/// </summary>
	public void RenewCompleteCombinationLabel(int i32SolCombinationUnique, int nStartPosIndex)
	{
		this.m_nSolCombinationUnique = i32SolCombinationUnique;
		this.m_lbCombination.Text = i32SolCombinationUnique.ToString();
	}

	public void SetSumFightPowerAlly0(long i64SumFightPower, bool bShow)
	{
		this.m_lbSumFightPower.Text = i64SumFightPower.ToString();
		this.m_lbSumFightPower.Visible = bShow;
	}
}
