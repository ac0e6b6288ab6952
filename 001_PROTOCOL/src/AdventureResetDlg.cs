/*
 * Lets the player reset the play count of one hard-mode adventure quest by paying either a regular
 * item or a ticket item. InitializeComponent loads the layout and SetComponent binds the controls,
 * so SetData must come after both because it reads the checkbox and labels. SetData stores the
 * mode and quest, shows the cost and how many resets are left, and decides whether the reset
 * button is enabled. SetNeedItem runs from SetData and from the checkbox handler; it shows the
 * cost of the next reset and saves the checkbox choice in AdventureManager. OnClickReset checks
 * the item count and both limits again before it sends the reset request packet.
 */
using PROTOCOL;
using UnityEngine;
using UnityForms;

public class AdventureResetDlg : Form
{
    //! 도움 버튼 리소스
    Button m_btHelp = null;
    //! 확인 버튼 리소스
    Button m_btReset = null;
    //! 취소 버튼 리소스
    Button m_btCancel = null;
    //! VIP 레벨 리소스
    Label m_lbVipLevel = null;
    //! 초기화 가능 횟수 리소스
    Label m_lbResetCount = null;
    //! 필요 아이템 개수 리소스
    Label m_lbNeedItemCount = null;
    //! 이용권 아이템 개수 리소스
    Label m_lbChargeItemCount = null;
    //! 충전 아이템 사용 체크 박스 리소스
    CheckBox m_cbUseChargeItem = null;
    //! VIP 마크 리소스
    DrawTexture m_dtVipMark = null;
    //! 아이템 텍스쳐 리소스
    DrawTexture m_dtNeedItem = null;

    //! 모험 모드 타입
    GAME.eADVENTURE_MODE m_eAdventureMode = GAME.eADVENTURE_MODE.eADVENTURE_MODE_MAX;
    //! 모험 유니크 번호
    int m_i32QuestUnique = 0;


