/*
 * Builds and maintains a scrollable list of game events. When the form is set up it sends one
 * request per event mode, and each reply passed to Set_Info rebuilds the whole list from the event
 * table manager: running events first, then scheduled ones. Running rows come from seven fixed
 * table slots and get remaining-time text, count text and per-type buttons, while scheduled rows
 * get a countdown to their next start. Each row stores an EVENT_INFO in its Data, and the
 * per-frame Update finds rows again by event type to rewrite their time text. Button clicks send a
 * reward request, open the attendance form, move to an NPC or switch the main event form to a
 * challenge tab.
 */
using UnityEngine;
using System;
using PROTOCOL;
using GAME;
using UnityForms;

/// <summary>
/// Rows are rebuilt from scratch on each Set_Info call, while their time columns are patched in
/// place every frame.
/// </summary>
public class NewEventInfo_DLG : Form
{
	/// <summary>
	/// Latest reply from Set_Info. Its i16EventUnique selects which table events are listed, and
	/// while it is null neither Set_ list method adds anything.
	/// </summary>
	PROTOCOL.NEW_EVENTINFO_DATA m_pNewEventInfo = null;

	/// <summary>
	/// Scratch values that Update_CurrentEventList reuses for each slot on every frame; nothing in
	/// them is carried between calls.
	/// </summary>
	long m_lUpdateEventEndTime = 0;
	string m_strUpdateEventTime = "";
	string m_strUpdateTemp = "";

	/// <summary>
	/// NPC kind passed to auto-move by Click_DailyQuest.
	/// </summary>
	int m_nQuestNpcKind = 388;
	/// <summary>
	/// Set in Set_Info. The character's level filters rows by each event's limit level, and while
	/// this is null the list-building and schedule-update methods return early.
	/// </summary>
	NrMyCharInfo m_pkMyCharInfo;
	/// <summary>
	/// Found by name in SetComponent. Refresh_EventInfo calls Clear on it without a null check, so
	/// the control must exist before any reply reaches Set_Info.
	/// </summary>
	NewListBox m_nlbEvent;

	public NewEventInfo_DLG()
	{

	}

