/*
 * Shows the boss details for the current abyss floor before a battle and sends the battle-start
 * request when the ready button is pressed. Init reads the floor from SoldierBatch, looks up that
 * floor's data and fills the title, boss, tip, item-limit and HP labels. The ready button runs
 * OnBtnStartBattle, which counts usable placements through IsValidBattlePos and may ask for
 * confirmation. It then goes through SaveSlotBatch to the slot-batch check, which calls back into
 * StartBabelAbyssBattle to build and send the packet. SetComponent must run before Init, because
 * Init writes to the controls it looks up.
 */
using UnityEngine;

using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class BabelAbyss_BattleInfo : Form
{
    private Label m_label_title;
    private Label m_Label_BossName;
    private DrawTexture m_DrawTexture_character;
    private Label m_Label_Tip;
    private Label m_Label_BossHp;
    private Button m_button_Ready;
    private Label m_LB_ItemLimit;
    /// <summary>
    /// Floor taken from SoldierBatch in Init; the start packet reads the floor again from
    /// SoldierBatch rather than from this field.
    /// </summary>
    private Int16 m_i16Floor;

    public BabelAbyss_BattleInfo()
    {
    }
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelAbyss/DLG_BaBelAbyssBattleInfo", G_ID.DLG_BaBelAbyssBattleInfo, false);
        ShowSceneType = FormsManager.FORM_TYPE_MAIN;
    }

    public override void SetComponent()
    {
        m_label_title = GetControl("label_title") as Label;
        m_Label_BossName = GetControl("Label_BossName") as Label;
        m_DrawTexture_character = GetControl("DrawTexture_character") as DrawTexture;
        m_Label_Tip = GetControl("Label_Tip") as Label;
        m_Label_BossHp = GetControl("Label_BossHp") as Label;
        m_button_Ready = GetControl("button_Ready") as Button;
        m_button_Ready.AddValueChangedDelegate(this.OnBtnStartBattle);
        m_LB_ItemLimit = GetControl("LB_ItemLimit") as Label;

        // Aligns the form's right edge with the screen's right edge; for example, a 1280-wide
        // camera and a 400-wide form give x = 880.
        SetLocation(GUICamera.width - GetSize().x, GetLocationY());
        DonotDepthChange(1005.0f);
    }

    public void Init()
    {
        m_i16Floor = SoldierBatch.BABELABYSSINFO.GetFloor();
        BabelAbyss_Info _AbyssInfo = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssInfo(m_i16Floor);
        // With no data for the floor the dialog closes at once, and no label is filled.
        if (_AbyssInfo == null) { OnClose(); return; }
        m_label_title.SetText("");

        m_DrawTexture_character = GetControl("DrawTexture_character") as DrawTexture;
        string text = string.Empty;

        NrCharKindInfo characterInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(_AbyssInfo.m_strBossCharCode);

        if (characterInfo != null)
        {
            text = characterInfo.GetName();
            m_DrawTexture_character.SetTexture(eCharImageType.SLOT, characterInfo.GetCharKind());
        }

        m_Label_BossName.SetText(text);
        text = string.Empty;



        // The tip is written only when the floor has an explanation text id and the boss kind
        // resolved; otherwise Label_Tip keeps whatever it held before.
        if (_AbyssInfo.m_nExplain > 0 && characterInfo != null)
        {
            string format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_AbyssInfo.m_nExplain.ToString());
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format,
                                                                    "targetname", characterInfo.GetName());
            m_Label_Tip.SetText(text);
        }
        text = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4498"),
                                                                "item", NrTSingleton<ItemManager>.Instance.GetWeaponTypeName(_AbyssInfo.m_eWeaponType));
        m_LB_ItemLimit.SetText(text);
        if (_AbyssInfo.m_nBossMaxHp > 0)
        {
            string format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1808");
            // Both placeholders receive the boss's maximum HP.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "count1", ANNUALIZED.Convert(_AbyssInfo.m_nBossMaxHp),
                                                            "count2", ANNUALIZED.Convert(_AbyssInfo.m_nBossMaxHp));
        }
        m_Label_BossHp.SetText(text);
    }



    public void OnBtnStartBattle(IUIObject obj)
    {
        // The start button does nothing but post a notice unless the batch mode maps to the abyss
        // room type.
        eBATTLE_ROOMTYPE _RoomType = SoldierBatch.GetBatchModeRoomType(SoldierBatch.SOLDIER_BATCH_MODE);

        if (eBATTLE_ROOMTYPE.BABELABYSS != _RoomType)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("672"));
            return;
        }
        clTempBattlePos[] TempBattlePosInfo = SoldierBatch.SOLDIERBATCH.GetTempBattlePosInfo();
        Int32 nTotalSolCnt = 0;
        // Scans the first 15 placement entries, so the array returned above must hold at least 15
        // elements.
        for (int i = 0; i < 15; i++)
        {
            if (IsValidBattlePos(TempBattlePosInfo[i]))
                nTotalSolCnt++;
        }

        // Zero usable soldiers, or more than five, ends the click silently with no message.
        if (nTotalSolCnt <= 0 || nTotalSolCnt > 5)
            return;



        string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94");
        string format;
        string strContext = string.Empty;
        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        // With one to four soldiers the player must confirm; YES goes on to SaveSlotBatch. For
        // example, three placements fill currentnum 3 and maxnum 5. A full team of five skips the
        // box.
        if (nTotalSolCnt < 5)
        {
            format = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("147");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContext, format,
                                                                    "currentnum", nTotalSolCnt,
                                                                    "maxnum", 5);
            msgBoxUI.SetMsg(new YesDelegate(this.SaveSlotBatch), null,
                                                 strText, strContext,
                                                 eMsgType.YES_NO, 2);
        }
        else
        {
            SaveSlotBatch(null);
        }
    }

    private void SaveSlotBatch(object obj)
    {
        // Hands StartBabelAbyssBattle to the slot-batch check as its callback, so the packet is
        // built only when that check invokes it.
        SoldierBatch.SOLDIERBATCH.SLOTBATCH.CheckSlotStartBattle(StartBabelAbyssBattle);
    }

    private void StartBabelAbyssBattle(object obj)
    {
        GS_BABELABYSS_START_REQ kNetStartPacket = new GS_BABELABYSS_START_REQ();
        kNetStartPacket.i32RoomIndex = SoldierBatch.BABELABYSSINFO.GetRoomIndex();
        kNetStartPacket.i16Floor = SoldierBatch.BABELABYSSINFO.GetFloor();
        clTempBattlePos[] TempBattlePosInfo = SoldierBatch.SOLDIERBATCH.GetTempBattlePosInfo();
        // Copies the valid entries from all 15 placement slots into the packet's five places, as
        // the count above scanned all 15.
        int nPacketIdx = 0;
        for (int i = 0; i < 15 && nPacketIdx < 5; i++)
        {
            if (!IsValidBattlePos(TempBattlePosInfo[i]))
                continue;
            kNetStartPacket.i64SolID[nPacketIdx] = TempBattlePosInfo[i].m_nSolID;
            kNetStartPacket.i8BattlePos[nPacketIdx] = TempBattlePosInfo[i].m_nBattlePos;
            nPacketIdx++;
        }

        #region 편성 조합 버프 계산
        // The combination key comes from the last slot started in abyss mode. When
        // SoldierBatch.SOLDIERBATCH exists, the user's selection for that slot is used; otherwise
        // the key recorded for the most recent abyss battle start is used.
        Int32 nSeletSlotBatch = SoldierBatch_SlotBatch.GetLastStartSlot(eSOLDIER_BATCH_MODE.MODE_BABELABYSS);
        if (SoldierBatch.SOLDIERBATCH != null)
        {
            kNetStartPacket.i32CombinationUnique = NrTSingleton<SolCombination_BatchSelectInfoManager>.Instance.GetUserSelectedUniqeKey(nSeletSlotBatch);
        }
        else
        {
            kNetStartPacket.i32CombinationUnique = NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.GetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.BABELABYSS, nSeletSlotBatch);
        }
        #endregion

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELABYSS_START_REQ, kNetStartPacket);
    }

    /// <summary>
    /// A placement counts only if it is non-null and has a positive soldier id, character kind and
    /// battle position. The soldier, looked up in the player's own list, must also get NONE from
    /// the abyss-mode exclusion check. Both the count and the packet fill rely on this same test,
    /// so they agree.
    /// </summary>
    public bool IsValidBattlePos(clTempBattlePos pos)
    {
        if (pos == null ||
            0 >= pos.m_nSolID ||
            0 >= pos.m_nCharKind ||
            0 >= pos.m_nBattlePos)
        {
            return false;
        }

        NkSoldierInfo pSolInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(pos.m_nSolID);
        if (GAME.eCanNotBatchResult.NONE != SoldierBatch_SolList.IsNotExcludeSol(pSolInfo, eSOLDIER_BATCH_MODE.MODE_BABELABYSS))
            return false;

        return true;
    }



    public override void OnClose()
    {
        base.OnClose();
    }
}
