/*
 * The anger and demigod setters keep a stored copy as well as writing a label, so
 * UpdateBattleSkillData can redraw the panel from that state: the stored anger, then the name and
 * demigod points of the first fighter in the battle's selection. Each new demigod value triggers a
 * full redraw. The retreat button acts only in the battle room state and asks yes or no before the
 * close request is sent.
 */
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The battle's control panel: the anger points that pay for battle skills, the raid's angel
/// anger, the selected fighter with its demigod gauge, the guardian angel effect and the retreat
/// button (asks, then leaves the battle).
/// </summary>
public class Battle_Control_Dlg : Form
{
	private Label m_lbAngerlyPoint;

	private Label m_lbAngelAngerlyPoint;

	private Label m_lbSelectChar;

	private Label m_lbDemigodPoint;

	private Label m_lbGuardianAngel;

	/// <summary>
	/// The last value from SetAngerlyPoint, reused when UpdateBattleSkillData redraws.
	/// </summary>
	private int m_nAngerlyPoint;

	/// <summary>
	/// Demigod points keyed by battle unit ID; a later value for the same ID replaces the earlier
	/// one, and no entry is removed here.
	/// </summary>
	private Dictionary<short, int> m_dicDemiGodPoint = new Dictionary<short, int>();

	public long Angelskill_Invoke_PersonID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Control", G_ID.BATTLE_CONTROL_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbAngerlyPoint = base.GetControl("LB_AngerlyPoint") as Label;
		this.m_lbAngelAngerlyPoint = base.GetControl("LB_AngelAngerlyPoint") as Label;
		this.m_lbSelectChar = base.GetControl("LB_SelectChar") as Label;
		this.m_lbDemigodPoint = base.GetControl("LB_DemigodPoint") as Label;
		this.m_lbGuardianAngel = base.GetControl("LB_GuardianAngel") as Label;
		(base.GetControl("BT_Retreat") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRetreat));
	}

	/// <summary>
	/// Shows the anger points and the fighter selected first, with its demigod points.
	/// </summary>
	public void UpdateBattleSkillData()
	{
		this.m_lbAngerlyPoint.SetText(this.m_nAngerlyPoint.ToString());
		// Both labels are emptied first, so with no battle or an empty selection they show nothing
		// rather than the previous fighter.
		this.m_lbSelectChar.SetText(string.Empty);
		this.m_lbDemigodPoint.SetText(string.Empty);
		if (Battle.BATTLE == null || Battle.BATTLE.SelectCharList.Count == 0)
		{
			return;
		}
		short i16BUID = Battle.BATTLE.SelectCharList[0];
		NkBattleChar kChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(i16BUID);
		if (kChar != null && kChar.GetCharKindInfo() != null)
		{
			this.m_lbSelectChar.SetText(kChar.GetCharKindInfo().GetName());
		}
		int nPoint;
		// A fighter with no points recorded yet leaves the demigod label empty.
		if (this.m_dicDemiGodPoint.TryGetValue(i16BUID, out nPoint))
		{
			this.m_lbDemigodPoint.SetText(nPoint.ToString());
		}
	}

	public void SetAngerlyPoint(int nAngerlyPoint)
	{
		this.m_nAngerlyPoint = nAngerlyPoint;
		this.m_lbAngerlyPoint.SetText(nAngerlyPoint.ToString());
	}

	public void SetAngelAngerlyPointForce(int nAngelAngerlyPoint)
	{
		this.m_lbAngelAngerlyPoint.SetText(nAngelAngerlyPoint.ToString());
	}

	public void SetDemigodPointGage(short i16BUID, int nDemigodPoint)
	{
		this.m_dicDemiGodPoint[i16BUID] = nDemigodPoint;
		this.UpdateBattleSkillData();
	}

	public void GuardianAngelEffectStart(int nSkillAngelUnique)
	{
		this.m_lbGuardianAngel.SetText(nSkillAngelUnique.ToString());
	}

	public void OnClickRetreat(IUIObject obj)
	{
		if (Battle.BATTLE == null || Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
		{
			return;
		}
		Battle.BATTLE.Init_BattleSkill_Input(true);
		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBox == null)
		{
			return;
		}
		// The message depends on whether an exit is already reserved.
		string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(Battle.BATTLE.ExitReservation ? "124" : "125");
		msgBox.SetMsg(new YesDelegate(this.OnRetreatOK), null, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1068"), strMessage, eMsgType.YES_NO);
	}

	private void OnRetreatOK(object obj)
	{
		if (Battle.BATTLE != null)
		{
			Battle.BATTLE.Send_GS_BATTLE_CLOSE_REQ();
		}
	}
}
