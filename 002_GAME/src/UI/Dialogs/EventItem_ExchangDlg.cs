using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The event item exchange: each exchangeable item with what it costs and the exchanges the server allows; a row asks for one exchange.
/// </summary>
public class EventItem_ExchangDlg : Form
{
	private Dictionary<int, int> m_kExchangeLimit = new Dictionary<int, int>();

	private NewListBox m_nlbItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_EventItem_Exchange", G_ID.EVENTITEM_EXCHANGE_DLG, false);
	}

	/// <summary>
	/// The list is drawn when it shows (Show); the limits the server sends redraw it through ShowUI.
	/// </summary>
	public override void SetComponent()
	{
		this.m_nlbItem = (base.GetControl("NLB_Item") as NewListBox);
		base.SetScreenCenter();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ, new GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ());
	}

	public void AddLimitData(ITEM_EXCHANGE_LIMIT kLimit)
	{
		this.m_kExchangeLimit[kLimit.i32EventUnique] = kLimit.i32ExchangeLimit;
	}

	/// <summary>
	/// The NPC that opens it gives its char kind (p_nSelectIndex) after the load: the list is drawn again for it.
	/// </summary>
	public override void Show()
	{
		this.ShowUI();
		base.Show();
	}

	/// <summary>
	/// Rows, the exchanges of the NPC that opened it: item and count given, the first item and count needed, and
	/// the server's limit (empty until it came).
	/// </summary>
	public void ShowUI()
	{
		this.m_nlbItem.Clear();
		foreach (EventExchangeTable kTable in NrTSingleton<PointManager>.Instance.GetTotalEventExchangeTable().Values)
		{
			int i32Limit;
			if (kTable.m_nNpcInfo != base.p_nSelectIndex)
			{
				continue;
			}
			NewListItem item = new NewListItem(5, true, string.Empty, new EZValueChangedDelegate(this.OnClickItem));
			item.Data = kTable.m_nIDX;
			item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kTable.m_nItemUnique));
			item.SetListItemData(1, kTable.m_nGetItemCount.ToString());
			item.SetListItemData(2, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kTable.m_nNeedItemUnique[0]));
			item.SetListItemData(3, kTable.m_nNeedItemCount[0].ToString());
			item.SetListItemData(4, this.m_kExchangeLimit.TryGetValue(kTable.m_nIDX, out i32Limit) ? i32Limit.ToString() : string.Empty);
			this.m_nlbItem.Add(item);
		}
		this.m_nlbItem.RepositionItems();
	}

	private void OnClickItem(IUIObject obj)
	{
		GS_EXCHANGE_EVENT_ITEM_REQ kReq = new GS_EXCHANGE_EVENT_ITEM_REQ();
		kReq.nIDX = (int)((UIListItemContainer)obj).Data;
		kReq.nSelectNum = 1;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_EVENT_ITEM_REQ, kReq);
	}
}
