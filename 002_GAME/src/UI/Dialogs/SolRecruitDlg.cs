/*
 * Shows recruit rows in one list box: first each recruit ticket in the consumption inventory, then
 * each hero on sale that the server sent. Every row has a name, a count and a button in column 3.
 * SetComponent builds the rows from tickets alone, and SetTicketSellInfo replaces the sale list
 * and rebuilds them. A ticket button sends a recruit request and turns all buttons off through
 * m_bRecruitEnable, which later rebuilds keep until SetRecruitButtonEnable(true).
 */
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Recruiting with tickets: the own recruit tickets and the heroes on sale for hearts, one row
/// each, whose button sends the recruit request.
/// </summary>
public class SolRecruitDlg : Form
{
	protected NewListBox m_nlbTicket;

	private List<TICKET_SELL_INFO> m_TicketSellInfoList = new List<TICKET_SELL_INFO>();

	private bool m_bRecruitEnable = true;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_SolRecruit", G_ID.SOL_RECRUIT_DLG, true);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbTicket = base.GetControl("NLB_Ticket") as NewListBox;
		// The sale list is still empty here, so the first build shows only the tickets.
		this.SetTicketList();
	}

	/// <summary>
	/// The recruit buttons stay off from a request until its reply (rows made later take the state).
	/// </summary>
	public void SetRecruitButtonEnable(bool bEnable)
	{
		this.m_bRecruitEnable = bEnable;
		for (int i = 0; i < this.m_nlbTicket.Count; i++)
		{
			// Column 3 holds the recruit button of every row, whether ticket or sale, as
			// SetTicketList builds it.
			UIButton button = this.m_nlbTicket.GetItem(i).GetElement(3) as UIButton;
			if (button != null)
			{
				button.SetEnabled(bEnable);
			}
		}
	}

	/// <summary>
	/// The heroes on sale follow the reply's header as i16SolCount records.
	/// </summary>
	public void SetTicketSellInfo(GS_TICKET_SELL_INFO_ACK ack, NkDeserializePacket kDeserializePacket)
	{
		this.m_TicketSellInfoList.Clear();
		// A null record is skipped, so the list can end up shorter than i16SolCount.
		for (int i = 0; i < ack.i16SolCount; i++)
		{
			TICKET_SELL_INFO sellInfo = kDeserializePacket.GetPacket<TICKET_SELL_INFO>();
			if (sellInfo != null)
			{
				this.m_TicketSellInfoList.Add(sellInfo);
			}
		}
		this.SetTicketList();
	}

	public void SetTicketList()
	{
		this.m_nlbTicket.Clear();
		List<GAME.ITEM> tickets = NkUserInventory.GetInstance().GetFunctionItemsByInvenType((int)GAME.eITEM_KIND.eITEMKIND_CONSUMPTION, GAME.eITEM_SUPPLY_FUNCTION.RECRUIT);
		for (int i = 0; i < tickets.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbTicket.ColumnNum, true);
			item.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetName(tickets[i]));
			item.SetListItemData(2, tickets[i].m_nItemNum.ToString());
			item.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), tickets[i], new EZValueChangedDelegate(this.OnClickTicketRecruit));
			// A row built while a request is pending starts with its button disabled.
			item.SetListItemEnable(3, this.m_bRecruitEnable);
			this.m_nlbTicket.Add(item);
		}
		// Sale rows always come after the ticket rows, and the sale row's count column holds the
		// heart price.
		for (int i = 0; i < this.m_TicketSellInfoList.Count; i++)
		{
			TICKET_SELL_INFO sellInfo = this.m_TicketSellInfoList[i];
			NewListItem item = new NewListItem(this.m_nlbTicket.ColumnNum, true);
			item.SetListItemData(1, SolRecruitSuccessDlg.GetSolName(sellInfo.i32CharKind, sellInfo.i8Grade));
			item.SetListItemData(2, sellInfo.i32HeartsNum.ToString());
			item.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), sellInfo, new EZValueChangedDelegate(this.OnClickSellInfoRecruit));
			item.SetListItemEnable(3, this.m_bRecruitEnable);
			this.m_nlbTicket.Add(item);
		}
		this.m_nlbTicket.RepositionItems();
	}

	private void OnClickTicketRecruit(IUIObject obj)
	{
		GAME.ITEM ticket = obj.Data as GAME.ITEM;
		// A ticket whose item info cannot be found sends nothing and leaves the buttons as they
		// are.
		ITEMINFO itemInfo = (ticket == null) ? null : NrTSingleton<ItemManager>.Instance.GetItemInfo(ticket.m_nItemUnique);
		if (itemInfo == null)
		{
			return;
		}
		GS_SOLDIER_RECRUIT_REQ req = new GS_SOLDIER_RECRUIT_REQ();
		req.ItemUnique = ticket.m_nItemUnique;
		req.RecruitType = itemInfo.m_nRecruitType;
		// SubData is taken from the item info's second parameter slot, m_nParam[1].
		req.SubData = itemInfo.m_nParam[1];
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLDIER_RECRUIT_REQ, req);
		this.SetRecruitButtonEnable(false);
	}

	private void OnClickSellInfoRecruit(IUIObject obj)
	{
		TICKET_SELL_INFO sellInfo = obj.Data as TICKET_SELL_INFO;
		if (sellInfo == null)
		{
			return;
		}
		GS_TICKET_SELL_INFO_USE_REQ req = new GS_TICKET_SELL_INFO_USE_REQ();
		req.i32CharKind = sellInfo.i32CharKind;
		req.i8Grade = sellInfo.i8Grade;
		// Only the ticket path turns the buttons off, so here they stay on while the request is
		// out.
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_USE_REQ, req);
	}
}
