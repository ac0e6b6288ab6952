/*
 * Handles the slot and placement data of the soldier batch dialog. It selects and lays out up to
 * ten slot buttons and the save button, and fills the soldier list items with status overlays that
 * depend on each soldier's condition result. It stores placed soldier IDs per mode, slot and grid
 * in PlayerPrefs, with "0" for an empty grid. InitDifferentBatchSolInfo collects the soldiers
 * saved in other slots into m_lstDiffernetBatchSoldier, which GetBacthSlot and SaveBatchSolInfo
 * then use to label those soldiers and move them between slots. InitBatchData must run first,
 * because the clear, copy and save methods index m_lstBatchSolData by grid position up to
 * GetMaxGridCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityForms;
using UnityEngine;

public partial class SoldierBatchDlg : UnityForms.Form
{
    private void UpdateSlotControl()
    {
        // Leaves every button untouched when the current slot index is outside 0..9, for example
        // the -1 that IsChanageBatchSolInfo treats as "no slot".
        if (0 > m_i32CurSlotIDX || 10 <= m_i32CurSlotIDX)
            return;

        for (int i = 0; i < 10; ++i)
        {
            UIButton.CONTROL_STATE eSlotState = UIButton.CONTROL_STATE.NORMAL;

            // Only slots whose Data holds a boxed int are styled. A value of -1 disables the
            // button, the current slot is shown as OVER and every other slot returns to NORMAL.
            if (false == (m_arrSlot[i].Data is int))
                continue;

            int i32Visible = (int)m_arrSlot[i].Data;

            if (-1 == i32Visible)
            {
                eSlotState = UIButton.CONTROL_STATE.DISABLED;
            }
            else if (i == m_i32CurSlotIDX)
            {
                eSlotState = UIButton.CONTROL_STATE.OVER;
            }

            m_arrSlot[i].SetControlState(eSlotState);
        }
    }

    private void RepositionSlot(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        float fXStartPos = m_nlbSoldierList.viewableArea.x;
        fXStartPos += 10;

        int i32YStartPos = -125;

        float fControlWidth = 0.0f;
        float fControlHeight = 0.0f;

        // Ten columns by default. In monster-info modes with ten slots this becomes five columns,
        // which gives two rows of five.
        int i32ColumnCount = 10;
        int i32MaxSlotCount = GetMaxSlotCount(_eBatchMode);
        if (IsUseMonsterInfo(_eBatchMode))
        {
            if (10 == i32MaxSlotCount)
            {
                i32ColumnCount = i32ColumnCount / 2;
            }
        }

        // Guards the modulo and division below. The column count is either 10 or 5 at this point.
        if (0 >= i32ColumnCount)
            return;

        for (int i = 0; i < m_arrSlot.Length; ++i)
        {
            // Each slot's own size drives its position. After the loop, the last slot's width and
            // height are reused to place the save button.
            fControlWidth = m_arrSlot[i].width;
            fControlHeight = m_arrSlot[i].height;

            int i32XIDX = i % i32ColumnCount;
            int i32YIDX = i / i32ColumnCount;

            UnityEngine.Vector3 tmpVector = m_arrSlot[i].transform.localPosition;
            // Each column adds a 10-unit gap plus one slot width. Example with 5 columns and i =
            // 7: column 2, row 1, so x = start + 30 + 2 * width and y = -125 - height.
            tmpVector.x = fXStartPos + 10 * (i32XIDX + 1) + (fControlWidth * i32XIDX);
            tmpVector.y = i32YStartPos - (i32YIDX * fControlHeight);
            m_arrSlot[i].transform.localPosition = tmpVector;

            // Slots at or beyond the mode's maximum are still positioned but hidden and disabled.
            // Nothing here turns them back on.
            if (i32MaxSlotCount <= i)
            {
                m_arrSlot[i].Visible = false;
                m_arrSlot[i].enabled = false;
            }
        }

        // 10 / columns is the row count (1 or 2). Example: 10 columns and 4 slots gives x index 4
        // and y index 0, so the button sits right after the fourth slot. With 5 columns and 10
        // slots, x index 5 and y index 1 place it past the fifth column, lowered by half a slot
        // height.
        int i32XIDX2 = i32MaxSlotCount / (10 / i32ColumnCount);
        int i32YIDX2 = (10 / i32ColumnCount) - 1;

        UnityEngine.Vector3 tmpVector2 = m_btnSave.transform.localPosition;
        tmpVector2.x = fXStartPos + ((i32XIDX2 + 1) * 10) + (i32XIDX2 * fControlWidth);
        // The offset is added to the button's existing y, not to a fixed base.
        tmpVector2.y = i32YStartPos + tmpVector2.y - fControlHeight * 0.5f * i32YIDX2;
        m_btnSave.transform.localPosition = tmpVector2;
    }

    private void SetLastBatchSlot(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX)
    {
        // Written under the "<mode>LastSlot" key that GetLastBatchSlot reads back.
        UnityEngine.PlayerPrefs.SetString(GetLastBatchSlotKey(_eBatchMode), _i32SlotIDX.ToString());
    }

    private int GetBacthSlot(NkSoldierInfo _SolInfo)
    {
        // Returns the current slot if the soldier is placed now. Otherwise it returns the saved
        // slot from the other-slot list, or -1 if the soldier is in neither.
        int i32BacthSlot = GetCurrentBacthSlot(_SolInfo);

        if (-1 == i32BacthSlot)
        {
            i32BacthSlot = GetDifferentBacthSlot(_SolInfo);
        }

        return i32BacthSlot;
    }

    private int GetCurrentBacthSlot(NkSoldierInfo _SolInfo)
    {
        if(null == _SolInfo)
            return -1;

        if (false == _SolInfo.IsValid())
            return -1;

        for (int i = 0; i < m_lstBatchSolData.Count; ++i)
        {
            if (false == m_lstBatchSolData[i].SolInfo.IsValid())
                continue;

            // Matches by SolID and returns the dialog's current slot index, not the grid position
            // where the soldier sits.
            if (_SolInfo.GetSolID() == m_lstBatchSolData[i].SolInfo.GetSolID())
            {
                return m_i32CurSlotIDX;
            }
        }

        return -1;
    }

    private int GetDifferentBacthSlot(NkSoldierInfo _SolInfo)
    {
        if (null == _SolInfo)
            return -1;

        if (false == _SolInfo.IsValid())
            return -1;

        // The first match wins. The list is built in ascending slot order, so a soldier saved in
        // several other slots reports the lowest slot index.
        for (int i = 0; i < m_lstDiffernetBatchSoldier.Count; ++i)
        {
            KeyValuePair<int, NkSoldierInfo> DifferentSol = m_lstDiffernetBatchSoldier[i];

            if (false == DifferentSol.Value.IsValid())
                continue;

            if (_SolInfo.GetSolID() == DifferentSol.Value.GetSolID())
            {
                return DifferentSol.Key;
            }
        }

        return -1;
    }

    private int GetMaxSlotCount(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        // Military modes (checked with false as the second argument) always have 10 slots. The
        // special dungeon mode has none, and every other mode has 4.
        if (IsMilitaryBatchMode(_eBatchMode, false))
        {
            return 10;
        }

        int i32GridCount = 4;
        switch (_eBatchMode)
        {
            case eSOLDIER_BATCH_MODE.eSOLDIER_BATCH_MODE_SPCDUNGEON:
                i32GridCount = 0;
                break;
        }

        return i32GridCount;
    }

    private int GetLastBatchSlot(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        // A missing key yields "0", and text that TryParse rejects also leaves 0. Slot 0 is
        // therefore the fallback in both cases.
        string str = UnityEngine.PlayerPrefs.GetString(GetLastBatchSlotKey(_eBatchMode), "0");
        int i32LastSlot = 0;
        int.TryParse(str, out i32LastSlot);

        return i32LastSlot;
    }

    private string GetLastBatchSlotKey(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        // The key embeds the enum member's name, so renaming a mode member makes its stored last
        // slot unreachable.
        return string.Format("{0}LastSlot", _eBatchMode.ToString());
    }
    
    private void UpdatetUserSoldierListItem()
    {
        // Copies the batch conditions and drops the over-batch check. Remove finds it because a
        // new delegate for the same method and target compares equal.
        List<Conditaion> lstConditaionForItemCheck = new List<Conditaion>();
        lstConditaionForItemCheck.AddRange(m_lstBatchCondition);
        lstConditaionForItemCheck.Remove(new Conditaion(GetConditionResultByOverBatch));

        for (int i = 0; i < m_nlbSoldierList.Count; ++i)
        {
            UIListItemContainer item = m_nlbSoldierList.GetItem(i);

            if (null == item)
                continue;

            NkSoldierInfo SolInfo = item.Data as NkSoldierInfo;

            if (null == SolInfo)
                continue;

            bool bIsBatchItem = false;
            eCONDITION_RESULT eResult = GetConditionResult(m_eCurBatchMode, lstConditaionForItemCheck, SolInfo);
            // Only these four results are redrawn here. Items with any other result keep the state
            // set by SetUserSoldierListItem.
            switch (eResult)
            {
                case eCONDITION_RESULT.eCONDITION_RESULT_MULTI_CHARKIND:
                case eCONDITION_RESULT.eCONDITION_RESULT_CURENT_SLOT_BATCH:
                case eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH:
                case eCONDITION_RESULT.eCONDITION_RESULT_NONE:
                    bIsBatchItem = true;
                    break;
            }

            if (false == bIsBatchItem)
                continue;

            // Elements 1 to 5 are used as the portrait texture, the batched background, the batch
            // label, the kind-error texture and its label. Items lacking any of them are skipped.
            ItemTexture itSoldier = item.GetElement(1) as ItemTexture;
            if (null == itSoldier)
                continue;

            NkListSolInfo ListSolInfo = GetListSolInfo(SolInfo);
            if (null == ListSolInfo)
                continue;

            // In military modes (checked with true), the demigod fight power is cleared and
            // hidden.
            if (IsMilitaryBatchMode(m_eCurBatchMode, true))
            {
                ListSolInfo.ShowCombatDemigod = false;
                ListSolInfo.DemiGodFightPower = 0;
            }

            DrawTexture dtBatchedBG = item.GetElement(2) as DrawTexture;
            DrawTexture dtKindError = item.GetElement(4) as DrawTexture;
            if (null == dtBatchedBG || null == dtKindError)
                continue;

            Label lbBatchStatus = item.GetElement(3) as Label;
            Label lbKindErrorStatus = item.GetElement(5) as Label;
            if (null == lbBatchStatus || null == lbKindErrorStatus)
                continue;

            // All overlays are hidden first so that only the one matching the current result
            // becomes visible.
            dtBatchedBG.Visible = false;
            dtKindError.Visible = false;

            lbBatchStatus.Visible = false;
            lbKindErrorStatus.Visible = false;

            switch (eResult)
            {
                case eCONDITION_RESULT.eCONDITION_RESULT_NONE:
                    ListSolInfo.ShowCombat = true;
                    ListSolInfo.ShowLevel = false;

                    // A soldier with no blocking condition stays clickable and shows combat power
                    // instead of level.
                    itSoldier.SetMouseDownDelegate(OnClickSoldier);
                    break;
                case eCONDITION_RESULT.eCONDITION_RESULT_MULTI_CHARKIND:
                    dtKindError.Visible = true;
                    lbKindErrorStatus.Visible = true;

                    // Soldiers already in the current slot or blocked by kind lose the click
                    // handler, so they cannot be picked again.
                    itSoldier.RemoveMouseDownDelegate(OnClickSoldier);
                    lbKindErrorStatus.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4170");
                    break;
                case eCONDITION_RESULT.eCONDITION_RESULT_CURENT_SLOT_BATCH:
                    dtBatchedBG.Visible = true;
                    lbBatchStatus.Visible = true;

                    itSoldier.RemoveMouseDownDelegate(OnClickSoldier);
                    lbBatchStatus.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("121");
                    break;
                case eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH:
                    dtBatchedBG.Visible = true;
                    lbBatchStatus.Visible = true;

                    // A soldier saved in another slot stays clickable.
                    itSoldier.SetMouseDownDelegate(OnClickSoldier);

                    string strBatch = string.Empty;
                    // The 0-based slot index plus one fills the "count" parameter, so slot index 2
                    // is shown as 3.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strBatch, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3959"), "count", GetBacthSlot(SolInfo) + 1);
                    lbBatchStatus.Text = strBatch;
                    break;
            }

            // Redraws the portrait with the list info adjusted above.
            itSoldier.SetSolImageTexure(UnityForms.eCharImageType.CUSTOM, ListSolInfo);
        }
    }

    private void SetUserSoldierList(eSOLDIER_BATCH_MODE _eBatchMode, eBATCH_SOL_TYPE _eSolType)
    {
        List<NkSoldierInfo> lstSoldierInfo = new List<NkSoldierInfo>();

        if (_eSolType == eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER)
        {
            // User mode takes the player's own list. Any other type builds soldiers from the
            // friend help data.
            lstSoldierInfo = GetUserSoldierList(_eBatchMode);
        }
        else
        {
            List<GAME.USER_FRIEND_INFO> lstFriendSol = SoldierBatch_SolList.GetAllTypeFriendSolList();

            for (int j = 0; j < lstFriendSol.Count; ++j)
            {
                GAME.SOLDIER_INFO a_kSolderInfo = new GAME.SOLDIER_INFO();
                a_kSolderInfo.SolID = lstFriendSol[j].FriendHelpSolInfo.i64HelpSolID;
                a_kSolderInfo.Level = lstFriendSol[j].FriendHelpSolInfo.iSolLevel;
                a_kSolderInfo.Grade = lstFriendSol[j].FriendHelpSolInfo.bySolGrade;
                a_kSolderInfo.CharKind = lstFriendSol[j].FriendHelpSolInfo.i32SolKind;
                NkSoldierInfo solderInfo = new NkSoldierInfo();
                solderInfo.Set(a_kSolderInfo);
                // Sub-data indices 6 and 14 receive the friend's fight power and face costume
                // values.
                solderInfo.SetSolSubData(6, lstFriendSol[j].FriendHelpSolInfo.i32SolFightPower);
                solderInfo.SetSolSubData(14, lstFriendSol[j].FriendHelpSolInfo.i32SolFaceCostumeUnique);
                // A positive friend PID makes IsFriendSolInfo true and IsUserSolInfo false for
                // these soldiers.
                solderInfo.BatchDummy.i64FriendPID = lstFriendSol[j].nPersonID;
                lstSoldierInfo.Add(solderInfo);
            }            
        }

        // The list is rebuilt from scratch each call. Only soldiers whose user-list condition
        // result equals eCONDITION_RESULT_LIST are added.
        m_nlbSoldierList.Clear();
        for (int i = 0; i < lstSoldierInfo.Count; ++i)
        {
            //기존 조건으로 막히면 넘어감.
            if (eCONDITION_RESULT.eCONDITION_RESULT_LIST != GetConditionResult(m_eCurBatchMode, m_lstUserListCondition, lstSoldierInfo[i]))
                continue;

            NewListItem Item = new NewListItem(m_nlbSoldierList.ColumnNum, true, string.Empty);
            if (null == Item)
                continue;

            // Items that SetUserSoldierListItem rejects are dropped from the list.
            if (false ==  SetUserSoldierListItem(Item, lstSoldierInfo[i], _eBatchMode))
                continue;

            m_nlbSoldierList.Add(Item);
        }

        // Positions are laid out once, after all items have been added.
        m_nlbSoldierList.RepositionItems();
    }

    private bool SetUserSoldierListItem(UnityForms.NewListItem _Item, NkSoldierInfo _SolInfo, eSOLDIER_BATCH_MODE _eBatchMode)
    {
        if (null == _SolInfo)
            return false;

        if (false == _SolInfo.IsValid())
            return false;

        if (null == _Item)
            return false;

        // UpdatetUserSoldierListItem reads this Data back as NkSoldierInfo to refresh the overlays
        // later.
        _Item.Data = _SolInfo;

        _Item.SetListItemData(7, false);
        _Item.SetListItemData(8, false);

        UIBaseInfoLoader kUtilGraphic = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(_SolInfo);
        if (null != kUtilGraphic)
        {
            _Item.SetListItemData(0, kUtilGraphic, null, null, null);
        }

        // Element 6 is hidden by default and only shows the artifact image for artifact soldiers.
        _Item.SetListItemData(6, false);
        if (_SolInfo.IsArtifact())
        {
            _Item.SetListItemData(6, "Main_B_Artifacts02", null, null, null);
            _Item.SetListItemData(6, true);
        }

        // Elements 2 to 5 get default content here. Their visibility is decided later by the
        // condition result.
        _Item.SetListItemData(2, string.Empty);
        _Item.SetListItemData(4, string.Empty, _SolInfo, null, null);

        _Item.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("121"));
        _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("144"));

        UnityEngine.Texture2D leaderPortrait = GetLeaderPortrait(_SolInfo.GetCharKind());
        // When a leader portrait exists, it is drawn with the click handler and no condition
        // overlays are evaluated. The function returns false only for null or invalid input, or
        // when list info cannot be built.
        if (null != leaderPortrait)
        {
            _Item.SetListItemData(1, leaderPortrait, _SolInfo, _SolInfo.GetLevel(), null, OnClickSoldier);
        }
        else
        {
            NkListSolInfo DisableSol = GetListSolInfo(_SolInfo);
            if (null == DisableSol)
                return false;

            // Elements 2 to 5, 9 and 10 start hidden. Only the case matching the result turns its
            // pair back on.
            _Item.SetListItemData(2, false);
            _Item.SetListItemData(3, false);
            _Item.SetListItemData(4, false);
            _Item.SetListItemData(5, false);
            _Item.SetListItemData(9, false);
            _Item.SetListItemData(10, false);

            // The portrait is first set without a click handler. Only the NONE case resets it with
            // OnClickSoldier, so every other result draws an unclickable portrait.
            _Item.SetListItemData(1, DisableSol, _SolInfo, null, null);

            List<Conditaion> lstConditaionForItemCheck = new List<Conditaion>();
            lstConditaionForItemCheck.AddRange(m_lstBatchCondition);
            // Uses the same reduced condition list as UpdatetUserSoldierListItem, so both paths
            // agree on the result.
            lstConditaionForItemCheck.Remove(new Conditaion(GetConditionResultByOverBatch));

            if (IsMilitaryBatchMode(_eBatchMode, true))
            {
                DisableSol.ShowCombatDemigod = false;
                DisableSol.DemiGodFightPower = 0;
            }

            eCONDITION_RESULT eResult = GetConditionResult(m_eCurBatchMode, lstConditaionForItemCheck, _SolInfo);
            switch (eResult)
            {
                //정상
                case eCONDITION_RESULT.eCONDITION_RESULT_NONE:
                    DisableSol.ShowCombat = true;
                    DisableSol.ShowLevel = false;

                    _Item.SetListItemData(1, DisableSol, _SolInfo, null, OnClickSoldier);
                    break;

                //현재 슬롯에 배치중
                case eCONDITION_RESULT.eCONDITION_RESULT_CURENT_SLOT_BATCH:
                    _Item.SetListItemData(2, true);
                    _Item.SetListItemData(3, true);
                    _Item.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("121"));
                    break;

                //다른 슬롯에 배치중
                case eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH:
                    _Item.SetListItemData(2, true);
                    _Item.SetListItemData(3, true);
                    string strBatch = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strBatch, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3959"), "count", GetBacthSlot(_SolInfo) + 1);
                    // For soldiers saved in another slot, the click handler is attached through
                    // element 3 instead of the portrait.
                    _Item.SetListItemData(3, strBatch, null, OnClickSoldier, null);
                    break;
                    
                //부상병
                case eCONDITION_RESULT.eCONDITION_RESULT_INJURY:
                    _Item.SetListItemData(4, true);
                    _Item.SetListItemData(5, true);
                    _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("144"));
                    break;

                //밴된 캐릭터
                case eCONDITION_RESULT.eCONDITION_RESULT_BAN_CHARKIND:
                    _Item.SetListItemData(4, true);
                    _Item.SetListItemData(5, true);
                    _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5146"));
                    break;
                    
                //중복으로 등록된 캐릭터
                case eCONDITION_RESULT.eCONDITION_RESULT_MULTI_CHARKIND:
                //원정대에 있는 밴된 무기타입
                case eCONDITION_RESULT.eCONDITION_RESULT_LIMIT_WEAPONTYPE:
                //몬스터워에 참가
                case eCONDITION_RESULT.eCONDITION_RESULT_JOIN_MONSTERWAR:
                //군단대표병
                case eCONDITION_RESULT.eCONDITION_RESULT_MILITARY_SOLDIER:
                //대장
                case eCONDITION_RESULT.eCONDITION_RESULT_LEADER_SOLDIER:
                    // Five different blocking results share the same error overlay and text.
                    _Item.SetListItemData(4, true);
                    _Item.SetListItemData(5, true);
                    _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4170"));
                    break;
                    
                case eCONDITION_RESULT.eCONDITION_RESULT_BATCH_BUFF_SOLDIER_KIND:
                    _Item.SetListItemData(4, true);
                    _Item.SetListItemData(5, true);
                    _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5674"));
                    break;

                //신규 탐색에서 전사한 병력
                case eCONDITION_RESULT.eCONDITION_RESULT_NEWEXPLORATION_DIE:
                    _Item.SetListItemData(4, true);
                    _Item.SetListItemData(5, true);
                    _Item.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4136"));
                    break;
            }
        }

        // Element 11 is hidden unless the demigod manager returns an icon. This applies on both
        // the portrait and list-info paths.
        _Item.SetListItemData(11, false);
        UIBaseInfoLoader icongraphic = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(_SolInfo);
        if (null != icongraphic)
        {
            _Item.SetListItemData(11, true);
            _Item.SetListItemData(11, icongraphic, null, null, null);

        }

        return true;
    }

    private NkListSolInfo GetListSolInfo(NkSoldierInfo _SolInfo)
    {
        if (null == _SolInfo)
            return null;

        if (false == _SolInfo.IsValid())
            return null;

        // Each call builds a new NkListSolInfo, so callers can change its Show flags without
        // affecting other items.
        NkListSolInfo ListSolInfo = new NkListSolInfo();

        ListSolInfo.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(_SolInfo);
            
        ListSolInfo.ui8WeaponType = (byte)_SolInfo.GetWeaponType();

        ListSolInfo.DemiGodFightPower = _SolInfo.GetDemiGodFightPower();
        ListSolInfo.FightPower = _SolInfo.GetFightPower();
        ListSolInfo.SolCharKind = _SolInfo.GetCharKind();
        ListSolInfo.SolGrade = _SolInfo.GetGrade();
        ListSolInfo.SolLevel = _SolInfo.GetLevel();
        ListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(_SolInfo);

        // By default level is shown and combat power hidden. Callers flip these flags for
        // selectable soldiers.
        ListSolInfo.ShowCombatDemigod = true;
        ListSolInfo.ShowLevel = true;
        ListSolInfo.ShowCombat = false;

        return ListSolInfo;
    }

    private UnityEngine.Texture2D GetLeaderPortrait(int _i32CharKind)
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == myCharInfo)
            return null;

        // A texture is returned only when the char kind equals that of character 1 and the
        // UserPortrait flag is set. Every other case returns null.
        NrCharUser charUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
        if (null == charUser)
            return null;
        
        if (charUser.GetCharKind() == _i32CharKind)
        {
            if (false == myCharInfo.UserPortrait)
                return null;
            
            return myCharInfo.UserPortraitTexture;
        }

        return null;
    }

    private void CopyBatchData(List<BatchSolData> _Dest, List<BatchSolData> _Source)
    {
        if (null == _Dest || null == _Source)
            return;

        int i32BatchCount = GetMaxGridCount(m_eCurBatchMode);
        // If either list is shorter than the grid count, nothing is copied at all.
        if (i32BatchCount > _Dest.Count || i32BatchCount > _Source.Count)
            return;

        for (int i = 0; i < i32BatchCount; ++i)
        {
            // Fields are copied into the existing entries, so each list keeps its own BatchSolData
            // objects.
            _Dest[i].SolInfo = _Source[i].SolInfo;
            _Dest[i].i32GridIDX = _Source[i].i32GridIDX;
            _Dest[i].i64BatchPersonID = _Source[i].i64BatchPersonID;
        }
    }

    private void ClearBatchData(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        int i32BatchCount = GetMaxGridCount(_eBatchMode);

        for (int i = 0; i < i32BatchCount; ++i)
        {
            // Party soldiers stay in their grids.
            if (true == IsPartySolInfo(m_lstBatchSolData[i].SolInfo))
                continue;

            // In party-info modes, only grids holding a valid soldier send an empty request and
            // clear their data. Other modes also reset the grid visuals through SetBatchByEmpty.
            if (true == IsUsePartyInfo(_eBatchMode))
            {
                if (m_lstBatchSolData[i].SolInfo.IsValid())
                {
                    RequestBatchByEmpty(i);
                    ChangeBatchDataByEmpty(i);
                }
            }
            else
            {
                SetBatchByEmpty(i);
            }
        }
    }

    private void SaveBatchSolInfo(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX)
    {      
        //지우고 새로 저장
        int i32BatchCount = GetMaxGridCount(_eBatchMode);

        for (int i = 0; i < i32BatchCount; ++i)
        {
            // Every grid key of the slot is reset to "0" before writing, so grids that are empty
            // now no longer keep an old ID.
            UnityEngine.PlayerPrefs.SetString(GetBatchSolIDKeyFromPlayerPrefs(_eBatchMode, _i32SlotIDX, i), "0");

            if (false == m_lstBatchSolData[i].SolInfo.IsValid())
                continue;

            int i32DifferentSlotIDX = GetDifferentBacthSlot(m_lstBatchSolData[i].SolInfo);

            // A soldier also saved in another slot has that entry zeroed, so after saving it is
            // stored only in this slot. Example: a soldier at slot 2, grid 1 saved into slot 0,
            // grid 3 sets key (mode, 2, 1) to "0" and key (mode, 0, 3) to its ID.
            if (-1 != i32DifferentSlotIDX)
            {
                List<NkSoldierInfo> lstDifferentBatchList = GetBatchSolInfoListFromPlayerPrefs(_eBatchMode, i32DifferentSlotIDX);
                
                for(int j = 0; j < lstDifferentBatchList.Count; ++j)
                {
                    if (null == lstDifferentBatchList[j])
                        continue;

                    if (false == lstDifferentBatchList[j].IsValid())
                        continue;

                    if (m_lstBatchSolData[i].SolInfo.GetSolID() == lstDifferentBatchList[j].GetSolID())
                    {
                        UnityEngine.PlayerPrefs.SetString(GetBatchSolIDKeyFromPlayerPrefs(_eBatchMode, i32DifferentSlotIDX, j), "0");
                        // Only the first matching grid in the other slot is cleared.
                        break;
                    }
                }
            }

            long i64SolInfoID = m_lstBatchSolData[i].SolInfo.GetSolID();
            UnityEngine.PlayerPrefs.SetString(GetBatchSolIDKeyFromPlayerPrefs(_eBatchMode, _i32SlotIDX, i), i64SolInfoID.ToString());
        }

        //배치 조합 고유번호 저장
        SetRecentCombinationUnique(_i32SlotIDX, GetCurrentCombinationUnique());
    }

    private bool IsUserSolInfo(NkSoldierInfo _SolInfo)
    {
        if (null == _SolInfo)
            return false;

        if (false == _SolInfo.IsValid())
            return false;

        // A user soldier is a valid soldier with neither a positive party PID nor a positive
        // friend PID.
        return ((false == IsPartySolInfo(_SolInfo)) && (false == IsFriendSolInfo(_SolInfo)));
    }

    private bool IsPartySolInfo(NkSoldierInfo _SolInfo)
    {
        if (null == _SolInfo )
            return false;

        if (false == _SolInfo.IsValid())
            return false;

        // Only a strictly positive party PID counts. Zero or negative means the soldier is not a
        // party soldier.
        return (0 < _SolInfo.BatchDummy.i64PartyPID);
    }

    private bool IsFriendSolInfo(NkSoldierInfo _SolInfo)
    {
        if (null == _SolInfo)
            return false;

        if (false == _SolInfo.IsValid())
            return false;

        return (0 < _SolInfo.BatchDummy.i64FriendPID);
    }

    private bool IsBatchSolInfo(NkSoldierInfo _SolInfo)
    {
        if(null == _SolInfo)
            return false;

        if(false == _SolInfo.IsValid())
            return false;

        // Matches by SolID against every batch entry's SolInfo.
        return (null == m_lstBatchSolData.Find(Lhs => Lhs.SolInfo.GetSolID() == _SolInfo.GetSolID())) ? false : true;
    }

    private bool IsChanageBatchSolInfo()
    {
        // Modes with more than one party, or with no slot selected, are never reported as changed.
        if (1 < GetPartyCount(m_eCurBatchMode))
            return false;

        if (-1 == m_i32CurSlotIDX)
            return false;

        List<NkSoldierInfo> lstBatchSol = GetBatchSolInfoListFromPlayerPrefs(m_eCurBatchMode, m_i32CurSlotIDX);

        for (int i = 0; i < m_lstBatchSolData.Count; ++i)
        {
            BatchSolData CurBatchData = m_lstBatchSolData[i];
            if (null == CurBatchData)
                continue;

            // The saved list is read at the same grid position i, so its order must match
            // m_lstBatchSolData.
            if (false == CurBatchData.IsEqual(i, lstBatchSol[i]))
                return true;
        }
        
        //배치된 용병 비교
        if (GetRecentCombinationUnique(m_eCurBatchMode, m_i32CurSlotIDX) != GetCurrentCombinationUnique())
            return true;

        return false;
    }

    private void InitBatchData(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        // Only the live list is cleared here. Both lists then receive one dummy per grid.
        m_lstBatchSolData.Clear();

        int i32BatchCount = GetMaxGridCount(_eBatchMode);

        for (int i = 0; i < i32BatchCount; ++i)
        {
            InsertBatchDataByDummy(m_lstBatchSolData, i);
            InsertBatchDataByDummy(m_lstCopyBatchSolData, i);
        }

        // Sorting by grid index makes each list position equal its grid index, which
        // CopyBatchData, ClearBatchData and SaveBatchSolInfo rely on.
        m_lstBatchSolData.Sort((Lhs, Rhs) => Lhs.i32GridIDX.CompareTo(Rhs.i32GridIDX));
        m_lstCopyBatchSolData.Sort((Lhs, Rhs) => Lhs.i32GridIDX.CompareTo(Rhs.i32GridIDX));
    }

    private void InitBatchSolInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == myCharInfo)
            return;

        // In party-info modes, the current data is copied aside before clearing. It is restored
        // afterwards, overwriting what was loaded from PlayerPrefs.
        if (true == IsUsePartyInfo(m_eCurBatchMode))
        {
            CopyBatchData(m_lstCopyBatchSolData, m_lstBatchSolData);
        }

        ClearBatchData(_eBatchMode);
        SetBatchFromSolInfoList(GetBatchSolInfoListFromPlayerPrefs(_eBatchMode, m_i32CurSlotIDX), true);

        if (true == IsUsePartyInfo(m_eCurBatchMode))
        {
            CopyBatchData(m_lstBatchSolData, m_lstCopyBatchSolData);
        }

        // The soldier list and the extra batch display are refreshed only in modes that do not use
        // party info.
        if (false == IsUsePartyInfo(m_eCurBatchMode))
        {
            UpdatetUserSoldierListItem();
            UpdateBatchSolderETC();
        }
    }

    private void InitDifferentBatchSolInfo(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        // Only military modes track soldiers saved in other slots. For other modes the list is
        // left as it was.
        if (false == IsMilitaryBatchMode(_eBatchMode, false))
            return;

        m_lstDiffernetBatchSoldier.Clear();

        int i32MaxSlot = GetMaxSlotCount(_eBatchMode);
        for (int i = 0; i < i32MaxSlot; ++i)
        {
            // The current slot is skipped, so the list holds only other slots. Each valid saved
            // soldier is added with its slot index.
            if (i == m_i32CurSlotIDX)
                continue;

            List<NkSoldierInfo> lstBatch = GetBatchSolInfoListFromPlayerPrefs(_eBatchMode, i);

            for (int j = 0; j < lstBatch.Count; ++j)
            {
                if (null == lstBatch[j])
                    continue;

                if (false == lstBatch[j].IsValid())
                    continue;

                KeyValuePair<int, NkSoldierInfo> DifferentSol = new KeyValuePair<int, NkSoldierInfo>(i, lstBatch[j]);

                m_lstDiffernetBatchSoldier.Add(DifferentSol);
            }
        }
    }

    private void SetBatchByEmpty(int _GridIDX)
    {
        GridControl GridCtrl = GetGridControlByIDX(_GridIDX);
        if (null == GridCtrl)
            return;

        // The data is cleared first, then the grid's power and face visuals are hidden.
        ChangeBatchDataByEmpty(_GridIDX);

        GridCtrl.lbFightPower.Visible = false;
        GridCtrl.dtFightPower.Visible = false;
        GridCtrl.dtFace.Visible = false;

        // The background and frame stay visible unless the grid is disabled.
        GridCtrl.dtBackground.Visible = !GridCtrl.IsDisable();
        GridCtrl.dtFrame.Visible = !GridCtrl.IsDisable();

        // The frame loses its click handler and data, so an empty grid no longer reacts as a
        // soldier.
        GridCtrl.dtFrame.RemoveValueChangedDelegate(OnClickSoldier);
        GridCtrl.dtFrame.Data = null;

        if (GridCtrl.dtFrame.Visible)
        {
            GridCtrl.dtFrame.SetTexture("Win_I_SolGridFrame02");
        }
    }
}