	/// <summary>
	/// Loads the layout for this form's id; SetComponent then looks up controls from it.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/Dlg_NeweventEvent", G_ID.NEW_EVENTINFO_DLG, false, true);
	}

	public override void SetComponent()
	{
		// The list box is looked up before the requests go out, so it already exists when rows are
		// filled.
		m_nlbEvent = GetControl("nlb_newevent") as NewListBox;

		// Sends both event requests as soon as the controls are ready.
		Request_TheNewestEvent();
	}

	public override void Update()
	{
		// Rows are only retextured here; they are added or removed only in Refresh_EventInfo.
		base.Update();

		// Running-row countdowns are refreshed before scheduled-row countdowns, and each pass
		// repositions the list items afterwards.
		Update_CurrentEventList();
		Update_ScheduleEventList();
	}

	//서버에서 각 이벤트별로 정보를 받아오게 되면 이곳으로 진입하게 된다.
	public void Set_Info(PROTOCOL.NEW_EVENTINFO_DATA pData)
	{
		// A null reply is ignored and keeps the previous list. Otherwise the new data replaces the
		// old and the list is rebuilt, so when several replies arrive, the last one decides which
		// event unique is shown.
		if (pData == null)
			return;

		m_pNewEventInfo = pData;


		// The character info is read at reply time, so the level used for filtering is the current
		// one.
		m_pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;


		Refresh_EventInfo();
	}


	public void Refresh_EventInfo()
	{
		// Clearing first keeps rows from doubling when replies repeat. Running rows are added
		// before scheduled rows, which fixes their order in the list.
		m_nlbEvent.Clear();

		Set_CurrentEventList();
		Set_ScheduleEventList();
	}

	//진행하는 이벤트에 대해서 리스트 추가하기
	public void Set_CurrentEventList()
	{
		// No rows are built until both a reply and character info exist.
		if (m_pNewEventInfo == null)
			return;

        EVENT_INFO _eventInfo = null;
		if (m_pkMyCharInfo == null)
			return;

		int nUserLevel = m_pkMyCharInfo.GetLevel();

		// Scans seven fixed slots of the event table. Is_AddCurrentEventList drops empty, hidden
		// and out-of-scope slots before the table-row and level checks run.
		for (int i = 0; i < 7; i++)
		{
			_eventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfo(i);

			if (!Is_AddCurrentEventList(_eventInfo))
				continue;
			
			BUNNING_EVENT_INFO bunningEventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetValue((eBUNNING_EVENT)_eventInfo.m_nEventType);
			if (bunningEventInfo == null)
				continue;

			// Example: a limit level of 30 hides the event from a level 29 character and shows it
			// at level 30.
			if (nUserLevel < bunningEventInfo.m_nLimitLevel)
				continue;

			
			// The row keeps the slot's EVENT_INFO as Data so that Update_CurrentEventList can find
			// it again by event type.
			NewListItem AddList = new NewListItem(m_nlbEvent.ColumnNum, true,"");
			AddList.Data = _eventInfo;

			// The image path is the fixed ui/etc/ folder followed by the table's image name.
			string SpiritPath = string.Format("{0}{1}", "ui/etc/", bunningEventInfo.m_strSolTalkImg);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_SPIRITIMAGE, SpiritPath, true, null);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENTTITLE, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_eventInfo.m_nTitleText.ToString()));

			//이벤트가 진행되는 기간
			string strEventTime = "";
			string strEventEndDurationTime = "";
			// Remaining time is the slot's end time minus the current time. Only a positive result
			// is converted; zero or less fills the timestring placeholder with an empty string.
			long lEventTime = _eventInfo.m_nLeftEventTime - PublicMethod.GetCurTime();
            if (0 < lEventTime)
            {
                strEventEndDurationTime = PublicMethod.ConvertTime(lEventTime);
            }

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEventTime, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1763"), "timestring", strEventEndDurationTime);

			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_REMAINTIME, strEventTime);

			//남은 카운트 표기 
			string strLeftCount = "";
			// A negative count hides the column. For EVENT_ATTENDANCE_COUNT, a count of zero or
			// more leaves the column as the new item had it, and that type shows its progress in
			// the explanation instead.
			int nLeftCount = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetLimitCount((eBUNNING_EVENT)_eventInfo.m_nEventType);

			if (nLeftCount < 0)
			{
				AddList.SetListItemData((int)EVENTLIST.COLUMN_REMAINCOUNT, false);
			}
			else
			{
				if (_eventInfo.m_nEventType != (int)eBUNNING_EVENT.EVENT_ATTENDANCE_COUNT)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLeftCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1198"), "count", nLeftCount);
					AddList.SetListItemData((int)EVENTLIST.COLUMN_REMAINCOUNT, strLeftCount);
				}
			}

			AddList.SetListItemData((int)EVENTLIST.COLUMN_RUNNING_TIME, Get_CurrentEventDuration(_eventInfo, bunningEventInfo));
			// The fourth argument is the used count, meaning the max limit minus the remaining
			// count. For example, a max of 10 with 3 remaining passes 7 against 10.
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EXPLAIN, Get_EventExplain(_eventInfo.m_nEventType, _eventInfo.m_nExplain, _eventInfo.m_nRewardCount, (_eventInfo.m_nMaxLimitCount - NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetLimitCount((eBUNNING_EVENT)_eventInfo.m_nEventType)), _eventInfo.m_nMaxLimitCount));

			// Button 01 starts out as the reward button; the type branches below may relabel,
			// rewire or disable it.
			bool bHaveReward = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.IsHaveReward((eBUNNING_EVENT)_eventInfo.m_nEventType);

			BUNNING_EVENT_INFO BunningEventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetValue((eBUNNING_EVENT)_eventInfo.m_nEventType);

			// Only ITEM rewards get a claim button, and it carries the event type as its data.
			// Other reward types hide the button, and having no reward disables it.
			if (BunningEventInfo.m_strRewardType == "ITEM")
			{
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_01, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("493"), bunningEventInfo.m_eEventType, Click_RewardItem);
			}
			else
			{
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_01, false);
			}

			if (bHaveReward == false)
				AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);


			//개별 이벤트별로 UI재조정및 버튼명, 버튼기능 지정
			if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_ATTENDANCE)
			{
				// Attendance rewires button 01 to open the attendance form. It is enabled only
				// when a reward exists and attendance content is allowed.
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_01, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("493"), bunningEventInfo.m_eEventType, Click_Attendance);

                if (!NrTSingleton<ContentsLimitManager>.Instance.IsEventAttendance())
                {
                    bHaveReward = false;
                }

                AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, bHaveReward);
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, false);
			}

			// For the three second daily quest types, button 01 is disabled and button 02 starts
			// an auto-move to the quest NPC.
			if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_C_SECOND ||
				_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_TIMEATTACK_SECOND ||
				_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_RANDOM_SECOND)
			{
				AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("466"), bunningEventInfo.m_eEventType,Click_DailyQuest);
			}
			else if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.CHALLENGE_EVENT)
			{
                // Challenge rows get a tab button only while challenge content is available.
                // Otherwise button 02 keeps the state the new item was created with.
                if (NrTSingleton<ContentsLimitManager>.Instance.IsChallenge())
                {
                    AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1580"), bunningEventInfo.m_eEventType, Click_Challenge);
                }
			}
			else if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.CHALLENGE_DAILY)
			{
                if (NrTSingleton<ContentsLimitManager>.Instance.IsChallenge())
                {
                    AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1580"), bunningEventInfo.m_eEventType, Click_Challenge_Event);
                }
			}
			else if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_NORMAL)
			{
				AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1580"), bunningEventInfo.m_eEventType, Click_NormalEvent);
			}
			else if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_MOVE_NPC_1 ||
				_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_MOVE_NPC_2 ||
				_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_MOVE_NPC_3)
			{
				AddList.SetListItemEnable((int)EVENTLIST.COLUMN_BUTTON_01, false);
				// The button carries the table's NPC kind as data, which Click_MoveNPC reads back.
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("466"), bunningEventInfo.m_MoveNPC, Click_MoveNPC);
			}
            else if (_eventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_ATTENDANCE_SPECIAL)
            {
                // With a reward pending, button 02 is shown and the special button is hidden;
                // without one it is the other way round. Both open the special attendance form.
                if (bHaveReward == true)
                {
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_SPECIAL_BUTTON, false);
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1917"), bunningEventInfo.m_eEventType, Click_Attendance_Special);
                }
                else
                {
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_SPECIAL_BUTTON, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3699"), bunningEventInfo.m_eEventType, Click_Attendance_Special);
                    AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, false);
                }

                // Regardless of the reward state, the special button is disabled when attendance
                // content is not allowed.
                if (!NrTSingleton<ContentsLimitManager>.Instance.IsEventAttendance())
                {
                    AddList.SetListItemEnable((int)EVENTLIST.COLUMN_SPECIAL_BUTTON, false);
                }
            }
			else
			{
				// Types with no branch of their own hide button 02.
				AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, false);
			}

			// Schedule-only columns are hidden on running rows.
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_TIME_BUTTON, false);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_TIME_DRAWTEXTURE, false);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_WEEK_TIME, false);

            m_nlbEvent.Add(AddList);
		}

		// Item positions are recomputed once, after all rows have been added.
		m_nlbEvent.RepositionItems();
	}

	//진행중인 이벤트리스트에  있는 남은시간을 업데이트 해준다.
	private void Update_CurrentEventList()
	{
		// For each slot with a non-zero type, the countdown text is rebuilt and written to the
		// first row whose Data has that type.
		for (int i = 0; i < 7; i++)
		{
			EVENT_INFO _eventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfo(i);

			if (_eventInfo == null)
				continue;

			if (_eventInfo.m_nEventType == 0)
				continue;

			m_strUpdateEventTime = "";
			// Example: an end of 1000 with a current time of 940 gives 60, which ConvertTime
			// formats. A current time of 1001 gives -1, which leaves the time empty; a result of
			// exactly 0 is still converted.
			m_lUpdateEventEndTime = (_eventInfo.m_nLeftEventTime - PublicMethod.GetCurTime());
			m_strUpdateTemp = "";

			if (0 <= m_lUpdateEventEndTime)
			{
				m_strUpdateTemp = PublicMethod.ConvertTime(m_lUpdateEventEndTime);
			}

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref m_strUpdateEventTime, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1763"), "timestring", m_strUpdateTemp);

			// Rows are searched linearly every frame, and the break stops at the first match, so
			// at most one row per type is updated.
			for (int j = 0; j < m_nlbEvent.Count; j++)
			{
				UIListItemContainer ListBoxItem = m_nlbEvent.GetItem(j);

				if (ListBoxItem == null)
					continue;

				EVENT_INFO pEventInfo = (EVENT_INFO)ListBoxItem.Data;

				if (pEventInfo == null)
					continue;

				if (_eventInfo.m_nEventType != pEventInfo.m_nEventType)
					continue;
				

				Label timelabel = ListBoxItem.GetElement((int)EVENTLIST.COLUMN_EVENT_REMAINTIME) as Label;
				if (timelabel != null)
				{
					timelabel.SetText(m_strUpdateEventTime);
				}

				break;
			}
		}

		m_nlbEvent.RepositionItems();
	}

	//스케쥴事件에 대해서 리스트 추가하기
	public void Set_ScheduleEventList()
	{
		// Scheduled rows need the same reply and character info as running rows.
		if (m_pNewEventInfo == null)
			return;

		if (m_pkMyCharInfo == null)
			return;

		int nUserLevel = m_pkMyCharInfo.GetLevel();

		BUNNING_EVENT_REFLASH_INFO _reflashInfo = null;
		// Event types are tried from 1 up to the table's event count by casting each index plus
		// one to the enum.
		for (int i = 0; i < NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventCount(); i++)
		{
			_reflashInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.Get_Value((eBUNNING_EVENT)(i + 1));

			if (_reflashInfo == null)
				continue;

			// Types for which IsActionEvent returns true are left out of this list, as are the
			// daily quest and new user types below.
			if (NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.IsActionEvent((int)_reflashInfo.m_eEventType))
				continue;

			if (_reflashInfo.m_eEventType == eBUNNING_EVENT.DAILY_QUEST) // 필드에서 발생하는 이벤트 제외
				continue;

			if (_reflashInfo.m_eEventType == eBUNNING_EVENT.NEW_USER_EVENT) // 신규 유저 제외
				continue;

			BUNNING_EVENT_INFO tmpBunningInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetValue(_reflashInfo.m_eEventType);

			if (tmpBunningInfo == null)
				continue;

			// Only events tagged with the reply's event unique are listed, the same filter
			// Is_AddCurrentEventList applies to running slots.
			if (tmpBunningInfo.m_i16NewEventUnique != m_pNewEventInfo.i16EventUnique)
				continue;

			if (nUserLevel < tmpBunningInfo.m_nLimitLevel)
				continue;

			NewListItem AddList = new NewListItem(m_nlbEvent.ColumnNum, false, "");

			string SpiritPath = "";
			SpiritPath = string.Format("{0}{1}", "ui/etc/", tmpBunningInfo.m_strSolTalkImg);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_SPIRITIMAGE, SpiritPath, true, null);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENTTITLE, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_reflashInfo.m_nTitleText.ToString()));
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_REMAINTIME, false);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_REMAINCOUNT, false);

			// Scheduled rows show running-time text and a next-start countdown, but no remaining
			// time, count or action buttons.
			string strEventTime = Get_ScheduleEventDuration(tmpBunningInfo, _reflashInfo);

			AddList.SetListItemData((int)EVENTLIST.COLUMN_RUNNING_TIME, strEventTime);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EXPLAIN, Get_EventExplain((int)_reflashInfo.m_eEventType, _reflashInfo.m_nExplain, _reflashInfo.m_nRewardCount, 0, _reflashInfo.m_nLimitCount));
			AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_01, false);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_BUTTON_02, false);
			
			// A new EVENT_INFO is filled from the table row so that both per-frame update methods
			// can match this row by m_nEventType. Its left time and max limit are zero.
			EVENT_INFO tempEventInfo = new EVENT_INFO();
			tempEventInfo.m_nEventType = (int)tmpBunningInfo.m_eEventType;
			tempEventInfo.m_nEventInfoWeek = tmpBunningInfo.m_nWeek;
			tempEventInfo.m_nStartTime = tmpBunningInfo.m_nStartTime;
			tempEventInfo.m_nTitleText = tmpBunningInfo.m_nTitleText;
			tempEventInfo.m_nExplain = tmpBunningInfo.m_nExplain;
			tempEventInfo.m_nEndDurationTime = tmpBunningInfo.m_nDurationTime;
			tempEventInfo.m_nLeftEventTime = 0;
			tempEventInfo.m_nMaxLimitCount = 0;

			AddList.Data = tempEventInfo;

			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_TIME_BUTTON, false);
			// The time texture is shown, and the week-time column gets the countdown text but is
			// left disabled.
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_TIME_DRAWTEXTURE, true);

			string strEventWeekTime = Get_ScheduleWeekEventTime(tmpBunningInfo);
			AddList.SetListItemData((int)EVENTLIST.COLUMN_EVENT_WEEK_TIME, strEventWeekTime);

			AddList.SetListItemEnable((int)EVENTLIST.COLUMN_EVENT_WEEK_TIME, false);

            m_nlbEvent.Add(AddList);
		}

		m_nlbEvent.RepositionItems();
	}

	// 예약이벤트 시간 
	private void Update_ScheduleEventList()
	{
		// Returns until Set_Info has supplied character info, so nothing runs before the first
		// reply.
		if (m_pkMyCharInfo == null)
			return;


		BUNNING_EVENT_REFLASH_INFO _reflashInfo = null;
		for (int i = 0; i < NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventCount(); i++)
		{
			// For each table type, the first row with a matching Data type that has a week-time
			// button gets its countdown recomputed.
			_reflashInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.Get_Value((eBUNNING_EVENT)(i + 1));

			if (_reflashInfo == null)
				continue;

			string strEventTime = "";

			for (int j = 0; j < m_nlbEvent.Count; j++)
			{
				UIListItemContainer ListBoxItem = m_nlbEvent.GetItem(j);

				if (ListBoxItem == null)
					continue;

				EVENT_INFO pEventInfo = (EVENT_INFO)ListBoxItem.Data;

				if (pEventInfo == null)
					continue;

				if (_reflashInfo.m_eEventType != (eBUNNING_EVENT)pEventInfo.m_nEventType)
					continue;

				DrawTexture timeDrawImage = ListBoxItem.GetElement((int)EVENTLIST.COLUMN_EVENT_TIME_DRAWTEXTURE) as DrawTexture;
				if (timeDrawImage != null)
				{
					// The texture and the button are given depths of -1 and -2 respectively, and
					// these are set again on every pass.
					timeDrawImage.SetLocationZ(-1f);
				}

				UIButton timeButton = ListBoxItem.GetElement((int)EVENTLIST.COLUMN_EVENT_WEEK_TIME) as UIButton;

				if (timeButton != null)
				{
					
					BUNNING_EVENT_INFO tmpBunningInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetValue((eBUNNING_EVENT)pEventInfo.m_nEventType);
					// A missing table row skips only this list item, and the search moves on to
					// the next one.
					if (tmpBunningInfo == null)
						continue;

					strEventTime = 	Get_ScheduleWeekEventTime(tmpBunningInfo);
					timeButton.SetLocationZ(-2f);
					timeButton.SetText(strEventTime);

					break;
				}

			}
		}

		m_nlbEvent.RepositionItems();
	}

	//보상을 받는다. => 상자에 대한 클릭 이벤트
	void Click_RewardItem(IUIObject obj)
	{
		// The button's Data was set to the event type when the row was built. The request carries
		// that type, and the list itself is not changed here.
		if (obj == null)
			return;

		PROTOCOL.GAME.GS_GET_EVENT_REWARD_REQ SendPacket = new PROTOCOL.GAME.GS_GET_EVENT_REWARD_REQ();
		SendPacket.m_nEventType = (int)((IEZDragDrop)obj).Data;

		PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_REWARD_REQ, SendPacket);
	}

	//출석부 팝업창 열기
	void Click_Attendance(IUIObject obj)
	{
		// Clicks are ignored while the attendance form is already shown, so repeated clicks do not
		// load it again.
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_ATTENDANCE_DLG))
			return;

		EventAttendanceDlg EventAttendanceForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVENT_ATTENDANCE_DLG) as EventAttendanceDlg;
		if(EventAttendanceForm != null)
		{
			EventAttendanceForm.InitializeEventInfo(eBUNNING_EVENT.EVENT_ATTENDANCE);
		}
	}

	//스페셜 출석 팝업창 열기
	void Click_Attendance_Special(IUIObject obj)
	{
		// Same guard as Click_Attendance, but the form is initialized for the special attendance
		// type.
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_ATTENDANCE_DLG))
			return;

		EventAttendanceDlg EventAttendanceForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVENT_ATTENDANCE_DLG) as EventAttendanceDlg;
		if(EventAttendanceForm != null)
		{
			EventAttendanceForm.InitializeEventInfo(eBUNNING_EVENT.EVENT_ATTENDANCE_SPECIAL);
		}
	}

	/// <summary>
	/// Auto-moves to the NPC kind held in m_nQuestNpcKind.
	/// </summary>
	void Click_DailyQuest(IUIObject obj)
	{
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(m_nQuestNpcKind);
	}

	/// <summary>
	/// Challenge content is checked again at click time. Nothing happens if the main event form is
	/// not loaded; otherwise it switches to the CHALLENGE_DAILY tab.
	/// </summary>
	void Click_Challenge(IUIObject obj)
	{
        if (NrTSingleton<ContentsLimitManager>.Instance.IsChallenge())
        {
            NewEventMain_DLG newEvent = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
            if (newEvent != null)
            {
                newEvent.Move_ChallegeTab(ChallengeManager.TYPE.CHALLENGE_DAILY);
            }
        }
	}
			
	/// <summary>
	/// Same checks as Click_Challenge, but it selects the CHALLENGE_EVENT tab.
	/// </summary>
	void Click_Challenge_Event(IUIObject obj)
	{
        if (NrTSingleton<ContentsLimitManager>.Instance.IsChallenge())
        {
            NewEventMain_DLG newEvent = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
            if (newEvent != null)
            {
                newEvent.Move_ChallegeTab(ChallengeManager.TYPE.CHALLENGE_EVENT);
            }
        }
	}

	/// <summary>
	/// Passes the literal kind 388, the same value m_nQuestNpcKind starts with.
	/// </summary>
	void Click_NormalEvent(IUIObject obj)
	{
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(388);
	}

	/// <summary>
	/// Reads back the NPC kind stored as the button's data when the row was created.
	/// </summary>
	void Click_MoveNPC(IUIObject obj)
	{
		if (obj == null)
			return;

		int nNpcKind = (int)((IEZDragDrop)obj).Data;

		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(nNpcKind);
	}

	//가장 최신의 이벤트정보 가져오기
	public void Request_TheNewestEvent()
	{
		//진행되는 이벤트
		PROTOCOL.GAME.GS_GET_EVENT_INFO_REQ packet = new PROTOCOL.GAME.GS_GET_EVENT_INFO_REQ();
		// The two requests use the same packet type and differ only in mode: running first,
		// schedule second.
		packet.m_nEventMode = (int)GetEventIngMode.EVENT_MODE_ING;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_INFO_REQ, packet);

		//스케쥴 이벤트
		PROTOCOL.GAME.GS_GET_EVENT_INFO_REQ packet2 = new PROTOCOL.GAME.GS_GET_EVENT_INFO_REQ();
		packet2.m_nEventMode = (int)GetEventIngMode.EVENT_MODE_SCHEDULE;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_INFO_REQ, packet2);
	}

	#region [ 이벤트별로 추가할 것인지 증빙하는 Is_AddEventList() ]
	/// <summary>
	/// Decides whether a running slot gets a row. Any single failed check drops the slot.
	/// </summary>
	private bool Is_AddCurrentEventList(EVENT_INFO _pEventInfo)
	{
		if (_pEventInfo == null || m_pNewEventInfo == null)
			return false;

		// Slots tagged with a different event unique from the reply are dropped.
		if (_pEventInfo.m_i16NewEventUnique != m_pNewEventInfo.i16EventUnique)
			return false;

		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.DAILY_QUEST) // 필드에서 발생하는 이벤트 제외
			return false;

		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.NEW_USER_EVENT) // 신규 유저 제외
			return false;

		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_NONE) // 이벤트 타입이 없을 시 제외
			return false;

		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_HIDDEN)
			return false;

		// Once the character's daily quest group is complete, the three second daily quest guide
		// rows are dropped.
		bool bDailyClear = IsDailyQuestClear();

		if (bDailyClear)
		{
			if(_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_C_SECOND || // 데일리 퀘스트가 클리어 되어있으면, 데일리 퀘스트 남은 횟수 가이드 제거
				_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_TIMEATTACK_SECOND ||
				_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_RANDOM_SECOND)
			{
				return false;
			}
		}

		// Both challenge types require challenge content to be available.
		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.CHALLENGE_DAILY || _pEventInfo.m_nEventType == (int)eBUNNING_EVENT.CHALLENGE_EVENT)
		{
			if (NrTSingleton<ContentsLimitManager>.Instance.IsChallenge() == false) // 챌린지 데이터가 없다
			{
				return false;
			}
		}

		// The attendance checks below need character info, so a missing one drops every slot that
		// reaches this point.
		if (m_pkMyCharInfo == null)
			return false;

		// Attendance is dropped once the character's last sequence reaches the manager's last
		// attendance. With a last value of 7, sequence 7 drops the row and 6 keeps it; with no
		// recorded info the row stays.
		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_ATTENDANCE)
		{
			if (m_pkMyCharInfo.LastEventAttendanceInfo != null)
			{
				int nLastAttendance = NrTSingleton<NrEventAttendanceManager>.Instance.GetLastEventAttendance(eBUNNING_EVENT.EVENT_ATTENDANCE);

				if (nLastAttendance <= m_pkMyCharInfo.LastEventAttendanceInfo.i8Seq)
				{
					return false;
				}
			}
		}
		else if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_ATTENDANCE_SPECIAL)
		{
			// The special type checks the character's special-type attendance record in the same
			// way, and a null record keeps the row.
			EVENT_ATTENDANCE SpecialAttendance = m_pkMyCharInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.SPECIAL_TYPE);

			if (SpecialAttendance != null)
			{
				int nLastAttendance = NrTSingleton<NrEventAttendanceManager>.Instance.GetLastEventAttendance(eBUNNING_EVENT.EVENT_ATTENDANCE_SPECIAL);

				if (nLastAttendance <= SpecialAttendance.i8Seq)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Reads a group id from the character details and reports a clear only when the id is positive
	/// and that quest group is complete. No character, or a group of 0, gives false.
	/// </summary>
	private bool IsDailyQuestClear()
	{
		if (m_pkMyCharInfo == null)
			return false;

		int nDailyQuestGroup = (int)m_pkMyCharInfo.GetCharDetail(5);

		if (0 < nDailyQuestGroup && NrTSingleton<NkQuestManager>.Instance.IsCompletedQuestGroup(nDailyQuestGroup))
			return true;

		return false;
	}

	//UIwindow style 진행하는 이벤트에 대해 남은시간을 표시하는 방식
	private string Get_CurrentEventDuration(EVENT_INFO _pEventInfo, BUNNING_EVENT_INFO _pBunningEventInfo)
	{
		// Builds the running-time column from the slot's start hour and duration, choosing the
		// template by event type.
		if (_pEventInfo == null || _pBunningEventInfo == null)
			return string.Empty;

		string strTemp = "";

		string strWeek = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.EventWeek(_pEventInfo.m_nEventInfoWeek);

		int limitCount = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetLimitCount((eBUNNING_EVENT)_pEventInfo.m_nEventType);
		int nBeginTime = _pEventInfo.m_nStartTime;
		// The end hour adds the duration divided by 60 with integer division and wraps once past
		// 24. Start 22 with duration 180 gives 25, shown as 1; start 21 with 180 gives exactly 24,
		// which is kept.
		int nEndTime = _pEventInfo.m_nStartTime + _pEventInfo.m_nEndDurationTime / 60;

		if (nEndTime > 24)
			nEndTime = nEndTime - 24;

		// The three second daily quest types use fixed texts. After them, a positive year selects
		// the dated template with start and end month and day, ahead of any type-based template.
		if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_C_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2550");
		}
		else if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_RANDOM_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2560");
		}
		else if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_DAILYQUEST_TIMEATTACK_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2561");
		}
		else if (_pBunningEventInfo.m_nYear > 0)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2307"),
				"month", _pBunningEventInfo.m_nMonth.ToString(), "day", _pBunningEventInfo.m_nDay.ToString(), "starttime", _pEventInfo.m_nStartTime.ToString(),
				"endmonth", _pBunningEventInfo.m_nEndMonth.ToString(), "endday", _pBunningEventInfo.m_nEndDay.ToString(), "endtime", nEndTime.ToString());
		}
		else if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_PARTY_POINT ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X2 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X3 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X4)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"),
				"day", strWeek, "starttime", _pEventInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
		}
		else if (_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_MEDAL_X2 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_COUPON_X2 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_BIGPANG_X2 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_MINIPANG_X2 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_MEDAL_X3 ||
			_pEventInfo.m_nEventType == (int)eBUNNING_EVENT.EVENT_INFO_COUPON_X3)
		{
			// When the slot has no max limit, multiplier types use a generic loop text as the day.
			// When it has one, the weekday template with a count is used, and the count is the
			// remaining limit from the manager.
			string strLoopTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2543");
			if (_pEventInfo.m_nMaxLimitCount > 0)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3193"), // %day% %starttime% ~ %endtime% %count%
						"day", strWeek, "starttime", _pEventInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString(), "count", limitCount);
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
					"day", strLoopTemp, "starttime", _pEventInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
			}
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"),
				"day", strWeek, "starttime", _pEventInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
		}

		return strTemp;
	}

	//UIwindow style 예약된 이벤트의 시간을 다시 텍스트화시키는 방법
	private string Get_ScheduleEventDuration(BUNNING_EVENT_INFO _pBunningInfo, BUNNING_EVENT_REFLASH_INFO _pReflashInfo)
	{
		// Mirrors Get_CurrentEventDuration for scheduled rows, but takes the hours and limit count
		// from the refresh info.
		string strTemp = string.Empty;

		if (_pBunningInfo == null || _pReflashInfo == null)
			return strTemp;

		// Wraps the same way as for running rows: start 23 with an end value of 120 gives 25,
		// shown as 1.
		int nEndTime = _pReflashInfo.m_nStartTime + _pReflashInfo.m_nEndTime / 60;

		if( nEndTime > 24)
			nEndTime = nEndTime - 24;

		string strWeek = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.EventWeek(_pBunningInfo.m_nWeek);

		if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_DAILYQUEST_C_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2550");
		}
		else if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_DAILYQUEST_RANDOM_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2560");
		}
		else if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_DAILYQUEST_TIMEATTACK_SECOND)
		{
			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2561");
		}
		else if(_pBunningInfo.m_nYear > 0)
		{
			// For dated events, the dated text is written into strWeek, which then fills the day
			// placeholder of the outer template. The dated part takes its start hour from the
			// table row, while the outer template uses the refresh info's start hour.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strWeek,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2307"),
				"month", _pBunningInfo.m_nMonth.ToString(), "day", _pBunningInfo.m_nDay.ToString(), "starttime", _pBunningInfo.m_nStartTime.ToString(),
				"endmonth", _pBunningInfo.m_nEndMonth.ToString(), "endday", _pBunningInfo.m_nEndDay.ToString(), "endtime", nEndTime.ToString());

			if ( _pReflashInfo.m_nLimitCount > 0)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3193"), // %day% %starttime% ~ %endtime% %count%
						"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString(), "count", _pReflashInfo.m_nLimitCount);
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
					"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
			}
		}
		else if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_PARTY_POINT)
		{
			// Party point events add the count only when the refresh info has a positive limit.
			if (_pReflashInfo.m_nLimitCount > 0)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3193"), // %day% %starttime% ~ %endtime% %count%
						"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString(), "count", _pReflashInfo.m_nLimitCount);
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
					"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
			}
		}
		else if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X2 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X3 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X4)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
				"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
		}
		else if (_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_MEDAL_X2 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_COUPON_X2 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_BIGPANG_X2 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_MINIPANG_X2 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_MEDAL_X3 ||
			_pBunningInfo.m_eEventType == eBUNNING_EVENT.EVENT_INFO_COUPON_X3)
		{
			string strLoopTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2543");
			// The loop text replaces the weekday only when there is no positive limit; with a
			// limit, the weekday and count are shown.
			if (_pReflashInfo.m_nLimitCount > 0)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3193"), // %day% %starttime% ~ %endtime% %count%
						"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString(), "count", _pReflashInfo.m_nLimitCount);
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
					"day", strLoopTemp, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
			}
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1794"), // %day% %starttime% ~ %endtime%
				"day", strWeek, "starttime", _pReflashInfo.m_nStartTime.ToString(), "endtime", nEndTime.ToString());
		}
		return strTemp;
	}

	/// <summary>
	/// Fills the explanation text by type: multiplier types replace rate with the reward count,
	/// attendance count replaces count1 and count2 with the used and maximum counts, and all other
	/// types use the text as is.
	/// </summary>
	private string Get_EventExplain(int nEventType, int nExplainKey, int nRewardCount, int nCount, int nMaxLimitCount)
	{
		string strTemp = string.Empty;

		if (nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_POINT_X4 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_PARTY_POINT ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_EXP_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_SKR_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTYSKR_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_CHAR_EXP_2X ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PAYMENT_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_SKILL_EXP_2X ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTY_EXP_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_SKR_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PARTYSKR_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_BIGPANG_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_MINIPANG_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_CHAR_EXP_3X ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_PAYMENT_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_SKILL_EXP_3X ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_GOLD_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_GOLD_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_DROP_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_DROP_X3 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_HONOR_X2 ||
			nEventType == (int)eBUNNING_EVENT.EVENT_INFO_HONOR_X3)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(nExplainKey.ToString()),
				"rate", nRewardCount.ToString());
		}
		else if(nEventType == (int)eBUNNING_EVENT.EVENT_ATTENDANCE_COUNT)
		{
			// Scheduled rows pass 0 as the used count, so they show 0 against the limit.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(nExplainKey.ToString()),
				"count1", nCount, "count2", nMaxLimitCount);
		}
		else
		{	
            strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(nExplainKey.ToString());
		}

		return strTemp;
	}

	//현 이벤트 시간의 경우 오늘이 진행시간 아니면 다음 시간 표시 
	private string Get_ScheduleWeekEventTime(BUNNING_EVENT_INFO _pBunningInfo)
	{
		// Finds the next start of a scheduled event and formats the wait until then. The weekday
		// comes from the installed UI culture's calendar, where Sunday is 0.
		string strEventWeekTime = string.Empty;
		DateTime ServerTimeNow = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
		System.Globalization.Calendar cal = System.Globalization.CultureInfo.InstalledUICulture.Calendar;
		int nDayOfWeek = (int)cal.GetDayOfWeek(ServerTimeNow);
		// DateTime requires the start hour to be between 0 and 23; other table values make this
		// constructor throw.
		DateTime startTime = new DateTime(ServerTimeNow.Year, ServerTimeNow.Month, ServerTimeNow.Day, _pBunningInfo.m_nStartTime, 0, 0);

		// A week of -1 is handled as every day and rolls over to tomorrow once today's start hour
		// is reached. A matching weekday rolls over a full seven days instead.
		if (_pBunningInfo.m_nWeek == -1 || _pBunningInfo.m_nWeek == nDayOfWeek)
		{
			// Only whole hours are compared: with a start of 20, 19:59 counts as before the start
			// and 20:00 as already started.
			if (ServerTimeNow.Hour < _pBunningInfo.m_nStartTime)
			{
				strEventWeekTime = Get_ScheduleEventTime(ServerTimeNow, startTime);
			}
			else
			{
				if (_pBunningInfo.m_nWeek == -1)
				{
					startTime = startTime.AddDays(1);
				}
				else
				{
					startTime = startTime.AddDays(7);					
				}

				strEventWeekTime = Get_ScheduleEventTime(ServerTimeNow, startTime);
			}
		}
		else
		{
			// For any other weekday, the offset counts forward to the target day. Today 2 with
			// target 5 gives -3, then 4, then 3 days ahead; today 5 with target 2 gives 3, then 4
			// days ahead.
			int nDayOffset = (nDayOfWeek - _pBunningInfo.m_nWeek);
			if (0 > nDayOffset)
			{
				nDayOffset = nDayOffset + (7);
			}
			nDayOffset = 7 - nDayOffset;

			startTime = startTime.AddDays(nDayOffset);
			strEventWeekTime = Get_ScheduleEventTime(ServerTimeNow, startTime);
		}

		return strEventWeekTime;
	}

	/// <summary>
	/// Formats the wait from now until the start. A whole day or more uses the day template with
	/// the day count; otherwise a positive hour or minute part uses the time template with the span
	/// itself. Less than a minute, or a start not later than now, returns an empty string.
	/// </summary>
	private string Get_ScheduleEventTime(DateTime ServerTimeNow, DateTime startTime)
	{
		string strDayFront = string.Empty;

		int nValue = ServerTimeNow.CompareTo(startTime);

		if (0 > nValue)
		{
			TimeSpan ts = startTime - ServerTimeNow;

			if (0 < ts.Days)
			{
				// %day%일 뒤에 시작
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDayFront,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3194"), "day", ts.Days);
			}
			else if (0 < ts.Hours)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDayFront,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3192"), "timestring", ts);

			}
			else if (0 < ts.Minutes)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDayFront,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3192"), "timestring", ts);
			}
		}

		return strDayFront;
	}
	#endregion
}
