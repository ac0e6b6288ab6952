using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The daily dungeon of the chosen weekday: difficulty, clear and reward state, resets used and the event's weekdays;
/// its start enters the line-up, its reset and reward buttons ask the server.
/// </summary>
public class DailyDungeon_Main_Dlg : Form
{
	private DrawTexture m_dtBG;

	private Label m_lbDay;

	private Label m_lbDiff;

	private Label m_lbResetCount;

	private Label m_lbEventWeek;

	private CheckBox m_cbClear;

	private CheckBox m_cbReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "DailyDungeon/DLG_DailyDungeon_Main", G_ID.DAILY_DUNGEON_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_dtBG = (base.GetControl("DT_BG") as DrawTexture);
		this.m_lbDay = (base.GetControl("LB_Day") as Label);
		this.m_lbDiff = (base.GetControl("LB_Diff") as Label);
		this.m_lbResetCount = (base.GetControl("LB_ResetCount") as Label);
		this.m_lbEventWeek = (base.GetControl("LB_EventWeek") as Label);
		this.m_cbClear = (base.GetControl("CB_Clear") as CheckBox);
		this.m_cbClear.SetEnabled(false);
		this.m_cbReward = (base.GetControl("CB_Reward") as CheckBox);
		this.m_cbReward.SetEnabled(false);
		(base.GetControl("BT_Start") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickStart));
		(base.GetControl("BT_Reset") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReset));
		(base.GetControl("BT_Reward") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReward));
		base.SetScreenCenter();
	}

	/// <summary>
	/// Marks whether the dungeon's reward is waiting to be taken.
	/// </summary>
	public void IsRewardCheck(bool bReward)
	{
		this.m_cbReward.SetCheckState(bReward ? 1 : 0);
	}

	/// <summary>
	/// The background and title of the weekday the daily dungeon manager shows.
	/// </summary>
	public void SetBG()
	{
		sbyte i8Day = NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek();
		this.m_dtBG.SetTextureKey("Win_BG_DailyDungeon" + i8Day);
		this.m_lbDay.Text = (i8Day < 0) ? string.Empty : ((DayOfWeek)i8Day).ToString();
	}

	/// <summary>
	/// i8EventWeek is the weekday mask of the running daily dungeon event; no caller sets the flag.
	/// </summary>
	public void SetBasicData(sbyte i8EventWeek, bool bFlag)
	{
		DAILYDUNGEON_INFO kInfo = NrTSingleton<DailyDungeonManager>.Instance.GetDailyDungeonInfo(NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek());
		this.m_lbEventWeek.Text = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.EventWeek(i8EventWeek);
		this.m_lbDiff.Text = (kInfo == null) ? string.Empty : kInfo.m_i8Diff.ToString();
		this.m_lbResetCount.Text = NrTSingleton<DailyDungeonManager>.Instance.GetResetCount().ToString();
		this.m_cbClear.SetCheckState((kInfo != null && kInfo.m_i32IsClear != 0) ? 1 : 0);
		this.IsRewardCheck(kInfo != null && kInfo.m_i8IsReward == 1);
	}

	/// <summary>The day's line-up, in the daily dungeon mode (its start sends the set request).</summary>
	private void OnClickStart(IUIObject obj)
	{
		SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON;
		GameMessage.Private.FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.SOLDIERBATCH);
	}

	private void OnClickReset(IUIObject obj)
	{
		GS_CHARACTER_DAILYDUNGEON_RESET_REQ kReq = new GS_CHARACTER_DAILYDUNGEON_RESET_REQ();
		kReq.i32DayOfWeek = NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_RESET_REQ, kReq);
	}

	private void OnClickReward(IUIObject obj)
	{
		GS_CHARACTER_DAILYDUNGEON_REWARD_REQ kReq = new GS_CHARACTER_DAILYDUNGEON_REWARD_REQ();
		kReq.i32DayOfWeek = NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_REWARD_REQ, kReq);
	}
}
