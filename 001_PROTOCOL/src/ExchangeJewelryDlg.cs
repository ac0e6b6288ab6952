/*
 * Runs an exchange dialog where the player trades an owned cost item for a reward item, using
 * entries from the point manager's jewelry table. SetComponent wires the controls and builds the
 * list. The two toggles choose which entry type (m_eType) is listed. Selecting a row in ClickList
 * stores its JewelryTable on m_itSelectItem, where the count handlers, the number pad and
 * Set_UserItemNum read it back. Three shared counters hold the exchange count, the reward total
 * and the cost total, and each count handler recomputes them from the selected entry. ClickSell
 * packs them into a GS_EXCHANGE_JEWELRY_REQ that is sent only after the player confirms in a
 * message box.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using Global;
using UnityForms;

public class ExchangeJewelryDlg : Form
{
    /// <summary>
    /// Each value is compared with a table entry's m_nType when the list is built, and is sent as
    /// the request's nType; TYPE_EXCHANGE_OLD is implicitly 2.
    /// </summary>
    protected enum TYPE
    {
        TYPE_EXCHANGE_NEW = 1,
        TYPE_EXCHANGE_OLD
    };

    // Control 선언
    protected Toggle m_tgNewItem = null;
    protected Toggle m_tgOldItem = null;

    protected ItemTexture m_itSelectItem = null;

    protected NewListBox m_nlbList = null;

    protected Button m_btnSell = null;
    protected Button m_btnMinus = null;
    protected Button m_btnPlus = null;
    protected Button m_btnAll = null;
    protected Button m_btnHelp = null;
    protected Button m_btnInputBox = null;

    protected Label m_lbSelectItemName = null;
    protected Label m_lbName = null;
    protected Label m_lbLimitTicketNum = null;
    protected Label m_lbName2 = null;
    protected Label m_lbLimitTicketNum2 = null;
    protected TextField m_tfSellNum = null;

    protected Label m_lbTitle = null;

    DrawTexture m_DrawTexture_DrawTexture22 = null;

    //로직
    protected TYPE m_eType = TYPE.TYPE_EXCHANGE_NEW;
    /// <summary>
    /// Table index and item unique of the selected entry, copied by ClickList and sent in the
    /// request.
    /// </summary>
    protected int m_nSelectItemIDX;
    protected int m_nSelectItemUnique;
    /// <summary>
    /// Number of exchanges chosen; the handlers derive the reward total (m_nGetItemNum) and the
    /// cost total (m_nUseTicketNum) from it by multiplying by the entry's m_nExchangeNum and
    /// m_nNeedNum.
    /// </summary>
    protected int m_nSelectItemNum;
    protected int m_nGetItemNum;
    /// <summary>
    /// Owned amount of the selected entry's cost item, read from the inventory by ClickList;
    /// Update_List reads the nectar ticket count instead.
    /// </summary>
    protected int m_nTicketNum;
    protected int m_nUseTicketNum;

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Point/DLG_Jewelryexchange", G_ID.DLG_JEWELRYEXCHANGE, true);
        ShowBlackBG(0.5f);
    }

    /// <summary>
    /// Looks up each control by its layout name and attaches handlers; most lookups are used at
    /// once without a null check, so each name must exist with the cast type.
    /// </summary>
    public override void SetComponent()
    {
        m_nlbList = GetControl("newlistbox_jewelryexchange") as NewListBox;
        m_nlbList.AddValueChangedDelegate(ClickList);

        m_tgNewItem = GetControl("CheckBox_Ticket") as Toggle;
        // Starting with this toggle checked matches the TYPE_EXCHANGE_NEW default of m_eType.
        m_tgNewItem.Value = true;
        m_tgNewItem.AddValueChangedDelegate(Click_NewItemExchange);

        m_tgOldItem = GetControl("CheckBox_Item") as Toggle;
        m_tgOldItem.AddValueChangedDelegate(Click_OldItemExchange);

        m_itSelectItem = GetControl("ImageView_equip") as ItemTexture;
        m_itSelectItem.AddValueChangedDelegate(ClickSelectItem);

        m_btnSell = GetControl("Button_confirm") as Button;
        m_btnSell.AddValueChangedDelegate(ClickSell);
        m_btnMinus = GetControl("Button_CountDown") as Button;
        m_btnMinus.AddValueChangedDelegate(ClickMinus);
        m_btnPlus = GetControl("Button_CountUp") as Button;
        m_btnPlus.AddValueChangedDelegate(ClickPlus);
        m_btnAll = GetControl("Button_MaxCountUp") as Button;
        m_btnAll.AddValueChangedDelegate(ClickAll);

        m_lbName = GetControl("Label_text1") as Label;
        m_lbLimitTicketNum = GetControl("Label_text2") as Label;

        m_lbName2 = GetControl("Label_text03") as Label;
        m_lbLimitTicketNum2 = GetControl("Label_text04") as Label;

        m_lbSelectItemName = GetControl("Label_text") as Label;
        m_tfSellNum = GetControl("TextField_Count") as TextField;
        m_tfSellNum.NumberMode = true;

        m_btnInputBox = GetControl("Button_NumPad") as Button;
        m_btnInputBox.AddValueChangedDelegate(ClickInputBox);

        m_btnHelp = GetControl("Help_Button") as Button;
        m_btnHelp.AddValueChangedDelegate(ClickHelp);

        m_lbTitle = GetControl("Label_title") as Label;

        m_DrawTexture_DrawTexture22 = GetControl("DrawTexture_DrawTexture22") as DrawTexture;

        // The texture stays visible only when the contents limit manager reports the item reform
        // limit as true.
        if (!NrTSingleton<ContentsLimitManager>.Instance.IsItemReformLimit())
        {
            m_DrawTexture_DrawTexture22.Visible = false;
        }
        //Init
        // Zeroed before the list is built so the owned count starts at zero until ClickList reads
        // it; the first selection raised by the list then sets it.
        m_nTicketNum = 0;
        InitSelectItem();
        Show_ExchangeList();

        SetShowLayer((int)ECOMMON_UI_TYPE.BACK, false);
        SetScreenCenter();
        // Set_UserItemNum returns without output unless a selection has already stored an entry on
        // the texture.
        Set_UserItemNum();
        Set_Title();
    }

    protected virtual void Set_Title()
    {
        m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3420"));
    }

    /// <summary>
    /// Clears the selection state and disables the confirm button; callers then rebuild the list,
    /// whose row selection fills the state again.
    /// </summary>
    public void InitSelectItem()
    {
        m_itSelectItem.ClearData();
        m_nSelectItemNum = 0;
        m_nGetItemNum = 0;
		m_tfSellNum.Text = string.Empty;
        m_nUseTicketNum = 0;

        m_lbSelectItemName.Text = string.Empty;
        m_lbName.Text = string.Empty;
        m_lbName2.Text = string.Empty;

        m_lbLimitTicketNum.Text = string.Empty;
        m_lbLimitTicketNum2.Text = string.Empty;

        m_btnSell.controlIsEnabled = false;
    }

    /// <summary>
    /// Rereads the owned nectar ticket count and shows it against the still-selected entry, because
    /// the labels are refreshed before InitSelectItem clears the selection and the list is rebuilt.
    /// </summary>
    public void Update_List()
    {
        m_nTicketNum = NkUserInventory.GetInstance().Get_First_ItemCnt(PointManager.NECTAR_TICKET);
        Set_UserItemNum();

        InitSelectItem();
        Show_ExchangeList();
    }

    /// <summary>
    /// Shows the selected entry's cost item name and a used/owned line from interface text 2272,
    /// with count1 set to m_nUseTicketNum and count2 set to m_nTicketNum; with nothing selected,
    /// the labels keep their current text.
    /// </summary>
    protected virtual void Set_UserItemNum()
    {
        JewelryTable jewelry = (JewelryTable)m_itSelectItem.Data;
        if (jewelry == null)
            return;

        m_lbName.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(jewelry.m_nNeedItemUnique.ToString());

        string sNum = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sNum, new System.Object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2272"), "count1", m_nUseTicketNum, "count2", m_nTicketNum });
        m_lbLimitTicketNum.Text = sNum;
    }

    /// <summary>
    /// Lists only the entries whose m_nType equals the current mode. Column 1 holds an ITEM
    /// carrying the reward unique, 2 the reward name, 3 the cost item name, 4 the per-exchange cost
    /// formatted through text 632 in colour 1107, and 5 false.
    /// </summary>
    protected virtual void Show_ExchangeList()
    {
        // Zeroes the used count so a rebuilt list starts with no cost shown.
        m_nUseTicketNum = 0;
        m_nlbList.Clear();

        ITEM item = null;

        Dictionary<int, JewelryTable> ExchangeTable = NrTSingleton<PointManager>.Instance.GetTotalJewelryTable();

        foreach (JewelryTable value in ExchangeTable.Values)
        {
            if ((int)m_eType != value.m_nType)
            {
                continue;
            }

            NewListItem newItemLB = new NewListItem(m_nlbList.ColumnNum);
            item = new ITEM();
            item.m_nItemUnique = value.m_nItemUnique;

            string sItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value.m_nItemUnique);

            newItemLB.SetListItemData(1, item);
            newItemLB.SetListItemData(2, sItemName);
            newItemLB.SetListItemData(3, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value.m_nNeedItemUnique));

            string sNum = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sNum, new System.Object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("632"), "count", NrTSingleton<CTextParser>.Instance.GetTextColor("1107") + value.m_nNeedNum });
            newItemLB.SetListItemData(4, sNum);

            newItemLB.SetListItemData(5, false);

            // The row keeps the whole JewelryTable so that ClickList can read it back from the
            // selected container.
            newItemLB.Data = value;

            m_nlbList.Add(newItemLB);
        }
        m_nlbList.RepositionItems();
        m_nlbList.SetSelectedItem(0);
    }

    /// <summary>
    /// Turns the selected row into the current selection, starting at one exchange, and reads the
    /// owned amount of that entry's cost item.
    /// </summary>
    protected virtual void ClickList(IUIObject obj)
    {
        UIListItemContainer uiListItemContainer = m_nlbList.SelectedItem;
        if (null == uiListItemContainer)
        {
            return;
        }

        JewelryTable value = (JewelryTable)uiListItemContainer.Data;
        if (null == value)
            return;

        m_nTicketNum = NkUserInventory.GetInstance().Get_First_ItemCnt(value.m_nNeedItemUnique);

        ITEM item = new ITEM();
        item.m_nItemUnique = value.m_nItemUnique;
        m_itSelectItem.SetItemTexture(item);
        m_itSelectItem.Data = value;

        m_nSelectItemUnique = value.m_nItemUnique;
        m_nSelectItemIDX = value.m_nIDX;
        m_nSelectItemNum = 1;
        m_nGetItemNum = m_nSelectItemNum * value.m_nExchangeNum;
        m_nUseTicketNum = m_nSelectItemNum * value.m_nNeedNum;

        // Maximum reward amount is the number of whole exchanges affordable times the yield, with
        // integer division done first; e.g. 25 owned, cost 10, yield 3 gives 25 / 10 = 2, then 2 *
        // 3 = 6.
        m_tfSellNum.MaxValue = m_nTicketNum / value.m_nNeedNum * value.m_nExchangeNum;

        // When not even one reward is affordable, the confirm button is disabled and the exchange
        // count is set to 0.
        if (1 > m_tfSellNum.MaxValue)
        {
            m_btnSell.controlIsEnabled = false;
            m_nSelectItemNum = 0;
        }
        else
        {
            m_btnSell.controlIsEnabled = true;
        }

        m_tfSellNum.Text = m_nGetItemNum.ToString();

        m_lbSelectItemName.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value.m_nItemUnique);

        Set_UserItemNum();
    }

    /// <summary>
    /// Toggle handlers fire on both check and uncheck; the early return lets only the toggle being
    /// turned on clear the selection, switch m_eType and rebuild the list.
    /// </summary>
    private void Click_NewItemExchange(IUIObject obj)
    {
        if (m_tgNewItem.Value == false)
            return;
        InitSelectItem();
        m_eType = TYPE.TYPE_EXCHANGE_NEW;

        Show_ExchangeList();
    }

    private void Click_OldItemExchange(IUIObject obj)
    {
        if (m_tgOldItem.Value == false)
            return;
        InitSelectItem();
        m_eType = TYPE.TYPE_EXCHANGE_OLD;

        Show_ExchangeList();
    }

    /// <summary>
    /// Builds a tooltip from whatever the texture holds. A JewelryTable, as set by ClickList, shows
    /// the reward item with one exchange's yield as its amount. Any other data type logs an error
    /// and closes the tooltip that was just opened.
    /// </summary>
    protected virtual void ClickSelectItem(IUIObject obj)
    {
        ItemTooltipDlg kItemTooltip = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;

        if (m_itSelectItem.Data is ITEM)
        {
            ITEM item = (ITEM)m_itSelectItem.Data;
            kItemTooltip.Set_Tooltip((G_ID)WindowID, item);
        }
        else if (m_itSelectItem.Data is PointTable)
        {
            PointTable table = (PointTable)m_itSelectItem.Data;
            ITEM item = new ITEM();
            item.Init();
            item.m_nItemUnique = table.m_nItemUnique;
            item.m_nItemNum = 1;
            kItemTooltip.Set_Tooltip((G_ID)WindowID, item);
        }
        else if (m_itSelectItem.Data is JewelryTable)
        {
            JewelryTable table = (JewelryTable)m_itSelectItem.Data;
            ITEM item = new ITEM();
            item.Init();
            item.m_nItemUnique = table.m_nItemUnique;
            item.m_nItemNum = 1 * table.m_nExchangeNum;
            kItemTooltip.Set_Tooltip((G_ID)WindowID, item);
        }
        else
        {
            Debug.LogError("Can't Find Obj type");
            kItemTooltip.Close();
        }
    }

    private void ClickInputBox(IUIObject obj)
    {
        InputNumberDlg InputDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;
        if (null == InputDlg) return;

        InputDlg.SetCallback(OnInputNumber, null, OnCloseInputNumber);

        // The number pad is bounded in exchanges (owned / cost), since OnInputNumber treats the
        // entered number as an exchange count.
        JewelryTable jewelry = m_itSelectItem.Data as JewelryTable;
        long lMax = (jewelry != null) ? m_nTicketNum / jewelry.m_nNeedNum : m_tfSellNum.MaxValue;
        long lMin = 1;

        InputDlg.SetMinMax(lMin, lMax);
        // The pad starts at zero, while the bounds set above allow 1 to lMax.
        InputDlg.SetNum(0);
        InputDlg.SetInputNum(0);
    }

    /// <summary>
    /// Treats the pad's number as an exchange count, narrowing the long to int, and recomputes the
    /// reward and cost before closing the pad; with no entry selected it returns and leaves the pad
    /// open.
    /// </summary>
    public virtual void OnInputNumber(InputNumberDlg a_cForm, object a_oObject)
    {
        JewelryTable jewelry = (JewelryTable)m_itSelectItem.Data;
        if (jewelry == null)
            return;

        long lInput = a_cForm.GetNum();

        m_nSelectItemNum = (int)lInput;
        m_nGetItemNum = m_nSelectItemNum * jewelry.m_nExchangeNum;
        m_nUseTicketNum = m_nSelectItemNum * jewelry.m_nNeedNum;

        m_tfSellNum.Text = m_nGetItemNum.ToString();

        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);

        Set_UserItemNum();
    }

    public void OnCloseInputNumber(InputNumberDlg a_cForm, object a_oObject)
    {
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
    }

    /// <summary>
    /// Steps the exchange count down but never below 1; e.g. from 3 with cost 10 and yield 2 it
    /// goes to 2, using 20 and getting 4.
    /// </summary>
    protected virtual void ClickMinus(IUIObject obj)
    {
        JewelryTable jewelry = (JewelryTable)m_itSelectItem.Data;
        if (jewelry == null)
            return;

        m_nSelectItemNum--;

        if (1 >= m_nSelectItemNum)
        {
            m_nSelectItemNum = 1;
        }

        m_nUseTicketNum = m_nSelectItemNum * jewelry.m_nNeedNum;
        m_nGetItemNum = m_nSelectItemNum * jewelry.m_nExchangeNum;

        m_tfSellNum.Text = m_nGetItemNum.ToString();
        Set_UserItemNum();
    }

    /// <summary>
    /// Steps up, then clamps to the number of whole exchanges the owned amount covers; with 25
    /// owned and cost 10 the count stops at 2, and with fewer than 10 owned it becomes 0.
    /// </summary>
    protected virtual void ClickPlus(IUIObject obj)
    {
        JewelryTable jewelry = (JewelryTable)m_itSelectItem.Data;
        if (jewelry == null)
            return;

        m_nSelectItemNum++;

        int iMax = m_nTicketNum / jewelry.m_nNeedNum;

        if (m_nSelectItemNum > iMax)    // 최대갯수 이상인 경우
        {
            m_nSelectItemNum = iMax;
        }

        m_nUseTicketNum = m_nSelectItemNum * jewelry.m_nNeedNum;
        m_nGetItemNum = m_nSelectItemNum * jewelry.m_nExchangeNum;

        m_tfSellNum.Text = m_nGetItemNum.ToString();
        Set_UserItemNum();
    }

    /// <summary>
    /// Jumps straight to the most exchanges affordable, which is 0 when the owned amount is below
    /// the cost of one exchange.
    /// </summary>
    protected virtual void ClickAll(IUIObject obj)
    {
        JewelryTable jewelry = (JewelryTable)m_itSelectItem.Data;
        if (jewelry == null)
            return;

        m_nSelectItemNum = m_nTicketNum / jewelry.m_nNeedNum;
        m_nGetItemNum = m_nSelectItemNum * jewelry.m_nExchangeNum;
        m_nUseTicketNum = m_nSelectItemNum * jewelry.m_nNeedNum;


        m_tfSellNum.Text = m_nGetItemNum.ToString();
        Set_UserItemNum();
    }

    /// <summary>
    /// Copies the current selection into a request and leaves sending to the Yes button of an
    /// OK/Cancel box; Cancel has no handler, so nothing is sent.
    /// </summary>
    protected virtual void ClickSell(IUIObject obj)
    {
        // The lock check applies only when the texture holds an ITEM; with a JewelryTable, the
        // as-cast yields null and the flow continues.
        if (null != m_itSelectItem)
        {
            ITEM item = m_itSelectItem.Data as ITEM;
            if (item != null)
            {
                if (true == item.IsLock())
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("726"), SYSTEM_MESSAGE_TYPE.STRING_IMPORTAINT_INFO_TYPE);
                    return;
                }
            }
        }

        // 메시지 박스 띄우기
        GS_EXCHANGE_JEWELRY_REQ sPacket = new GS_EXCHANGE_JEWELRY_REQ();
        sPacket.nIDX = m_nSelectItemIDX;
        sPacket.nType = (int)m_eType;
        sPacket.nItemUnique = m_nSelectItemUnique;
        sPacket.nItemNum = m_nGetItemNum;
        sPacket.nSelectNum = m_nSelectItemNum;

        string strMessageBoxTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2257");
        string strMessageBoxText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("204");

        // Text 204 serves as both template and target: its targetname and count fields become the
        // reward item name and m_nGetItemNum.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessageBoxText, new System.Object[] { strMessageBoxText, "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_nSelectItemUnique), "count", m_nGetItemNum });

        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (msgBoxUI != null)
        {
            msgBoxUI.SetMsg(
                     new YesDelegate(BuyItem), sPacket,
                     null, null,
                     strMessageBoxTitle, strMessageBoxText, eMsgType.MB_OK_CANCEL);



        }
    }

    /// <summary>
    /// Runs on confirmation with the packet built in ClickSell. The success sound is requested as
    /// soon as the request is sent, without waiting for any server reply.
    /// </summary>
    protected virtual void BuyItem(object obj)
    {
        GS_EXCHANGE_JEWELRY_REQ item = (GS_EXCHANGE_JEWELRY_REQ)obj;

        if (null == item)
            return;

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_JEWELRY_REQ, item);

        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
    }

    /// <summary>
    /// Opens the help list in its ADVANCE view.
    /// </summary>
    void ClickHelp(IUIObject obj)
    {
        GameHelpList_Dlg pHelpDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG) as GameHelpList_Dlg;
        if (pHelpDlg != null)
        {
            pHelpDlg.SetViewType( eHELP_LIST.ADVANCE.ToString() );
        }
    }

    /// <summary>
    /// Sorting comparator with higher quality level first, then lower rank, then higher minimum use
    /// level, then higher item unique; e.g. qualities 5 and 3 give -(5.CompareTo(3)) = -1, so the
    /// left item sorts first.
    /// </summary>
    int CompareItemLevel(ITEM cItemLeft, ITEM cItemRight)
    {
        ITEMINFO pItemInfoL = NrTSingleton<ItemManager>.Instance.GetItemInfo(cItemLeft.m_nItemUnique);
        ITEMINFO pItemInfoR = NrTSingleton<ItemManager>.Instance.GetItemInfo(cItemRight.m_nItemUnique);

        // 등급
        if (pItemInfoL.m_nQualityLevel != pItemInfoR.m_nQualityLevel)
        {
            return -pItemInfoL.m_nQualityLevel.CompareTo(pItemInfoR.m_nQualityLevel);
        }

        // 강화 레벨
        if (cItemLeft.GetRank() != cItemRight.GetRank())
        {
            return cItemLeft.GetRank().CompareTo(cItemRight.GetRank());
        }

        // 사용 레벨
        int iLevelL = NrTSingleton<ItemManager>.Instance.GetUseMinLevel(cItemLeft);
        int iLevelR = NrTSingleton<ItemManager>.Instance.GetUseMinLevel(cItemRight);

        if (iLevelL == iLevelR)
        {
            return -cItemLeft.m_nItemUnique.CompareTo(cItemRight.m_nItemUnique);
        }

        return -iLevelL.CompareTo(iLevelR);
    }
}
