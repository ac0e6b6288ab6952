using System;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The events window: a tab of the events running now and a tab of the event schedule, each row an event with its new-reward mark.
/// </summary>
public class Event_Dlg : Form
{
	public eEVENT_TYPE m_eCurrentTapIndex;

	private NewListBox m_nlbEvent;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_Event", G_ID.EVENT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbEvent = (base.GetControl("NLB_Event") as NewListBox);
		(base.GetControl("BT_Now") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickNow));
		(base.GetControl("BT_Schedule") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSchedule));
		base.SetScreenCenter();
		this.OnClickNow(null);
	}

	/// <summary>
	/// Asks for the events running now; the answer comes back through Refresh_EventInfo.
	/// </summary>
	public void CurrentEventReq()
	{
		GS_GET_EVENT_INFO_REQ kReq = new GS_GET_EVENT_INFO_REQ();
		kReq.m_nEventMode = (int)GetEventIngMode.EVENT_MODE_ING;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_INFO_REQ, kReq);
	}

	public void ScheduleEventReq()
	{
		GS_GET_EVENT_INFO_REQ kReq = new GS_GET_EVENT_INFO_REQ();
		kReq.m_nEventMode = (int)GetEventIngMode.EVENT_MODE_SCHEDULE;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_INFO_REQ, kReq);
	}

	/// <summary>
	/// Lists the events of the mode (eEVENT_INFO_MODE): the running ones or the whole schedule.
	/// </summary>
	public void Refresh_EventInfo(int nEventMode)
	{
		NrTable_BurnningEvent_Manager kManager = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance;
		this.m_nlbEvent.Clear();
		if (nEventMode == (int)eEVENT_INFO_MODE.EVENTINFO_MODE_CURRENTEVENT)
		{
			for (int i = 0; i < kManager.CurrentEventCount(); i++)
			{
				EVENT_INFO kInfo = kManager.GetEventInfo(i);
				this.m_nlbEvent.Add(this.MakeEventItem((eBUNNING_EVENT)kInfo.m_nEventType, kInfo.m_nTitleText, kInfo.m_nRewardCount, kInfo.m_nMaxLimitCount));
			}
		}
		else
		{
			foreach (eBUNNING_EVENT eType in Enum.GetValues(typeof(eBUNNING_EVENT)))
			{
				BUNNING_EVENT_REFLASH_INFO kInfo = kManager.Get_Value(eType);
				if (kInfo != null)
				{
					this.m_nlbEvent.Add(this.MakeEventItem(eType, kInfo.m_nTitleText, kInfo.m_nRewardCount, kInfo.m_nLimitCount));
				}
			}
		}
		this.m_nlbEvent.RepositionItems();
	}

	/// <summary>
	/// The listed row of the event type, or null.
	/// </summary>
	public UIListItemContainer GetUIListItemContainer(eBUNNING_EVENT eEventType)
	{
		for (int i = 0; i < this.m_nlbEvent.Count; i++)
		{
			UIListItemContainer kItem = this.m_nlbEvent.GetItem(i);
			if (kItem.Data is eBUNNING_EVENT && (eBUNNING_EVENT)kItem.Data == eEventType)
			{
				return kItem;
			}
		}
		return null;
	}

	/// <summary>
	/// Column UI_COUNT_NEW is the mark of a reward waiting.
	/// </summary>
	private NewListItem MakeEventItem(eBUNNING_EVENT eType, int nTitleText, int nRewardCount, int nLimitCount)
	{
		NewListItem item = new NewListItem(3, true, string.Empty);
		item.Data = eType;
		item.SetListItemData((int)UIListItemCtrl_EventInfo.UI_COUNT.UI_COUNT_NEW, "Win_I_New", 0f);
		item.SetListItemData((int)UIListItemCtrl_EventInfo.UI_COUNT.UI_COUNT_NEW, nRewardCount > 0);
		item.SetListItemData(1, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(nTitleText.ToString()));
		item.SetListItemData(2, nLimitCount.ToString());
		return item;
	}

	private void OnClickNow(IUIObject obj)
	{
		this.m_eCurrentTapIndex = (eEVENT_TYPE)eBUNNING_TAP_TYPE.NOW;
		this.CurrentEventReq();
	}

	private void OnClickSchedule(IUIObject obj)
	{
		this.m_eCurrentTapIndex = (eEVENT_TYPE)eBUNNING_TAP_TYPE.EVENT_TIME;
		this.ScheduleEventReq();
	}
}
