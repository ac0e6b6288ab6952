/*
 * A ticket exchange dialog built on the jewelry exchange dialog, reusing its layout and inherited
 * fields. It lists ticket trades of the current m_eType, lets the player pick a trade and a
 * quantity, and sends the trade request to the game server after a confirmation box. ClickList
 * sets up the selection: it stores the TicketTable in m_itSelectItem.Data and reads how many of
 * the needed item the player owns. The quantity handlers (OnInputNumber, ClickMinus, ClickPlus,
 * ClickAll) recompute both the items received and the tickets spent from that table. ClickSell
 * then builds the request, and BuyItem sends it only when the box is confirmed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;

public class ExchangeTicketDlg : ExchangeJewelryDlg
{
	public ExchangeTicketDlg()
	{
	}

	/// <summary>
	/// Loads the same layout file as the jewelry dialog, registered under the ticket dialog's own
	/// form id, and dims the screen behind it.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		instance.LoadFileAll(ref form, "Point/DLG_Jewelryexchange", G_ID.EXCHANGE_TICKET_DLG, true);
		base.ShowBlackBG(0.5f);
	}

	protected override void Set_Title()
	{
		m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4096"));
	}

	/// <summary>
	/// Shows the needed item's name and a "used of owned" line. The interface text is a template
	/// whose count1 and count2 placeholders get m_nUseTicketNum and m_nTicketNum, and the filled
	/// result is written into the ref string. It does nothing until a TicketTable has been stored
	/// by ClickList.
	/// </summary>
	protected override void Set_UserItemNum()
	{
		TicketTable ticketTable = (TicketTable)m_itSelectItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		m_lbName.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(ticketTable.m_nNeedItemUnique.ToString());
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2272"),
			"count1",
			m_nUseTicketNum,
			"count2",
			m_nTicketNum
		});
		m_lbLimitTicketNum.Text = empty;
	}

	/// <summary>
	/// Takes the number typed in the input dialog as the number of trades. With 3 trades,
	/// m_nExchangeNum 2 and m_nNeedNum 5, the field shows 6 received items and 15 tickets are
	/// marked as used. The number is not clamped to what the player owns here.
	/// </summary>
	public override void OnInputNumber(InputNumberDlg a_cForm, object a_oObject)
	{
		TicketTable ticketTable = (TicketTable)m_itSelectItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		long num = a_cForm.GetNum();
		m_nSelectItemNum = (int)num;
		m_nGetItemNum = m_nSelectItemNum * ticketTable.m_nExchangeNum;
		m_nUseTicketNum = m_nSelectItemNum * ticketTable.m_nNeedNum;
		m_tfSellNum.Text = m_nGetItemNum.ToString();
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
		Set_UserItemNum();
	}

	/// <summary>
	/// Rebuilds the list from all ticket tables, keeping only rows whose m_nType equals this
	/// dialog's m_eType. Column 1 holds the reward icon, 2 its name, 3 the needed item's name, 4
	/// the needed count in a colored template, and column 5 is hidden. Each row keeps its
	/// TicketTable in Data, where ClickList reads it back.
	/// </summary>
	protected override void Show_ExchangeList()
	{
		m_nUseTicketNum = 0;
		m_nlbList.Clear();
		GAME.ITEM iTEM = null;
		Dictionary<int, TicketTable> totalTicketTable = NrTSingleton<PointManager>.Instance.GetTotalTicketTable();
		foreach (TicketTable current in totalTicketTable.Values)
		{
			if ((int)m_eType == current.m_nType)
			{
				NewListItem newListItem = new NewListItem(m_nlbList.ColumnNum, true, string.Empty);
				iTEM = new GAME.ITEM();
				iTEM.m_nItemUnique = current.m_nItemUnique;
				string itemNameByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(current.m_nItemUnique);
				newListItem.SetListItemData(1, iTEM, null, null, null);
				newListItem.SetListItemData(2, itemNameByItemUnique, null, null, null, true, SpriteText.Font_Effect.Border);
				newListItem.SetListItemData(3, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(current.m_nNeedItemUnique), null, null, null, true, SpriteText.Font_Effect.Border);
				string empty = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("632"),
					"count",
					NrTSingleton<CTextParser>.Instance.GetTextColor("1107") + current.m_nNeedNum
				});
				newListItem.SetListItemData(4, empty, null, null, null, true, SpriteText.Font_Effect.Border);
				newListItem.SetListItemData(5, false);
				newListItem.Data = current;
				m_nlbList.Add(newListItem);
			}
		}
		m_nlbList.RepositionItems();
		// Highlights the first row after the rebuild.
		m_nlbList.SetSelectedItem(0);
	}

	/// <summary>
	/// Makes the clicked row the current trade and resets the quantity to one trade. It also reads
	/// how many of the needed item the player owns, from Get_First_ItemCnt.
	/// </summary>
	protected override void ClickList(IUIObject obj)
	{
		UIListItemContainer selectedItem = m_nlbList.SelectedItem;
		if (null == selectedItem)
		{
			return;
		}
		TicketTable ticketTable = (TicketTable)selectedItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		m_nTicketNum = NkUserInventory.GetInstance().Get_First_ItemCnt(ticketTable.m_nNeedItemUnique);
		GAME.ITEM iTEM = new GAME.ITEM();
		iTEM.m_nItemUnique = ticketTable.m_nItemUnique;
		m_itSelectItem.SetItemTexture(iTEM, false, false, 1f);
		m_itSelectItem.Data = ticketTable;
		m_nSelectItemUnique = ticketTable.m_nItemUnique;
		m_nSelectItemIDX = ticketTable.m_nIDX;
		m_nSelectItemNum = 1;
		m_nGetItemNum = m_nSelectItemNum * ticketTable.m_nExchangeNum;
		m_nUseTicketNum = m_nSelectItemNum * ticketTable.m_nNeedNum;
		// The maximum is the number of whole trades affordable times the items each trade gives,
		// using integer division. With 7 tickets, 3 needed per trade and 2 given per trade: 7/3 =
		// 2, so the maximum is 4.
		m_tfSellNum.MaxValue = (long)(m_nTicketNum / ticketTable.m_nNeedNum * ticketTable.m_nExchangeNum);
		// When not even one trade is affordable, the sell button is disabled and the selected
		// count drops to 0. m_nGetItemNum and m_nUseTicketNum still hold the values computed for
		// one trade.
		if (0L >= m_tfSellNum.MaxValue)
		{
			m_btnSell.controlIsEnabled = false;
			m_nSelectItemNum = 0;
		}
		else
		{
			m_btnSell.controlIsEnabled = true;
		}
		m_tfSellNum.Text = m_nGetItemNum.ToString();
		m_lbSelectItemName.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ticketTable.m_nItemUnique);
		Set_UserItemNum();
	}

	/// <summary>
	/// Opens an item tooltip for whatever the selected texture holds. For a TicketTable the tooltip
	/// shows the reward item with the quantity one trade gives.
	/// </summary>
	protected override void ClickSelectItem(IUIObject obj)
	{
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (m_itSelectItem.Data is GAME.ITEM)
		{
			GAME.ITEM tooltipItem = (GAME.ITEM)m_itSelectItem.Data;
			itemTooltipDlg.Set_Tooltip((G_ID)base.WindowID, tooltipItem, null, false);
		}
		else if (m_itSelectItem.Data is PointTable)
		{
			PointTable tooltipItem2 = (PointTable)m_itSelectItem.Data;
			GAME.ITEM iTEM = new GAME.ITEM();
			iTEM.Init();
			iTEM.m_nItemUnique = tooltipItem2.m_nItemUnique;
			iTEM.m_nItemNum = 1;
			itemTooltipDlg.Set_Tooltip((G_ID)base.WindowID, iTEM, null, false);
		}
		else if (m_itSelectItem.Data is TicketTable)
		{
			TicketTable tooltipItem3 = (TicketTable)m_itSelectItem.Data;
			GAME.ITEM iTEM2 = new GAME.ITEM();
			iTEM2.Init();
			iTEM2.m_nItemUnique = tooltipItem3.m_nItemUnique;
			iTEM2.m_nItemNum = 1 * tooltipItem3.m_nExchangeNum;
			itemTooltipDlg.Set_Tooltip((G_ID)base.WindowID, iTEM2, null, false);
		}
		else
		{
			Debug.LogError("Can't Find Obj type");
			itemTooltipDlg.Close();
		}
	}

	/// <summary>
	/// Steps down one trade, with a floor of 1. A count of 0 or 1 after the decrement becomes 1.
	/// </summary>
	protected override void ClickMinus(IUIObject obj)
	{
		TicketTable ticketTable = (TicketTable)m_itSelectItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		this.m_nSelectItemNum--;
		if (1 >= this.m_nSelectItemNum)
		{
			this.m_nSelectItemNum = 1;
		}
		this.m_nUseTicketNum = this.m_nSelectItemNum * ticketTable.m_nNeedNum;
		m_nGetItemNum = m_nSelectItemNum * ticketTable.m_nExchangeNum;
		m_tfSellNum.Text = m_nGetItemNum.ToString();
		Set_UserItemNum();
	}

	/// <summary>
	/// Steps up one trade, capped at the whole number of trades the owned tickets allow. If the
	/// player cannot afford one trade, the count ends at 0.
	/// </summary>
	protected override void ClickPlus(IUIObject obj)
	{
		TicketTable ticketTable = (TicketTable)m_itSelectItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		this.m_nSelectItemNum++;
		int num = this.m_nTicketNum / ticketTable.m_nNeedNum;
		if (this.m_nSelectItemNum > num)
		{
			this.m_nSelectItemNum = num;
		}
		this.m_nUseTicketNum = this.m_nSelectItemNum * ticketTable.m_nNeedNum;
		m_nGetItemNum = m_nSelectItemNum * ticketTable.m_nExchangeNum;
		m_tfSellNum.Text = m_nGetItemNum.ToString();
		Set_UserItemNum();
	}

	/// <summary>
	/// Jumps to the largest affordable number of trades. Example: 10 tickets at 3 per trade gives 3
	/// trades.
	/// </summary>
	protected override void ClickAll(IUIObject obj)
	{
		TicketTable ticketTable = (TicketTable)m_itSelectItem.Data;
		if (null == ticketTable)
		{
			return;
		}
		this.m_nSelectItemNum = this.m_nTicketNum / ticketTable.m_nNeedNum;
		this.m_nGetItemNum = this.m_nSelectItemNum * ticketTable.m_nExchangeNum;
		this.m_nUseTicketNum = this.m_nSelectItemNum * ticketTable.m_nNeedNum;
		m_tfSellNum.Text = m_nGetItemNum.ToString();
		Set_UserItemNum();
	}

	/// <summary>
	/// The lock check applies only when the selected texture holds a GAME.ITEM. For other data,
	/// such as the TicketTable set by ClickList, the as cast yields null and the check is skipped.
	/// </summary>
	protected override void ClickSell(IUIObject obj)
	{
		if (m_itSelectItem != null)
		{
			GAME.ITEM item = m_itSelectItem.Data as GAME.ITEM;
			if (item != null)
			{
				if (item.IsLock())
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("726"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
					return;
				}
			}
		}
		// The request is built now but not sent. It travels to BuyItem as the message box's
		// argument, so it carries the values as they are at this moment.
		PROTOCOL.GAME.GS_EXCHANGE_TICKET_REQ gS_EXCHANGE_TICKET_REQ = new PROTOCOL.GAME.GS_EXCHANGE_TICKET_REQ();
		gS_EXCHANGE_TICKET_REQ.nIDX = m_nSelectItemIDX;
		gS_EXCHANGE_TICKET_REQ.nType = (int)m_eType;
		gS_EXCHANGE_TICKET_REQ.nItemUnique = m_nSelectItemUnique;
		gS_EXCHANGE_TICKET_REQ.nItemNum = this.m_nGetItemNum;
		gS_EXCHANGE_TICKET_REQ.nSelectNum = this.m_nSelectItemNum;
		string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2257");
		string textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("204");
		// The message box text is both the template and the target. Its targetname and count
		// placeholders are filled with the reward name and the total items received.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textFromMessageBox, new object[]
		{
			textFromMessageBox,
			"targetname",
			NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_nSelectItemUnique),
			"count",
			this.m_nGetItemNum
		});
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI != null)
		{
			msgBoxUI.SetMsg(new YesDelegate(this.BuyItem), gS_EXCHANGE_TICKET_REQ, null, null, textFromInterface, textFromMessageBox, eMsgType.MB_OK_CANCEL);
		}
	}

	/// <summary>
	/// Runs as the message box's yes callback. It sends the exchange request built in ClickSell and
	/// plays the common success sound as soon as the clip is downloaded.
	/// </summary>
	protected override void BuyItem(object obj)
	{
		PROTOCOL.GAME.GS_EXCHANGE_TICKET_REQ gS_EXCHANGE_TICKET_REQ = (PROTOCOL.GAME.GS_EXCHANGE_TICKET_REQ)obj;
		if (null == gS_EXCHANGE_TICKET_REQ)
		{
			return;
		}
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_TICKET_REQ, gS_EXCHANGE_TICKET_REQ);
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
	}
}
