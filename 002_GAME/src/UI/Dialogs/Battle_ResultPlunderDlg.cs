/*
 * Soldier records are buffered by AddSolData and the infinity battle answer stored by
 * SetInfiBattleInfo; LinkData then shows the win or loss and rebuilds the soldier list from the
 * buffer in one pass. ShowMode works apart from these and writes only when a battle exists.
 */
using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The infinity battle result: the battle mode, whether the own side won and the soldiers with
/// the exp they gained.
/// </summary>
public class Battle_ResultPlunderDlg : Form
{
	private Label m_lbMode;

	private Label m_lbResult;

	private NewListBox m_nlbSoldier;

	private List<GS_BATTLE_RESULT_SOLDIER> m_kSolData = new List<GS_BATTLE_RESULT_SOLDIER>();

	private GS_INFIBATTLE_RESULT_ACK m_kInfiBattleInfo;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_ResultPlunder", G_ID.BATTLE_RST_PL_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMode = base.GetControl("LB_Mode") as Label;
		this.m_lbResult = base.GetControl("LB_Result") as Label;
		this.m_nlbSoldier = base.GetControl("NLB_Soldier") as NewListBox;
	}

	/// <summary>
	/// Titles the result with the battle's room type.
	/// </summary>
	public void ShowMode()
	{
		if (Battle.BATTLE != null)
		{
			this.m_lbMode.SetText(Battle.BATTLE.BattleRoomtype.ToString());
		}
	}

	public void ClearSolData()
	{
		this.m_kSolData.Clear();
	}

	public void AddSolData(GS_BATTLE_RESULT_SOLDIER kSolData)
	{
		this.m_kSolData.Add(kSolData);
	}

	public void SetInfiBattleInfo(GS_INFIBATTLE_RESULT_ACK kInfo)
	{
		this.m_kInfiBattleInfo = kInfo;
	}

	public void LinkData()
	{
		// The answer's winning ally is compared with this client's ally, so one result reads WIN
		// on one side and LOSE on the other; with no current battle it shows LOSE.
		bool bWin = Battle.BATTLE != null && this.m_kInfiBattleInfo.i8WinAlly == (byte)Battle.BATTLE.MyAlly;
		this.m_lbResult.SetText(bWin ? "WIN" : "LOSE");
		this.m_nlbSoldier.Clear();
		foreach (GS_BATTLE_RESULT_SOLDIER kSol in this.m_kSolData)
		{
			this.m_nlbSoldier.Add(Battle_NewResultDlg_Content.MakeSolExpItem(this.m_nlbSoldier.ColumnNum, kSol.CharKind, kSol.i16Level, kSol.i32AddExp));
		}
		this.m_nlbSoldier.RepositionItems();
	}
}
