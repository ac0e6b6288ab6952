/*
 * A dialog that shows one period challenge event: its date range, a progress bar, an explanation
 * text and a list of reward rows with claim or move buttons. SetEventInfo binds a CPeriodEvent and
 * fills the form through SetEventTime, SetEventInfo (which ends in SetEventExpAndExplain) and
 * SetEventItem; RefreshEventInfo repeats those steps for the bound event. Attendance and play-time
 * events use the second list box and layer 2, and all other types use the first list box and layer
 * 1. Clicking an enabled claim button queues a reward request on the character's period event user
 * data, and UpdateEventContent later marks the matching row as completed and posts item notices.
 * The bound event in m_PeriodEvent is the state every step reads.
 */
using GAME;
using PROTOCOL;
using System;
using System.Collections.Generic;
using UnityForms;

public class CPeriodEventDlg : Form
{
	// 전체 폼 사이즈 바인딩 ///////////////////
	private CPeriodEvent m_PeriodEvent = null;

	/// <summary>
	/// Used for counting and mission types; m_nlbEventSecond is used for attendance and play-time
	/// types, as chosen in SetEventItem and GetCurrnetNewListBox.
	/// </summary>
	private NewListBox	m_nlbEventFirst = null;
	private NewListBox	m_nlbEventSecond = null;

	/// <summary>
	/// The background's width is the full length of the progress bar; the content texture is
	/// resized to a fraction of it.
	/// </summary>
	private DrawTexture m_dtEventAmountBackground = null;
	private DrawTexture m_dtEventAmountContent = null;

	private Label		m_lbEventContentTitle = null;
	private Label		m_lbEventContentInfo = null;
	private Label		m_lbEventExplain = null;
	private Label		m_lbEventAmount = null;
	private Label		m_lbEventTime = null;
	///////////////////////////////////////////


	//-------------------------------------------------------------------------------------------------------
	// Initialize & Set
	//-------------------------------------------------------------------------------------------------------

	public override void InitializeComponent ()
	{
		this.Scale = true;

		Form form = this;
		// Loads the layout and its controls into this form; the control names looked up in
		// SetComponent must exist in that layout.
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_Newevent_plus", G_ID.PEREODEVENT_CHALLENGE_DLG, true);

		this.ShowSceneType = FormsManager.FORM_TYPE_MAIN; 
	}

	public override void SetComponent ()
	{
		// A name missing from the layout leaves the field null, and any later use of that field
		// throws NullReferenceException.
		m_nlbEventFirst = GetControl("NLB_Newevent_plus") as NewListBox;
		m_nlbEventSecond = GetControl("NLB_Newevent_plus2") as NewListBox;

		m_dtEventAmountBackground = GetControl("DT_EXPBG2") as DrawTexture;
		m_dtEventAmountContent = GetControl("DT_EXPBG") as DrawTexture;

		m_lbEventContentTitle = GetControl("LB_EventContent1") as Label;
		m_lbEventContentInfo = GetControl("LB_EventContent2") as Label;
		m_lbEventExplain = GetControl("LB_explain") as Label;
		m_lbEventAmount = GetControl("LB_EXP") as Label;
		m_lbEventTime = GetControl("LB_EventTime2") as Label;
	}

	/// <summary>
	/// Drops the bound event so that the next SetEventInfo call rebuilds the form even for the same
	/// event type.
	/// </summary>
	public void SetInit()
	{
		// 이벤트 체크
		if (null != m_PeriodEvent)
		{
			m_PeriodEvent = null;
		}
	}