    //! 리셋 메뉴 설정
    public override void InitializeComponent()
    {
        Form frm = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "QuestList/DLG_ResetBox", G_ID.ADVENTURE_RESET_DLG, false);
        ShowBlackBG(0.5f);
        DonotDepthChange(GetLocationZ() - NrTSingleton<AdventureManager>.Instance.ModeChageDepth); // 모험모드일경우 depth가 변경(changedepth) --> 방향키에의해 선택시 복잡 하므로 변경되지 않도록 설정함
        SetScreenCenter();
    }

    //! 리셋 메뉴 컴포넌트 설정
    public override void SetComponent()
    {
        // With no character info, no control is looked up or wired, so every control field keeps
        // its null default.
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        // 리소스 정리
        m_dtVipMark = GetControl("DT_VIPMark") as DrawTexture;
        m_dtNeedItem = GetControl("DT_SoulGem") as DrawTexture;

        m_lbVipLevel = GetControl("LB_Lv") as Label;
        m_lbResetCount = GetControl("LB_Count") as Label;
        m_lbNeedItemCount = GetControl("LB_SoulGem") as Label;
        m_lbChargeItemCount = GetControl("LB_Ticket") as Label;

        // The raw VIP sub-data value is turned into a level through the VIP table. The same byte
        // picks the icon path and fills the "level" parameter of the label text.
        byte i32VipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.eCS_VIP));
        m_dtVipMark.SetTextureFromBundle(string.Format("UI/etc/{0}", NrTSingleton<NrVipSubInfoManager>.Instance.GetIconPath(i32VipLevel)));
        string szMsg = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szMsg, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2790"), "level", i32VipLevel });
        m_lbVipLevel.SetText(szMsg);

        m_btHelp = GetControl("Btn_VIP") as Button;
        m_btHelp.AddValueChangedDelegate(OnClickHelp);

        m_btReset = GetControl("Button_ok") as Button;
        m_btReset.AddValueChangedDelegate(OnClickReset);
        // The reset button starts disabled, and only SetData can turn it on.
        m_btReset.controlIsEnabled = false;

        m_btCancel = GetControl("Button_Cancel") as Button;
        m_btCancel.AddValueChangedDelegate(OnClickCancel);

        m_cbUseChargeItem = GetControl("CB_Ticket_Use") as CheckBox;
        // Restores the payment choice that SetNeedItem last saved in AdventureManager: 1 means
        // checked, 0 means unchecked.
        int iCheckState = NrTSingleton<AdventureManager>.Instance.GetUseResetItem() ? 1 : 0;
        m_cbUseChargeItem.SetCheckState(iCheckState);
        m_cbUseChargeItem.AddValueChangedDelegate(OnClickUseChargeItem);
    }

    //! 데이터 세팅
    public void SetData(GAME.eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        // Only a mode below MAX passes this test. After it, only hard mode with a positive quest
        // unique is accepted. Any other input returns early and leaves the stored mode, quest and
        // labels as they were.
        if (0 > (byte)_eAdventureMode || (byte)GAME.eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (byte)_eAdventureMode)
            return;
        if (_eAdventureMode != GAME.eADVENTURE_MODE.eADVENTURE_MODE_HARD)
            return;
        if (0 >= _i32QuestUnique)
            return;

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        m_eAdventureMode = _eAdventureMode;
        m_i32QuestUnique = _i32QuestUnique;

        // This call must come after the two fields above are set, because SetNeedItem looks up the
        // play info with them.
        SetNeedItem(m_cbUseChargeItem.IsChecked());

        int i32MaxResetCount = NrTSingleton<AdventureManager>.Instance.GetMaxResetCount();
        // The usable count is the maximum minus the resets already used. For example, with a
        // maximum of 3 and ui8ResetCount 1, the label shows 2 of 3. With no play info record, the
        // full maximum is shown.
        int i32UsableResetCount = i32MaxResetCount;

        GAME.USER_ADVENTURE_PLAY_INFO stPlayInfo = kMyCharInfo.GetPlayerAdventure_PlayInfo((byte)m_eAdventureMode, m_i32QuestUnique);
        if (stPlayInfo != null)
        {
            i32UsableResetCount -= stPlayInfo.ui8ResetCount;
        }

        string szMsg = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szMsg, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("523"), "count1", i32UsableResetCount, "count2", i32MaxResetCount });
        m_lbResetCount.SetText(szMsg);

        // 모험 횟수 초과면 리셋버튼을 활성화 시킴
        m_btReset.controlIsEnabled = NrTSingleton<AdventureManager>.Instance.IsPlayCountOver(m_eAdventureMode, m_i32QuestUnique, 1);
        // The button is enabled only if IsPlayCountOver said so, and it stays enabled only while
        // at least one reset is left. At zero or below it is disabled, and the count label gets
        // the color prefix from text "1401".
        if (m_btReset.controlIsEnabled)
        {
            if (0 < i32UsableResetCount)
            {
                m_btReset.controlIsEnabled = true;
            }
            else
            {
                m_btReset.controlIsEnabled = false;
                m_lbResetCount.Text = NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + m_lbResetCount.Text;
            }
        }
    }

    //! 도움 버튼 클릭 이벤트
    void OnClickHelp(IUIObject _Obj)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        byte i32VipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.eCS_VIP));
        // IsVipChina picks which VIP info dialog opens; both dialogs get the same level and false.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsVipChina())
        {
            China_VipInfo_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHINA_VIPINFO_DLG) as China_VipInfo_DLG;
            if (dlg != null)
            {
                dlg.Set_Level(i32VipLevel, false);
            }
        }
        else
        {
            VipInfoDlg dlg = (VipInfoDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.VIPINFO_DLG);
            if (null != dlg)
                dlg.SetLevel(i32VipLevel, false);
        }
    }

    //! 리셋 버튼 클릭 이벤트
    void OnClickReset(IUIObject _Obj)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        GAME.USER_ADVENTURE_PLAY_INFO stPlayInfo = kMyCharInfo.GetPlayerAdventure_PlayInfo((byte)m_eAdventureMode, m_i32QuestUnique);
        if (null == stPlayInfo)
            return;
        // The cost table is keyed by the number of the next reset. A quest with 0 resets used
        // reads row 1.
        ADVENTURE_HARD_RESET_INFO kAdventureHardResetInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureHardResetInfo(stPlayInfo.ui8ResetCount + 1);
        if (null == kAdventureHardResetInfo)
            return;

        // When the box is unchecked, the regular item's unique and count are checked; when it is
        // checked, the ticket item's are. If the player has too few, a notify message is shown and
        // nothing is sent.
        if (m_cbUseChargeItem.IsChecked() == false)
        {
            int i32CurNeedItemCount = NkUserInventory.GetInstance().Get_First_ItemCnt(kAdventureHardResetInfo.i32NeedItemUnique);
            if (i32CurNeedItemCount < kAdventureHardResetInfo.i32NeedItemCount)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("910"), SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
                return;
            }
        }
        else
        {
            int i32CurChargeItemCount = NkUserInventory.GetInstance().Get_First_ItemCnt(kAdventureHardResetInfo.i32ChargeItemUnique);
            if (i32CurChargeItemCount < kAdventureHardResetInfo.i32ChargeItemCount)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1190"), SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
                return;
            }
        }

        // 하루 플레이 횟수를 모두 사용했을 경우
        int i32DailyMaxPlayCount = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_HARD_PLAYCOUNT);
        // The request goes ahead only once the play count has reached the daily maximum constant.
        // For example, with a maximum of 3 and 2 plays, it returns without any message.
        if (i32DailyMaxPlayCount > stPlayInfo.ui8PlayCount)
        {
            return;
        }

        //! 최대 리셋 횟수를 넘겨서는 안된다
        int i32MaxResetCount = NrTSingleton<AdventureManager>.Instance.GetMaxResetCount();
        // It also stops without a message when the reset count has already reached the maximum.
        if (i32MaxResetCount <= stPlayInfo.ui8ResetCount)
        {
            return;
        }

        // 초기화 요청
        PROTOCOL.GAME.GS_ADVENTURE_RESET_PLAY_COUNT_REQ kPacket = new PROTOCOL.GAME.GS_ADVENTURE_RESET_PLAY_COUNT_REQ();
        kPacket.i32QuestUnique = m_i32QuestUnique;
        kPacket.ui8Difficulty = (byte)m_eAdventureMode;
        // The checkbox state at click time tells the request which item to use for payment.
        kPacket.bIsUseChargeItem = m_cbUseChargeItem.IsChecked();
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ADVENTURE_RESET_PLAY_COUNT_REQ, kPacket);
    }

    //! 취소 버튼 클릭 이벤트
    void OnClickCancel(IUIObject _Obj)
    {
        // The form is closed through FormsManager by its ID, not on the form itself.
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENTURE_RESET_DLG);
    }

    //! 이용권 아이템 사용 클릭 이벤트
    void OnClickUseChargeItem(IUIObject _Obj)
    {
        SetNeedItem(m_cbUseChargeItem.IsChecked());
    }

    //! 필요 아이템 셋팅
    //! \param	소울젬 or 이용권 사용
    void SetNeedItem(bool _bIsUseChargeItem)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        // With no play info, the reset count is taken as 0, so the cost of the first reset is
        // shown.
        byte ui8ResetCount = 0;
        GAME.USER_ADVENTURE_PLAY_INFO stPlayInfo = kMyCharInfo.GetPlayerAdventure_PlayInfo((byte)m_eAdventureMode, m_i32QuestUnique);
        if (null != stPlayInfo)
        {
            ui8ResetCount = stPlayInfo.ui8ResetCount;
        }

        if (_bIsUseChargeItem)
        {
            // The texture follows the checkbox even when no cost row is found below.
            m_dtNeedItem.SetTexture("Win_I_AdTicket_01");
        }
        else
        {
            m_dtNeedItem.SetTexture("WIN_I_SoulGem");
        }

        ADVENTURE_HARD_RESET_INFO kAdventureHardResetInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureHardResetInfo(ui8ResetCount + 1);
        if (null == kAdventureHardResetInfo)
        {
            // With no cost row, only the cost label is cleared; the ticket count label keeps its
            // earlier text.
            m_lbNeedItemCount.Text = string.Empty;
        }
        else
        {
            // The ticket count label always shows the ticket item held, whichever payment is
            // chosen.
            int i32HaveTicketCount = NkUserInventory.instance.GetItemCnt(kAdventureHardResetInfo.i32ChargeItemUnique);
            m_lbChargeItemCount.Text = i32HaveTicketCount.ToString();

            int i32NeedItemCount = 0;
            if (_bIsUseChargeItem)
            {
                i32NeedItemCount = kAdventureHardResetInfo.i32ChargeItemCount;
            }
            else
            {
                i32NeedItemCount = kAdventureHardResetInfo.i32NeedItemCount;
            }
            m_lbNeedItemCount.Text = i32NeedItemCount.ToString();
        }

        // The choice is saved so that the next SetComponent restores the checkbox to the same
        // state.
        NrTSingleton<AdventureManager>.Instance.SetUseResetItem(_bIsUseChargeItem);
    }
}
