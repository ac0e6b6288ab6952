using PROTOCOL;
using UnityForms;

/// <summary>
/// The new colosseum turn counter: whose turn it is and the seconds left until the turn changes.
/// </summary>
public class Battle_CountDlg : Form
{
	private Label m_lbCount;

	private DrawTexture m_dtMyTurn;

	private DrawTexture m_dtEnemyTurn;

	private long m_i64ChangeTurnTime;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Count", G_ID.BATTLE_COUNT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbCount = base.GetControl("LB_Count") as Label;
		this.m_dtMyTurn = base.GetControl("DT_MyTurn") as DrawTexture;
		this.m_dtEnemyTurn = base.GetControl("DT_EnemyTurn") as DrawTexture;
	}

	/// <summary>
	/// The server time at which the current turn ends.
	/// </summary>
	public void SetChangeTurnTime(long changeTurnTime)
	{
		this.m_i64ChangeTurnTime = changeTurnTime;
		this.ShowCount();
	}

	public void SwapTurn(bool bMyTurn, long changeTurnTime)
	{
		this.m_dtMyTurn.Visible = bMyTurn;
		this.m_dtEnemyTurn.Visible = !bMyTurn;
		this.SetChangeTurnTime(changeTurnTime);
	}

	public override void Update()
	{
		this.ShowCount();
	}

	private void ShowCount()
	{
		long i64Remain = this.m_i64ChangeTurnTime - PublicMethod.GetCurTime();
		this.m_lbCount.SetText(((i64Remain > 0L) ? i64Remain : 0L).ToString());
	}
}
