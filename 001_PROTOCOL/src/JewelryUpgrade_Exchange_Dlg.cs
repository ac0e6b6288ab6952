/*
 * Lists the upgradeable jewelry stacks in inventory bag 6 and lets the player choose one, pick an
 * exchange count limited by materials and gold, and send an exchange request after a confirmation
 * box. SetComponent binds the controls and then calls InitComponent, which clears the selection,
 * builds the list grid and shows the held gold and base-item count. Clicking an upgradeable slot
 * loads its upgrade record into m_SelectJewelryUpgradeInfo and sets the count to the maximum. The
 * count buttons and the number pad all go through SetExchangeCount, which redraws the need panels.
 * Update then highlights the matching list slots, and confirming opens a message box whose OK
 * handler sends the request.
 */
using PROTOCOL.GAME;
using ITEM = GAME.ITEM;
using System.Collections.Generic;
using UnityEngine;

public class JewelryUpgrade_Exchange_Dlg : UnityForms.Form
{
	/// <summary>
	/// Pairs an inventory item, filled through Set, with whether its stack count reaches the
	/// record's first need count.
	/// </summary>
	private class USERJEWELRYITEM
	{
		public ITEM UserItem;

		public bool IsUpgrade;

		public USERJEWELRYITEM()
		{
			UserItem = new ITEM();
			IsUpgrade = false;
		}
	}

	/// <summary>
	/// Item whose held count is shown in m_LB_UserHaveItem and whose icon is set on
	/// m_IT_UserHaveItem.
	/// </summary>
	private const int BASENEEDITEMUNIQUE = 50304;

	private const int MAXEXCHANGENUM = 100;

	/// <summary>
	/// Rebuilt by SetJewelryUpgradeList; its order sets the order of the grid slots, six per row.
	/// </summary>
	private List<USERJEWELRYITEM> m_UserInvenJewelryUpgrade;

	/// <summary>
	/// Current selection; null means nothing is selected, and most handlers then do nothing.
	/// </summary>
	private JEWELRYUPGRADE m_SelectJewelryUpgradeInfo;

	/// <summary>
	/// Chosen count; SetExchangeCount keeps it at zero or above.
	/// </summary>
	private int m_ExchangeNum;

	/// <summary>
	/// Keeps Update from touching the list before InitComponent has built it.
	/// </summary>
	private bool IsInitComponent;

	/// <summary>
	/// First need-item unique that the highlights were last applied for; InitUpgradeJewelryItem
	/// resets it to 0 so the next selection rescans.
	/// </summary>
	private int m_NowCheckItemUnique;

	private UnityForms.DrawTexture m_DT_Compose_Bg;

	private UnityForms.ItemTexture m_IT_Basejewelry;

	private UnityForms.NewListBox m_NLB_jewerlyupgrade_exchange;

	private UnityForms.Button m_BT_CountDown;

	private UnityForms.Button m_BT_CountUp;

	private UnityForms.Button m_BT_MaxCountUp;

	private UnityForms.Button m_BT_NumPad;

	private UnityForms.TextField m_TextField_Count;

	private UnityForms.ItemTexture m_IT_UserHaveItem;

	private UnityForms.Label m_LB_UserHaveItem;

	private UnityForms.Label m_LB_NeedItem02;

	/// <summary>
	/// All five textures show the same item, the record's first need item.
	/// </summary>
	private UnityForms.ItemTexture[] m_IT_NeedItem;

	private UnityForms.Label m_LB_UserHaveGold;

	private UnityForms.Label m_LB_NeedGold;

	private UnityForms.CheckBox m_CB_Filter;

