/*
 * Shows the player's current arena standing, a list of past battles with replay buttons, and last
 * week's rank. SetComponent looks up the controls, plays an open sound and fills the last-week
 * section. Records are collected through AddArenaRecordInfo, and SetArenaInfo then fills the
 * current point, grade and win labels before ShowArenaInfo rebuilds the list from every record
 * collected so far. Clicking a row's replay cell hands the stored record back through the cell's
 * data to ClickReplay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class ArenaRecordDlg : Form
{
	private DrawTexture m_dtCurrentGrade;

	private Label m_lbCurrentPoint;

	private Label m_lbCurrentScore;

	private NewListBox m_lstRecord;

	private Label m_lbOldPoint;

	private DrawTexture m_dtOldTop3Icon;

	private DrawTexture m_dtOldGrade;

	/// <summary>
	/// Nothing in this class clears this list, so each AddArenaRecordInfo call adds to what every
	/// later ShowArenaInfo shows.
	/// </summary>
	private List<ARENA_RECORDINFO> arena_record_list = new List<ARENA_RECORDINFO>();

	public ArenaRecordDlg()
	{
	}

	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		base.Scale = true;
		fileManager.LoadFileAll(ref form, "Arena/DLG_Arena_Record", G_ID.ARENA_RECORD_DLG, true);
	}

	public override void SetComponent()
	{
		// Controls are fetched first because SetOldRankInformatino writes to m_lbOldPoint,
		// m_dtOldTop3Icon and m_dtOldGrade.
		this.m_dtCurrentGrade = (base.GetControl("DT_CurrentGrade") as DrawTexture);
		this.m_lbCurrentPoint = (base.GetControl("LB_CurrentPoint") as Label);
		this.m_lbCurrentScore = (base.GetControl("LB_CurrentScore") as Label);
		this.m_dtOldTop3Icon = (base.GetControl("DT_OldTop3Icon") as DrawTexture);
		this.m_lbOldPoint = (base.GetControl("LB_OldPoint") as Label);
		this.m_dtOldGrade = (base.GetControl("DT_OldGrade") as DrawTexture);
		this.m_lstRecord = (base.GetControl("NLB_Recordlist") as NewListBox);
		this.InitData();
		this.SetOldRankInformatino();
		base.SetScreenCenter();
		base.ShowBlackBG(1f);
		if (null != this.BLACK_BG)
		{
			this.BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	/// <summary>
	/// Here this only plays the open sound; OnClose plays the matching close sound before running
	/// the base close.
	/// </summary>
	public override void InitData()
	{
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PLUNDER", "OPEN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
	}

	public override void OnClose()
	{
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PLUNDER", "CLOSE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		base.OnClose();
	}

	public void AddArenaRecordInfo(ARENA_RECORDINFO info)
	{
		this.arena_record_list.Add(info);
	}

	public void SetArenaInfo()
	{
		string text = string.Empty;
		int userArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point);
		ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
			"userpoint",
			userArenaPoint
		});
		this.m_lbCurrentPoint.Text = text;
		this.m_dtCurrentGrade.SetTexture(dataByGrade.RESOURCE);
		// With no battles all three values stay 0; otherwise the rate is truncated, for example 7
		// wins of 20 gives 35 with 13 losses.
		int winCount = 0;
		int totalCount = 0;
		int winRate = 0;
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TotalCount > 0)
		{
			winCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_WinCount;
			totalCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TotalCount;
			winRate = (int)((float)winCount / (float)totalCount * 100f);
		}
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4210"),
			"count1",
			winCount,
			"count2",
			totalCount - winCount,
			"count3",
			winRate
		});
		this.m_lbCurrentScore.Text = text;
		this.ShowArenaInfo();
	}

	public void ShowArenaInfo()
	{
		NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		string text = string.Empty;
		this.m_lstRecord.Clear();
		// The list is cleared and refilled from the whole record list on each call.
		for (int i = 0; i < this.arena_record_list.Count; i++)
		{
			ARENA_RECORDINFO recordInfo = this.arena_record_list[i];
			NewListItem newListItem = new NewListItem(this.m_lstRecord.ColumnNum, true, string.Empty);
			DateTime dueDate = PublicMethod.GetDueDate(recordInfo.i64BattleTime);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("293"),
				"month",
				dueDate.Month,
				"day",
				dueDate.Day,
				"hour",
				dueDate.Hour,
				"min",
				dueDate.Minute,
				"sec",
				dueDate.Second
			});
			newListItem.SetListItemData(1, text, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			// Only when the player was the attacker does column 2 get a win or lose text, chosen
			// by ui8WinType being 0; otherwise text still holds the formatted battle time from
			// column 1.
			if (recordInfo.i64AttackPersonID == charPersonInfo.GetPersonID())
			{
				bool flag = recordInfo.ui8WinType == 0;
				text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(flag ? "2313" : "2314");
			}
			newListItem.SetListItemData(2, text, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			string targetName = TKString.NEWString(recordInfo.szDefenceCharName);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4321"),
				"targetname",
				targetName
			});
			newListItem.SetListItemData(3, text, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			// Column 4 stores the record itself as item data with ClickReplay as its delegate;
			// ClickReplay reads it back through IEZDragDrop.Data.
			newListItem.SetListItemData(4, string.Empty, recordInfo, new EZValueChangedDelegate(this.ClickReplay), null, true, SpriteText.Font_Effect.NORMAL);
			// Points shown are win plus bonus, for example 12 + 3 = 15.
			int point = recordInfo.i32WinPoint + recordInfo.i32BonusPoint;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4254"),
				"getpoint",
				point
			});
			newListItem.SetListItemData(5, text, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			string value = new string(recordInfo.szDefenseWorldName);
			newListItem.SetListItemData(11, value, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			this.m_lstRecord.Add(newListItem);
		}
		this.m_lstRecord.RepositionItems();
	}

	/// <summary>
	/// Maps rank 1 to the "Rank03" image, 2 to "Rank02" and 3 to "Rank01"; any other rank looks up
	/// an empty key.
	/// </summary>
	public UIBaseInfoLoader GetRankImg(int i32Rank)
	{
		string key = string.Empty;
		if (i32Rank == 1)
		{
			key = "Win_I_Rank03";
		}
		else if (i32Rank == 2)
		{
			key = "Win_I_Rank02";
		}
		else if (i32Rank == 3)
		{
			key = "Win_I_Rank01";
		}
		else
		{
			key = string.Empty;
		}
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(key);
	}

	private void SetOldRankInformatino()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			ARENA_USER_RANK_DATA lastWeekRank = myCharInfo.GET_ARENA_LASTWEEK_RANK_DATA();
			string inText = string.Empty;
			// Grade 1 shows points and absolute rank, other grades show points and a rank
			// percentage, and a zero LASTRANK for a non-grade-1 player falls back to a plain text.
			if (lastWeekRank.GRADE == 1)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4251"),
					"count1",
					lastWeekRank.POINT,
					"count3",
					lastWeekRank.RANK
				});
			}
			else if (lastWeekRank.LASTRANK != 0)
			{
				int rate = (int)((float)lastWeekRank.RANK / (float)lastWeekRank.LASTRANK * 100f);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4250"),
					"count1",
					lastWeekRank.POINT,
					"count2",
					rate
				});
			}
			else
			{
				inText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
			}
			this.m_lbOldPoint.SetText(inText);
			// The top-3 icon is set only for grade 1 with rank 3 or lower; otherwise the control
			// is left unchanged.
			if (lastWeekRank.GRADE == 1 && 3 >= lastWeekRank.RANK)
			{
				UIBaseInfoLoader rankImg = this.GetRankImg(lastWeekRank.RANK);
				this.m_dtOldTop3Icon.SetTexture(rankImg);
			}
			// The grade image comes from the Arena_LastWeek_Grade field of m_kMyCharInfo, not from
			// the GRADE of the rank data read above.
			ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_LastWeek_Grade);
			this.m_dtOldGrade.SetTexture(dataByGrade.RESOURCE);
		}
	}

	public void ClickOK(IUIObject obj)
	{
		this.Close();
	}

	public void ClickShareReply(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}
		// The item data is cast directly to INFIBATTLE_RECORDINFO, and the share dialog gets 3
		// with that record's i64InfinityBattleRecordID.
		INFIBATTLE_RECORDINFO recordInfo = (INFIBATTLE_RECORDINFO)((IEZDragDrop)obj).Data;
		if (recordInfo == null)
		{
			return;
		}
		Battle_ShareReplayDlg shareReplayDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_ARENA_SHAREREPLAY_DLG) as Battle_ShareReplayDlg;
		if (shareReplayDlg != null)
		{
			shareReplayDlg.SetReplayInfo(3, recordInfo.i64InfinityBattleRecordID);
		}
	}

	public void ClickReplay(IUIObject obj)
	{
		// The as-cast leaves recordInfo null for data of any other type, and then no replay is
		// requested.
		ARENA_RECORDINFO recordInfo = ((IEZDragDrop)obj).Data as ARENA_RECORDINFO;
		if (recordInfo != null)
		{
			NrTSingleton<NkBattleReplayManager>.Instance.RequestReplayArenaBattleHttp(recordInfo.i64ArenaRecordID);
		}
	}
}
