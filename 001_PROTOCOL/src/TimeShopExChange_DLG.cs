/*
 * Runs a modal exchange-shop dialog where the player trades a required item for rewards listed in
 * PointManager's exchange table. SetComponent binds the controls and fills the player's item
 * counts and VIP panel through Refresh_TimeShop and Set_UserInfo. It then builds one list row per
 * table entry whose m_nNpcInfo is zero, and asks the server for per-entry limit counts, which come
 * back through AddLimitData to rewrite a row. m_dicTimeShopItem and ListItemBox are filled
 * together in Set_ItemList, and Get_ItemIndex positions are used to reach both. A purchase runs
 * Click_Buy, then a VIP check, then CanBuyItemByMoneyType, then a confirm box whose yes sends
 * Request_Buy, while Update polls item counts and the countdown every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class TimeShopExChange_DLG : Form
{
    /// <summary>
    /// Layer numbers passed to SetShowLayer; only LAYER_VIP is used here, with the value 4, so MAX
    /// follows as 5.
    /// </summary>
    enum eTIMESHOP_LAYER
    {
        LAYER_BASIC = 0,
        LAYER_MONEY,
        LAYER_VIP = 4,
        MAX
    }

    /// <summary>
    /// Item unique that Update counts in the inventory each frame and shows in m_lbMythElixir.
    /// </summary>
    private const int elixirID = 96003; // 신화진액 아이템 고유번호

    private int     m_nHeartsCount          = 0;    //  나의하트
    private int     m_nSoulGemsCount        = 0;    //  나의 영혼석 갯수
    private int     m_nMythElixirCount      = 0;    //  나의 신화진액 갯수
    /// <summary>
    /// VIP level derived from the BLADE_POINT char subdata; Set_UserInfo, Set_ItemList and
    /// Click_Buy read or refresh it.
    /// </summary>
    protected byte  m_i8VipLevel            = 0;
    protected byte  m_i8SlotCount           = 0;
    private long m_i64RemainTime            = 0;
    /// <summary>
    /// Event time left, taken from the TIMESHOP event info in SetComponent; Update_RemainTime
    /// subtracts the current time from it into m_i64RemainTime.
    /// </summary>
    private long m_i64RemainTimeRefresh     = 0;

    private Label   m_lbVIPLevel = null;
    private Label   m_lbVIPExp = null;
    private Label   m_lbRemainTime = null;
    private Label   m_lbSoulGem = null;
    private Label   m_lbMythElixir = null;

    private DrawTexture   m_dtVIPExpBarBG = null;
    private DrawTexture   m_dtVIPExpBar = null;
    private DrawTexture   m_dtVIPMark = null;

    private DrawTexture   m_dtBanner = null;

    private DrawTexture m_dtRemainTime = null;
    private Label       m_lbRemainTime2 = null;
    protected Button m_btnHeartStateBG = null;
    protected Button m_btnHeartState = null;
    protected Button m_btnVIPInfo = null;
    protected Button m_btnRefresh = null;
    protected Button m_btnFreeRefresh = null;
    protected Button m_btnSoulGemState = null;
    protected Button m_btnHelp = null;
    protected Button m_btnBanner = null;    // 배너이미지에 부여한 가이드보기 버튼
    protected Button m_btnSoulGem = null;
    protected Button m_btnMythElixir = null;
    protected Button m_btnMythElixirState = null;

    protected NewListBox m_nlbItemList = null;
    /// <summary>
    /// Keyed by each entry's position in the filtered exchange list; Request_Buy reads it by that
    /// key and Get_ItemIndex scans keys from zero up.
    /// </summary>
    protected Dictionary<int, EventExchangeTable> m_dicTimeShopItem = new Dictionary<int, EventExchangeTable>();  

    /// <summary>
    /// Rows in the order they were added to m_nlbItemList, so ReflashDataSuccess can fetch a row by
    /// position and pass it back to UpdateContents.
    /// </summary>
    List<NewListItem> ListItemBox;
    /// <summary>
    /// Seconds left on the event's final day as returned by isShowTime; zero on any other day.
    /// </summary>
    private int remainTime;

	public TimeShopExChange_DLG()
	{
	}

    /// <summary>
    /// Loads the layout into this form, marks it topmost, dims the background with ShowBlackBG and
    /// centres the dialog.
    /// </summary>
    public override void InitializeComponent()
    {
        Debug.Log("TimeShopExChange_DLG InitializeComponent");

        Form form = this;
        form.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/dlg_timeshop_exchange", G_ID.TIMESHOPEXCHANGE_DLG, true);
        ShowBlackBG(1f);
        SetScreenCenter();
    }

    public override void SetComponent()
    {
        Debug.Log("TimeShopExChange_DLG SetComponent 1 ");

        m_lbVIPLevel = GetControl("Label_Label_vip_level") as Label;
        m_lbVIPExp = GetControl("Label_Label_vip_exp") as Label;
        m_lbRemainTime = GetControl("LB_RemainTime") as Label;
        m_lbSoulGem = GetControl("Label_SoulGem") as Label;
        m_lbMythElixir = GetControl("LB_MythElixir") as Label;
        m_dtVIPExpBarBG = GetControl("vip_DrawTexture_bg01") as DrawTexture;
        m_dtVIPExpBar = GetControl("vip_DrawTexture_bg2") as DrawTexture;
        m_dtVIPMark = GetControl("DrawTexture_VIPMark") as DrawTexture;
        
        m_dtBanner = GetControl("DT_Banner") as DrawTexture;

        Debug.Log("TimeShopExChange_DLG SetComponent 2 ");

         // With the multi-language system on, the banner comes from a bundle under lang/ plus the
         // current LangType; otherwise from the shared ui path.
         if (NrTSingleton<LanguageManager>.Instance.UseMultiLangSystem)
        {
            string strLangBundlePath = "lang/" + NrTSingleton<LanguageManager>.Instance.LangType + "/ui/itemshop/eventshop_banner";
            m_dtBanner.SetTextureFromBundle(strLangBundlePath);
        }
        else
           m_dtBanner.SetTextureFromBundle("ui/itemshop/eventshop_banner");


        m_dtRemainTime = GetControl("DT_RemainTime") as DrawTexture;
        m_lbRemainTime2 = GetControl("LB_RemainTime2") as Label;

        m_btnHeartStateBG = GetControl("Button_heartsState1") as Button;
        // Five buttons share Click_HeartState, so each of them triggers the same VIP item-mall
        // request.
        m_btnHeartStateBG.AddValueChangedDelegate(Click_HeartState);

        m_btnVIPInfo = GetControl("Button_VIP_info") as Button;
        m_btnVIPInfo.AddValueChangedDelegate(Click_VIPInfo);

        m_btnSoulGemState = GetControl("Button_SoulGemState1") as Button;
        m_btnSoulGemState.AddValueChangedDelegate(Click_HeartState);

        m_btnSoulGem = GetControl("Button_SoulGem") as Button;
        m_btnSoulGem.AddValueChangedDelegate(Click_HeartState);

        m_btnHelp = GetControl("BT_Help") as Button;
        m_btnHelp.AddValueChangedDelegate(Click_Help);

        m_btnBanner = GetControl("BT_Banner") as Button;    // 타임샵의 배너이미지에 가이드보기 버튼을 달아놓음
        // The banner button reuses Click_Help, so tapping the banner opens the same guide dialog
        // as BT_Help.
        m_btnBanner.AddValueChangedDelegate(Click_Help);

        m_btnMythElixir = GetControl("Btn_MythElixir2") as Button;
        m_btnMythElixir.AddValueChangedDelegate(Click_HeartState);

        m_btnMythElixirState = GetControl("Button_MythElixir1") as Button;
        m_btnMythElixirState.AddValueChangedDelegate(Click_HeartState);


        m_nlbItemList = GetControl("NLB_Timeshop") as NewListBox;
        // The filtered list is fetched here only to size FreeLoadWaitCount; Set_ItemList fetches
        // it again when building rows.
        List<EventExchangeTable> list = getEventExchangeTableTotalByTypeList();


        // Integer division: 9 entries give a wait count of 4, and 1 entry gives 0.
        m_nlbItemList.FreeLoadWaitCount = list.Count/2;
        m_nlbItemList.Reserve = false;

        // Must be created before Refresh_TimeShop, because Set_ItemList clears and refills it.
        ListItemBox = new List<NewListItem>();
        
        Init_Data();
        Debug.Log("TimeShopExChange_DLG SetComponent 3 ");

        EVENT_INFO rInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfoFromType((int)GAME.eBUNNING_EVENT.TIMESHOP);
        // Without TIMESHOP event info, m_i64RemainTimeRefresh stays zero.
        if (rInfo != null)
        {
            m_i64RemainTimeRefresh = rInfo.m_nLeftEventTime;
        }

        Refresh_TimeShop();

        NrTSingleton<FiveRocksEventManager>.Instance.Placement("timeshop_enter");

        // Sent only after the rows are built: a reply whose entry Get_ItemIndex cannot find is
        // dropped by ReflashDataSuccess.
        ReReqServerData();
    }

    /// <summary>
    /// Requests per-entry exchange limit counts; AddLimitData passes each entry's count on to
    /// ReflashDataSuccess.
    /// </summary>
    public void ReReqServerData()
    {
        GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ pg = new GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ();
        if (null != pg)
        {
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ, pg);
        }
    }

    public void AddLimitData(int i32EventUnique, int i32ExchangeLimit)
    {
        ReflashDataSuccess(i32EventUnique, i32ExchangeLimit);
    }

    /// <summary>
    /// Runs every frame; nothing is updated until the local character info exists.
    /// </summary>
    public override void Update()
    {
        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
            return;

        //  영혼석 갯수 갱신

        if (m_nSoulGemsCount != NkUserInventory.GetInstance().Get_First_ItemCnt(70002))
        {
            m_nSoulGemsCount = NkUserInventory.GetInstance().Get_First_ItemCnt(70002);
            if ((bool)m_lbSoulGem)
                m_lbSoulGem.SetText(ANNUALIZED.Convert(m_nSoulGemsCount));
        }

        // 신화진액 갯수 갱신
        if (m_nMythElixirCount != NkUserInventory.GetInstance().Get_First_ItemCnt(elixirID))
        {
            m_nMythElixirCount = NkUserInventory.GetInstance().Get_First_ItemCnt(elixirID);
            if ((bool)m_lbMythElixir)
                m_lbMythElixir.SetText(ANNUALIZED.Convert(m_nMythElixirCount));
        }

        // The countdown is recomputed every frame because isShowTime depends on the current time.
        Update_RemainTime();
    }
    #region -----
    /// <summary> 초기화 </summary>
    private void Init_Data()
    {       
        m_dicTimeShopItem.Clear();
    }

    /// <summary> 타임샵 갱신 </summary>
    public void Refresh_TimeShop()
    {
        Set_UserInfo();
    }
    

    /// <summary>
    /// Rewrites one row's cost-and-remaining text from a server limit count. Example: a need count
    /// of 30, count 2 and limit 5 produce "30    2/5".
    /// </summary>
    void ReflashDataSuccess(int unique, int num)
    {
        EventExchangeTable pItemData = getEventExchangeByIDX(unique);
        int i32Index = Get_ItemIndex(unique);
        // Unknown entries, or replies arriving before the list is built, yield -1 and are ignored.
        if (i32Index < 0)
            return;

        NewListItem item = ListItemBox[i32Index];

        int count = num;

        // Negative counts are shown as 0, and the buy slot 5 is rebuilt with a final false flag
        // instead of the true used at creation.
        if (count <= 0)
        {
            count = 0;
            item.SetListItemData(5, string.Empty, pItemData, new EZValueChangedDelegate(this.Click_Buy), null, false);
        }
        item.SetListItemData(7, pItemData.m_nNeedItemCount[0].ToString() + "    " + count + "/" + pItemData.m_nExchangeLimit, null, null, null);

        // The changed row is passed back to the list box at the same position so only that row is
        // redrawn.
        m_nlbItemList.UpdateContents(i32Index, item);
    }

    /// <summary> 내 정보 셋팅 </summary>
    protected void Set_UserInfo()
    {
        // Without character info, both the counts and the list stay unbuilt.
        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
            return;
        m_nSoulGemsCount = NkUserInventory.GetInstance().Get_First_ItemCnt(70002);
        m_lbSoulGem.SetText(ANNUALIZED.Convert(m_nSoulGemsCount));

        m_nMythElixirCount = NkUserInventory.GetInstance().Get_First_ItemCnt(50311);

        m_lbMythElixir.SetText(ANNUALIZED.Convert(m_nMythElixirCount));


        //VipInfo
        if (NrTSingleton<ContentsLimitManager>.Instance.IsVipExp())
        {
            SetShowLayer((int)eTIMESHOP_LAYER.LAYER_VIP, false);
            Set_RefreshButton();
            Set_ItemList();
            return;
        }

        SetShowLayer((int)eTIMESHOP_LAYER.LAYER_VIP, true);

        long i64VipExp = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.BLADE_POINT);
        // The exp value is cast to int before the level lookup.
        m_i8VipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)i64VipExp);

        string strText = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2790"),
                "level", m_i8VipLevel,
            });
        m_lbVIPLevel.SetText(strText);

        m_dtVIPMark.SetTextureFromBundle(string.Format("UI/etc/{0}", NrTSingleton<NrVipSubInfoManager>.Instance.GetIconPath(m_i8VipLevel)));

        // Current level's threshold and the next level's; a next threshold of 0 is treated as the
        // top level.
        long i64MaxVipExp = NrTSingleton<NrTableVipManager>.Instance.GetLevelMaxExp(m_i8VipLevel);
        long i64NextMaxVipExp = NrTSingleton<NrTableVipManager>.Instance.GetNextLevelMaxExp(m_i8VipLevel);

        string strVIPExp = string.Empty;
        if (i64NextMaxVipExp == 0)
        {
            // At the top level the label reads the previous threshold over itself and the bar is
            // stretched to the background width.
            i64MaxVipExp = NrTSingleton<NrTableVipManager>.Instance.GetBeforLevelMaxExp(m_i8VipLevel);
            strVIPExp = i64MaxVipExp.ToString() + " / " + i64MaxVipExp.ToString();
            m_dtVIPExpBar.SetSize(m_dtVIPExpBarBG.width, m_dtVIPExpBar.GetSize().y);
        }
        else
        {
            // Example: exp 150, threshold 100, next 300 gives "50 / 200", a rate of 0.25, and a
            // background 202 wide gives a bar of 50.
            long i64ExpGap = i64VipExp - i64MaxVipExp;
            long i64LevelGap = i64NextMaxVipExp - i64MaxVipExp;
            float GapRate = (float)i64ExpGap / (float)i64LevelGap;

            strVIPExp = i64ExpGap.ToString() + " / " + i64LevelGap.ToString();
            m_dtVIPExpBar.SetSize((m_dtVIPExpBarBG.GetSize().x - 2) * GapRate, m_dtVIPExpBarBG.GetSize().y);
        }

        m_lbVIPExp.SetText(strVIPExp);


        Set_ItemList();
    }

    /// <summary>
    /// Rebuilds every row from the table, so any limit counts already applied are reset to full
    /// until the server answers again.
    /// </summary>
    public virtual void Set_ItemList()
    {
        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
            return;

        int nOnceView = 0;

        byte type = 0;

        // The slot count and rows per view come from a common constant under IsVipExp, otherwise
        // from the VIP level table and EXCHANGE_LIST_ROW.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsVipExp())
        {
            m_i8SlotCount = (byte)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.RENEWAL_EXCHANGE_LIST_ROW);
            nOnceView = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.RENEWAL_EXCHANGE_LIST_ROW);
        }
        else
        {
            m_i8SlotCount = NrTSingleton<NrTableVipManager>.Instance.GetTimeShopCountByVipLevel(m_i8VipLevel);
            nOnceView = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.EXCHANGE_LIST_ROW);
        }
        
        // The list box, dictionary and row list are all cleared before rebuilding so their
        // positions stay aligned.
        m_nlbItemList.Clear();

        m_dicTimeShopItem.Clear();
        ListItemBox.Clear();

        List<EventExchangeTable> exchangList = getEventExchangeTableTotalByTypeList();
        for (int i = 0; i < exchangList.Count; ++i)
        {
            type = 0;

            EventExchangeTable pItem = exchangList[i];
            if (null == pItem)
                continue;

            NewListItem itemInfo = CreateTimeShopItem(pItem, i, type);
            if (null == itemInfo)
                continue;
                
            m_nlbItemList.Add(itemInfo);

            // The key is the loop position, the same value CreateTimeShopItem stores in the row's
            // Data.
            m_dicTimeShopItem.Add(i, pItem);
            ListItemBox.Add(itemInfo);
        }

        // 아이템들 정렬
        m_nlbItemList.RepositionItems();
    }

    /// <summary>
    /// Keeps only entries whose m_nNpcInfo is zero; order follows the dictionary's enumeration of
    /// its values.
    /// </summary>
    private List<EventExchangeTable> getEventExchangeTableTotalByTypeList()
    {
        Dictionary<int, EventExchangeTable> exchangeDic = NrTSingleton<PointManager>.Instance.GetTotalEventExchangeTable();
        List<EventExchangeTable> exchangList = new List<EventExchangeTable>();
        foreach (EventExchangeTable exchangeitem in exchangeDic.Values)
        {
            if (exchangeitem.m_nNpcInfo == 0)
            {
                exchangList.Add(exchangeitem);
            }
        }

        return exchangList;
    }

    /// <summary>
    /// Builds one row in numbered slots: 1 name, 3 icon, 4 reward name with count, 5 buy button, 6
    /// cost item texture, 7 cost and remaining count, and 16 to 18 VIP lock.
    /// </summary>
    protected virtual NewListItem CreateTimeShopItem(EventExchangeTable pItemData, int index, byte nType)
    {
        if (null == pItemData)
             return null;

        UIBaseInfoLoader loader = null;
        NewListItem itemInfo = new NewListItem(m_nlbItemList.ColumnNum, true, string.Empty);
        itemInfo.SetListItemData(1, pItemData.m_ItemName, null, null, null, true);
        UIBaseInfoLoader pBase = NrTSingleton<ItemManager>.Instance.GetItemTexture(pItemData.m_nItemUnique);

        // Slot 3 is given the table's icon path; the texture fetched into pBase is not used.
        itemInfo.SetListItemData(3, pItemData.m_nIconPath, true, null, null, true);

        // 아이템명 + 개수로 표시
        string strText = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3335"),
                "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pItemData.m_nItemUnique),
                "itemnum", pItemData.m_nGetItemCount,
            });
        itemInfo.SetListItemData(4, strText, null, null, null);


        // The buy button carries pItemData as its data, which Click_Buy reads back through
        // IEZDragDrop.Data.
        itemInfo.SetListItemData(5, string.Empty, pItemData, new EZValueChangedDelegate(this.Click_Buy), null, true);
       
        // Only the first required item of m_nNeedItemUnique and m_nNeedItemCount is shown and
        // checked.
        loader = NrTSingleton<ItemManager>.Instance.GetItemTexture(pItemData.m_nNeedItemUnique[0]);
        itemInfo.SetListItemData(6, loader, null, null, null);

        //남은 수량 표시
        itemInfo.SetListItemData(7, pItemData.m_nNeedItemCount[0].ToString() + "    " + pItemData.m_nExchangeLimit + "/" + pItemData.m_nExchangeLimit, null, null, null);

        itemInfo.SetListItemData(9, false);
        itemInfo.SetListItemData(11, false);

        itemInfo.SetListItemData(13, true);
        itemInfo.SetListItemData(14, false);

        itemInfo.SetListItemData(15, false);

        long i64VipExp = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.BLADE_POINT);
        int i32CharVipLv = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)i64VipExp);
        // A VIP limit of 0 never locks; otherwise slots 16 and 17 are turned on and slot 18 shows
        // the required level while the player's level is lower.
        if (pItemData.m_nVipLimitLevel > 0 && i32CharVipLv < pItemData.m_nVipLimitLevel)
        {
            itemInfo.SetListItemData(16, true);
            itemInfo.SetListItemData(17, true);

            string strTemp = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3304"),
				"level", pItemData.m_nVipLimitLevel.ToString(),
			});
            itemInfo.SetListItemData(18, strTemp, null, null, null);
        }
        else
        {
            itemInfo.SetListItemData(16, false);
            itemInfo.SetListItemData(17, false);
        }

        itemInfo.SetListItemData(19, false);

        // The row's position in the filtered list, matching its m_dicTimeShopItem key.
        itemInfo.Data = index;

        return itemInfo;
    }

    private void Update_RemainTime()
    {
        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
            return;

        // Outside the event's end day isShowTime returns 0, which blanks the label and hides both
        // countdown controls.
        remainTime = isShowTime();
        if (remainTime > 0)
        {
            m_i64RemainTime = m_i64RemainTimeRefresh - PublicMethod.GetCurTime();
            if ((bool)m_lbRemainTime)
                m_lbRemainTime.SetText(NrTSingleton<NrTableTimeShopManager>.Instance.GetTimeToString(remainTime));

            if (m_dtRemainTime)
                m_dtRemainTime.Visible = true;
            if (m_lbRemainTime2)
                m_lbRemainTime2.Visible = true;
        }
        else
        {
            if ((bool)m_lbRemainTime)
                m_lbRemainTime.SetText(string.Empty);
            if (m_dtRemainTime)
                m_dtRemainTime.Visible = false;
            if (m_lbRemainTime2)
                m_lbRemainTime2.Visible = false;
        }
    }

    /// <summary>
    /// Converts the current epoch seconds to local time and, only on the event's end date, returns
    /// the seconds left until midnight.
    /// </summary>
    private int isShowTime()
    {
        long now = PublicMethod.GetCurTime();
        TimeZone zone = TimeZone.CurrentTimeZone;
        // The base date is 1 January 1970 converted to local time, so adding the epoch seconds
        // gives a local date and time.
        DateTime time = zone.ToLocalTime(new DateTime(0x7b2, 1, 1, 0, 0, 0, 0));
        DateTime time2 = time.AddSeconds((double)now);
        BUNNING_EVENT_INFO info = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetValue(GAME.eBUNNING_EVENT.TIMESHOP);
        if ((info != null) && ((info.m_nEndYear == time2.Year) && ((info.m_nEndMonth == time2.Month) && (info.m_nEndDay == time2.Day))))
        {
            // Seconds already elapsed today are subtracted from a full day of 86400. Example: at
            // 22:30:15, 79200 + 1800 + 15 = 81015, leaving 5385.
            return ((0x15180 - (((time2.Hour * 0xe10) + (time2.Minute * 60)) + time2.Second)));
        }
        return 0;
    }

    public void Set_RefreshButton()
    {
    }
    #endregion
    #region 버튼 클릭
    /// <summary>
    /// Requests VIP item-mall info from the server.
    /// </summary>
    void Click_HeartState(IUIObject _obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.VIP, true);
    }

    /// <summary>
    /// Opens a VIP info dialog at the player's current level, choosing the variant by
    /// ContentsLimitManager.IsVipChina.
    /// </summary>
    void Click_VIPInfo(IUIObject _obj)
    {
        NrMyCharInfo character = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (character != null)
        {
            long curVipExp = character.GetCharSubData(GAME.eCHAR_SUBDATA.BLADE_POINT);
            byte curVipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)curVipExp);

            if (curVipLevel < 0)
                curVipLevel = 0;

            if (NrTSingleton<ContentsLimitManager>.Instance.IsVipChina())
            {
                China_VipInfo_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHINA_VIPINFO_DLG) as China_VipInfo_DLG;
                // 무조건 현재 레벨로 보여주는걸로...
                if (dlg != null)
                {
                    dlg.Set_Level(curVipLevel, false);
                }
            }
            else
            {
                VipInfoDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.VIPINFO_DLG) as VipInfoDlg;

                if (dlg != null)
                {
                    dlg.SetLevel(curVipLevel, false);
                }
            }
        }
    }

    void Click_Refresh(IUIObject _obj)
    {
    }

    /// <summary>
    /// Closes this dialog first, then loads the event dialog only when it is not already shown.
    /// </summary>
    private void openGoTask()
    {


        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.TIMESHOPEXCHANGE_DLG);
        Event_Dlg m_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_DLG) as Event_Dlg;
        if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_DLG))
            m_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVENT_DLG) as Event_Dlg;
    }

    /// <summary>
    /// The button's data holds the entry, and its position is found by m_nIDX; a missing entry or
    /// position ends the click silently.
    /// </summary>
    protected virtual void Click_Buy(IUIObject _obj)
    {
        EventExchangeTable pItemData = ((IEZDragDrop)_obj).Data as EventExchangeTable;
        if (pItemData == null)
            return;

        int nSelectNum = Get_ItemIndex(pItemData.m_nIDX);

        if (nSelectNum < 0)
            return;

        long i64VipExp = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.BLADE_POINT);
        // The VIP level is recomputed from current exp so the check reflects any gain since the
        // dialog opened.
        m_i8VipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)i64VipExp);

        // When the level is too low, the lack dialog is told the required level and no purchase
        // proceeds.
        if (m_i8VipLevel < pItemData.m_nVipLimitLevel)
        {
            LackGold_dlg pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LACKGOLD_DLG) as LackGold_dlg;
            if (pDlg != null)
			{
				pDlg.SetDataTimeShop(pItemData.m_nVipLimitLevel);
			}

            return;
        }

        // When the player holds too few of the first required item, CanBuyItemByMoneyType has
        // already shown its own message and the click stops.
        if (CanBuyItemByMoneyType(GAME.eTIMESHOP_MONEYTYPE.MYTHELIXIR, pItemData.m_nNeedItemCount[0], pItemData.m_nNeedItemUnique[0]) == false)
            return;

        string strCharName = string.Empty;

        NrCharUser rCharUserMe = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
        if (null != rCharUserMe)
        {
            NrPersonInfoUser rPersonInfoMe = rCharUserMe.GetPersonInfo() as NrPersonInfoUser;
            if (null != rPersonInfoMe)
            {
                strCharName = rPersonInfoMe.GetCharName();
            }
        }


        // The message-box text is fetched and then filled with the character and target item names
        // before confirmation.
        string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78");
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
                "charname", strCharName,
                "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(pItemData.m_nItemUnique.ToString())
            });

        // The row position travels as the message-box argument, and Request_Buy receives it when
        // the player confirms.
        MsgBoxUI pUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if (pUI != null)
            pUI.SetMsg(new YesDelegate(Request_Buy), nSelectNum, string.Empty, strText, eMsgType.MB_OK_CANCEL, 2);
    }

    /// <summary>
    /// Opens the guide dialog with open type 1 and its TAB_PAGE layer set with false.
    /// </summary>
    void Click_Help(IUIObject _obj)
    {
        TimeShopInfo_DLG pUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMESHOPINFO_DLG) as TimeShopInfo_DLG;
        if (null != pUI)
        {
            pUI.setOpenType(1);
            pUI.SetShowLayer((int)TimeShopInfo_DLG.eTIMESHOP_LAYER.TAB_PAGE, false);
        }
    }
    #endregion
    #region 패킷 Request/Response
    /// <summary>
    /// Sends one exchange request (type 1, quantity 1) for the entry stored at the confirmed
    /// position.
    /// </summary>
    protected virtual void Request_Buy(object _obj)
    {
        int i32SelectTimeShopIndex = (int)_obj;

        if (i32SelectTimeShopIndex < 0)
            return;

        GS_EXCHANGE_EVENT_ITEM_REQ GS_EXCHANGE_EVENT_ITEM_REQ = new GS_EXCHANGE_EVENT_ITEM_REQ();
        GS_EXCHANGE_EVENT_ITEM_REQ.nType = 1;
        // The position is turned back into the entry's m_nIDX through m_dicTimeShopItem.
        GS_EXCHANGE_EVENT_ITEM_REQ.nIDX = m_dicTimeShopItem[i32SelectTimeShopIndex].m_nIDX;
        GS_EXCHANGE_EVENT_ITEM_REQ.nSelectNum = 1;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXCHANGE_EVENT_ITEM_REQ, GS_EXCHANGE_EVENT_ITEM_REQ);
    }
    #endregion
    /// <summary>
    /// Yes-handler of the shortage message: leaves this dialog for the event dialog.
    /// </summary>
    private void Open_ItemMall(object _obj)
    {
        openGoTask();
        return;
    }

    /// <summary>
    /// 재화타입 체크후 해당 몰로 이동
    /// </summary>
    /// <returns> 재화보유 여부 리턴 </returns>
    public bool CanBuyItemByMoneyType(GAME.eTIMESHOP_MONEYTYPE _eMoneyType, long _i64Price, int NeedItemUnique1)
    {
        string strValue = string.Empty;
        string strTemp = string.Empty;


        bool bCanBuy = true;
        // Only the MYTHELIXIR money type is checked; any other type returns true without a
        // message.
        if (_eMoneyType == GAME.eTIMESHOP_MONEYTYPE.MYTHELIXIR && NkUserInventory.GetInstance().Get_First_ItemCnt(NeedItemUnique1) < _i64Price)
        {
            strTemp = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(NeedItemUnique1);
            bCanBuy = false;
        }

        // On a shortage the message names the missing item and offers Open_ItemMall as its yes
        // action.
        if (bCanBuy == false)
        {
            strValue = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("562");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue, new object[]
        {
            strValue,
            "targetitem4", strTemp
        });

            MsgBoxUI pMsgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
            if (pMsgBoxUI != null)
                pMsgBoxUI.SetMsg(new YesDelegate(Open_ItemMall), _eMoneyType, string.Empty, strValue, eMsgType.MB_OK_CANCEL, 2);
        }
        return bCanBuy;
    }

    /// <summary>
    /// Scans keys 0 to Count-1 and returns the first whose entry has the given m_nIDX, or -1 when
    /// none matches.
    /// </summary>
    protected int Get_ItemIndex(long _idx)
    {
        int nIndex = -1;
        for (int i = 0; i < m_dicTimeShopItem.Count; ++i)
        {
            if (m_dicTimeShopItem[i].m_nIDX == _idx)
            {
                nIndex = i;
                return nIndex;
            }
        }

        return nIndex;
    }

    /// <summary>
    /// Finds the entry with the given m_nIDX by scanning values, returning null when there is none.
    /// </summary>
    private EventExchangeTable getEventExchangeByIDX(long idx)
    {
        foreach (EventExchangeTable item in m_dicTimeShopItem.Values)
        {
            if(item.m_nIDX == idx)
                return item;
        }

        return null;
    }
}
