/*
 * Handles drag-and-drop placement of soldiers into a batch grid, plus message-box callbacks and a
 * tutorial touch pointer. While a soldier is dragged, a click texture follows the mouse. On drop,
 * the grid index is found by raycasting against colliders whose names end in an index. The drop is
 * then either written to the local batch data (UpdateClickTextureFromClient) or sent as server
 * requests (UpdateClickTextureFromServer). Placement is gated by an ordered chain of condition
 * delegates that SetBatchSoldierCondition builds per mode; GetConditionResult stops at the first
 * result that is not NONE. Shared state includes m_dtClickSoldier, m_lstBatchCondition,
 * m_BatchExData, _Touch and guideWinIDList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public partial class SoldierBatchDlg : Form
{
    /// <summary>
    /// Extra per-mode limits read through m_BatchExData by the condition checks: the weapon-type
    /// check for the abyss mode and the level check for mine makeup.
    /// </summary>
    class BatchExtentionData
    {
        public object objKey = (int)0;
        /// <summary>
        /// The weapon check is plain equality, so only soldiers whose GetWeaponType equals this
        /// value are blocked.
        /// </summary>
        public int    i32LimitSolWeaponType = -1;
        /// <summary>
        /// Read as the limit for MODE_MINE_MAKEUP; a soldier fails only when this limit is greater
        /// than its level, e.g. limit 30 blocks level 29 but not level 30.
        /// </summary>
        public Int16  i16LimitSolLevel;
    }

    // 멀티 파티에서 메시지박스의 강제퇴장 버튼 함수
    private void OnClickForcedOutFromMsgBox(object _Obj)
    {
        // The message box hands back the party slot as a boxed object; anything that is not an int
        // is ignored.
        if ((_Obj is int) == false)
            return;

        int i32Pos = (int)_Obj;
        // Only slots 0 to 3 are indexed into arrUserData.
        if ((i32Pos < 0) || (i32Pos >= 4))
            return;

        PartyUserData sPartyUserData = m_PartyInfoData.arrUserData[i32Pos];

        switch(m_eCurBatchMode)
        {
            case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
            case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
                // Babel tower and bounty hunting share the Babel leave packet, sent with mode 2,
                // the kicked member's person ID and the party room index.
                GS_BABELTOWER_LEAVE_REQ reqOut = new GS_BABELTOWER_LEAVE_REQ();
                reqOut.mode = 2;
                reqOut.nLeavePersonID = sPartyUserData.i64PersonID;
                reqOut.nBabelRoomIndex = m_PartyInfoData.i32RoomIndex;

                PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_LEAVE_REQ, reqOut);
                break;
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
                // Both myth raid modes send the myth-raid leave packet with the same fields; any
                // other batch mode sends nothing.
                GS_MYTHRAID_LEAVE_REQ reqMythRaidOut = new GS_MYTHRAID_LEAVE_REQ();
                reqMythRaidOut.mode = 2;
                reqMythRaidOut.nLeavePersonID = sPartyUserData.i64PersonID;
                reqMythRaidOut.nMythRaidRoomIndex = m_PartyInfoData.i32RoomIndex;

                PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_LEAVE_REQ, reqMythRaidOut);
                break;
        }
    }

    // 전투 강제 시작
    private void OnClickBattleStartFromMsgBox(object _Obj)
    {
        // The boxed value is unboxed as int and reinterpreted as the ready state, so the caller
        // must box an int or the enum itself.
        eBATTLE_READY_STATE eState = (eBATTLE_READY_STATE)(int)_Obj;

        switch (eState)
        {
            case eBATTLE_READY_STATE.eBATTLE_READY_STATE_SOLDIER_SHORTAGE:
            case eBATTLE_READY_STATE.eBATTLE_READY_STATE_FORCE:
                {
                    OnClickBattleStart(null);
                }
                break;
            // Save runs before start, so the battle begins with the changed layout already stored.
            case eBATTLE_READY_STATE.eBATTLE_READY_STATE_BATCH_CHANGE:
                {
                    OnClickSave(null);

                    OnClickBattleStart(null);
                }
                break;
        }
    }

    // 전투 준비 팝업창 호출
    private void OnClickBattleReadyFromMsgBox(object _Obj)
    {
        // Unlike the force-start callback, this one returns early unless the boxed value is the
        // ready-state enum, and the batch-change state opens nothing.
        if ((_Obj is eBATTLE_READY_STATE) == false)
            return;

        eBATTLE_READY_STATE eState = (eBATTLE_READY_STATE)(int)_Obj;

        switch (eState)
        {
            case eBATTLE_READY_STATE.eBATTLE_READY_STATE_SOLDIER_SHORTAGE:
            case eBATTLE_READY_STATE.eBATTLE_READY_STATE_FORCE:
                {
                    OnClickBattleReady(null);
                }
                break;
        }
    }

    /// <summary>
    /// Replaces any current drag texture with a new GUI-layer object carrying a DrawTexture, so at
    /// most one exists through m_dtClickSoldier. It shows the soldier's costume portrait in gray at
    /// 87 by 87, and the soldier is stored in data so GetClickSolInfo can recover it. It then
    /// refreshes the drag info for the current mode.
    /// </summary>
    private void CreateClickTexture(NkSoldierInfo _SolInfo)
    {
        if (_SolInfo == null)
            return;

        if (_SolInfo.IsValid() == false)
            return;

        if (null != m_dtClickSoldier)
            GameObject.DestroyImmediate(m_dtClickSoldier.gameObject);

        GameObject objSol = new GameObject(_SolInfo.GetName());
        objSol.layer = (int)TsLayer.GUI;
        objSol.AddComponent<DrawTexture>();
        m_dtClickSoldier = objSol.GetComponent<DrawTexture>();
        if (null == m_dtClickSoldier)
        {
            GameObject.DestroyImmediate(objSol);
        }

        // The middle-center anchor lets UpdateClickTexturePos put the portrait's centre under the
        // cursor.
        m_dtClickSoldier.width = 87;
        m_dtClickSoldier.height = 87;
        m_dtClickSoldier.data = _SolInfo;
        m_dtClickSoldier.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;

        string strTexturePath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(_SolInfo);
        m_dtClickSoldier.SetTexture(eCharImageType.GRAY, _SolInfo.GetCharKind(), -1, strTexturePath);

        // Runs after the texture exists so the drag state reflects the new selection.
        SetDragSolInfo(m_eCurBatchMode);
    }

    private void DestroyClickTexture()
    {
        if (null == m_dtClickSoldier)
            return;

        GameObject.DestroyImmediate(m_dtClickSoldier.gameObject);
        // Clearing the field makes GetClickSolInfo and UpdateClickTexturePos treat the drag as
        // over before the drag info is refreshed.
        m_dtClickSoldier = null;

        SetDragSolInfo(m_eCurBatchMode);
    }

    /// <summary>
    /// Moves the drag texture to the mouse by casting a ray from the UI camera and using the ray
    /// origin's x and y with z 0. Returns false when nothing is being dragged.
    /// </summary>
    private bool UpdateClickTexturePos()
    {
        if (null == m_dtClickSoldier)
            return false;

        Camera m_UiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
        if (null == m_UiCamera)
            return false;

        // The ray origin is used instead of a hit point, so no collider is needed for the texture
        // to follow the cursor.
        Ray ray = m_UiCamera.ScreenPointToRay(NkInputManager.mousePosition);
        m_dtClickSoldier.transform.localPosition = new Vector3(ray.origin.x, ray.origin.y, 0);

        return true;
    }

    // 로컬 데이터 업데이트
    private bool UpdateClickTextureFromClient(NkSoldierInfo _SolInfo)
    {
        NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (pkMyCharInfo == null)
            return false;

        // The player's own person ID is used as the command ID for every placement written below.
        Int64 i64CommandID = pkMyCharInfo.m_PersonID;

        // Gets -1 when the cursor is over no indexed collider; the hovered tile and the soldier's
        // current tile are then used by GetBatchState to classify the drop.
        int i32IDX = GetGridIndexByMousePoint();
        GridControl tileHover = GetGridControlByIDX(i32IDX);
        GridControl soldierTileOrigin = GetGridControlBySoldier(_SolInfo);

        // drag중인 병사의 상태 
        eBATCH_SOL_STATE eBatchSolState = GetBatchState(tileHover, _SolInfo);
        switch (eBatchSolState)
        {
            // Dropping outside the grid removes the soldier from the tile it occupied, if any, and
            // refreshes the user list.
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_RELEASE:
                {
                    // 원래 소속된 타일은 비워준다
                    if(soldierTileOrigin != null)
                        SetBatchByEmpty(soldierTileOrigin.i32IDX);

                    UpdatetUserSoldierListItem();
                }
                break;
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_INSERT_ORIGIN_EMPTY:
                {
                    // Runs the whole chain. NONE, or the soldier already placed in another slot,
                    // lets the drop proceed. Over-count results show the notice and any other
                    // result drops silently.
                    eCONDITION_RESULT eConditionResult = GetConditionResult(m_eCurBatchMode, m_lstBatchCondition, _SolInfo);

                    if(eConditionResult == eCONDITION_RESULT.eCONDITION_RESULT_NONE ||
                        eConditionResult == eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH)
                    {
                        SetBatchBySolInfo(i32IDX, i64CommandID, _SolInfo);
                        UpdatetUserSoldierListItem();
                    }
                    else if(eConditionResult == eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_USER_COUNT ||
                        eConditionResult == eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_FRIEND_COUNT)
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                }
                break;
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_INSERT_ORIGIN_SOLDIER:
                {
                    // The hovered tile already holds a soldier. When the friend or user limit is
                    // reached, the drop is allowed only if both soldiers are friends or both are
                    // not, so a full list accepts only a same-type replacement.
                    bool bApply = true;

                    eCONDITION_RESULT eConditionResult = GetConditionResult(m_eCurBatchMode, m_lstBatchCondition, _SolInfo);
                    switch (eConditionResult)
                    {
                        case eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_USER_COUNT:
                        case eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_FRIEND_COUNT:
                            bApply = (IsFriendSolInfo(tileHover.GetSolInfo()) == IsFriendSolInfo(_SolInfo));
                            if(bApply == false)
                                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                            break;
                        case eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH:
                        case eCONDITION_RESULT.eCONDITION_RESULT_NONE:
                            bApply = true;
                            break;
                        default:
                            bApply = false;
                            break;
                    }

                    // A rejected drop still returns true like a success; false comes only from
                    // missing character info.
                    if(bApply == false)
                        return true;

                    SetBatchBySolInfo(i32IDX, i64CommandID, _SolInfo);
                    UpdatetUserSoldierListItem();
                }
                break;
            // Swap between two placed soldiers: the hovered soldier is written into the origin
            // tile first, then the dragged soldier into the hovered tile. No condition check runs
            // here.
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_CHANGE:
                {
                    // 원래 소속된 타일이 동일하면 스킵
                    if (soldierTileOrigin.i32IDX == i32IDX)
                        break;

                    SetBatchBySolInfo(soldierTileOrigin.i32IDX, i64CommandID, tileHover.GetSolInfo());
                    SetBatchBySolInfo(i32IDX, i64CommandID, _SolInfo);
                }
                break;
            // Move to an empty tile: the new tile is written before the origin is emptied, and no
            // condition check runs.
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_MOVE:
                {
                    SetBatchBySolInfo(i32IDX, i64CommandID, _SolInfo);
                    SetBatchByEmpty(soldierTileOrigin.i32IDX);
                }
                break;
        }

        return true;
    }

    // 서버 데이터 업데이트 
    private bool UpdateClickTextureFromServer(NkSoldierInfo _SolInfo)
    {
        if (_SolInfo == null)
            return false;

        if (_SolInfo.IsValid() == false)
            return false;

        int i32IDX = GetGridIndexByMousePoint();
        GridControl tileHover = GetGridControlByIDX(i32IDX);
        GridControl soldierTileOrigin = GetGridControlBySoldier(_SolInfo);

        // drag중인 병사의 상태 
        eBATCH_SOL_STATE eBatchSolState = GetBatchState(tileHover, _SolInfo);
        switch (eBatchSolState)
        {
            case eBATCH_SOL_STATE.eBATCH_SOL_STATE_RELEASE:
                {
                    // 원래 소속된 타일은 비워준다
                    if(soldierTileOrigin != null)
                        RequestBatchByEmpty(soldierTileOrigin.i32IDX);
                }
                break;
            default:
                {
                    if(tileHover != null)
                    {
                        bool bApply = true;
                        eCONDITION_RESULT eConditionResult = GetConditionResultByOverBatch(m_eCurBatchMode, _SolInfo);
                        switch(eConditionResult)
                        {
                            case eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_USER_COUNT:
                            case eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_FRIEND_COUNT:
                                // When the hovered tile is occupied, the same friend-status rule
                                // applies. In addition, a soldier coming from the list (no origin
                                // tile) that is a user soldier may not replace a party soldier.
                                if(tileHover.IsBatch())
                                {
                                    bApply = (IsFriendSolInfo(tileHover.GetSolInfo()) == IsFriendSolInfo(_SolInfo));
                                    if(bApply == false)
                                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                                    else if(soldierTileOrigin == null)
                                    {
                                        if(IsUserSolInfo(_SolInfo) && IsPartySolInfo(tileHover.GetSolInfo()))
                                        {
                                            bApply = false;
                                            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                                        }
                                    }
                                }
                                else if(soldierTileOrigin == null)
                                {
                                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                                }
                                break;
                        }

                        // Sent for the hovered tile's own index, not the raw mouse index.
                        if(bApply)
                            RequestBatchBySolInfo(tileHover.i32IDX, _SolInfo);
                    }
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Raycasts from the UI camera with mask -1 (all layers) and no distance limit. It reads the
    /// hit collider's name split on '_': only a name with exactly three parts whose third parses as
    /// an int gives an index. For example "a_b_7" gives 7 and "a_7" gives -1.
    /// </summary>
    private int GetGridIndexByMousePoint()
    {
        Camera m_UiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
        if (null == m_UiCamera)
            return (-1);

        RaycastHit hit;
        Ray ray = m_UiCamera.ScreenPointToRay(NkInputManager.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, -1) == false)
            return (-1);

        string[] strCollider = hit.collider.name.Split('_');
        if (strCollider.Length == 3)
        {
            int i32GridIndex = -1;
            if (int.TryParse(strCollider[2], out i32GridIndex) == false)
                return (-1);

            return i32GridIndex;
        } 
        
        return (-1); 
    }

    /// <summary>
    /// Returns the soldier stored on the drag texture, or null when nothing is dragged or the
    /// stored data is not a soldier.
    /// </summary>
    private NkSoldierInfo GetClickSolInfo()
    {
        if (null == m_dtClickSoldier)
            return null;

        if ((m_dtClickSoldier.Data is NkSoldierInfo) == false)
            return null;

        return (m_dtClickSoldier.Data as NkSoldierInfo);
    }

    /// <summary>
    /// Builds the placement chain in order: common, then mode-specific checks, then the military
    /// check, then over-count, then the slot and duplicate check. The order decides which reason is
    /// reported, because evaluation stops at the first failure. The list is only appended to, never
    /// cleared here.
    /// </summary>
    private void SetBatchSoldierCondition(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        m_lstBatchCondition.Add(new Conditaion(GetConditionResultByCommon));
        switch (_eBatchMode)
        {
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
                {
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByBatchBuffSolKind));
                }
                break;
            case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
                {
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByBanKind));
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByBatchBuffSolKind));
                }
                break;
            case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
                {
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByWeaponType));
                }
                break;
            case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
                {
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByNewExplorationDie));
                }
                break;
            case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
                {
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByJoinMonsterWar));
                    m_lstBatchCondition.Add(new Conditaion(GetConditionResultByLeaderSoldier));
                }
                break;
        }

        if (IsMilitaryBatchMode(_eBatchMode, true) == true)
        {
            m_lstBatchCondition.Add(new Conditaion(GetConditionResultByMilitarySoldier));
        }

        // 최대 편성 인원 체크는 달성 불가능한 경우도 있으니 맨 끝에 체크
        m_lstBatchCondition.Add(new Conditaion(GetConditionResultByOverBatch));
        // Last in the chain because it does not null-check the soldier and relies on the common
        // check having already rejected null and invalid soldiers.
        m_lstBatchCondition.Add(new Conditaion(GetConditionResultByBatch));
    }

    /// <summary>
    /// The user-list chain holds only the common check, whatever the mode.
    /// </summary>
    private void SetUserSoldierListCondition(eSOLDIER_BATCH_MODE _eBatchMode)
    {
        m_lstUserListCondition.Add(new Conditaion(GetConditionResultByCommon));
    }

    /// <summary>
    /// Calls each delegate in list order and returns the first result that is not NONE; an empty
    /// list gives NONE. For example, if the common check passes and the weapon check returns
    /// WEAPONTYPE_BABEL, that result is returned and the later checks never run.
    /// </summary>
    private eCONDITION_RESULT GetConditionResult(eSOLDIER_BATCH_MODE _eBatchMode, List<Conditaion> lstCondition, NkSoldierInfo _SolInfo)
    {
        for (int i = 0; i < lstCondition.Count; ++i)
        {
            eCONDITION_RESULT eRet = lstCondition[i](_eBatchMode, _SolInfo);

            if (eRet != eCONDITION_RESULT.eCONDITION_RESULT_NONE)
                return eRet;
        }

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Rejects null, invalid and demigod soldiers, the one hero kind named by a common constant,
    /// and support or helper position types. It then adds level limits for three modes and the
    /// battle-position check for military modes.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByCommon(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_SolInfo == null)
            return eCONDITION_RESULT.eCONDITION_RESULT_NULL;

        if (_SolInfo.IsValid() == false)
            return eCONDITION_RESULT.eCONDITION_RESULT_NOT_VALID;

        if (_SolInfo.IsDemiGod() == true)
            return eCONDITION_RESULT.eCONDITION_RESULT_DEMIGOD;

        int i32LimitSolbyHeroKindIndex = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.LIMIT_TOWERDEFENCE_SOLDIER_HEROKIND);
        if (i32LimitSolbyHeroKindIndex == _SolInfo.GetCharKind())
            return eCONDITION_RESULT.eCONDITION_RESULT_LIMIT_SOLDIER;

        switch (_SolInfo.GetSolPosType())
        {
            case (int)GAME.eSOL_POSTYPE.EQUIP_SUPPORT:
            case (int)GAME.eSOL_POSTYPE.EQUIP_HEAVY_HELPER:
            case (int)GAME.eSOL_POSTYPE.EQUIP_GUARD_SUPPORT:
            case (int)GAME.eSOL_POSTYPE.EQUIP_RANGE_HELPER:
                    // 출정병 가능 여부
                return eCONDITION_RESULT.eCONDITION_RESULT_ABNORMAL_POSTYPE;
            default:
                {
                    eCONDITION_RESULT eRET = eCONDITION_RESULT.eCONDITION_RESULT_NONE;

                    switch(_eBatchMode)
                    {
                        case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
                        case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
                        case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
                            eRET = GetConditionResultByLimitLevel(_eBatchMode, _SolInfo);
                            if (eRET != eCONDITION_RESULT.eCONDITION_RESULT_NONE)
                                return eRET;
                            break;
                    }

                     // For military modes this rejects soldiers whose position type is BATTLE.
                     if (IsMilitaryBatchMode(_eBatchMode, true) == true)
                    {
                        eRET = GetConditionResultByBattlePosType( _eBatchMode , _SolInfo);
                        if (eRET != eCONDITION_RESULT.eCONDITION_RESULT_NONE)
                            return eRET;
                    }
                    return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
                }
        }
    }

    /// <summary>
    /// Injured soldiers are rejected first. A soldier already in a slot reports whether that slot
    /// is the current one. Only unplaced soldiers go on to the duplicate-kind check.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByBatch(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        // 골절 상태인 경우 배치를 할 수 없다
        if (_SolInfo.IsInjuryStatus() == true)
            return (eCONDITION_RESULT.eCONDITION_RESULT_INJURY);

        // -1 from GetBacthSlot means the soldier is not in any slot.
        int i32BatchSlot = GetBacthSlot(_SolInfo);
        if (i32BatchSlot != -1)
        {
            if (m_i32CurSlotIDX == i32BatchSlot)
                return eCONDITION_RESULT.eCONDITION_RESULT_CURENT_SLOT_BATCH;

            return eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH;
        }
        else
        {
            if (GetConditionResultMultiKind(_eBatchMode, _SolInfo) != eCONDITION_RESULT.eCONDITION_RESULT_NONE)
                return eCONDITION_RESULT.eCONDITION_RESULT_MULTI_CHARKIND;
        }

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Collects placed entries that are not party soldiers, and only when neither the dragged
    /// soldier nor the entry is a friend's. It then reports a duplicate if any collected entry
    /// shares the dragged char kind. For example, dragging an own soldier of kind 100 while an own
    /// kind 100 is placed gives MULTI_CHARKIND; dragging a friend's kind 100 gives NONE.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultMultiKind(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        List<BatchSolData> lstBatchData = new List<BatchSolData>();
        for (int i = 0 ; i < m_lstBatchSolData.Count ; ++i)
        {
            if (IsPartySolInfo(m_lstBatchSolData[i].SolInfo))
                continue;

            // Depends only on the dragged soldier, so it has the same value on every pass of the
            // loop.
            bool bIsFriend0 = IsFriendSolInfo(_SolInfo);
            bool bIsFriend1 = IsFriendSolInfo(m_lstBatchSolData[i].SolInfo);
            if (bIsFriend0 == false && bIsFriend1 == false)
                lstBatchData.Add(m_lstBatchSolData[i]);
        }

        if(lstBatchData.Find(Lhs => Lhs.SolInfo.GetCharKind() == _SolInfo.GetCharKind()) != null)
            return eCONDITION_RESULT.eCONDITION_RESULT_MULTI_CHARKIND;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Repeats the military-mode test so the check also holds when called on its own.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByBattlePosType(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    { 
        if (IsMilitaryBatchMode(_eBatchMode, true) == false)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        return (_SolInfo.GetSolPosType() == (int)GAME.eSOL_POSTYPE.BATTLE) ? eCONDITION_RESULT.eCONDITION_RESULT_BATTLE_POSTYPE : eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Applies only in the demigod myth raid and asks the myth raid manager whether the char kind
    /// is banned.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByBanKind(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        if (NrTSingleton<MythRaidManager>.Instance.IsBanSoldier(_SolInfo.GetCharKind()) == true)
            return eCONDITION_RESULT.eCONDITION_RESULT_BADKIND;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Picks the level limit per mode; other modes keep 0. The check fails only when the limit is
    /// strictly greater: limit 40 blocks level 39 but passes level 40.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByLimitLevel(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        int i32LimitLevel = 0;
        switch(_eBatchMode)
        {
            case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
                i32LimitLevel = m_BatchExData.i16LimitSolLevel;
                break;
            case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
                i32LimitLevel = NrTSingleton<KingsWarManager>.Instance.GetKingsWarConstant(GAME.eKINGSWAR_CONSTANT.LIMIT_AMBUSH_CHAR_LV);
                break;
            case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
                i32LimitLevel = NrTSingleton<ContentsLimitManager>.Instance.NewExplorationLimitLevel();
                break;
        }

        if ( i32LimitLevel > _SolInfo.GetLevel() ) return eCONDITION_RESULT.eCONDITION_RESULT_LIMIT_LEVEL;
        else return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    private eCONDITION_RESULT GetConditionResultByWeaponType(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_BABELABYSS)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        // 파괴의 틈인 경우 제한된 무기 타입의 병사는 배치할 수 없다.
        if (m_BatchExData.i32LimitSolWeaponType == _SolInfo.GetWeaponType())
            return eCONDITION_RESULT.eCONDITION_RESULT_WEAPONTYPE_BABEL;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Compares the current count of the soldier's type (friend before user) with that type's
    /// maximum for the mode. For example, user max 5 with 5 placed returns OVER_BATCH_USER_COUNT,
    /// and with 4 placed returns NONE. Soldiers that are neither friend nor user, or missing
    /// character info, give NONE.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByOverBatch(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (pkMyCharInfo == null)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        int   i32CurList = 0;
        int   i32MaxList = 0;
        eCONDITION_RESULT eRet = eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        if (IsFriendSolInfo(_SolInfo) == true)
        {
            {
                i32CurList = GetCurBatchCountBySolType(eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
                i32MaxList = GetMaxBatchCount(_eBatchMode, eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
                eRet = eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_FRIEND_COUNT;
            }
        }
        else if(IsUserSolInfo(_SolInfo) == true)
        {
            i32CurList = GetCurBatchCountBySolType(eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER);
            i32MaxList = GetMaxBatchCount(_eBatchMode, eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER);
            eRet = eCONDITION_RESULT.eCONDITION_RESULT_OVER_BATCH_USER_COUNT;
        }
        else
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        if (i32CurList >= i32MaxList)
            return eRet;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// In new exploration, a soldier carrying the exploration-death flag cannot be placed.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByNewExplorationDie(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        if (_SolInfo.IsAtbCommonFlag((long)AtbCommon.NewExploration_SolDie) == true)
            return eCONDITION_RESULT.eCONDITION_RESULT_SOLDIER_DIESTATE_BY_NEWEXPLORATION;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// In monster war, a soldier already found in the legion user info by its SolID is reported as
    /// joined.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByJoinMonsterWar(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_MONSTERWAR)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        NewLegionSolInfo sItemInfo = NrTSingleton<NewLegionUserInfo>.Instance.GetSolInfo(_SolInfo.GetSolID());
        return (sItemInfo != null) ? eCONDITION_RESULT.eCONDITION_RESULT_JOIN_MONSTERWAR : eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    private eCONDITION_RESULT GetConditionResultByMilitarySoldier(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        return (IsMilitaryBatchMode(_eBatchMode, true) == true && _SolInfo.IsMilitarySolPosType() == true) ? eCONDITION_RESULT.eCONDITION_RESULT_MILITARY_POSTYPE : eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// In either myth raid mode, soldier kinds the batch buff manager reports as selected are
    /// refused.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByBatchBuffSolKind(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_MYTHRAID && _eBatchMode != eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        // 추가적으로 출정병에 선택된 인원 제한
        if (NrTSingleton<BatchBuffManager>.Instance.IsUserBatchSolKInd(_SolInfo) == true)
            return eCONDITION_RESULT.eCONDITION_RESULT_MATCH_MYTHRAID_BUFF;

        return eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// In monster war, leader soldiers are refused.
    /// </summary>
    private eCONDITION_RESULT GetConditionResultByLeaderSoldier(eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo)
    {
        if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_MONSTERWAR)
            return eCONDITION_RESULT.eCONDITION_RESULT_NONE;

        return ( _SolInfo.IsLeader() == true ) ? eCONDITION_RESULT.eCONDITION_RESULT_LEADER_SOLDIER : eCONDITION_RESULT.eCONDITION_RESULT_NONE;
    }

    /// <summary>
    /// Passes an empty offset, so the pointer sits on the target without x or y shift.
    /// </summary>
    public void ShowUIGuide(string param1, string param2, int winID)
    {
        ShowUIGuideFix(param1, param2, winID, string.Empty);
    }

    /// <summary>
    /// param1 must hold four comma-separated fields: control name, anchor as an int, x rotation and
    /// y rotation. param3, when given, is "x,y" and is subtracted from the target's position. The
    /// touch button is created once, reused, and reparented under the target control.
    /// </summary>
    public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
    {
        if (string.IsNullOrEmpty(param1))
            return;

        // The window ID is recorded before param1 is checked for four fields, so HideTouch can
        // close the guide even if the pointer is never shown.
        if (null != guideWinIDList && false == guideWinIDList.Contains(winID))
            guideWinIDList.Add(winID);

        string[] p = param1.Split(',');

        if (null == p || p.Length != 4)
            return;

        //튜토리얼 문자열 parse
        IUIObject target = base.GetControl(p[0]);

        if (null == target)
            return;

        if (null == _Touch)
            _Touch = UnityForms.UICreateControl.Button("touch", "Main_I_Touch01", 196, 154);

        if (null == _Touch)
            return;

        // int.Parse and float.Parse throw on malformed fields rather than returning.
        int pivot = int.Parse(p[1]);
        _Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)pivot);
        _Touch.PlayAni(true);

        _Touch.gameObject.SetActive(true);
        _Touch.gameObject.transform.parent = target.gameObject.transform;

        float x = 0;
        float y = 0;

        if (false == string.IsNullOrEmpty(param3))
        {
            string[] axis = param3.Split(',');

            x = float.Parse(axis[0]);
            y = float.Parse(axis[1]);
        }

        // The pointer is set 3 units lower in z than the target.
        _Touch.transform.position = new Vector3(target.transform.position.x - x, target.transform.position.y - y, target.transform.position.z - 3);

        float rotationX = float.Parse(p[2]);
        float rotationY = float.Parse(p[3]);

        // Only x and y rotation come from param1; the current z rotation is kept.
        _Touch.transform.eulerAngles = new Vector3(rotationX, rotationY,
            _Touch.transform.eulerAngles.z);

        //마우스 이벤트 board 제거
        BoxCollider bc = (_Touch.gameObject).GetComponent<BoxCollider>();

        if (null != bc)
            GameObject.Destroy(bc);
    }

    /// <summary>
    /// Always hides the pointer. With closeUI, it flags every registered guide form that is still
    /// open to close and drops the pointer so the next guide creates a new one. guideWinIDList is
    /// not emptied.
    /// </summary>
    void HideTouch(bool closeUI)
    {
        if (null != _Touch && null != _Touch.gameObject)
            _Touch.gameObject.SetActive(false);

        if (false == closeUI)
            return;

        if (null == guideWinIDList)
            return;

        foreach (int winID in guideWinIDList)
        {
            UI_UIGuide dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)winID) as UI_UIGuide;

            if (null == dlg)
                continue;

            dlg.CloseUI = true;
        }

        // Reached only when closeUI is set and the list exists; otherwise the hidden pointer is
        // kept for reuse.
        _Touch = null;
    }
}
