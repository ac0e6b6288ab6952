/*
 * A dialog that shows the player's colosseum record. SetComponent loads nothing itself: it centres
 * the form, dims the background, binds the named controls and sends an empty record request.
 * Initialize takes the acknowledgement packet and fills the win/loss summary plus the current and
 * last-week grade, top-three icon and rank lines. SetRecordInfo rebuilds the list with one row per
 * record, at most five. Each row's replay cell carries its record, so OnClickPlay can ask for that
 * battle's replay.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;

public class NewColosseumRecordDlg : Form
{
	NewListBox m_nlbRecord = null;

	/// <summary>
	/// Holds the three controls for one week's grade display. IsAvaliable is false if any of them
	/// is null, and SetUserInfo then leaves that week's display untouched.
	/// </summary>
	class RecordUserInfo
	{
		public DrawTexture m_dtTopIcon;
		public DrawTexture m_dtGrade;
		public Label m_lbPoint;

		public bool IsAvaliable()
		{
			if (AvaliableManager.IsNullptr(m_dtTopIcon) ||
				AvaliableManager.IsNullptr(m_dtGrade) ||
				AvaliableManager.IsNullptr(m_lbPoint))
			{
				return false;
			}

			return true;
		}
	}


	Label m_lbCurrentScore = null;
	RecordUserInfo m_LastWeekUserInfo = new RecordUserInfo();
	RecordUserInfo m_CurrentUserInfo = new RecordUserInfo();


    public override void InitializeComponent()
    {
		Scale = true;

		Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_NewColosseum_Record", G_ID.COLOSSEUM_REWARD_DLG, false, true);
    }

    /// <summary>
    /// SetControl must run before the request goes out, because Initialize and SetRecordInfo use
    /// the fields it binds.
    /// </summary>
    public override void SetComponent()
    {
        base.SetScreenCenter();

		ShowBlackBG(1.0f);

		if (null != BLACK_BG)
		{
			BLACK_BG.SetValueChangedDelegate(null);
		}

		SetControl();

		RequestRecordInfo();
	}

	public void Initialize(GS_NEWCOLOSSEUM_RECORD_GET_ACK ACK)
	{
		// The score line is filled even when the character info is missing; only the two grade
		// displays are skipped.
		SetCurrentScore(ACK.i32CurrentWinCount, ACK.i32CurrentLoseCount);

		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (AvaliableManager.IsNullptr(charInfo))
		{
			return;
		}

		// The current grade comes from the local character info, while last week's grade comes
		// from the packet.
		SetCurrentUserInfo(charInfo.NewColosseumGrade, ACK.i32CurrentRanking, ACK.i32CurrentTotalUserCount);
		SetLastWeekUserInfo(ACK.ui8LastWeekGrade, ACK.i32LastWeekRanking, ACK.i32LastWeekTotalUserCount);
	}

	public void SetRecordInfo(List<NEWCOLOSSEUM_RECORDINFO> RecordInfoList)
	{
		// A list of more than five entries is ignored entirely, so the rows already shown stay. An
		// empty list clears the box.
		if (5 < RecordInfoList.Count)
		{
			return;
		}

		if (AvaliableManager.IsNullptr(m_nlbRecord))
		{
			return;
		}

		m_nlbRecord.Clear();

		foreach (NEWCOLOSSEUM_RECORDINFO RecordInfo in RecordInfoList)
		{
			// GetRecordInfoItem returns null when the character info is unavailable, and such rows
			// are skipped.
			NewListItem item = GetRecordInfoItem(m_nlbRecord.ColumnNum, RecordInfo);
			if (AvaliableManager.IsNullptr(item))
			{
				continue;
			}

			m_nlbRecord.Add(item);
		}

		// Runs once, after all rows are added, so the layout is recalculated a single time.
		m_nlbRecord.RepositionItems();
	}

	
	/// <summary>
	/// Looks up a control by name and returns default(T), which is null for these control classes,
	/// when the name is absent or the control is of another type.
	/// </summary>
	T GetControl<T>(string strName) 
    {
		T control = default(T);

		IUIObject obj = (IUIObject)base.GetControl(strName);
		if( AvaliableManager.IsNullptr(obj) )
			return control;

		if(AvaliableManager.IsSameType<T>(obj))
		{
			control = (T)(object)obj;
			return control;
		}

		return control;
	}
	


	void SetControl()
	{
		m_CurrentUserInfo.m_dtTopIcon = GetControl<DrawTexture>("DT_CurrentTop3Icon");
		m_CurrentUserInfo.m_dtGrade = GetControl<DrawTexture>("DT_CurrentGrade");
		m_CurrentUserInfo.m_lbPoint = GetControl<Label>("LB_CurrentPoint");

		m_LastWeekUserInfo.m_dtTopIcon = GetControl<DrawTexture>("DT_OldTop3Icon");
		m_LastWeekUserInfo.m_dtGrade = GetControl<DrawTexture>("DT_OldGrade");
		m_LastWeekUserInfo.m_lbPoint = GetControl<Label>("LB_OldPoint");

		m_nlbRecord = GetControl<NewListBox>("NLB_NewColosseum_Recordlist");
		m_lbCurrentScore = GetControl<Label>("LB_CurrentScore");
		// The labels are blanked so they show nothing until Initialize supplies the data.
		m_lbCurrentScore.Text = string.Empty;
		m_CurrentUserInfo.m_lbPoint.Text = string.Empty;
		m_LastWeekUserInfo.m_lbPoint.Text = string.Empty;
	}

	void SetCurrentScore(int i32WinCount, int i32LoseCount)
	{
		if (AvaliableManager.IsNullptr(m_lbCurrentScore))
		{
			return;
		}

		int i32Sum = i32WinCount + i32LoseCount;
		// The win rate is an integer percentage truncated by the cast. For example, 2 wins and 1
		// loss gives 66.66, shown as 66. Zero games gives 0 instead of a division by zero.
		int i32WinRate = 0 == i32Sum ? 0 : (int)(((float)i32WinCount / (float)i32Sum) * 100.0f);

		string strResultText = string.Empty;

		// ReplaceParam takes the template text followed by placeholder-name and value pairs, and
		// writes the result into strResultText.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(
			ref strResultText,
			new object[] 
			{ 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4210"),
				"count1", i32WinCount, 
				"count2", i32LoseCount,
				"count3", i32WinRate
			}
			);

		m_lbCurrentScore.SetText(strResultText);
	}

	void SetCurrentUserInfo(byte i8Grade, int i32Rank, int i32TotalUserCount)
	{
		SetUserInfo(m_CurrentUserInfo, i8Grade, i32Rank, i32TotalUserCount);
	}

	void SetLastWeekUserInfo(byte i8Grade, int i32Rank, int i32TotalUserCount)
	{
		SetUserInfo(m_LastWeekUserInfo, i8Grade, i32Rank, i32TotalUserCount);
	}
	

	void SetUserInfo(RecordUserInfo UserInfo, byte i8Grade, int i32Rank, int i32TotalUserCount)
	{
		if (AvaliableManager.IsNullptr(UserInfo) ||
			false == UserInfo.IsAvaliable())
		{
			return;
		}

		// The grade byte is cast to the grade enum. If no data exists for that grade, nothing in
		// this display is updated.
		NEWCOLOSSEUM_GRADE_DATA GradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)i8Grade);
		if (AvaliableManager.IsNullptr(GradeData))
		{
			return;
		}

		UserInfo.m_dtGrade.SetTexture(GradeData.GetGradeIconKey());
		UserInfo.m_dtTopIcon.SetTexture(GetTopUserImageKey(i32Rank));

		// This gives the rank as a percentage of all users, truncated to two decimals. For
		// example, rank 37 of 1200 gives 308.33, truncated to 308, shown as 3.08. A total of zero
		// gives 0.
		double f64Rank = (0 == i32TotalUserCount) ? 0.0 : ((double)i32Rank / (double)i32TotalUserCount) * 10000.0;
		f64Rank = System.Math.Truncate(f64Rank);
		f64Rank = f64Rank * 0.01;

		string strResultText_Rank = string.Empty;
		string strResultText_Point = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResultText_Rank, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"), "count", i32Rank });
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResultText_Point, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3553"), "Count", f64Rank });

		UserInfo.m_lbPoint.SetText( strResultText_Rank + strResultText_Point);
	}

	/// <summary>
	/// Builds one row: column 1 holds the time, 2 the result, 3 the opponent, 11 the opponent's
	/// guild, 4 the replay button and 5 the point or promotion text. The character info is only
	/// checked, not read.
	/// </summary>
	NewListItem GetRecordInfoItem(int i32ColumnNum, NEWCOLOSSEUM_RECORDINFO RecordInfo)
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (AvaliableManager.IsNullptr(charInfo))
		{
			return null;
		}

		NewListItem item = new NewListItem(i32ColumnNum, true, string.Empty);

		string strResultText = string.Empty;
		DateTime BattleTime = PublicMethod.GetDueDate(RecordInfo.i64BattleTime);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResultText, new object[]
														    { 
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("293"),
															"month", BattleTime.Month, 
															"day", BattleTime.Day,
															"hour", BattleTime.Hour,
															"min", BattleTime.Minute,
															"sec", BattleTime.Second
														});

		item.SetListItemData(1, strResultText, null, null, null, true);//시간
		strResultText = RecordInfo.bIsWin ? NrTSingleton<CTextParser>.Instance.GetTextColor("1402") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4264") : NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4265");
		item.SetListItemData(2, strResultText, null, null, null, true);//승패
		if (RecordInfo.bIsPVP)
		{
			strResultText = TKString.NEWString(RecordInfo.szTargetCharName);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResultText, new object[]
															    { 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4321"),
																"targetname", strResultText
															});

			item.SetListItemData(3, strResultText, null, null, null, true);//상대방 닉네임

			// The guild name colour depends on ui8IsTargetGuildWar: zero uses "1107", any other
			// value uses "1401".
			string strColor = RecordInfo.ui8IsTargetGuildWar == 0 ? "1107" : "1401";

			strResultText = System.String.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor(strColor), TKString.NEWString(RecordInfo.szTargetGuildName));

			item.SetListItemData(11, strResultText, null, null, null, true);//상대방 문파
		}
		else
		{
			strResultText = "A.I";
			item.SetListItemData(3, strResultText, null, null, null, true);

			// Rows for non-PVP battles get the false flag in the guild column instead of a name.
			item.SetListItemData(11, false);
		}

		// The record is stored as the cell's data and the click handler reads it back.
		item.SetListItemData(4, string.Empty, RecordInfo, OnClickPlay, null, true);//리플레이 보기

		// A nonzero battle type marks a promotion series, and type 1 picks the first text of each
		// pair. Exactly two wins shows the series-won text; wins are checked before losses.
		// Otherwise, for example with 1 win and 1 loss, the series text is followed by
		// "(1/1)"-style counts from template "4400".
		if (0 != RecordInfo.ui8UpGradeBattleType)
		{
			byte ui8WinUpCount = 2;
			if (ui8WinUpCount == RecordInfo.ui8UpGradeWinCount)
			{
				string strTextCode = 1 == RecordInfo.ui8UpGradeBattleType ? "4412" : "4414";

				strResultText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextCode);
			}
			else if (ui8WinUpCount == RecordInfo.ui8UpGradeLoseCount)
			{
				string strTextCode = 1 == RecordInfo.ui8UpGradeBattleType ? "4413" : "4415";

				strResultText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextCode);
			}
			else 
			{
				string strUpTextCode = 1 == RecordInfo.ui8UpGradeBattleType ? "4367" : "4368";
				string strWinLoseTextCode = "4400";

				string strWinLoseCount = string.Empty;

				strResultText = string.Empty;

				NrTSingleton<CTextParser>.Instance.ReplaceParam(
					ref strWinLoseCount,
					new object[] 
						{ 
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strWinLoseTextCode),
							"count1", RecordInfo.ui8UpGradeWinCount, 
							"count2", RecordInfo.ui8UpGradeLoseCount
						});

				strResultText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strUpTextCode) + " (" + strWinLoseCount + ")";
			}
		}
		else
		{
			// Outside a series, the absolute point change fills the template. A win uses the
			// "getpoint" parameter and a loss uses "count", so the sign comes from the text rather
			// than the number.
			string strTextCode = RecordInfo.bIsWin ? "4254" : "4410";
			string strParam = RecordInfo.bIsWin ? "getpoint" : "count";
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResultText, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextCode), strParam , System.Math.Abs(RecordInfo.i32ResultPoint) });
		}

		item.SetListItemData(5, strResultText, null, null, null, true);

		return item;
	}

	string GetTopUserImageKey(int i32Rank)
	{
		string strResult = string.Empty;
		// Only ranks 1 to 3 get an icon, and the order is inverted: rank 1 gives "Win_I_Rank03"
		// and rank 3 gives "Win_I_Rank01". Every other rank gives an empty key.
		if (3 >= i32Rank && 0 < i32Rank)
		{
			strResult = string.Format("Win_I_Rank{0:D2}", 4 - i32Rank);
		}

		return strResult;
	}

	void OnClickPlay(IUIObject Obj)
	{
		// The clicked object is read as IEZDragDrop to recover the record attached to the row's
		// column 4.
		NEWCOLOSSEUM_RECORDINFO BattleInfo = AvaliableManager.GetObject<NEWCOLOSSEUM_RECORDINFO>(((IEZDragDrop)Obj).Data);
		if (AvaliableManager.IsNullptr(BattleInfo))
		{
			return;
		}

		NrTSingleton<NkBattleReplayManager>.Instance.RequestReplayNewColosseumBattleHttp(BattleInfo.i64NewColosseumBattleUnique);
	}

	void RequestRecordInfo()
	{
		// The request carries no fields. The reply is expected to reach Initialize and
		// SetRecordInfo.
		GS_NEWCOLOSSEUM_RECORD_GET_REQ req = new GS_NEWCOLOSSEUM_RECORD_GET_REQ();

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RECORD_GET_REQ, req);
	}
}