	public override void OnClose()
	{
		base.OnClose();

		// 이벤트 폼 갱신
		if (true == NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_DLG))
		{
			Event_Dlg kEventDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_DLG) as Event_Dlg;
			if (kEventDlg != null)
				kEventDlg.Refresh_EventInfo(0);
		}
	}


	// 이벤트 정보 세팅
	public void SetEventInfo(CPeriodEvent _PeriodEvent)
	{
		if (null == _PeriodEvent)
			return;

		// Binding the same event type again is ignored, so repeated calls don't rebuild the list;
		// SetInit clears the binding to force a rebuild, and RefreshEventInfo repaints without
		// rebinding.
		if (null != m_PeriodEvent)
		{
			if (_PeriodEvent.GetEventType() == m_PeriodEvent.GetEventType())
				return;
		}

		m_PeriodEvent = _PeriodEvent;

		// 하단 일적 2좌우도 부분 가리기
		SetShowLayer(1, false);
		SetShowLayer(2, false);

		// 이벤트 정보 넣기
		SetEventTime();				// 이벤트 시간
		SetEventInfo();				// 이벤트 정보
		SetEventItem();				// 이벤트 아이템
	}

	/// <summary>
	/// Repaints the bound event without hiding layers first, so the layer shown earlier stays
	/// visible.
	/// </summary>
	public void RefreshEventInfo()
	{
		if (null == m_PeriodEvent)
			return;

		SetEventTime();
		SetEventInfo();
		SetEventItem();
	}

	/// <summary>
	/// Receives a reward-claim result; it is ignored when no event is bound or when the result
	/// belongs to another event type.
	/// </summary>
	public void UpdateEventContent(PERIOD_EVENT_USER_REWARD_DATA _EventRewardUserData)
	{
		if(null == m_PeriodEvent)
			return;

		if(m_PeriodEvent.GetEventType() != _EventRewardUserData.i32EventType)	// 이벤트 정보
			return;

		// The bar and explanation are recomputed before the row search, so new progress shows even
		// when no row matches.
		SetEventExpAndExplain();

		NewListBox CurrentList = GetCurrnetNewListBox();

		// Looks for the row whose claim button carries reward data with the matching index; only
		// that first match changes, hence the break.
		for(int i = 0; i < CurrentList.Count; i ++)
		{
			UIListItemContainer Col = CurrentList.GetItem(i);

			if(null == Col)										// 소속 리스트 아이템
				continue;

			// Only rows built as REWARD_ENABLE carry PERIOD_EVENT_REWARD_DATA on this button;
			// other rows have null data and are skipped below.
			UIButton RewardGetBtn = Col.GetElement(ConstData.i32RewardGetButtonIndex) as UIButton;

			if(null == RewardGetBtn)							// 버튼
				continue;

			PERIOD_EVENT_REWARD_DATA EventRewardData = RewardGetBtn.Data as PERIOD_EVENT_REWARD_DATA;

			if(null == EventRewardData)							// 개별 리워드 정보
				continue;

			if(EventRewardData.m_i8index != _EventRewardUserData.i32RewardType)
				continue;

			// Posts one system message per reward item, then turns the button into a disabled
			// completed button.
			OutputRewardItemGetNotify(EventRewardData);

			RewardGetBtn.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("725");
			RewardGetBtn.controlIsEnabled = false;
			// With the handler removed, the now-disabled button cannot send a second claim.
			RewardGetBtn.RemoveValueChangedDelegate(OnClickRewardItemGet);

			break;
		}
	}

	// 이벤트 시간
	void SetEventTime()
	{
		if(null == m_PeriodEvent)
			return;

		// 시작 시간과 종료 시간 추출
		DateTime StartDueDate = PublicMethod.GetDueDate(m_PeriodEvent.GetStartTime());
		DateTime EndDueDate = PublicMethod.GetDueDate(m_PeriodEvent.GetEndTime());

		// 스트링 추출
		string textMessage = string.Empty;
		// ReplaceParam takes the template as the first element, followed by name/value pairs, and
		// writes the result into textMessage.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textMessage, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4448"),
			"year1",		StartDueDate.Year,
			"month1",		StartDueDate.Month,
			"day1",			StartDueDate.Day,
			"hour1",		StartDueDate.Hour,

			"year2",		EndDueDate.Year,
			"month2",		EndDueDate.Month,
			"day2",			EndDueDate.Day,
			"hour2",		EndDueDate.Hour
		});

		m_lbEventTime.SetText(textMessage);
	}

	// 이벤트 정보
	void SetEventInfo()
	{
		if(null == m_PeriodEvent)
			return;

		// 내용
		m_lbEventContentTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface ("1781");

		string textKey = Convert.ToString(m_PeriodEvent.GetContextKey());
		m_lbEventContentInfo.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface (textKey);

		// 경험치바와 설명
		SetEventExpAndExplain();
	}

	// 이벤트 경험치바와 설명
	void SetEventExpAndExplain()
	{
		// 경험치바
		PERIOD_EVENT_USER_DATA LastEventUserData = GetLastEventUserData();

		if(null == LastEventUserData)
			return;

		int EventPreferValue = 0;
		int EventMaxValue = 0;

		PERIOD_EVENT_REWARD_DATA EventReward = GetLastRewardData();

		// The goal falls back to 1 when there is no reward data or its parameter is 0, so the
		// division below never divides by zero.
		EventMaxValue = (null != EventReward)? EventReward.m_i32Param1 : 1;
		EventMaxValue = (0 != EventMaxValue)? EventMaxValue : 1;

		EventPreferValue = LastEventUserData.i32ParamValue;

		// Progress is clamped so the bar never runs past the background; e.g. value 12 with goal
		// 10 fills count1 and count2 with 10 and 10, giving rate 1.0.
		if(EventPreferValue > EventMaxValue)
			EventPreferValue = EventMaxValue;

		// 스트링에 대입
		string textMessage = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textMessage, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"),
			
			"count1",	EventPreferValue,
			"count2",	EventMaxValue
		});

		m_lbEventAmount.Text = textMessage;

		// 텍스쳐 변경
		float AmountRate = (float)EventPreferValue / EventMaxValue;
		m_dtEventAmountContent.SetSize(m_dtEventAmountBackground.width * AmountRate, m_dtEventAmountContent.height);

		// 설명
		string explainMessage = string.Empty;
		string textKey = Convert.ToString(m_PeriodEvent.GetExplainKey());
		PERIOD_EVENT_TYPE eEventType = (PERIOD_EVENT_TYPE)m_PeriodEvent.GetEventType();

		// Counting types fill "count" with the user's progress, the PC-bang type uses
		// PeriodEventManager.Get_periodEventDau, missions show the raw text, and attendance types
		// leave the text empty and show layer 2.
		switch(eEventType)
		{
		// 지속적 i1 카운팅
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_DAU_COUNTING:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_ITR0_COUNTING :
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref explainMessage, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(textKey),

					"count", EventPreferValue
				});

				SetShowLayer(1, true);
				break;
			}
		// 지속적 PcBang 카운팅
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_DPCBANG_COUNTING :
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref explainMessage, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(textKey),

					"count", NrTSingleton<PeriodEventManager>.Instance.Get_periodEventDau()
				});
				SetShowLayer(1, true);
				break;
			}
		// 미션
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_INT_MISSION:
			{
				explainMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(textKey);
				SetShowLayer(1, true);
				break;
			}
		// 출석체크 // 플레이 타임
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_CONTENTS_ATTENDANCE:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_PLAYTIME_ATTENDCONTENTS:
			{
				SetShowLayer(2, true);
				break;
			}
		}

		// 출석 체크의 경우 문자열을 대입하지 않아도 된다.
		m_lbEventExplain.SetText(explainMessage);
	}

	// 이벤트 아이템
	void SetEventItem()
	{
		if(null == m_PeriodEvent)
			return;

		NrMyCharInfo NrChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == NrChar)
			return;

		// Reward tiers for this event type; position i is checked as reward index i + 1 in
		// CheckRewardGet.
		List<PERIOD_EVENT_REWARD_DATA> PEventData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(m_PeriodEvent.GetEventType());

		if (null == PEventData)
			return;

		// 대상 리스트 바인딩
		NewListBox ContentList = null;

		// The same type-to-list mapping as GetCurrnetNewListBox, so UpdateEventContent later
		// searches the list filled here.
		PERIOD_EVENT_TYPE eEventType = (PERIOD_EVENT_TYPE)m_PeriodEvent.GetEventType();

		switch(eEventType)
		{
		// 출석체크 // 플레이 타임
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_CONTENTS_ATTENDANCE:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_PLAYTIME_ATTENDCONTENTS:
			{
				ContentList = m_nlbEventSecond;
				SetShowLayer(2, true);
				break;
			}
		default:
			{
				ContentList = m_nlbEventFirst;
				SetShowLayer(1, true);
				break;
			}
		}

		// Cleared before refilling so repeated refreshes don't duplicate rows.
		ContentList.Clear();

		for (int i = 0; i < PEventData.Count; ++i)
		{
			// 보상이 가능한지 파악
			ePERIOD_EVENT_REWARD_CHECK_TYPE eRewardCheck = m_PeriodEvent.CheckRewardGet(i + 1, NrChar.GetPeriodEventUserData());

			NewListItem NewItem = GetEventItem(PEventData[i], ContentList.ColumnNum, eRewardCheck);

			if (null == NewItem)
				continue;

			// Rows that the event reports as limited for this challenge parameter are built and
			// then left out of the list.
			if(m_PeriodEvent.CheckContentLimit(eEventType, (ePERIOD_EVENT_CHALLENGE_TYPE)PEventData[i].m_i32Param1) == true)
				continue;

			ContentList.Add(NewItem);
		}

		ContentList.RepositionItems();
	}

	// 대상 아이템 정보
	// 아이템 정보를 넣는다
	NewListItem GetEventItem(PERIOD_EVENT_REWARD_DATA _EventRewardData, int _i32ListBoxColumnNum, ePERIOD_EVENT_REWARD_CHECK_TYPE _eRewardCheckType)
	{
		if(null == _EventRewardData)
			return null;

		// Columns per row: 0 text, 2 claim button, 6–8 item icons, 9–11 amounts, 12–14 item
		// buttons, 15 move button.
		NewListItem EventListItem = new NewListItem(_i32ListBoxColumnNum, true, string.Empty);

		// 이벤트 테스트
		string EventContent = string.Empty;

		// 이벤트 내용을 넣어준다
		PERIOD_EVENT_TYPE eEventType = (PERIOD_EVENT_TYPE)_EventRewardData.m_i8Type;

		switch(eEventType)
		{
		// 지속적 카운팅
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_DAU_COUNTING:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_INT_MISSION:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_ITR0_COUNTING:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_DPCBANG_COUNTING:
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref EventContent, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_EventRewardData.m_strListTextKey),

					"count", _EventRewardData.m_i32Param1
				});
				break;
			}
		// 지속적 Play Time 카운팅
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_PLAYTIME_ATTENDCONTENTS:
			{
				// A param1 of 1 marks a timed tier: remaining = param2 − play time / 60, clamped
				// at zero; e.g. play time 7200 and param2 180 give 180 − 120 = 60.
				if(1 == _EventRewardData.m_i32Param1)
				{
					int i32CurPlayTime = (int)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail((int)CharDetailFlag.CDF_TOTAL_PLAYTIME);
					int i32CurReTime = _EventRewardData.m_i32Param2 - (i32CurPlayTime / 60);

					if(i32CurReTime < 0)
						i32CurReTime = 0;

					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref EventContent, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_EventRewardData.m_strListTextKey),

						"param2", _EventRewardData.m_i32Param2,
						"count", i32CurReTime
					});
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref EventContent, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_EventRewardData.m_strListTextKey),

						"param2", _EventRewardData.m_i32Param2,
					});
				}

				break;
			}
		// 출석체크
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_CONTENTS_ATTENDANCE:
			{
				EventContent= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_EventRewardData.m_strListTextKey);

				break;
			}
		}

		EventListItem.SetListItemData(0, EventContent);

		// 보상 3개까지 가능하다.
		for(int i = ConstData.i32RewardItemStartControlIndex; i < ConstData.i32RewardItemStartControlIndex + ConstData.i32RewardItemIndexGap; ++i)
		{
			int i32ItemUnique = _EventRewardData.m_i32ItemUnique[i - ConstData.i32RewardItemStartControlIndex];
			int i32ItemNum = _EventRewardData.m_i32ItemNum[i - ConstData.i32RewardItemStartControlIndex];

			// A zero item unique marks an empty slot, and a slot with no texture is also left
			// blank.
			if(0 == i32ItemUnique)
				continue;

			UIBaseInfoLoader ItemInfo = NrTSingleton<ItemManager>.Instance.GetItemTexture(i32ItemUnique);
			if(null == ItemInfo)
				continue;
			
			string strItemAmount = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemAmount, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("411"),

				"count", i32ItemNum
			});

			// 이미지 넣는다
			EventListItem.SetListItemData(i, ItemInfo);
			EventListItem.SetListItemData(i + ConstData.i32RewardItemIndexGap, strItemAmount);
			// The item button carries the item unique as data, which OnClickRewardItem reads to
			// build a tooltip.
			EventListItem.SetListItemData(i + ConstData.i32RewardItemIndexGap * 2, string.Empty, i32ItemUnique, OnClickRewardItem);
		}

		// 이벤트의 상태를 넣어준다
		switch (_eRewardCheckType)
		{
		case ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE:
			{
				// PC방 카운팅 컨텐츠는 버튼 비 활성
				if(eEventType == PERIOD_EVENT_TYPE.PAT_CHALLENGE_DPCBANG_COUNTING)
				{
					// PC-bang rows get a disabled claim button with text 4454 and no move button,
					// because column 15 is not set.
					EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4454"), null, null, null, false);
				}
				// 계정 4시간 플레이 컨텐츠는 출첵 버튼 비 활성
				else if(eEventType == PERIOD_EVENT_TYPE.PAT_CHALLENGE_PLAYTIME_ATTENDCONTENTS)
				{
					// Timed tiers get a disabled button with no move action; other tiers hide the
					// claim button and pass param1 to the move button as data.
					if(1 == _EventRewardData.m_i32Param1)
					{
						EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3699"), null, null, null, false);
						EventListItem.SetListItemData(15, false);
					}
					else
					{
						EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, false);
						EventListItem.SetListItemData(15, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3699"), _EventRewardData.m_i32Param1, OnClickEventContentMove);
					}
				}
				else
				{
					EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, false);
					EventListItem.SetListItemData(15, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3699"), _EventRewardData.m_i32Param1, OnClickEventContentMove);
				}

				break;
			}
		// 보상 가능한 것
		case ePERIOD_EVENT_REWARD_CHECK_TYPE.REWARD_ENABLE:
			{
				// This reward data is what OnClickRewardItemGet and UpdateEventContent read back
				// from the button.
				EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface ("493"), _EventRewardData, OnClickRewardItemGet);
				EventListItem.SetListItemData(15, false);
					
				break;
			}
		// 보상이 불가능 하거나 끝난 것
		case ePERIOD_EVENT_REWARD_CHECK_TYPE.COMPLETE:
			{
				EventListItem.SetListItemData(ConstData.i32RewardGetButtonIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("725"), null, null, null, false);
				EventListItem.SetListItemData(15, false);

				break;
			}
		}

		return EventListItem;
	}

	// 아이템 정보를 보여준다
	void OnClickRewardItem(IUIObject _Obj)
	{
		// Only buttons whose data is an int item unique open a tooltip.
		if(false == (_Obj.Data is int))
			return;

		GAME.ITEM	TargetItem = new GAME.ITEM();
		TargetItem.Init();

		// 아이템 세팅
		TargetItem.m_nItemNum = 1;
		TargetItem.m_nItemUnique = (int)_Obj.Data;

		// TOOLTIP
		ItemTooltipDlg itemTip = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;

		itemTip.Set_Tooltip(G_ID.PEREODEVENT_CHALLENGE_DLG, TargetItem, null, false);
		itemTip.SetScreenCenter();
	}

	// 이벤트 이동
	void OnClickEventContentMove(IUIObject _Obj)
	{
		if(null == m_PeriodEvent)
			return;

		System.Object obj = _Obj.Data;

		// The data is the row's param1; any action comes from the event's override, and the base
		// class does nothing.
		m_PeriodEvent.CheckRewardContentMove(obj);
	}

	// 보상 받기 요청
	void OnClickRewardItemGet(IUIObject _Obj)
	{
		if(null == _Obj.Data)
			return;

		if(false == (_Obj.Data is PERIOD_EVENT_REWARD_DATA))
			return;

		NrMyCharInfo NrChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == NrChar)
			return;

		PERIOD_EVENT_REWARD_DATA EventRewardData = (PERIOD_EVENT_REWARD_DATA)_Obj.Data;

		if(null == EventRewardData)
			return;

		PERIOD_EVENT_USER_REWARD_DATA SendEventRewardData = new PERIOD_EVENT_USER_REWARD_DATA();

		SendEventRewardData.i32EventType = EventRewardData.m_i8Type;
		SendEventRewardData.i32RewardType = EventRewardData.m_i8index;
		// Sends the event type and reward index together with the event's init type; the button
		// stays enabled until UpdateEventContent gets the result.
		NrChar.GetPeriodEventUserData().SetRewardDataSendDB(m_PeriodEvent.GetInitType(), SendEventRewardData);
	}

	//-------------------------------------------------------------------------------------------------------
	// Data Check
	//-------------------------------------------------------------------------------------------------------
	PERIOD_EVENT_USER_DATA GetLastEventUserData()
	{
		if(null == m_PeriodEvent)
			return null;

		NrMyCharInfo NrChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == NrChar)
			return null;

		List<PERIOD_EVENT_USER_DATA> UserDataList = NrChar.GetPeriodEventUserData().GetUserDataList(m_PeriodEvent.GetInitType(), m_PeriodEvent.GetEventType());

		// Starts from a new blank entry, so an empty list returns that entry instead of null; the
		// loop leaves the last element.
		PERIOD_EVENT_USER_DATA rtnData = new PERIOD_EVENT_USER_DATA();;

		// 이전 출력 번호 추출
		for(int i = 0; i < UserDataList.Count; ++i)
		{
			rtnData = UserDataList[i];
		}

		return rtnData;
	}

	// 현재 출력되야할 보상 정보 반환
	PERIOD_EVENT_REWARD_DATA GetCurrentEnableRewardData()
	{
		if(null == m_PeriodEvent)
			return null;

		NrMyCharInfo NrChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == NrChar)
			return null;

		List<PERIOD_EVENT_REWARD_DATA> PEventData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(m_PeriodEvent.GetEventType());

		if (null == PEventData)
			return null;

		if (0 >= PEventData.Count)
			return null;

		for (int i = 0; i < PEventData.Count; ++i)
		{
			// 보상이 가능한지 파악
			ePERIOD_EVENT_REWARD_CHECK_TYPE eRewardCheck = m_PeriodEvent.CheckRewardGet(i + 1, NrChar.GetPeriodEventUserData());

			if(eRewardCheck != ePERIOD_EVENT_REWARD_CHECK_TYPE.COMPLETE)
				return PEventData[i];
		}

		return PEventData[PEventData.Count - 1];
	}

	NewListBox GetCurrnetNewListBox()
	{
		// Reads m_PeriodEvent without a null check, so the caller must already have bound an
		// event.
		PERIOD_EVENT_TYPE eEventType = (PERIOD_EVENT_TYPE)m_PeriodEvent.GetEventType();

		switch(eEventType)
		{
			// 출석체크 // 플레이 타임
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_CONTENTS_ATTENDANCE:
		case PERIOD_EVENT_TYPE.PAT_CHALLENGE_PLAYTIME_ATTENDCONTENTS:
			{
				return m_nlbEventSecond;
			}
		default:
			{
				return m_nlbEventFirst; 
			}
		}
	}

	// 제일 마지막 보상 정보
	PERIOD_EVENT_REWARD_DATA GetLastRewardData()
	{
		if(null == m_PeriodEvent)
			return null;

		NrMyCharInfo NrChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == NrChar)
			return null;

		List<PERIOD_EVENT_REWARD_DATA> PEventData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(m_PeriodEvent.GetEventType());

		if (null == PEventData)
			return null;

		if (0 >= PEventData.Count)
			return null;

		// The last tier's m_i32Param1 serves as the progress goal in SetEventExpAndExplain.
		return PEventData[PEventData.Count - 1];
	}

	//-------------------------------------------------------------------------------------------------------
	// Output
	//-------------------------------------------------------------------------------------------------------
	void OutputRewardItemGetNotify(PERIOD_EVENT_REWARD_DATA _EventRewardData)
	{
		string textMessage = string.Empty;
		string strTemp = string.Empty;

		for(int i = 0; i < _EventRewardData.m_i32ItemUnique.Length; i++)
		{
			if(_EventRewardData.m_i32ItemUnique[i] == 0)
				continue;

			strTemp = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_EventRewardData.m_i32ItemUnique[i]);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textMessage, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"),
				"itemname",			strTemp,
				"count",			_EventRewardData.m_i32ItemNum[i].ToString()
			});
			
			Main_UI_SystemMessage.ADDMessage(textMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE );
		}
	}

	//-------------------------------------------------------------------------------------------------------
	// Class
	//-------------------------------------------------------------------------------------------------------

	class ConstData
	{
		/// <summary>
		/// Column distance between a reward's icon, amount and button, and also the number of
		/// reward slots shown.
		/// </summary>
		public const int i32RewardItemIndexGap = 3;								// 보상 아이템 인덱스 갭
		/// <summary>
		/// Column of the claim button in each row, and the element UpdateEventContent searches for.
		/// </summary>
		public const int i32RewardGetButtonIndex = 2;							// 보상 버튼 인덱스
		/// <summary>
		/// Column of the first reward icon; the three slots use columns 6 to 8.
		/// </summary>
		public const int i32RewardItemStartControlIndex = 6;					// 보상 아이템 시작 컨트롤 인덱스
	}
}
