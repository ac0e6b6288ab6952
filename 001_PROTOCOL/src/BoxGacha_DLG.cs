/*
 * Drives a box-gacha popup that shows one box's draw progress, its jackpot reward, the odds of the
 * next draw, recent winners and today's purchase count, and sends purchase requests. SetComponent
 * binds the controls, then InitComponent hides the optional layers and fills the labels through
 * SetGachaData and SetBoxGachaBuy. SetGachaData copies the current box info, reward table and win
 * list from the item mall dialog when that dialog is open. A summon click passes a series of
 * checks, asks for confirmation in a message box, and then disables both summon buttons while the
 * request goes to GachaManager. FinishRewardEffect re-enables the buttons, and Update refreshes
 * the remaining-time label on a timer once initialisation is done.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

public class BoxGacha_DLG : UnityForms.Form
{
    /// <summary>
    /// Holds the current box's state: index, need-item uniques and counts (slot 0 for FIRST, slot 1
    /// for SECOND), draw progress, start time and refresh period. It is replaced wholesale whenever
    /// SetGachaData finds the item mall dialog.
    /// </summary>
    private NowBoxGachaInfo  m_NowBoxGachaInfo;

    private UnityForms.Button m_Button_cancel;
    private UnityForms.Label  m_LB_First_NeedItem;
    private UnityForms.Button m_Btn_Shop01;
    private UnityForms.Button m_Btn_Shop02;
    private UnityForms.Label  m_LB_Second_NeedItem;
    private UnityForms.Button m_Btn_Shop03;
    private UnityForms.Button m_Btn_Shop04;
    private UnityForms.Button m_Btn_First_Summon;
    private UnityForms.Button m_Btn_Second_Summon;
    private UnityForms.Label  m_LB_Count;
    private UnityForms.Label  m_LB_RefreshTime;
    private UnityForms.Label  m_LB_BestItemName;
    private UnityForms.Label  m_LB_Percent;
    private UnityForms.DrawTexture m_DT_BoxImg;
    private UnityForms.ItemTexture m_IT_ItemImg;
    private UnityForms.DrawTexture m_DT_ItemImgFrame;
    private UnityForms.Button m_Btn_Detail;
    private UnityForms.Label m_LB_Notice02;
    private UnityForms.NewListBox m_NLB_DetailList;
    private UnityForms.Button m_Btn_Close;


    /// <summary>
    /// Set only at the end of InitComponent. Update does nothing timed until then, so it never
    /// reads m_NowBoxGachaInfo before it is filled.
    /// </summary>
    private bool isInitComponent = false;
    /// <summary>
    /// Time of the last remaining-time refresh. It starts at 0, so the first Update after init
    /// refreshes at once, assuming the current time is past 20.
    /// </summary>
    private long m_UpdateTime;


    /// <summary>
    /// Reward lists keyed by box index; it is replaced from the item mall dialog in SetGachaData.
    /// </summary>
    private Dictionary<byte, List<BoxGachaRewardInfo>> m_DicBoxGachaInfo = new Dictionary<byte, List<BoxGachaRewardInfo>>();
    /// <summary>
    /// Recent win records, each of which points into the current box's reward list by reward index.
    /// </summary>
    private List<BOXGACHAWIN_INFO> m_LtBoxGachaWinList = new List<BOXGACHAWIN_INFO>();

    private UnityForms.Label m_LB_todaycount;

    /// <summary>
    /// Parent object for the jackpot UI effect. It is created once, and OnJackpotItemEffect
    /// attaches the loaded effect under it.
    /// </summary>
    private GameObject  m_GOJackpotItemEffect;

    /// <summary>
    /// Loads the dialog layout and its controls from the UI file for this form id.
    /// </summary>
    public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Gacha/DLG_MagicBox", G_ID.BOXGACHA_DLG, false);

    }

    /// <summary>
    /// Looks up each control by name and wires its handlers. The summon buttons carry their
    /// eNEEDITEMTYPE in Data, so a single OnClickSummon can serve both. The second summon and shop
    /// buttons get their handlers later, through ShowSecondNeedItem and ShowMoveShop. The form is
    /// centred and dimmed before InitComponent fills it.
    /// </summary>
    public override void SetComponent()
    {
        m_NowBoxGachaInfo = new NowBoxGachaInfo();

        
        m_Button_cancel = GetControl("Button_cancel") as UnityForms.Button;
        m_Button_cancel.AddValueChangedDelegate(OnClickClose);

        m_LB_First_NeedItem = GetControl("LB_First_NeedItem") as UnityForms.Label;
        m_Btn_Shop01 = GetControl("Btn_Shop01") as UnityForms.Button;
        m_Btn_Shop02 = GetControl("Btn_Shop02") as UnityForms.Button;

        m_Btn_First_Summon = GetControl("Btn_First_Summon") as UnityForms.Button;
        m_Btn_First_Summon.Data = eNEEDITEMTYPE.FIRST;
        m_Btn_First_Summon.AddValueChangedDelegate(OnClickSummon);

        m_LB_Second_NeedItem = GetControl("LB_Second_NeedItem") as UnityForms.Label;
        m_Btn_Shop03 = GetControl("Btn_Shop03") as UnityForms.Button;
        m_Btn_Shop04 = GetControl("Btn_Shop03") as UnityForms.Button;

        m_Btn_Second_Summon = GetControl("Btn_Second_Summon") as UnityForms.Button;
        m_Btn_Second_Summon.Data = eNEEDITEMTYPE.SECOND;

        m_LB_Count = GetControl("LB_Count") as UnityForms.Label;
        m_LB_RefreshTime = GetControl("LB_RefreshTime") as UnityForms.Label;
        m_LB_BestItemName = GetControl("LB_BestItemName") as UnityForms.Label;
        m_LB_Percent = GetControl("LB_Percent") as UnityForms.Label;
        m_DT_BoxImg = GetControl("DT_BoxImg") as UnityForms.DrawTexture;

        m_IT_ItemImg = GetControl("IT_ItemImg") as UnityForms.ItemTexture;
        m_IT_ItemImg.AddEffectLoadDelegate(OnJackpotItemEffect);

        m_DT_ItemImgFrame = GetControl("DT_ItemImgFrame") as UnityForms.DrawTexture;

        m_Btn_Detail = GetControl("Btn_Detail") as UnityForms.Button;
        m_Btn_Detail.AddValueChangedDelegate(OnClickDetail);

        m_LB_Notice02 = GetControl("LB_Notice02") as UnityForms.Label;
        m_NLB_DetailList = GetControl("NLB_DetailList") as UnityForms.NewListBox;

        m_Btn_Close = GetControl("Btn_Close") as UnityForms.Button;
        m_Btn_Close.AddValueChangedDelegate(OnClickDetailClose);

        m_LB_todaycount = GetControl("LB_todaycount") as UnityForms.Label;

        SetScreenCenter();

        ShowBlackBG(0.5f);

        InitComponent();




    }

    /// <summary>
    /// Runs each frame. While the item mall is shown, this dialog is placed 5 below the mall's Z so
    /// it draws in front of the mall. The remaining-time label refreshes only when the current time
    /// exceeds m_UpdateTime by more than 20.
    /// </summary>
    public override void Update()
    {
        if (NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG))
        {
            ItemMallDlg kItemMallDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;

            SetLocation(GetLocationX(), GetLocationY(), kItemMallDlg.GetLocationZ() - 5);

        }

        if (false == isInitComponent)
        {
            return;
        }

        if (PROTOCOL.PublicMethod.GetCurTime() > (m_UpdateTime + 20))
        {
            m_UpdateTime = PROTOCOL.PublicMethod.GetCurTime();

            UpdateRefreshBoxGacha();
        }


    }

    /// <summary>
    /// Tells GachaManager the gacha view is closed, whichever way the form was closed.
    /// </summary>
    public override void OnClose()
    {
        NrTSingleton<GachaManager>.Instance.CloseGacha();
    }

    public void UpdateGachaData()
    {
        SetGachaData();
    }

    /// <summary>
    /// Any reward dialog still open is closed first, so only one reward popup exists. A freshly
    /// loaded one is then filled from the server reply and shown.
    /// </summary>
    public void WinRewardBoxGacha(GS_GACHA_REWARD_ACK pAck)
    {
        BoxGachaReward_DLG Reward_dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOXGACHA_REWARD_DLG) as BoxGachaReward_DLG;
        if (null != Reward_dlg)
        {
            Reward_dlg.Close();
        }

        Reward_dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.BOXGACHA_REWARD_DLG) as BoxGachaReward_DLG;
        Reward_dlg.SetRewardItem(pAck);
        Reward_dlg.Show();


    }
    /// <summary>
    /// Called when the reward effect finishes, to undo the disabling done in
    /// MsgBoxBuyBoxGachaEvent. The second button is re-enabled only while the second need item is
    /// not content-limited.
    /// </summary>
    public void FinishRewardEffect()
    {
        m_Btn_First_Summon.SetEnabled(true);
        if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitMagicBox_SecondNeedItem())
        {
            m_Btn_Second_Summon.SetEnabled(true);
        }
    }


    #region Update Function

    /// <summary>
    /// Public entry for refreshing the daily purchase count label.
    /// </summary>
    public void UpdateBoxGachaBuy()
    {
        SetBoxGachaBuy();
    }


    /// <summary>
    /// Rebuilds every data label from the item mall's cached gacha data. If the mall dialog is not
    /// open, the previously held data is reused; on first use that is the empty NowBoxGachaInfo
    /// made in SetComponent.
    /// </summary>
    private void SetGachaData()
    {
        ItemMallDlg kItemMallDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
        if (null != kItemMallDlg)
        {
            m_NowBoxGachaInfo = kItemMallDlg.GetNowBoxGachaInfo();
            m_DicBoxGachaInfo = kItemMallDlg.GetBoxGachaRewardInfo();
            m_LtBoxGachaWinList = kItemMallDlg.GetBoxGachaWinList();

            SetLocation(GetLocationX(), GetLocationY(), kItemMallDlg.GetLocation().z - 5);

        }

        // The displayed count uses Get_First_ItemCnt for the slot-0 need item, while the summon
        // button shows how many are needed per draw.
        int htCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_NowBoxGachaInfo.i32NeedItemUnique[0]);
        m_LB_First_NeedItem.SetText(ANNUALIZED.Convert(htCount));
        m_Btn_First_Summon.SetText(m_NowBoxGachaInfo.i32NeedItemNum[0].ToString());


        // The second need item is filled only when it is not content-limited, matching
        // ShowSecondNeedItem, which keeps that layer hidden in the same case.
        if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitMagicBox_SecondNeedItem())
        {
            int obelCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_NowBoxGachaInfo.i32NeedItemUnique[1]);
            m_LB_Second_NeedItem.SetText(ANNUALIZED.Convert(obelCount));
            m_Btn_Second_Summon.SetText(m_NowBoxGachaInfo.i32NeedItemNum[1].ToString());
        }

        string strValue = string.Empty;

        // The progress text fills count1 with the current draw number and count2 with the total
        // draws.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue
                                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4187")
                                                                , "count1", m_NowBoxGachaInfo.i32NowSelectNum
                                                                , "count2", m_NowBoxGachaInfo.i32TotalSelectNum);

        m_LB_Count.SetText(strValue);

        BoxGachaRewardInfo jp = GetBoxGachaJackpotRewardInfo(m_NowBoxGachaInfo.i8BoxGachaIndex);
        // A box whose reward list is empty or has no jackpot shows none.
        if (null != jp)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue
                                                                    ,NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2544")
                                                                    ,"itemname",NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(jp.i32RewardItemUnique)
                                                                    ,"count",jp.i32RewardItemNum);

            m_LB_BestItemName.SetText(strValue);

            UIBaseInfoLoader kImageInfo = NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_B_RenewalMythSkill");
            if (null != kImageInfo)
            {
                m_DT_ItemImgFrame.SetTexture(kImageInfo);
            }

            m_IT_ItemImg.SetItemTexture(jp.i32RewardItemUnique);
            m_IT_ItemImg.Visible = true;
        }

        // The effect holder is created before the attach request is made, because
        // OnJackpotItemEffect reparents the loaded effect onto it. Since it is created only once,
        // the attach request is also sent only once per dialog instance.
        if (m_GOJackpotItemEffect == null)
        {
            m_GOJackpotItemEffect = new GameObject("JackPotItemEffect");
            m_GOJackpotItemEffect.transform.parent = InteractivePanel.transform;
            NrTSingleton<UnityForms.FormsManager>.Instance.RequestAttachUIEffect("Effect/Instant/fx_legendhero_ui" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath, m_IT_ItemImg, m_IT_ItemImg.GetSize());
        }

        // This is the number of draws left in the box. The next-draw chance is 1 over that number,
        // as a percentage. For example, a total of 10 with 6 done leaves 4, which gives 25.00. If
        // the count is 0, the float division gives infinity rather than throwing.
        int FailCount = m_NowBoxGachaInfo.i32TotalSelectNum - m_NowBoxGachaInfo.i32NowSelectNum;

        float result = (float)((1.0f / FailCount) * 100);
        string roundValue = string.Format("{0:f2}", result);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3696"), "count", roundValue);
        m_LB_Percent.SetText(strValue);

        // strValue is reset here because ReplaceParam writes into it by ref and the earlier texts
        // used the same variable.
        strValue = string.Empty;
        string strWinMsg = string.Empty;
        int WinCount = 0;
        // Builds one line per usable win record. Null records and those with a reward index of 0
        // or less are skipped. Because the limit is checked before appending, and WinCount rises
        // only on appended lines, at most 11 lines are shown.
        foreach (BOXGACHAWIN_INFO bwi in m_LtBoxGachaWinList)
        {
            if (null == bwi)
                continue;

            if (0 >= bwi.i8RewardIndex)
                continue;

            if (10 < WinCount)
                break;
            

            // The reward is looked up in the current box's list by reward index. A record with no
            // matching reward is skipped without counting toward the limit.
            BoxGachaRewardInfo wn = GetBoxGachaRewawrdInfo(m_NowBoxGachaInfo.i8BoxGachaIndex,bwi.i8RewardIndex);
            if (null == wn)
                continue;

            strValue = string.Empty;
            string strItemValue = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemValue
                                                                    , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2544")
                                                                    , "itemname"
                                                                    , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(wn.i32RewardItemUnique)
                                                                    , "count"
                                                                    , wn.i32RewardItemNum);
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue
                                                                    , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4189")
                                                                    , "username"
                                                                    , TKString.NEWString( bwi.szCharName)
                                                                    , "itemname"
                                                                    , strItemValue);
            // Lines are joined with newlines, and the whole block goes into a single notice label.
            strWinMsg += strValue + "\n";
            WinCount++;
        }

        m_LB_Notice02.SetText(strWinMsg);



    }

    /// <summary>
    /// Order matters here. The detail, second-item and shop layers are hidden first, which also
    /// leaves the second summon and shop buttons without click handlers. Then the box image and
    /// data are set, and only after that is isInitComponent raised so that Update begins its timed
    /// refresh.
    /// </summary>
    private void InitComponent()
    {
        SetShowLayer(2, false);
        ShowSecondNeedItem(false);
        ShowMoveShop(false);


        m_DT_BoxImg.SetTextureFromBundle("UI/itemshop/itemshop_newjewelrybox");
        SetGachaData();
        SetBoxGachaBuy();

        isInitComponent = true;
    }

    #endregion



    private void OnClickClose(IUIObject obj)
    {
        Close();
    }

    /// <summary>
    /// Hides layer 2, the detail list layer that OnClickDetail fills and shows.
    /// </summary>
    private void OnClickDetailClose(IUIObject obj)
    {
        SetShowLayer(2, false);
    }

    /// <summary>
    /// Checks run in this order: the box must be in the PLAY state, the needed count must be
    /// positive, the inventory must hold at least that many of the slot's need item, and today's
    /// purchase count must be below the common constant limit. Only then does confirmation start.
    /// The enum value cast to int selects slot 0 or 1 in the need-item arrays.
    /// </summary>
    private void OnClickSummon(IUIObject obj)
    {
        eNEEDITEMTYPE NeedType = (eNEEDITEMTYPE)(obj as UnityForms.Button).Data;

        int itemtype = (int)NeedType;

        if (eGACHA_BOXGACHASTATE.PLAY != m_NowBoxGachaInfo.eGachaState)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("658"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            return;
        }

        int itemCount = NkUserInventory.GetInstance().GetItemCnt(m_NowBoxGachaInfo.i32NeedItemUnique[itemtype]);
        int needCount = m_NowBoxGachaInfo.i32NeedItemNum[itemtype];

        // A need count of zero or less ends the click silently, with no message.
        if (0 >= needCount)
            return;
           
        
        if (needCount > itemCount)
        {
            string s = string.Empty;

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref s, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168")
                                                                 , "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_NowBoxGachaInfo.i32NeedItemUnique[itemtype]));
         
            Main_UI_SystemMessage.ADDMessage(s, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            return;
        }
        int lmtbuy = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.MAGIC_BOX_TICKET_COUNT_LIMIT);

        // The same character detail value is shown as today's count in SetBoxGachaBuy. A count
        // equal to the limit already blocks the purchase.
        long buycount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(47);
        if (buycount >= lmtbuy)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("890"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            return;
        }

        BuyBoxGacha(NeedType);


    }

   /// <summary>
   /// Requests the item mall gacha listing and closes this dialog, the same steps as the shop
   /// button handlers.
   /// </summary>
   private void MsgBoxOKEvent(System.Object EventObject)
   {
       NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.GACHA, true);
       Close();


   }

    /// <summary>
    /// Shows a yes/no box. The need type is stored as the event object, so the yes handler knows
    /// which slot to buy. If the main character or its person info is missing, the character name
    /// in the confirmation text stays empty. If the message box form cannot be loaded, nothing
    /// happens.
    /// </summary>
    private void BuyBoxGacha(eNEEDITEMTYPE eNeedtype)
    {
        MsgBoxUI kMsgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG)as MsgBoxUI;
        if (null == kMsgBoxUI)
            return;

        string strMyCharName = string.Empty;
        NrCharUser kNrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar((int)CHAR_INFOMATION.MAIN_CHAR) as NrCharUser;
        if (null != kNrCharUser)
        {
            NrPersonInfoUser kNrPersonInfoUser = kNrCharUser.GetPersonInfo() as NrPersonInfoUser;
            if (null != kNrPersonInfoUser)
            {
                strMyCharName = kNrPersonInfoUser.GetCharName();

            }
        }

        string strConfirm = string.Empty;

        if (eNEEDITEMTYPE.FIRST == eNeedtype)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strConfirm, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78")
                                                                         , "charname", strMyCharName
                                                                         , "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4193"));

        }

        if (eNEEDITEMTYPE.SECOND == eNeedtype)
        {
             NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strConfirm, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78")
                                                                        , "charname", strMyCharName
                                                                        , "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4193"));

        }



        kMsgBoxUI.SetMsg(new YesDelegate(MsgBoxBuyBoxGachaEvent), eNeedtype
                                 , null, null
                                 , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4193")
                                 , strConfirm
                                 , eMsgType.YES_NO);

        kMsgBoxUI.Show();
    }

    /// <summary>
    /// Runs on confirmation. The event object is cast back to the enum, and its value (0 or 1) is
    /// sent as the buy type along with the box index. Both summon buttons stay disabled until
    /// FinishRewardEffect runs, which blocks repeated requests in the meantime.
    /// </summary>
    private void MsgBoxBuyBoxGachaEvent(System.Object EventObject)
    {
        eNEEDITEMTYPE eNeedType =(eNEEDITEMTYPE)EventObject;

        byte BuyType = (byte)eNeedType;
        m_Btn_First_Summon.SetEnabled(false);
        m_Btn_Second_Summon.SetEnabled(false);
        NrTSingleton<GachaManager>.Instance.SendBuyGachaToServer(m_NowBoxGachaInfo.i8BoxGachaIndex, BuyType);
    }

    /// <summary>
    /// Values match the need-item array slots and the buy type sent to the server. END is not used
    /// as a slot here.
    /// </summary>
    private enum eNEEDITEMTYPE
    {

            FIRST = 0,
            SECOND,
            END
    }



    /// <summary>
    /// Requests the item mall gacha listing and closes this dialog. It is attached only while
    /// ShowMoveShop(true) is in effect.
    /// </summary>
    private void OnClickFirstShop(IUIObject obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.GACHA, true);
        Close();


    }
    private void OnClickSecondShop(IUIObject obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.GACHA, true);
        Close();
    }

    /// <summary>
    /// Rebuilds the detail list from the current box's reward list each time it opens. If the box
    /// has no entry in the table, the list stays cleared and the layer stays hidden. Column 3 holds
    /// the item, column 4 the name with count and gacha count, and columns 1 and 2 the jackpot and
    /// normal markers.
    /// </summary>
    private void OnClickDetail(IUIObject obj)
    {
        m_NLB_DetailList.Clear();
      	List<BoxGachaRewardInfo> item = null;
        m_DicBoxGachaInfo.TryGetValue(m_NowBoxGachaInfo.i8BoxGachaIndex, out item);
		if (null == item)
        {
			return;
        }

		foreach (BoxGachaRewardInfo rewardInfo in item)
		{
         	UnityForms.NewListItem kNewListItem = new UnityForms.NewListItem(m_NLB_DetailList.ColumnNum, true);

           	GAME.ITEM kItem = new GAME.ITEM();
        	kItem.m_nItemUnique =rewardInfo.i32RewardItemUnique;
			kItem.m_nItemNum = rewardInfo.i32RewardItemNum ;
            kNewListItem.SetListItemData(3, kItem);

            string strValue = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue
                                                                    ,NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2544")
                                                                    ,"itemname",NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(rewardInfo.i32RewardItemUnique)
                                                                    ,"count",rewardInfo.i32RewardItemNum);
            
            string strItemName = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemName ,NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7503")
                                                                    ,"itemname",strValue
                                                                    ,"count",rewardInfo.i32GachaCount);

            kNewListItem.SetListItemData(4, strItemName, true, SpriteText.Font_Effect.NONE);


            // Both markers are cleared first, then exactly one is turned on from bIsJackpot.
            kNewListItem.SetListItemData(1, false);
            kNewListItem.SetListItemData(2, false);


            if (true == rewardInfo.bIsJackpot)
            {
                kNewListItem.SetListItemData(1, true);
            }
            else
            {
                kNewListItem.SetListItemData(2, true);
            }




            m_NLB_DetailList.Add(kNewListItem);
		}

        // Items are repositioned once after all rows are added, and then layer 2 is shown.
        m_NLB_DetailList.RepositionItems();

        SetShowLayer(2, true);
    }


    /// <summary>
    /// Returns the first reward in the box's list that has a positive item unique and is flagged as
    /// a jackpot. It returns null when the box is missing or has no such entry.
    /// </summary>
    private BoxGachaRewardInfo  GetBoxGachaJackpotRewardInfo(byte GachaIndex)
    {
        if (false == m_DicBoxGachaInfo.ContainsKey(GachaIndex))
            return null;

        foreach (BoxGachaRewardInfo rewardInfo in m_DicBoxGachaInfo[GachaIndex])
        {
            if (0 >= rewardInfo.i32RewardItemUnique)
                continue;

            if (true == rewardInfo.bIsJackpot)
                return rewardInfo;
        }

        return null;
    }

    /// <summary>
    /// Linear search by reward index within one box. It returns null for a missing table, box or
    /// list, and null list entries are skipped. If indices repeat, the first match wins.
    /// </summary>
    private BoxGachaRewardInfo GetBoxGachaRewawrdInfo(byte GachaIdex,byte RewardIndex)
    {
        if (null == m_DicBoxGachaInfo)
            return null;

        if (false == m_DicBoxGachaInfo.ContainsKey(GachaIdex))
            return null;

        if (null == m_DicBoxGachaInfo[GachaIdex])
            return null;

        for (int i = 0; i < m_DicBoxGachaInfo[GachaIdex].Count; ++i)
        {
            BoxGachaRewardInfo rewardInfo = m_DicBoxGachaInfo[GachaIdex][i];

            if (null == rewardInfo)
                continue;

            if (rewardInfo.i8RewardIndex == RewardIndex)
                return rewardInfo;
        }

        return null;

    }

    /// <summary>
    /// Callback for the effect requested in SetGachaData. It moves the effect under the holder
    /// object, resizes the line part of its first child, and turns off the aura part.
    /// </summary>
    private void OnJackpotItemEffect(string effectKey, IUIObject control, GameObject effect, object param)
    {
        effect.transform.parent = this.m_GOJackpotItemEffect.transform;

        GameObject gacha_jackpot_frame;

        gacha_jackpot_frame = effect.transform.GetChild(0).gameObject as GameObject;
        if (null == gacha_jackpot_frame)
            return;

        GameObject gacha_line;
        GameObject gacha_aura;

        gacha_line = gacha_jackpot_frame.transform.FindChild("fx_line").gameObject as GameObject;
        gacha_aura = gacha_jackpot_frame.transform.FindChild("fx_aura_01").gameObject as GameObject;

        if (null != gacha_line)
        {
            gacha_line.transform.localScale = new Vector3(207, 207, 1f);
        }
        if (null != gacha_aura)
        {
            gacha_aura.SetActive(false);
        }


    }

    /// <summary>
    /// Remaining minutes are the box's refresh period minus the minutes elapsed since its start
    /// time. For example, a refresh of 120 with 45.5 elapsed leaves 74.5, which has Hours 1 and
    /// Minutes 14. Minutes are shown plus 1, so the label reads 1 and 15, rounding the partial
    /// minute up.
    /// </summary>
    private void UpdateRefreshBoxGacha()
    {
        DateTime NowTime = PROTOCOL.PublicMethod.GetDueDate(PROTOCOL.PublicMethod.GetCurTime());
        DateTime StartTime = PROTOCOL.PublicMethod.GetDueDate(m_NowBoxGachaInfo.i64GachaStartTime);

        TimeSpan ts = NowTime - StartTime;

        double minutes = m_NowBoxGachaInfo.i32RefreshTime - ts.TotalMinutes;

        TimeSpan remainTime = TimeSpan.FromMinutes(minutes);

        string strRemainTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1092");
        string strTime = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTime, strRemainTime
                                                                    ,"hour",remainTime.Hours
                                                                    ,"min",remainTime.Minutes+1);

        string strValue = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4340")
                                                                    , "timestring",strTime);
                
        m_LB_RefreshTime.SetText(strValue);
    }

    /// <summary>
    /// The handler is removed first and re-added only when showing, so a hidden layer leaves the
    /// button with no summon handler. The content limit overrides any request to show.
    /// </summary>
    private void ShowSecondNeedItem(bool isShow = false)
    {
        m_Btn_Second_Summon.RemoveValueChangedDelegate(OnClickSummon);

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitMagicBox_SecondNeedItem())
        {
            isShow = false;
        }

        if (true == isShow)
        {
            m_Btn_Second_Summon.AddValueChangedDelegate(OnClickSummon);
        }

        SetShowLayer(3, isShow);
    }

    /// <summary>
    /// Same pattern for the four shop buttons: handlers are removed, then added back only when the
    /// shop layer (layer 4) is shown.
    /// </summary>
    private void ShowMoveShop(bool isShow = false)
    {
        m_Btn_Shop01.RemoveValueChangedDelegate(OnClickFirstShop);
        m_Btn_Shop02.RemoveValueChangedDelegate(OnClickFirstShop);
        m_Btn_Shop03.RemoveValueChangedDelegate(OnClickSecondShop);
        m_Btn_Shop04.RemoveValueChangedDelegate(OnClickSecondShop);

        if (true == isShow)
        {
            m_Btn_Shop01.AddValueChangedDelegate(OnClickFirstShop);
            m_Btn_Shop02.AddValueChangedDelegate(OnClickFirstShop);
            m_Btn_Shop03.AddValueChangedDelegate(OnClickSecondShop);
            m_Btn_Shop04.AddValueChangedDelegate(OnClickSecondShop);
        }

        SetShowLayer(4, isShow);

    }


    /// <summary>
    /// Shows today's purchase count against the common constant limit, using the same two values
    /// that OnClickSummon checks.
    /// </summary>
    private void SetBoxGachaBuy()
    {
        int lmtbuy = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.MAGIC_BOX_TICKET_COUNT_LIMIT);

        long buycount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(47);

        string strValue = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strValue, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4611")
                                                                    , "count", buycount
                                                                    , "maxcount", lmtbuy);

        m_LB_todaycount.SetText(strValue);
    
    }

}
