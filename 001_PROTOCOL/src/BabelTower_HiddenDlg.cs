/*
 * Builds a dialog that lists hidden boss stages in a drop-down. For the selected stage it shows
 * the boss picture, tip and HP, the first and repeat rewards, and the entry point cost, and it
 * sends a lobby request when the player confirms a challenge. SetComponent binds the controls and
 * then calls InitComponent, which fills the drop-down while picking a starting stage, shows that
 * stage and then draws the point gauge. A selection change re-runs SetHiddenStageInfo. The
 * challenge path checks points, asks for confirmation, and reads the selected floor from the
 * drop-down again when sending, since no field stores it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityForms;
using UnityEngine;
using GAME;


public class BabelTower_HiddenDlg : Form
{
    /// <summary>
    /// Full pixel width of the point gauge; SetBabelHiddenPoint scales it by the ratio of held
    /// points to the limit constant.
    /// </summary>
    private const float HIDDENGAUGE_WIDTH = 377f;
    #region Member Variable
    private Button m_Button_cancel;
	private DrawTexture m_DT_BossInfo;
	private Label m_LB_BossTip;
	private Label m_LB_BossHP;
	private ItemTexture m_ItemTexture_first_reward;
	private ItemTexture m_ItemTexture_repeat_reward;
	private Label m_Label_first_reward;
	private Label m_Label_repeat_reward;
    private Button m_BTN_FirstRewardInfo;
    private Button m_BTN_RepeatRewardInfo;
    private Button m_btn_Challenge;
    private DropDownList m_DDL_LEVEL;	
	private DrawTexture m_DT_GAUGE;
	private Label m_Label_Hiddenboss;
	private Label m_LB_WinPoint;
	#endregion

    #region Override Func
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelHidden", G_ID.BABELTOWERHIDDEN_DLG, false);
        return;
    }

    public override void SetComponent()
    {
        m_Button_cancel = GetControl("Button_cancel") as Button;
        m_Button_cancel.AddValueChangedDelegate(OnClickClose);

        m_DT_BossInfo = GetControl("DT_BossInfo") as DrawTexture;
        m_LB_BossTip = GetControl("LB_BossTip") as Label;
        m_LB_BossHP = GetControl("LB_BossHP") as Label;

        m_ItemTexture_first_reward = GetControl("ItemTexture_first_reward") as ItemTexture;
        m_ItemTexture_repeat_reward = GetControl("ItemTexture_repeat_reward") as ItemTexture;

        m_Label_first_reward = GetControl("Label_first_reward") as Label;
        m_Label_repeat_reward = GetControl("Label_repeat_reward") as Label;

        m_BTN_FirstRewardInfo = GetControl("BTN_FirstRewardInfo") as Button;
        // Both reward buttons share one handler, which tells them apart only through each button's
        // Data, set in SetHiddenStageInfo.
        m_BTN_FirstRewardInfo.AddValueChangedDelegate(OnClickRewardInfo);
        m_BTN_RepeatRewardInfo = GetControl("BTN_RepeatRewardInfo") as Button;
        m_BTN_RepeatRewardInfo.AddValueChangedDelegate(OnClickRewardInfo);

        m_btn_Challenge = GetControl("btn_Challenge") as Button;
        m_btn_Challenge.AddValueChangedDelegate(OnClickChallenge);

        m_DDL_LEVEL = GetControl("DDL_LEVEL") as DropDownList;
        m_DDL_LEVEL.AddValueChangedDelegate(OnChangeDDLHiddenStage);

        m_DT_GAUGE = GetControl("DT_GAUGE") as DrawTexture;
        m_Label_Hiddenboss = GetControl("Label_Hiddenboss") as Label;
        m_LB_WinPoint = GetControl("LB_WinPoint") as Label;
    

        // InitComponent must run after every control above is fetched, because it adds items to
        // m_DDL_LEVEL and writes to the labels and gauge.
        SetScreenCenter();
        ShowBlackBG(0.5f);
        InitComponent();
        return;
    }

    public override void Update()
    {
        return;
    }
    #endregion

    #region Private Func

    private void InitComponent()
    {
        // On null (no character info, or no usable list entry) the drop-down, stage info and point
        // gauge are all left unset.
        BABEL_HIDDENBOSS bINFO = InitUserHiddenClearInfo();
        if (bINFO == null)
            return;

        // Runs after InitUserHiddenClearInfo has added its items, so Count reflects only the
        // stages listed there.
        SetDDL_HiddenStage();

        //Set Boss Info
        SetHiddenStageInfo(bINFO.i16HiddenStage);
        //본던에 사용되는 포인트
        SetBabelHiddenPoint();
    }

    //히든층 보스 정보 셋팅
    private void SetHiddenStageInfo(short floor)
    {
        // Layer 1 is hidden first so that a previous stage's state does not carry over; it is
        // shown again only when IsBabelClear is true for this stage.
        SetShowLayer(1, false);

        BABEL_HIDDENBOSS bINFO = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(floor);
        // An unknown floor returns early and leaves the previous stage's texts in place.
        if (bINFO == null)
            return;

        //1. Boss 캐릭터 이미지, 보스 정보, 보스 HP
        NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(bINFO.i32HiddenBossCharKind);
        m_DT_BossInfo.SetTexture(eCharImageType.BIG, kInfo.GetCharKind(), -1, string.Empty);
        m_LB_BossTip.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(bINFO.i32TextExplain.ToString()));
		m_LB_BossHP.SetText(ANNUALIZED.Convert(bINFO.i64BossHP));

        //2. 우승 또는 첫번째 보상 정보, 반복 보상 정보
        BABELTOWER_DATA tdata = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerData(bINFO.i16HiddenStage, 0, 3);
        // Without tower data, the reward and point cost controls keep their earlier values.
        if(tdata == null)
        {
            return;
        }
        m_ItemTexture_first_reward.SetItemTexture(tdata.m_nFirstReward_ItemUniq);
        
        // Equipment rewards store only the item unique, as an int, in Data. Other items store an
        // ITEM carrying both unique and count. OnClickRewardInfo picks its tooltip call by which
        // of the two types it finds.
        if (NrTSingleton<ItemManager>.Instance.isEquipItem(tdata.m_nFirstReward_ItemUniq))
            m_BTN_FirstRewardInfo.Data = tdata.m_nFirstReward_ItemUniq;
        else
        {
            ITEM item_data = new ITEM();
            item_data.Init();
            item_data.m_nItemUnique = tdata.m_nFirstReward_ItemUniq;
            item_data.m_nItemNum = tdata.m_nFirstReward_ItemNum;

            m_BTN_FirstRewardInfo.Data = item_data;
        }

        m_ItemTexture_repeat_reward.SetItemTexture(tdata.m_nReward_ItemUniq);
        if (NrTSingleton<ItemManager>.Instance.isEquipItem(tdata.m_nReward_ItemUniq))
            m_BTN_RepeatRewardInfo.Data = tdata.m_nReward_ItemUniq;
        else
        {
            ITEM item_data = new ITEM();
            item_data.Init();
            item_data.m_nItemUnique = tdata.m_nReward_ItemUniq;
            item_data.m_nItemNum = tdata.m_nReward_ItemNum;

            m_BTN_RepeatRewardInfo.Data = item_data;
        }

        // Both reward labels are filled from the same interface text, with the item name and count
        // substituted.
        string FirstReward = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref FirstReward, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
                                        "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(tdata.m_nFirstReward_ItemUniq),
                                        "count", tdata.m_nFirstReward_ItemNum);
        m_Label_first_reward.SetText(FirstReward);

        string RepeatReward = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref RepeatReward, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
                                        "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(tdata.m_nReward_ItemUniq),
                                        "count", tdata.m_nReward_ItemNum);
        m_Label_repeat_reward.SetText(RepeatReward);

        //3. 공략 포인트 정보 셋팅
        bool isToday = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsBabelClear(bINFO.i16HiddenStage, 0, 3);

        // The solo entry cost is shown by default and is replaced with i16HiddenPartyEnterPoint
        // when IsBabelClear is true, which is the same choice isCheckHiddenStageChallenge and
        // OnClickChallenge make.
        m_LB_WinPoint.SetText(bINFO.i16HiddenEnterPoint.ToString());
        if (isToday)
        {
            SetShowLayer(1, true);
            m_LB_WinPoint.SetText(bINFO.i16HiddenPartyEnterPoint.ToString());
        }
    }

    //선택한 층 셋팅
    void SetDDL_HiddenStage()
    {
        // With no items nothing is selected, so GetSelectHiddenStage_Floor returns 0.
        if (m_DDL_LEVEL.Count > 0)
        {
            // The view area is sized to the item count, and the last index, the stage added last,
            // is selected.
            m_DDL_LEVEL.SetViewArea(m_DDL_LEVEL.Count);
            m_DDL_LEVEL.RepositionItems();
			
            //DropDownList 제일 상위에 를 선택되도록 한다.
            m_DDL_LEVEL.SetIndex(m_DDL_LEVEL.Count - 1);
        }
    }

    void OnChangeDDLHiddenStage(IUIObject obj)
    {
        if (m_DDL_LEVEL.Count > 0 && m_DDL_LEVEL.SelectedItem != null)
        {
            ListItem item = m_DDL_LEVEL.SelectedItem.Data as ListItem;
            if(item != null)
            {
                // Key holds the stage number passed to AddItem in InitUserHiddenClearInfo.
                short selFloor = (short)item.Key;
                SetHiddenStageInfo(selFloor);
            }
        }
    }

    short GetSelectHiddenStage_Floor()
    {
        if (m_DDL_LEVEL.Count > 0 && m_DDL_LEVEL.SelectedItem != null)
        {
            ListItem item = m_DDL_LEVEL.SelectedItem.Data as ListItem;
            if (item != null)
            {
                short selFloor = (short)item.Key;
                return selFloor;
            }
        }
        // A result of 0 means nothing is selected; isCheckHiddenStageChallenge rejects it as a
        // floor.
        return 0;
    }
	
	void OnClickClose(IUIObject obj)
	{
		Close();
	}

    /// <summary>
    /// Adds stages to the drop-down in list order and stops at the first one for which IsBabelClear
    /// is false, so only stages up to that one are listed. If every stage passes, the loop returns
    /// the last list entry. Example: for stages 10, 20 and 30 with only 10 cleared, 10 and 20 are
    /// added and stage 20 is returned.
    /// </summary>
    private BABEL_HIDDENBOSS InitUserHiddenClearInfo()
    {
        //사용자 정보
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if(kMyCharInfo == null){			
			return null;
        }

        List<BABEL_HIDDENBOSS> list_data = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenListData();
        foreach (BABEL_HIDDENBOSS bINFO in list_data)
        {
            if (bINFO == null)
                continue;

            m_DDL_LEVEL.AddItem(bINFO.i16HiddenStage.ToString(), bINFO.i16HiddenStage);

            bool isToday = kMyCharInfo.IsBabelClear(bINFO.i16HiddenStage, 0, 3);
            if (!isToday)
            {
                return bINFO;
            }
            else
            {
                // Compares stage numbers, not references, with the last list entry.
                if (bINFO.i16HiddenStage == list_data[list_data.Count-1].i16HiddenStage)
                {
                    return bINFO;
                }
            }
        }

        return null;
    }
	
    void OnClickRewardInfo(IUIObject obj)
    {
        // Data is either an ITEM or an int item unique, as set in SetHiddenStageInfo; a unique of
        // 0 shows no tooltip.
        if (((IEZDragDrop)obj).Data is GAME.ITEM)
        {
            GAME.ITEM itemdata = ((IEZDragDrop)obj).Data as GAME.ITEM;
            if (itemdata.m_nItemUnique != 0)
            {
                ItemTooltipDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
                dlg.Set_Tooltip((G_ID)WindowID, itemdata, null, false);
            }
        }
        else
        {
            int itemUnique = (int)((IEZDragDrop)obj).Data;
            if (itemUnique != 0)
            {
                ItemTooltipDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
                dlg.Set_Tooltip((G_ID)WindowID, itemUnique);
            }
        }
    }

    void OnClickChallenge(IUIObject obj)
    {
        // The point check runs before the message box loads, so a failed check shows only a
        // warning.
        if (!isCheckHiddenStageChallenge())
            return;
        
        MsgBoxUI msgbox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if (msgbox == null)
            return;

        string StrMessage = string.Empty;
        // The message uses the same cost choice as SetHiddenStageInfo: solo entry points when
        // IsBabelClear is false and party entry points otherwise, together with the selected
        // floor.
        bool isToday = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsBabelClear(GetSelectHiddenStage_Floor(), 0, 3);
        if (!isToday)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref StrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("484"),
                "count1", NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(GetSelectHiddenStage_Floor()).i16HiddenEnterPoint,
                "count2", GetSelectHiddenStage_Floor());
        }
        else
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref StrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("484"),
                "count1", NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(GetSelectHiddenStage_Floor()).i16HiddenPartyEnterPoint,
                "count2", GetSelectHiddenStage_Floor());
        }

        // Only the Yes answer is wired. MsgBoxOKEvent reads the floor from the drop-down when it
        // fires, not the floor quoted in the message.
        msgbox.SetMsg(new YesDelegate(MsgBoxOKEvent), msgbox, null, null,
                                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4495"), StrMessage, eMsgType.YES_NO);
        msgbox.Show();
    }

    private void MsgBoxOKEvent(object EventObject)
    {
        // Requests the lobby for the selected hidden floor with sub-floor 0 and floor type 3; the
        // remaining fields are zeroed.
        PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_REQ sendPacket = new PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_REQ();
        sendPacket.mode = (byte)0;
        sendPacket.babel_floor = GetSelectHiddenStage_Floor();
        sendPacket.babel_subfloor = 0;
        sendPacket.nPersonID = 0;
        sendPacket.i32BountyHuntKind = 0;
        sendPacket.i16BountyHuntPage = 0;
        sendPacket.Babel_FloorType = 3;
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, sendPacket);
    }

    bool isCheckHiddenStageChallenge()
    {
        // Passing requires positive held points, a floor above 0, and held points at least equal
        // to the entry cost for the current IsBabelClear result. Example: with 5 points, a cost of
        // 6 fails with a warning, while a cost of 5 passes.
        long n64MyPoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.BABEL_BOSS_MAIN_POINT);

        if (0 >= n64MyPoint)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"),
                                            SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
            return false;
        }

        short floor = GetSelectHiddenStage_Floor();
        // A floor of 0 or less fails without a warning message.
        if (0 >= floor)
            return false;

        bool isToday = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsBabelClear(floor, 0, 3);
        if (!isToday)
        {
            if (NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(floor).i16HiddenEnterPoint > n64MyPoint)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"),
                                            SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
                return false;
            }
        }
        else
        {
            if (NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(floor).i16HiddenPartyEnterPoint > n64MyPoint)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"),
                                            SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
                return false;
            }
        }

        return true;
    }

    // 본던에 사용되는 포인트 정보
    private void SetBabelHiddenPoint()
    {
        int point_Default = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.LIMIT_BABEL_BOSS_HIDDEN);
        long n64MyPoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.BABEL_BOSS_MAIN_POINT);
        string StrPoint = string.Empty;
        // The label shows held points over the limit constant.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref StrPoint,
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("568"),
                    "Count", n64MyPoint,
                    "Count2", point_Default);

        m_Label_Hiddenboss.SetText(StrPoint);

        // At zero or fewer points the gauge is hidden rather than sized to zero width.
        if (n64MyPoint > 0)
        {
            float fGauagePerc = 0.0f;
            // Example: 3 points against a limit of 10 gives 0.3, so the gauge width is 377 × 0.3 =
            // 113.1.
            fGauagePerc = (float)n64MyPoint / (float)point_Default;
            m_DT_GAUGE.SetSize(HIDDENGAUGE_WIDTH * fGauagePerc, m_DT_GAUGE.GetSize().y);
            m_DT_GAUGE.Visible = true;
        }
        else
            m_DT_GAUGE.Visible = false;
    }
	#endregion
}