	private UnityForms.Button m_BT_confirm;

	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/dlg_jewelryupgrade_exchange", G_ID.JEWELRYUPGRADE_EXCHANGE_DLG, true);
		ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		m_DT_Compose_Bg = (GetControl("DT_Compose_Bg") as UnityForms.DrawTexture);
		m_DT_Compose_Bg.SetTextureFromBundle("ui/etc/item_compose_masicsquare");
		m_IT_Basejewelry = (GetControl("IT_Basejewelry") as UnityForms.ItemTexture);
		m_IT_Basejewelry.AddValueChangedDelegate(ClickSelectItem);
		m_NLB_jewerlyupgrade_exchange = (GetControl("NLB_jewerlyupgrade_exchange") as UnityForms.NewListBox);
		m_NLB_jewerlyupgrade_exchange.BACK_USE_NORMAL = true;
		m_BT_CountDown = (GetControl("BT_CountDown") as UnityForms.Button);
		m_BT_CountDown.AddValueChangedDelegate(OnClick_CountDown);
		m_BT_CountUp = (GetControl("BT_CountUp") as UnityForms.Button);
		m_BT_CountUp.AddValueChangedDelegate(OnClick_CountUp);
		m_BT_MaxCountUp = (GetControl("BT_MaxCountUp") as UnityForms.Button);
		m_BT_MaxCountUp.AddValueChangedDelegate(OnClick_CountMax);
		m_BT_NumPad = (GetControl("BT_NumPad") as UnityForms.Button);
		m_BT_NumPad.AddValueChangedDelegate(OnClick_CountSelect);
		m_TextField_Count = (GetControl("TextField_Count") as UnityForms.TextField);
		m_IT_UserHaveItem = (GetControl("IT_UserHaveItem") as UnityForms.ItemTexture);
		m_IT_UserHaveItem.SetItemTexture(BASENEEDITEMUNIQUE);
		m_LB_UserHaveItem = (GetControl("LB_UserHaveItem") as UnityForms.Label);
		m_LB_NeedItem02 = (GetControl("LB_NeedItem02") as UnityForms.Label);
		m_LB_NeedItem02.Visible = false;
		m_IT_NeedItem = new UnityForms.ItemTexture[5];
		for (int i = 0; i < 5; i++)
		{
			int num = i + 1;
			// D2 formatting produces names like IT_NeedItem01 through IT_NeedItem05.
			m_IT_NeedItem[i] = (GetControl(string.Format("IT_NeedItem{0:D2}", num)) as UnityForms.ItemTexture);
		}
		m_LB_UserHaveGold = (GetControl("LB_UserHaveGold") as UnityForms.Label);
		m_LB_NeedGold = (GetControl("LB_NeedGold") as UnityForms.Label);
		m_LB_NeedGold.Visible = false;
		m_CB_Filter = (GetControl("CB_Filter") as UnityForms.CheckBox);
		// Starting checked means the first list shows only stacks that meet the first need count.
		m_CB_Filter.SetCheckState(UIStateToggleBtn.eBtnState.TRUE);
		m_CB_Filter.AddValueChangedDelegate(ClickCheckBoxFilter);
		m_BT_confirm = (GetControl("BT_confirm") as UnityForms.Button);
		m_BT_confirm.AddValueChangedDelegate(OnClick_JewelryExchangeConfirm);
		// Stays disabled until SetSelectJewelryUpgrade_NeedItem sees a count above zero.
		m_BT_confirm.SetEnabled(false);
		SetScreenCenter();
		// Must run after every GetControl above, because InitComponent hides and writes these
		// controls.
		InitComponent();
	}

	public override void Update()
	{
		// Runs every frame, but SetCheckJewelryUpgrade rescans only when the selection's first
		// need unique differs from m_NowCheckItemUnique.
		if (IsInitComponent)
		{
			SetCheckJewelryUpgrade();
		}
	}

	private void InitComponent()
	{
		if (m_UserInvenJewelryUpgrade == null)
		{
			m_UserInvenJewelryUpgrade = new List<USERJEWELRYITEM>();
		}
		InitUpgradeJewelryItem();
		SetJewelryUpgradeList();
		SetUserHaveItem();
		IsInitComponent = true;
	}

	private void SetUserHaveItem()
	{
		m_LB_UserHaveGold.SetText("0");
		// Shows "0" unless money is positive.
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money > 0)
		{
			m_LB_UserHaveGold.SetText(ANNUALIZED.Convert(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money));
		}
		string empty = string.Empty;
		int count = 0;
		if (NkUserInventory.instance.Get_First_ItemCnt(BASENEEDITEMUNIQUE) > 0)
		{
			count = NkUserInventory.instance.Get_First_ItemCnt(BASENEEDITEMUNIQUE);
		}
		// Interface text 571 is a template whose Count parameter gets the held amount.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"), "Count", ANNUALIZED.Convert(count));
		m_LB_UserHaveItem.SetText(empty);
	}

	private void OnClickSelectJewelryUpgradeInfo(IUIObject obj)
	{
		// Data is the USERJEWELRYITEM attached to slot element 5*num+3 in SetJewelryUpgradeList;
		// stacks flagged as not upgradeable are ignored.
		if (obj != null && ((IEZDragDrop)obj).Data != null)
		{
			USERJEWELRYITEM uSERJEWELRYITEM = ((IEZDragDrop)obj).Data as USERJEWELRYITEM;
			if (uSERJEWELRYITEM != null && uSERJEWELRYITEM.IsUpgrade)
			{
				SetSelectJewelryUpgradeInfo(uSERJEWELRYITEM.UserItem.m_nItemUnique);
			}
		}
	}

	private void SetSelectJewelryUpgradeInfo(int JewelryUnique)
	{
		// On a found record the count jumps straight to the largest affordable value; a null
		// result leaves the field null.
		m_SelectJewelryUpgradeInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryUpgrade(JewelryUnique);
		if (m_SelectJewelryUpgradeInfo != null)
		{
			m_ExchangeNum = GetMaxExchangeCount();
			SetExchangeCount(m_ExchangeNum);
		}
	}

	private void SetCheckJewelryUpgrade()
	{
		if (m_SelectJewelryUpgradeInfo != null && m_NowCheckItemUnique != m_SelectJewelryUpgradeInfo.m_NeedItemUnique[0])
		{
			using (List<UIListItemContainer>.Enumerator enumerator = m_NLB_jewerlyupgrade_exchange.GetItems().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UIListItemContainer current = enumerator.Current;
					if (!(current == null))
					{
						// Each row has six slots of five elements each: 5i background, 5i+1 item
						// texture, 5i+2 highlight, 5i+3 click button, 5i+4 not-upgradeable marker.
						// Every highlight is hidden first, and only slots holding the selected
						// first need item are shown.
						for (int i = 0; i < 6; i++)
						{
							UnityForms.ItemTexture itemTexture = current.GetElement(5 * i + 1) as UnityForms.ItemTexture;
							USERJEWELRYITEM uSERJEWELRYITEM = itemTexture.data as USERJEWELRYITEM;
							UnityForms.DrawTexture drawTexture = current.GetElement(5 * i + 2) as UnityForms.DrawTexture;
							drawTexture.Visible = false;
							if (uSERJEWELRYITEM != null && uSERJEWELRYITEM.UserItem.m_nItemUnique == m_SelectJewelryUpgradeInfo.m_NeedItemUnique[0])
							{
								// The marker is set only when a slot matches, so with no match the
								// scan repeats on every frame.
								m_NowCheckItemUnique = m_SelectJewelryUpgradeInfo.m_NeedItemUnique[0];
								drawTexture.Visible = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the base jewelry, five icons of the first need item, and need labels scaled by
	/// ExchangeNum.
	/// </summary>
	private void SetSelectJewelryUpgrade_NeedItem(int ExchangeNum)
	{
		if (m_SelectJewelryUpgradeInfo != null)
		{
			ITEM iTEM = new ITEM();
			iTEM.Init();
			iTEM.m_nItemUnique = m_SelectJewelryUpgradeInfo.m_BaseJewleryUnique;
			m_IT_Basejewelry.SetItemTexture(iTEM);
			m_IT_Basejewelry.Visible = true;
			iTEM.m_nItemUnique = m_SelectJewelryUpgradeInfo.m_NeedItemUnique[0];
			for (int i = 0; i < 5; i++)
			{
				m_IT_NeedItem[i].SetItemTexture(iTEM);
				m_IT_NeedItem[i].Visible = true;
			}
			string empty = string.Empty;
			int count = 0;
			// The label uses the second need count times the exchange count, for example 3 × 4 =
			// 12, and falls back to 0 when the product is not positive.
			if (m_SelectJewelryUpgradeInfo.m_NeedItemNum[1] * ExchangeNum > 0)
			{
				count = m_SelectJewelryUpgradeInfo.m_NeedItemNum[1] * ExchangeNum;
			}
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"), "Count", ANNUALIZED.Convert(count));
			m_LB_NeedItem02.SetText(empty);
			m_LB_NeedItem02.Visible = true;
			m_LB_NeedGold.SetText(ANNUALIZED.Convert(m_SelectJewelryUpgradeInfo.m_NeedGold * ExchangeNum));
			m_LB_NeedGold.Visible = true;
			m_BT_confirm.SetEnabled(false);
			// Tests the field, not the parameter; SetExchangeCount sets both to the same value
			// before calling here.
			if (m_ExchangeNum > 0)
			{
				m_BT_confirm.SetEnabled(true);
			}
		}
	}

	private void SetJewelryUpgradeList()
	{
		// Clears the selection first, so toggling the filter or refreshing always drops the
		// current choice.
		InitUpgradeJewelryItem();
		m_NLB_jewerlyupgrade_exchange.Clear();
		m_UserInvenJewelryUpgrade.Clear();
		int inventorySlotCount = NkUserInventory.GetInstance().GetInventorySlotCount(6);
		ITEM iTEM = null;
		ITEMINFO iTEMINFO = null;
		JEWELRYUPGRADE jEWELRYUPGRADE = null;
		for (int i = 0; i < inventorySlotCount; i++)
		{
			iTEM = NkUserInventory.GetInstance().GetItem(6, i);
			if (iTEM != null)
			{
				iTEMINFO = NrTSingleton<ItemManager>.Instance.GetItemInfo(iTEM.m_nItemUnique);
				if (iTEMINFO != null && NrTSingleton<JewelryManager>.Instance.IsJewelryItem(iTEMINFO.m_nItemUnique) && NrTSingleton<JewelryManager>.Instance.IsJewelryUpgrade(iTEMINFO.m_nItemUnique))
				{
					jEWELRYUPGRADE = NrTSingleton<JewelryManager>.Instance.GetJewelryUpgrade(iTEMINFO.m_nItemUnique);
					if (jEWELRYUPGRADE != null)
					{
						// Stacks at or above the first need count are flagged upgradeable; the
						// rest are listed only when the filter is unchecked.
						if (iTEM.m_nItemNum >= jEWELRYUPGRADE.m_NeedItemNum[0])
						{
							USERJEWELRYITEM uSERJEWELRYITEM = new USERJEWELRYITEM();
							uSERJEWELRYITEM.UserItem.Set(iTEM);
							uSERJEWELRYITEM.IsUpgrade = true;
							m_UserInvenJewelryUpgrade.Add(uSERJEWELRYITEM);
						}
						else if (!m_CB_Filter.IsChecked())
						{
							USERJEWELRYITEM uSERJEWELRYITEM2 = new USERJEWELRYITEM();
							uSERJEWELRYITEM2.UserItem.Set(iTEM);
							uSERJEWELRYITEM2.IsUpgrade = false;
							m_UserInvenJewelryUpgrade.Add(uSERJEWELRYITEM2);
						}
					}
				}
			}
		}
		// num is the column inside the current row. For example, 8 entries give one full row added
		// when num reaches 6, and a row of 2 added after the loop.
		int num = 0;
		UnityForms.NewListItem newListItem = null;
		using (List<USERJEWELRYITEM>.Enumerator enumerator = m_UserInvenJewelryUpgrade.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				USERJEWELRYITEM current = enumerator.Current;
				if (current != null && current.UserItem.IsValid())
				{
					if (num == 0)
					{
						newListItem = new UnityForms.NewListItem(m_NLB_jewerlyupgrade_exchange.ColumnNum, true, string.Empty);
						// A new row starts with every background, highlight and marker hidden, so
						// unused columns of the last row stay blank.
						for (int i = 0; i < 6; i++)
						{
							newListItem.SetListItemData(5 * i, false);
							newListItem.SetListItemData(5 * i + 2, false);
							newListItem.SetListItemData(5 * i + 4, false);
						}
					}
					newListItem.SetListItemData(5 * num, true);
					newListItem.SetListItemData(5 * num + 1, current.UserItem, current, null, null);
					newListItem.SetListItemData(5 * num + 3, string.Empty, current, OnClickSelectJewelryUpgradeInfo, null);
					// The marker at 5*num+4 is shown only for stacks below the threshold.
					if (current.IsUpgrade)
					{
						newListItem.SetListItemData(5 * num + 4, false);
					}
					else
					{
						newListItem.SetListItemData(5 * num + 4, true);
					}
					num++;
					if (num >= 6)
					{
						num = 0;
						m_NLB_jewerlyupgrade_exchange.Add(newListItem);
						newListItem = null;
					}
				}
			}
		}
		if (newListItem != null)
		{
			m_NLB_jewerlyupgrade_exchange.Add(newListItem);
		}
		m_NLB_jewerlyupgrade_exchange.RepositionItems();
	}

	private void ClickSelectItem(IUIObject obj)
	{
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		// With no selection the tooltip form that was just loaded is closed again.
		if (m_SelectJewelryUpgradeInfo != null)
		{
			ITEM iTEM = new ITEM();
			iTEM.Init();
			iTEM.m_nItemUnique = m_SelectJewelryUpgradeInfo.m_BaseJewleryUnique;
			iTEM.m_nItemNum = 1;
			itemTooltipDlg.Set_Tooltip((G_ID)base.WindowID, iTEM, null, false);
		}
		else
		{
			Debug.LogError("Can't Find Obj type");
			itemTooltipDlg.Close();
		}
	}

	/// <summary>
	/// Hides the need panels and clears the selection, the highlight marker and the count.
	/// </summary>
	private void InitUpgradeJewelryItem()
	{
		m_IT_Basejewelry.Visible = false;
		for (int i = 0; i < 5; i++)
		{
			m_IT_NeedItem[i].Visible = false;
		}
		m_LB_NeedItem02.Visible = false;
		m_LB_NeedGold.Visible = false;
		m_NowCheckItemUnique = 0;
		m_SelectJewelryUpgradeInfo = null;
		m_ExchangeNum = 0;
		m_TextField_Count.SetText(m_ExchangeNum.ToString());
	}

	private void SetExchangeCount(int ExchangeNum)
	{
		// No upper clamp here; callers bound the value through CheckExchangeCondition or the
		// number pad's maximum.
		if (0 >= ExchangeNum)
		{
			ExchangeNum = 0;
		}
		m_ExchangeNum = ExchangeNum;
		m_TextField_Count.SetText(ANNUALIZED.Convert(m_ExchangeNum));
		// Does nothing visible when there is no selection, apart from the count text.
		SetSelectJewelryUpgrade_NeedItem(m_ExchangeNum);
	}

	private void OnClick_CountDown(IUIObject obj)
	{
		m_ExchangeNum--;
		if (0 >= m_ExchangeNum)
		{
			m_ExchangeNum = 0;
		}
		SetExchangeCount(m_ExchangeNum);
	}

	private void OnClick_CountUp(IUIObject obj)
	{
		// Increments tentatively and keeps the new value only if materials and gold cover it; with
		// no selection the check fails and the count stays the same.
		m_ExchangeNum++;
		if (CheckExchangeCondition(m_ExchangeNum))
		{
			SetExchangeCount(m_ExchangeNum);
			return;
		}
		m_ExchangeNum--;
	}

	private void OnClick_CountSelect(IUIObject obj)
	{
		if (m_SelectJewelryUpgradeInfo != null)
		{
			InputNumberDlg inputNumberDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;
			if (!(inputNumberDlg == null))
			{
				inputNumberDlg.SetCallback(OnInputNumber, null, OnCloseInputNumber, null);
				long num = GetMaxExchangeCount();
				long num2 = 0L;
				// Limits the pad to 0 through the current affordable maximum.
				inputNumberDlg.SetMinMax(num2, num);
				inputNumberDlg.SetNum(0L);
				inputNumberDlg.SetInputNum(0L);
			}
		}
	}

	private void OnInputNumber(InputNumberDlg a_cForm, object a_oObject)
	{
		long num = a_cForm.GetNum();
		// Narrows to int and floors negatives to 0; the pad is closed before the value is applied.
		int num2 = (int)num;
		if (0 >= num2)
		{
			num2 = 0;
		}
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
		SetExchangeCount(num2);
	}

	private void OnCloseInputNumber(InputNumberDlg a_cForm, object a_oObject)
	{
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
	}

	private void OnClick_CountMax(IUIObject obj)
	{
		m_ExchangeNum = GetMaxExchangeCount();
		SetExchangeCount(m_ExchangeNum);
	}

	private int GetMaxExchangeCount()
	{
		int result = 0;
		if (m_SelectJewelryUpgradeInfo == null)
		{
			return result;
		}
		// Tries every count from 0 through 100 and keeps the last one that passes. With a first
		// need count of 2, 7 held and the other requirements ample, counts up to 3 pass, so the
		// result is 3.
		for (int i = 0; i < 101; i++)
		{
			if (CheckExchangeCondition(i))
			{
				result = i;
			}
		}
		return result;
	}

	private bool CheckExchangeCondition(int ExchangeNum)
	{
		if (m_SelectJewelryUpgradeInfo == null)
		{
			return false;
		}
		// Each requirement is a per-exchange amount times ExchangeNum, compared with the held
		// count of the first and second need items and then with the character's money.
		int num = NkUserInventory.instance.Get_First_ItemCnt(m_SelectJewelryUpgradeInfo.m_NeedItemUnique[0]);
		int num2 = NkUserInventory.instance.Get_First_ItemCnt(m_SelectJewelryUpgradeInfo.m_NeedItemUnique[1]);
		if (m_SelectJewelryUpgradeInfo.m_NeedItemNum[0] * ExchangeNum > num)
		{
			return false;
		}
		if (m_SelectJewelryUpgradeInfo.m_NeedItemNum[1] * ExchangeNum > num2)
		{
			return false;
		}
		if (m_SelectJewelryUpgradeInfo.m_NeedGold * ExchangeNum > NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money)
		{
			return false;
		}
		return true;
	}

	private void OnClick_JewelryExchangeConfirm(IUIObject obj)
	{
		// Acts only when ContentsLimitManager allows jewelry upgrade and a record is selected.
		// Interface text 4376 is filled with the base item's name and the count, and 4373 is the
		// box title.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsJewelryUpgrade() && m_SelectJewelryUpgradeInfo != null)
		{
			MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (msgBoxUI == null)
			{
				return;
			}
			string empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4376"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_SelectJewelryUpgradeInfo.m_BaseJewleryUnique), "count", m_ExchangeNum);
			msgBoxUI.SetMsg(MsgBoxOKEvent, msgBoxUI, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4373"), empty, eMsgType.MB_OK_CANCEL);
			msgBoxUI.Show();
		}
	}

	private void MsgBoxOKEvent(object EventObject)
	{
		// Disabled before sending so a repeat click cannot send twice. As written,
		// CheckExchangeJewelryCondition returns true, so the request is always sent.
		m_BT_confirm.SetEnabled(false);
		if (CheckExchangeJewelryCondition())
		{
			NrTSingleton<JewelryManager>.Instance.Send_GS_JEWELRYUPGRADE_EXCHANGE_REQ(m_SelectJewelryUpgradeInfo, m_ExchangeNum);
		}
		else
		{
			m_BT_confirm.SetEnabled(true);
		}
	}

	private bool CheckExchangeJewelryCondition()
	{
		return true;
	}

	private void ClickCheckBoxFilter(IUIObject obj)
	{
		// Rebuilds the list under the new filter state, which also clears the selection.
		SetJewelryUpgradeList();
	}

	/// <summary>
	/// Public reset: clears the selection, rebuilds the list and redraws the held gold and
	/// base-item count.
	/// </summary>
	public void RefreshJewelryUpgradeInfo()
	{
		InitUpgradeJewelryItem();
		SetJewelryUpgradeList();
		SetUserHaveItem();
	}

	public void SetUpgradeJewelryItem(int jewelryUnique)
	{
		// Closes the dialog unless the unique is both a jewelry item and upgradeable; otherwise it
		// is selected as if it had been clicked.
		if (!NrTSingleton<JewelryManager>.Instance.IsJewelryItem(jewelryUnique))
		{
			Close();
			return;
		}
		if (!NrTSingleton<JewelryManager>.Instance.IsJewelryUpgrade(jewelryUnique))
		{
			Close();
			return;
		}
		SetSelectJewelryUpgradeInfo(jewelryUnique);
	}
}
