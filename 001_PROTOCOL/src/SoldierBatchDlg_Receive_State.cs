/*
 * Handles server acknowledgements for the soldier formation dialog and holds the rules that differ
 * by batch mode. The two battle-position handlers turn each position ack into a dragged record and
 * a hit record and pass both to ReceiveBatchSolInfo. Initialize must run first: it stores the
 * current mode and then runs the Init and Set steps in a fixed order. The count and limit helpers
 * work from m_lstBatchSolData and from party size, and IsBattleReady uses them to decide whether a
 * confirmation box is needed. CloseBatch resets the shared SoldierBatch and Battle static state
 * and, when not in battle, sends the leave request for the mode.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityForms;

public partial class SoldierBatchDlg : Form
{
    /// <summary>
    /// Builds a record for the moving soldier (the Move fields) and one for the soldier already at
    /// the target position. It passes them to ReceiveBatchSolInfo with the hit record before the
    /// drag record, so the argument order matters.
    /// </summary>
    public void ReceiveBatchSolInfoFromRaid(GS_MYTHRAID_BATTLEPOS_SET_ACK _Ack)
    {
        NkSoldierInfo kDragSolInfo = this.GetDummySolInfo(_Ack.nMovePersonID, _Ack.nMoveSolID, _Ack.nMoveCharKind, _Ack.nMoveCostumeUnique, _Ack.nMoveFlyLevel, _Ack.nMoveFightPower, _Ack.i64MoveDemiGodFightPower, _Ack.bMoveCostumeOn);
        NkSoldierInfo kHitSolInfo = this.GetDummySolInfo(_Ack.nPersonID, _Ack.nSolID, _Ack.nCharKind, _Ack.nCostumeUnique, _Ack.nFlyLevel, _Ack.nFightPower, _Ack.i64DemiGodFightPower, _Ack.bCostumeOn);
        SoldierBatchDlg.BatchSolData dragBatchData = this.GetDummyBatchData(_Ack.nMovePersonID, _Ack.nMoveBattlePos, kDragSolInfo);
        SoldierBatchDlg.BatchSolData hitBatchData = this.GetDummyBatchData(_Ack.nPersonID, _Ack.nBattlePos, kHitSolInfo);
        this.ReceiveBatchSolInfo(_Ack.nType, hitBatchData, dragBatchData);
    }

    /// <summary>
    /// Same conversion as the raid handler, but for the Babel Tower ack, whose fly-level fields are
    /// named nFlyCharLevel and nMoveFlyCharLevel.
    /// </summary>
    public void ReceiveBatchSolInfoFromBabelTower(GS_BABELTOWER_BATTLEPOS_SET_ACK _Ack)
    {
        NkSoldierInfo kDragSolInfo = this.GetDummySolInfo(_Ack.nMovePersonID, _Ack.nMoveSolID, _Ack.nMoveCharKind, _Ack.nMoveCostumeUnique, _Ack.nMoveFlyCharLevel, _Ack.nMoveFightPower, _Ack.i64MoveDemiGodFightPower, _Ack.bMoveCostumeOn);
        NkSoldierInfo kHitSolInfo = this.GetDummySolInfo(_Ack.nPersonID, _Ack.nSolID, _Ack.nCharKind, _Ack.nCostumeUnique, _Ack.nFlyCharLevel, _Ack.nFightPower, _Ack.i64DemiGodFightPower, _Ack.bCostumeOn);
        SoldierBatchDlg.BatchSolData dragBatchData = this.GetDummyBatchData(_Ack.nMovePersonID, _Ack.nMoveBattlePos, kDragSolInfo);
        SoldierBatchDlg.BatchSolData hitBatchData = this.GetDummyBatchData(_Ack.nPersonID, _Ack.nBattlePos, kHitSolInfo);
        this.ReceiveBatchSolInfo(_Ack.nType, hitBatchData, dragBatchData);
    }

    public void ReceiveGuardianAngelSlect(GS_MYTHRAID_GUARDIANSELECT_ACK _ACK)
    {
        // Without the local character there is no way to tell whether the ack is about this
        // player, so the ack is dropped.
        NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (charInfo == null)
        {
            return;
        }
        // An ack for a person who is not in the local party table is ignored, and the selection
        // dialog stays open.
        SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetDataByPersonID(_ACK.i64PersonID);
        if (data == null)
        {
            return;
        }
        // The selection dialog is closed first, so the branch below reopens a fresh instance
        // instead of reusing the old one.
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MYTHRAID_GUARDIANSELECT_DLG);
        // Slot 0 of arrETC holds the guardian unique for each party member; the later loops and
        // CloseBatch read it from there.
        data.arrETC[0] = (int)_ACK.i16SelectedGuardianUnique;
        // A negative selection for the local player reopens the selection dialog. For example, if
        // the ack carries -1 and my PersonID, the dialog reloads with every other member's current
        // pick. Any other case falls through to the face refresh below.
        if (0L > (long)((int)_ACK.i16SelectedGuardianUnique) && _ACK.i64PersonID == charInfo.m_PersonID)
        {
            MythRaid_GuardianSelect_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTHRAID_GUARDIANSELECT_DLG) as MythRaid_GuardianSelect_DLG;
            // Fills the new dialog with each occupied slot (PersonID above 0) whose stored
            // guardian is 0 or more. Members who hold a negative value are left out.
            for (int i = 0; i < this.m_PartyInfoData.GetMaxCount(); i++)
            {
                SoldierBatchDlg.PartyUserData tmp = this.m_PartyInfoData.GetData(i);
                if (tmp != null)
                {
                    if (0L < tmp.i64PersonID)
                    {
                        short i16GuardianUnique = (short)tmp.arrETC[0];
                        if (0 <= i16GuardianUnique)
                        {
                            dlg.InsertUserGuardianData(i16GuardianUnique, TKString.NEWString(tmp.arrCharName));
                        }
                    }
                }
            }
            // Returns so the face refresh below is skipped while the local player is choosing
            // again.
            dlg.Show();
            return;
        }
        // Redraws the guardian face for every occupied slot with a non-negative guardian. Slots
        // whose unique has no table entry, or that have no control, keep their old image.
        for (int j = 0; j < this.m_PartyInfoData.GetMaxCount(); j++)
        {
            SoldierBatchDlg.PartyUserData tmp2 = this.m_PartyInfoData.GetData(j);
            if (tmp2 != null)
            {
                if (0L < tmp2.i64PersonID)
                {
                    short i16GuardianUnique2 = (short)tmp2.arrETC[0];
                    if (0 <= i16GuardianUnique2)
                    {
                        MYTHRAID_GUARDIANANGEL_INFO infoByUnique = NrTSingleton<NrBaseTableManager>.Instance.GetMythRaidGuardAngelInfo(i16GuardianUnique2);
                        if (infoByUnique != null)
                        {
                            SoldierBatchDlg.PartyUserControl partyUserControl = this.m_PartyInfoData.GetControl(j);
                            if (partyUserControl != null)
                            {
                                partyUserControl.dtGuardianFace.SetTextureFromUISoldierBundle(eCharImageType.SMALL, infoByUnique.IMAGE);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses one of two notify texts by the new flag, posts it as a system message, then applies
    /// the state through SetAutoBattle.
    /// </summary>
    public void ReceiveAutoBattle(bool _bIsAutoBattle)
    {
        string text = (!_bIsAutoBattle) ? NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("524") : NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("523");

        Main_UI_SystemMessage.ADDMessage(text);
        this.SetAutoBattle(_bIsAutoBattle);
    }

    /// <summary>
    /// Shows the unread-chat marker only while the chat dialog is closed, because an open dialog
    /// already displays the new message.
    /// </summary>
    public void ReceiveNewChat()
    {
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MYTHRAID_CHAT_DLG))
        {
            return;
        }
        this.m_bxChatNotify.Visible = true;
    }

    /// <summary>
    /// Only in guild boss makeup mode, and only while the help label is showing, does this replace
    /// the help text with the name of another guild member who started a battle. The guards stop on
    /// the first mismatch.
    /// </summary>
    public void StartDifferentBattleFromGuildBoss(GS_NEWGUILD_BOSS_STARTBATTLE_ACK _Ack)
    {
        if (this.m_eCurBatchMode != eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP)
        {
            return;
        }
        if (!this.m_lbBatchHelp.Visible)
        {
            return;
        }
        // objKey is an object, so the type test comes before the unboxing cast; a value of any
        // other type would make the cast throw.
        if (!(this.m_BatchExData.objKey is short))
        {
            return;
        }
        // Only a battle on the floor this dialog is set up for counts. For example, objKey
        // (short)3 with an ack for floor 3 passes, and floor 4 returns.
        if ((short)this.m_BatchExData.objKey != _Ack.i16Floor)
        {
            return;
        }
        // The local player's own battle start is ignored, so the label only ever names someone
        // else.
        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID == _Ack.i64PersonID)
        {
            return;
        }
        NewGuildMember memberInfoFromPersonID = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromPersonID(_Ack.i64PersonID);
        if (memberInfoFromPersonID == null)
        {
            return;
        }
        string text = string.Empty;
        // Fills the targetname parameter of interface text 1963 with the member's character name;
        // text starts empty and receives the result by ref.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1963"),
                "targetname",
                memberInfoFromPersonID.GetCharName()
            });
        this.m_lbBatchHelp.Text = text;
    }

    /// <summary>
    /// Sets the dialog up for one mode. It returns false when the mode has no grid size entry,
    /// before anything is cleared, or when building the grid fails. Then it publishes the mode and
    /// runs every Init and Set step in a fixed order that later steps rely on.
    /// </summary>
    private bool Initialize(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        if (!this.m_dicGridSize.ContainsKey(_eBatchMode))
        {
            return false;
        }
        // The grid controls and the condition lists are cleared before the resize and rebuild, so
        // entries from a previous mode do not carry over.
        this.m_dicGridControl.Clear();
        this.m_lstBatchCondition.Clear();
        this.m_lstUserListCondition.Clear();
        this.ChangeGridSize(_eBatchMode);
        if (!this.MakeGrid(_eBatchMode))
        {
            return false;
        }
        // The mode is stored only after the grid is built, so a failed MakeGrid leaves the
        // previous mode in place.
        this.m_eCurBatchMode = _eBatchMode;
        SoldierBatch.SOLDIER_BATCH_MODE = this.m_eCurBatchMode;
        // The static SoldierBatch mode reports MODE_MYTHRAID for the demigod variant, while
        // m_eCurBatchMode keeps MODE_MYTHRAID_DEMIGOD for the rules in this dialog.
        if (this.m_eCurBatchMode == eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD)
        {
            SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
        }
        eSOLDIER_BATCH_MODE eCurBatchMode = this.m_eCurBatchMode;
        switch (eCurBatchMode)
        {
        case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
        case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
        case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
        case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
        case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
        case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
        case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
        case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
        case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
        case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
        {
            // For these modes, the batch-enter direction is shown and this form is hidden instead
            // of being displayed straight away.
            DirectionDLG directionDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
            directionDLG.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BATCHENTER, 0);
            base.Hide();
            break;
        }
        }
        this.SetGridDisable(this.m_eCurBatchMode);
        // The friend soldier count is refreshed only for the friend-battle modes. The friend limit
        // in GetMaxBatchCount reads it only for those same modes, so a stale value from another
        // mode is never used.
        bool flag = this.IsUseFriendBattle(this.m_eCurBatchMode);
        if (flag)
        {
            this.m_i32UserFriendSolCount = SoldierBatch_SolList.GetAllTypeFriendSolList().Count;
        }
        // Layers 1 and 2 are exclusive: the friend layer replaces the plain user layer in
        // friend-battle modes. Layer 6 always starts hidden.
        base.SetShowLayer(1, !flag, true);
        base.SetShowLayer(2, flag, true);
        base.SetShowLayer(5, this.IsUsePartyInfo(this.m_eCurBatchMode), true);
        base.SetShowLayer(4, this.IsUseMonsterInfo(this.m_eCurBatchMode), true);
        base.SetShowLayer(6, false, true);
        this.InitPartyInfo(this.m_eCurBatchMode);
        this.InitMonsterInfo(this.m_eCurBatchMode);
        this.SetBatchSoldierCondition(this.m_eCurBatchMode);
        this.SetUserSoldierListCondition(this.m_eCurBatchMode);
        this.InitSlotInfo(this.m_eCurBatchMode);
        this.InitBatchData(_eBatchMode);
        this.InitDifferentBatchSolInfo(_eBatchMode);
        this.InitBatchSolInfo(this.m_eCurBatchMode);
        this.InitDragSolInfo(this.m_eCurBatchMode);
        this.InitCombinationInfo(this.m_eCurBatchMode);
        this.InitFunctionButton(this.m_eCurBatchMode);
        this.SetUserSoldierList(this.m_eCurBatchMode, this.m_eCurSolType);
        this.UpdateBatchSolderETC();
        this.UpdatePartyUserControl();
        return true;
    }

    /// <summary>
    /// Returns true only when battle can start without asking the player. An empty formation posts
    /// a message, and a short or changed formation opens a confirmation box; both return false. If
    /// a message box is already open, neither prompt is built and the method returns true.
    /// </summary>
    private bool IsBattleReady(bool _bIsLeader)
    {
        List<SoldierBatchDlg.BatchSolData> nonEmptyBatchSolDataList = this.GetNonEmptyBatchSolDataList();
        if (0 >= nonEmptyBatchSolDataList.Count)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("181"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            return false;
        }
        NoDelegate noDelegate;
        YesDelegate yesDelegate;
        // The leader's answer goes to the battle-start handler and a member's answer to the ready
        // handler. Yes and no share one method, and the state value passed with each button tells
        // the two answers apart.
        if (_bIsLeader)
        {
            noDelegate = new NoDelegate(this.OnClickBattleStartFromMsgBox);
            yesDelegate = new YesDelegate(this.OnClickBattleStartFromMsgBox);
        }
        else
        {
            noDelegate = new NoDelegate(this.OnClickBattleReadyFromMsgBox);
            yesDelegate = new YesDelegate(this.OnClickBattleReadyFromMsgBox);
        }
        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if (msgBoxUI == null)
        {
            // Asks for confirmation when fewer soldiers are placed than the mode allows. For
            // example, 6 placed with a limit of 9 fills message 147 with currentnum 6 and maxnum
            // 9, and only Yes carries the shortage state.
            int maxBatchCount = this.GetMaxBatchCount(this.m_eCurBatchMode);
            if (maxBatchCount > nonEmptyBatchSolDataList.Count)
            {
                string text = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("147"),
						"currentnum",
						nonEmptyBatchSolDataList.Count,
						"maxnum",
						maxBatchCount
					});
                msgBoxUI = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI);
                msgBoxUI.SetMsg(new YesDelegate(yesDelegate), SoldierBatchDlg.eBATTLE_READY_STATE.eBATTLE_READY_STATE_SOLDIER_SHORTAGE, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"), text, eMsgType.YES_CANCEL, 2);
                msgBoxUI.Show();
                return false;
            }
        }
        // The form is looked up again because the shortage branch may have been skipped. This
        // second prompt appears only if no box is open and the batch info has changed.
        msgBoxUI = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI);
        if (msgBoxUI == null && this.IsChanageBatchSolInfo())
        {
            string text2 = string.Empty;
            // m_i32CurSlotIDX is zero-based, so the slot number shown to the player is one higher.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("383"),
					"count",
					this.m_i32CurSlotIDX + 1
				});
            msgBoxUI = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI);
            // Unlike the shortage prompt, this one wires No as well: Yes sends the batch-change
            // state and No the force state.
            msgBoxUI.SetMsg(new YesDelegate(yesDelegate), SoldierBatchDlg.eBATTLE_READY_STATE.eBATTLE_READY_STATE_BATCH_CHANGE, noDelegate, SoldierBatchDlg.eBATTLE_READY_STATE.eBATTLE_READY_STATE_FORCE, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"), text2, eMsgType.YES_CANCEL);
            msgBoxUI.Show();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Mine and Kings War makeup always count as military. Monster War counts only when _bIsOnlyPVP
    /// is false, and every call in this class passes true.
    /// </summary>
    private bool IsMilitaryBatchMode(eSOLDIER_BATCH_MODE _eBatchMode, bool _bIsOnlyPVP)
    {
        eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
        switch (eSOLDIER_BATCH_MODE)
        {
        case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
        case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
            return true;
        case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
            return !_bIsOnlyPVP;
        }
        return false;
    }

    /// <summary>
    /// Friend soldiers can be placed only in Babel Tower and Bounty Hunting; GetMaxBatchCount and
    /// SetSoldierCount follow the same split.
    /// </summary>
    private bool IsUseFriendBattle(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
        if (eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING)
        {
            return false;
        }
        return true;
    }

    private bool IsUseMonsterInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
        if (eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BABELABYSS && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_MONSTERWAR && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Party info is used exactly for the modes that GetPartyInfoType maps to something other than
    /// NONE: Babel Tower, Bounty Hunting and both Myth Raid modes.
    /// </summary>
    private bool IsUsePartyInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        return SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_NONE != this.GetPartyInfoType(_eBatchMode);
    }

    /// <summary>
    /// Clears the shared battle state first, then refills it from the party table when the mode
    /// uses one. When the player leaves without entering battle, it sends the mode's leave request.
    /// The guardian selection dialog is closed on every path.
    /// </summary>
    private void CloseBatch()
    {
        Battle.BabelPartyCount = 0;
        SoldierBatch.MYTHRAID_INFO.Init();
        SoldierBatch.BABELTOWER_INFO.Init();
        if (this.IsUsePartyInfo(this.m_eCurBatchMode))
        {
            // The party count stored for the battle is at least 1 when party info is used, and
            // stays 0 otherwise.
            Battle.BabelPartyCount = this.GetPartyCount(this.m_eCurBatchMode);
            // For Myth Raid, each slot's PersonID and name are copied into the MythRaidManager
            // arrays at the same slot index, and the local player's guardian unique from arrETC[0]
            // is copied as well.
            if (this.GetPartyInfoType(this.m_eCurBatchMode) == SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL)
            {
                long m_PersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
                for (int i = 0; i < this.m_PartyInfoData.GetMaxCount(); i++)
                {
                    SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetData(i);
                    if (data != null)
                    {
                        if (data.i64PersonID == m_PersonID)
                        {
                            int iGuardAngelUnique = (int)data.arrETC[0];
                            NrTSingleton<MythRaidManager>.Instance.m_iGuardAngelUnique = iGuardAngelUnique;
                        }
                        NrTSingleton<MythRaidManager>.Instance.partyPersonID[i] = data.i64PersonID;
                        NrTSingleton<MythRaidManager>.Instance.partyPersonName[i] = TKString.NEWString(data.arrCharName);
                    }
                }
            }
        }
        if (!this.m_bIsInBattle)
        {
            // The leave mode byte is 0 for the party leader and 1 for a member.
            byte mode = (byte)((!this.m_PartyInfoData.IsMyLeader()) ? 1 : 0);
            eSOLDIER_BATCH_MODE eBatchMode = this.m_eCurBatchMode;
            // Babel Tower and Bounty Hunting share the Babel leave packet. Both Myth Raid modes
            // send the raid leave packet, Babel Abyss sends a lobby leave, Monster War only resets
            // its local info, and other modes send nothing.
            if (eBatchMode != eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING && eBatchMode != eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER)
            {
                if (eBatchMode != eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD && eBatchMode != eSOLDIER_BATCH_MODE.MODE_MYTHRAID)
                {
                    if (eBatchMode != eSOLDIER_BATCH_MODE.MODE_BABELABYSS)
                    {
                        if (eBatchMode == eSOLDIER_BATCH_MODE.MODE_MONSTERWAR)
                        {
                            SoldierBatch.MONSTERWARINFO.InitInfo();
                        }
                    }
                    else
                    {
                        GS_BABELABYSS_LOBBYLEAVE_REQ gS_BABELABYSS_LOBBYLEAVE_REQ = new GS_BABELABYSS_LOBBYLEAVE_REQ();
                        gS_BABELABYSS_LOBBYLEAVE_REQ.i64PersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
                        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELABYSS_LOBBYLEAVE_REQ, gS_BABELABYSS_LOBBYLEAVE_REQ);
                    }
                }
                else
                {
                    GS_MYTHRAID_LEAVE_REQ gS_MYTHRAID_LEAVE_REQ = new GS_MYTHRAID_LEAVE_REQ();
                    gS_MYTHRAID_LEAVE_REQ.mode = mode;
                    gS_MYTHRAID_LEAVE_REQ.nLeavePersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
                    gS_MYTHRAID_LEAVE_REQ.nMythRaidRoomIndex = this.m_PartyInfoData.i32RoomIndex;
                    SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_LEAVE_REQ, gS_MYTHRAID_LEAVE_REQ);
                }
            }
            else
            {
                GS_BABELTOWER_LEAVE_REQ gS_BABELTOWER_LEAVE_REQ = new GS_BABELTOWER_LEAVE_REQ();
                gS_BABELTOWER_LEAVE_REQ.mode = mode;
                gS_BABELTOWER_LEAVE_REQ.nLeavePersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
                gS_BABELTOWER_LEAVE_REQ.nBabelRoomIndex = this.m_PartyInfoData.i32RoomIndex;
                SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_LEAVE_REQ, gS_BABELTOWER_LEAVE_REQ);
            }
        }
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MYTHRAID_GUARDIANSELECT_DLG);
    }

    /// <summary>
    /// For the user tab, user and friend soldiers are counted together against the combined limit;
    /// for the friend tab, only friend soldiers are counted against the friend limit. Any other
    /// type shows 0 of 0. For example, a solo Babel Tower run with 5 friend soldiers owned, 7 user
    /// soldiers and 2 friend soldiers placed shows num1 9 and num2 12.
    /// </summary>
    private void SetSoldierCount(SoldierBatchDlg.eBATCH_SOL_TYPE _eSolType)
    {
        int num = 0;
        int num2 = 0;
        switch (_eSolType)
        {
        case SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER:
            num2 += this.GetCurBatchCountBySolType(SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER);
            num2 += this.GetCurBatchCountBySolType(SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
            num += this.GetMaxBatchCount(this.m_eCurBatchMode);
            break;
        case SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND:
            num2 += this.GetCurBatchCountBySolType(SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
            num += this.GetMaxBatchCount(this.m_eCurBatchMode, SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
            break;
        }
        string text = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("73"),
				"num1",
				num2,
				"num2",
				num
			});
        // Both tab labels receive the same text.
        this.m_lbUserSoldierNum.Text = text;
        this.m_lbFriendSoldierNum.Text = text;
    }

    /// <summary>
    /// Counts party slots with a positive PersonID, with a minimum of 1, so an empty table is
    /// treated as a solo party. Modes without a party always give 1, which keeps the divisions in
    /// GetMaxBatchCount from dividing by zero.
    /// </summary>
    private int GetPartyCount(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        SoldierBatchDlg.ePARTY_INFO_TYPE partyInfoType = this.GetPartyInfoType(_eBatchMode);
        switch (partyInfoType)
        {
        case SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND:
        case SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
        {
            int num = 0;
            for (int i = 0; i < this.m_PartyInfoData.arrUserData.Length; i++)
            {
                if (0L < this.m_PartyInfoData.arrUserData[i].i64PersonID)
                {
                    num++;
                }
            }
            return Math.Max(1, num);
        }
        }
        return 1;
    }

    /// <summary>
    /// Counts the valid placed soldiers that belong to one person. The player's own and friend
    /// soldiers are credited to the local PersonID; party soldiers are matched through
    /// BatchDummy.i64PartyPID.
    /// </summary>
    private int GetCurBatchCountByPeronsID(long _i64PersonID)
    {
        int num = 0;
        long m_PersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
        for (int i = 0; i < this.m_lstBatchSolData.Count; i++)
        {
            if (this.m_lstBatchSolData[i].SolInfo.IsValid())
            {
                if (!this.IsUserSolInfo(this.m_lstBatchSolData[i].SolInfo) && !this.IsFriendSolInfo(this.m_lstBatchSolData[i].SolInfo))
                {
                    if (this.IsPartySolInfo(this.m_lstBatchSolData[i].SolInfo))
                    {
                        if (this.m_lstBatchSolData[i].SolInfo.BatchDummy.i64PartyPID == _i64PersonID)
                        {
                            num++;
                        }
                    }
                }
                else
                {
                    if (m_PersonID == _i64PersonID)
                    {
                        num++;
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Counts valid placed soldiers of one kind. Any type other than USER or FRIEND is treated as a
    /// request for party soldiers.
    /// </summary>
    private int GetCurBatchCountBySolType(SoldierBatchDlg.eBATCH_SOL_TYPE _eBatchSolType)
    {
        int num = 0;
        for (int i = 0; i < this.m_lstBatchSolData.Count; i++)
        {
            if (!this.m_lstBatchSolData[i].SolInfo.IsValid())
            {
                continue;
            }
            if (_eBatchSolType == SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER)
            {
                if (!this.IsUserSolInfo(this.m_lstBatchSolData[i].SolInfo))
                {
                    continue;
                }
            }
            else if (_eBatchSolType == SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND)
            {
                if (!this.IsFriendSolInfo(this.m_lstBatchSolData[i].SolInfo))
                {
                    continue;
                }
            }
            else if (!this.IsPartySolInfo(this.m_lstBatchSolData[i].SolInfo))
            {
                continue;
            }
            num++;
        }
        return num;
    }

    /// <summary>
    /// The total limit is the user limit plus the friend limit, both computed for m_eCurBatchMode.
    /// </summary>
    private int GetMaxBatchCount(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        int num = 0;
        num += this.GetMaxBatchCount(this.m_eCurBatchMode, SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER);
        return num + this.GetMaxBatchCount(this.m_eCurBatchMode, SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
    }

    /// <summary>
    /// Returns the slot limit for one soldier kind in a mode. The values for each mode are fixed
    /// here, and for party modes they are derived from GetPartyCount.
    /// </summary>
    private int GetMaxBatchCount(eSOLDIER_BATCH_MODE _eBatchMode, SoldierBatchDlg.eBATCH_SOL_TYPE _eSolType)
    {
        if (_eSolType == SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND)
        {
            eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
            if (eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING)
            {
                return 0;
            }
            // The friend limit is 3, or fewer if the player owns fewer friend soldiers, and drops
            // to 0 once the party has two or more members. For example, owning 2 gives 2 when solo
            // and 0 in a party of 2.
            int num = 3;
            if (num > this.m_i32UserFriendSolCount)
            {
                num = this.m_i32UserFriendSolCount;
            }
            return (2 <= this.GetPartyCount(_eBatchMode)) ? 0 : num;
        }
        else
        {
            eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
            switch (eSOLDIER_BATCH_MODE)
            {
            case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
            case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
            {
                // Solo Babel Tower and Bounty Hunting allow 9. In a party, 12 is split with
                // integer division plus one: 2 members get 7 each, 3 get 5 and 4 get 4.
                int num2 = this.GetPartyCount(_eBatchMode);
                if (1 >= num2)
                {
                    return 9;
                }
                return 12 / num2 + 1;
            }
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
            {
                // Myth Raid splits 12 evenly with integer division: 1 member gets 12, 2 get 6, 3
                // get 4 and 4 get 3. GetPartyCount never returns less than 1.
                int num3 = this.GetPartyCount(_eBatchMode);
                return 12 / num3;
            }
            case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
            case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
            case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
                return 5;
            case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
                return 5;
            case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
                return 9;
            case eSOLDIER_BATCH_MODE.MODE_PLUNDER:
                return 6;
            case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
                return 6;
            case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
                return 5;
            case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
                return 6;
            default:
                return 5;
            }
        }
    }

    /// <summary>
    /// Military modes add up the plain fight power and all other modes add up the total fight
    /// power. This matches the key GetUserSoldierList sorts by, so the summed values and the list
    /// order agree.
    /// </summary>
    private long GetTotalFightPower(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        long num = 0L;
        for (int i = 0; i < this.m_lstBatchSolData.Count; i++)
        {
            if (this.m_lstBatchSolData[i].SolInfo.IsValid())
            {
                if (this.IsMilitaryBatchMode(_eBatchMode, true))
                {
                    num += this.m_lstBatchSolData[i].SolInfo.GetFightPower();
                }
                else
                {
                    num += this.m_lstBatchSolData[i].SolInfo.GetTotalFightPower();
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Joins the soldiers from person info 1 with the local player's ready list into a new list and
    /// sorts it strongest first. The comparison is negated to make the sort descending.
    /// </summary>
    private List<NkSoldierInfo> GetUserSoldierList(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        NrSoldierList soldierList = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList();
        NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetReadySolList();
        List<NkSoldierInfo> list = new List<NkSoldierInfo>();
        list.AddRange(soldierList.m_kSolInfo);
        list.AddRange(readySolList.GetList().Values);
        if (this.IsMilitaryBatchMode(_eBatchMode, true))
        {
            list.Sort((NkSoldierInfo Lhs, NkSoldierInfo Rhs) => -Lhs.GetFightPower().CompareTo(Rhs.GetFightPower()));
        }
        else
        {
            list.Sort((NkSoldierInfo Lhs, NkSoldierInfo Rhs) => -Lhs.GetTotalFightPower().CompareTo(Rhs.GetTotalFightPower()));
        }
        return list;
    }

    /// <summary>
    /// Babel Tower and Bounty Hunting use a friend party, both Myth Raid modes use a friend party
    /// with a guardian angel, and every other mode has no party.
    /// </summary>
    private SoldierBatchDlg.ePARTY_INFO_TYPE GetPartyInfoType(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
        if (eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER)
        {
            if (eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_MYTHRAID && eSOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD)
            {
                return SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_NONE;
            }
            return SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL;
        }
        else
        {
            return SoldierBatchDlg.ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND;
        }
    }

    /// <summary>
    /// Maps each batch mode to the room type of its battle. The demigod raid shares the MYTHRAID
    /// room, and any mode not listed gives NONE.
    /// </summary>
    private eBATTLE_ROOMTYPE GetBattleRoomType(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        eSOLDIER_BATCH_MODE eSOLDIER_BATCH_MODE = _eBatchMode;
        switch (eSOLDIER_BATCH_MODE)
        {
        case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
            return eBATTLE_ROOMTYPE.BABELTOWER;
        case eSOLDIER_BATCH_MODE.MODE_ADVENTURE:
            return eBATTLE_ROOMTYPE.ARMYPVP;
        default:
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_PLUNDER)
            {
                return eBATTLE_ROOMTYPE.ROOMTYPE_PLUNDER;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MONSTERWAR)
            {
                return eBATTLE_ROOMTYPE.MONSTERWAR;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_BABELABYSS)
            {
                return eBATTLE_ROOMTYPE.BABELABYSS;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP)
            {
                return eBATTLE_ROOMTYPE.MILITARY_MINE_PVP;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID || eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD)
            {
                return eBATTLE_ROOMTYPE.MYTHRAID;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON)
            {
                return eBATTLE_ROOMTYPE.DAILYDUNGEON;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING)
            {
                return eBATTLE_ROOMTYPE.BOUNTYHUNTING;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION)
            {
                return eBATTLE_ROOMTYPE.NEWEXPLORATION;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
            {
                return eBATTLE_ROOMTYPE.KINGSWAR_PVP;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP)
            {
                return eBATTLE_ROOMTYPE.GUILDBOSS_PVP;
            }
            if (eSOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON)
            {
                return eBATTLE_ROOMTYPE.TIMEDUNGEON;
            }
            return eBATTLE_ROOMTYPE.NONE;
        }
    }

    /// <summary>
    /// Restores the default help text and clears the selected soldier's name, type and skill
    /// labels.
    /// </summary>
    private void InitDragSolInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        this.m_lbBatchHelp.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("991");
        this.m_lbBatchSolName.Text = string.Empty;
        this.m_lbBatchSolType.Text = string.Empty;
        this.m_lbBatchSolSkill.Text = string.Empty;
    }

    /// <summary>
    /// The combination unique is reset to 0 first, so it stays 0 while combinations are limited.
    /// When the limit applies, the title background, the combination labels, the button and the
    /// drop-down are all hidden.
    /// </summary>
    private void InitCombinationInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        this.m_i32CurSlot_CombinationUnqiue = 0;
        if (NrTSingleton<ContentsLimitManager>.Instance.IsSolCombinationLimit())
        {
            DrawTexture drawTexture = base.GetControl("DrawTexture_TitleBGTopRight") as DrawTexture;
            DrawTexture drawTexture2 = base.GetControl("DT_CombinationBG") as DrawTexture;
            drawTexture.Visible = false;
            drawTexture2.Visible = false;
            Label label = base.GetControl("Label_combinationBTN") as Label;
            Label label2 = base.GetControl("Label_combination") as Label;
            label.Visible = false;
            label2.Visible = false;
            this.m_btnCombination.Visible = false;
            this.m_ddlCombination.Visible = false;
        }
        else
        {
            // Otherwise the most recent combination for this mode and the current slot index is
            // restored and then used to fill the drop-down.
            this.m_i32CurSlot_CombinationUnqiue = this.GetRecentCombinationUnique(_eBatchMode, this.m_i32CurSlotIDX);
            this.SetCombinationDDL(_eBatchMode, this.m_i32CurSlot_CombinationUnqiue);
        }
    }
}
