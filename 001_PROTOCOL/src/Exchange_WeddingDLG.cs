/*
 * A wedding item exchange dialog. It lists every wedding exchange entry from PointManager and
 * shows the chosen entry's reward along with up to three required items and the player's stock of
 * each. The confirm button is enabled only when every configured requirement is covered by
 * inventory. The current selection lives in m_kCurSelectTable and is set by Click_ExchangeList;
 * Set_ItemInfo then either clears the panel or fills the reward and requirement slots. Confirming
 * sends only the entry's index to the game server.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;

public class Exchange_WeddingDLG : Form
{
	/// <summary>
	/// Texture key used to blank the reward and requirement icons.
	/// </summary>
	private const string EMPTY_TEXTUREKEY = "Com_I_Transparent";

	private WeddingExchangeTable m_kCurSelectTable;

	private NewListBox m_nlbExchangeList;

	private ItemTexture m_itGetItem;

	private Label m_lbSelectItem;

	private Button m_btnConfirm;

	private DrawTexture m_DrawTexture_DrawTexture22;

	private ItemTexture[] m_itNeedItem;

	private Label[] m_lbNeedItemName;

	private Label[] m_lbNeedItemNum;

	/// <summary>
	/// The three arrays are indexed by requirement slot 0 to 2, matching the three needed-item
	/// entries in each table.
	/// </summary>
	public Exchange_WeddingDLG()
	{
		m_itNeedItem = new ItemTexture[3];
		m_lbNeedItemName = new Label[3];
		m_lbNeedItemNum = new Label[3];
	}

	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		instance.LoadFileAll(ref form, "Wedding/DLG_WEDDING_EXCHANGE", G_ID.EXCHANGE_WEDDING_DLG, true);
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Binds the controls by their layout names; slot i uses the controls numbered i + 1. It
	/// registers the click handlers and hides DrawTexture22 when IsItemReformLimit returns false.
	/// It then fills the list and resets the panel before centering the form.
	/// </summary>
	public override void SetComponent()
	{
		m_nlbExchangeList = (base.GetControl("NLB_weddingsellist") as NewListBox);
		m_nlbExchangeList.AddValueChangedDelegate(new EZValueChangedDelegate(Click_ExchangeList));
		m_itGetItem = (base.GetControl("ImageView_equip") as ItemTexture);
		m_itGetItem.AddValueChangedDelegate(new EZValueChangedDelegate(Click_ItemToolTip));
		m_lbSelectItem = (base.GetControl("LB_TextBG") as Label);
		m_btnConfirm = (base.GetControl("BT_Confirm") as Button);
		m_btnConfirm.AddValueChangedDelegate(new EZValueChangedDelegate(Click_Confirm));
		for (int i = 0; i < 3; i++)
		{
			m_itNeedItem[i] = (base.GetControl(string.Format("IT_ITEMICON{0}", i + 1)) as ItemTexture);
			m_itNeedItem[i].AddValueChangedDelegate(new EZValueChangedDelegate(Click_ItemToolTip));
			m_lbNeedItemName[i] = (base.GetControl(string.Format("LB_Item{0}", i + 1)) as Label);
			m_lbNeedItemNum[i] = (base.GetControl(string.Format("LB_ItemHave{0}", i + 1)) as Label);
		}
		m_DrawTexture_DrawTexture22 = (base.GetControl("DrawTexture_DrawTexture22") as DrawTexture);
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsItemReformLimit())
		{
			m_DrawTexture_DrawTexture22.Visible = false;
		}
		Set_Init();
		base.SetScreenCenter();
	}

	private void Set_Init()
	{
		m_kCurSelectTable = null;
		Set_ExchangeList();
		Set_ItemInfo();
	}

	/// <summary>
	/// Re-reads only the requirement slots and the confirm button state; the list and the reward
	/// panel stay as they are.
	/// </summary>
	public void Refresh()
	{
		Set_NeedItemInfo();
	}

	private void Set_ExchangeList()
	{
		m_nlbExchangeList.Clear();
		Dictionary<int, WeddingExchangeTable> dictionary = NrTSingleton<PointManager>.Instance.Get_WeddingExchangeTable();
		foreach (WeddingExchangeTable current in dictionary.Values)
		{
			NewListItem _pItem = null;
			Set_ExchangeListItem(ref _pItem, current);
			if (_pItem != null)
			{
				m_nlbExchangeList.Add(_pItem);
			}
		}
		m_nlbExchangeList.RepositionItems();
	}

	/// <summary>
	/// Builds one list row. Column 2 holds the reward icon with its count, column 3 the reward's
	/// name, columns 4 to 6 the required item icons, and columns 7 to 9 their names. A slot whose
	/// needed unique or count is not positive is hidden instead. If the table is null, _pItem stays
	/// null and the caller skips it.
	/// </summary>
	private void Set_ExchangeListItem(ref NewListItem _pItem, WeddingExchangeTable _pTable)
	{
		if (null == _pTable)
		{
			return;
		}
		_pItem = new NewListItem(m_nlbExchangeList.ColumnNum, true, string.Empty);
		GAME.ITEM iTEM = new GAME.ITEM();
		iTEM.m_nItemUnique = _pTable.m_i32ItemUnique;
		iTEM.m_nItemNum = _pTable.m_i32ItemCount;
		_pItem.SetListItemData(2, iTEM, null, null, null);
		_pItem.SetListItemData(3, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_pTable.m_i32ItemUnique), null, null, null, true, SpriteText.Font_Effect.Border);
		string empty = string.Empty;
		GAME.ITEM iTEM2 = null;
		for (int i = 0; i < 3; i++)
		{
			if (0 < _pTable.m_i32NeedItemUnique[i] && 0 < _pTable.m_i32NeedCount[i])
			{
				iTEM2 = new GAME.ITEM();
				iTEM2.m_nItemUnique = _pTable.m_i32NeedItemUnique[i];
				iTEM2.m_nItemNum = _pTable.m_i32NeedCount[i];
				_pItem.SetListItemData(4 + i, iTEM2, null, null, null);
				empty = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM2.m_nItemUnique);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3468"),
					"itemname",
					empty
				});
				_pItem.SetListItemData(7 + i, empty, null, null, null, true, SpriteText.Font_Effect.Border);
			}
			else
			{
				_pItem.SetListItemData(4 + i, false);
				_pItem.SetListItemData(7 + i, false);
			}
		}
		_pItem.Data = _pTable;
	}

	private void Set_ItemInfo()
	{
		if (null == m_kCurSelectTable)
		{
			this.Init_ItemInfo();
		}
		else
		{
			this.Set_GetItemInfo();
			this.Set_NeedItemInfo();
		}
	}

	/// <summary>
	/// Resets the panel to the no-selection state: blank icons, empty labels, the prompt text, and
	/// a disabled confirm button.
	/// </summary>
	private void Init_ItemInfo()
	{
		m_itGetItem.SetTexture("Com_I_Transparent");
		m_lbSelectItem.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2591"));
		m_btnConfirm.SetEnabled(false);
		for (int i = 0; i < 3; i++)
		{
			m_itNeedItem[i].SetTexture("Com_I_Transparent");
			m_lbNeedItemName[i].SetText(string.Empty);
			m_lbNeedItemNum[i].SetText(string.Empty);
		}
	}

	private void Set_GetItemInfo()
	{
		if (null == m_kCurSelectTable)
		{
			return;
		}
		GAME.ITEM iTEM = new GAME.ITEM();
		iTEM.m_nItemUnique = m_kCurSelectTable.m_i32ItemUnique;
		iTEM.m_nItemNum = m_kCurSelectTable.m_i32ItemCount;
		m_itGetItem.SetItemTexture(iTEM, false, false, 1f);
		// The unique is stored as an int so that Click_ItemToolTip takes its int branch.
		m_itGetItem.Data = m_kCurSelectTable.m_i32ItemUnique;
		string itemNameByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM.m_nItemUnique);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref itemNameByItemUnique, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3476"),
			"itemname",
			itemNameByItemUnique,
			"count",
			iTEM.m_nItemNum
		});
		m_lbSelectItem.SetText(itemNameByItemUnique);
	}

	/// <summary>
	/// Fills each configured slot with its icon, its name and the owned count. The confirm button
	/// stays enabled only if no slot is short. Example: a slot that needs 5 while the player holds
	/// 3 gets its count prefixed with color 1305, and the button is disabled.
	/// </summary>
	private void Set_NeedItemInfo()
	{
		if (null == m_kCurSelectTable)
		{
			return;
		}
		bool flag = true;
		GAME.ITEM iTEM = null;
		string text = null;
		string text2 = null;
		int num = 0;
		for (int i = 0; i < 3; i++)
		{
			if (m_kCurSelectTable.m_i32NeedItemUnique[i] > 0 && m_kCurSelectTable.m_i32NeedCount[i] > 0)
			{
				iTEM = new GAME.ITEM();
				iTEM.m_nItemUnique = m_kCurSelectTable.m_i32NeedItemUnique[i];
				iTEM.m_nItemNum = m_kCurSelectTable.m_i32NeedCount[i];
				m_itNeedItem[i].SetItemTexture(iTEM, false, false, 1f);
				m_itNeedItem[i].Data = iTEM.m_nItemUnique;
				text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM.m_nItemUnique);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3468"),
					"itemname",
					text
				});
				m_lbNeedItemName[i].SetText(text);
				num = NkUserInventory.instance.Get_First_ItemCnt(iTEM.m_nItemUnique);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2158"),
					"count",
					num
				});
				if (num < iTEM.m_nItemNum)
				{
					text2 = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1305"), text2);
					flag = false;
				}
				m_lbNeedItemNum[i].SetText(text2);
			}
			else
			{
				m_itNeedItem[i].SetTexture("Com_I_Transparent");
				m_lbNeedItemName[i].SetText(string.Empty);
				m_lbNeedItemNum[i].SetText(string.Empty);
			}
		}
		m_btnConfirm.SetEnabled(flag);
	}

	private void Click_ExchangeList(IUIObject _obj)
	{
		// Reads the selected row's WeddingExchangeTable, stored by Set_ExchangeListItem, and
		// redraws the panel for it.
		WeddingExchangeTable weddingExchangeTable = (WeddingExchangeTable)m_nlbExchangeList.SelectedItem.Data;
		if (null == weddingExchangeTable)
		{
			return;
		}
		m_kCurSelectTable = weddingExchangeTable;
		Set_ItemInfo();
	}

	/// <summary>
	/// With no selection it shows the prompt message and sends nothing. Otherwise it sends only the
	/// table index and plays the success sound.
	/// </summary>
	private void Click_Confirm(IUIObject _obj)
	{
		if (null == m_kCurSelectTable)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2591"));
			return;
		}
		PROTOCOL.GAME.GS_EXCHANGE_WEDDINGITEM_REQ gS_EXCHANGE_WEDDINGITEM_REQ = new PROTOCOL.GAME.GS_EXCHANGE_WEDDINGITEM_REQ();
		gS_EXCHANGE_WEDDINGITEM_REQ.i32IDX = m_kCurSelectTable.m_i32IDX;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_WEDDINGITEM_REQ, gS_EXCHANGE_WEDDINGITEM_REQ);
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
	}

	/// <summary>
	/// Tooltips are driven by the clicked control's Data. An int is treated as an item unique, a
	/// GAME.ITEM is shown as is, and any other type closes the tooltip that was just opened.
	/// </summary>
	private void Click_ItemToolTip(IUIObject _obj)
	{
		if (null == _obj || null == _obj.Data)
		{
			return;
		}
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (null != itemTooltipDlg)
		{
			if (_obj.Data is int)
			{
				itemTooltipDlg.Set_Tooltip(base.Orignal_ID, (int)_obj.Data);
			}
			else if (_obj.Data is GAME.ITEM)
			{
				itemTooltipDlg.Set_Tooltip(base.Orignal_ID, _obj.Data as GAME.ITEM, null, false);
			}
			else
			{
				itemTooltipDlg.Close();
			}
		}
	}
}
