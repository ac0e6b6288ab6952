/*
 * Keeps, per formation slot, the soldier infos read from slot batch storage, and uses that cache
 * to tell whether a slot may be sent, what its combined fighting power is and who its strongest
 * member is. LoadSlotSoldierInfoList rebuilds the cache from scratch, and
 * GetCurSoldierInfoListBySlot reloads it before every read. The public StartGoMilitary checks the
 * slot, plays a sound and opens a confirm box, passing an underscore-joined string as user data.
 * The box's yes button calls the private overload, which parses that string, rebuilds the soldier
 * list from the slot grid and sends GS_SET_SOLDIER_MILITARY_REQ. Removing a soldier walks each
 * batch mode and slot and writes "0" into every PlayerPrefs key that holds it.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class SoldierBatch_SmartMilitary : SoldierBatch_SlotBatch
{
    /// <summary>
    /// Maps slot ID to that slot's soldier infos in grid-cell order, null cells included. Only
    /// LoadSlotSoldierInfoList fills it, and it clears the map first, so the map reflects whatever
    /// mode was loaded last.
    /// </summary>
    private Dictionary<int, System.Collections.Generic.List<NkSoldierInfo>> m_dicSlotSoldierInfo = new Dictionary<int, List<NkSoldierInfo>>();

    public SoldierBatch_SmartMilitary()
    {

    }

    public void LoadSlotSoldierInfoList(eSOLDIER_BATCH_MODE eBatchMode, bool bAllLoad = false)
    {
        // A mode without slot batch returns here before clearing, so the cache keeps its earlier
        // contents.
        if (!SoldierBatch_SlotBatch.CheckSlotBatchUse(eBatchMode))
            return;

        ClearSlotSoldierInfoList();

        int iMaxGrid = GetMaxGrid(eBatchMode);

        for (int i = 0; i < SoldierBatch.GetSlotMax(eBatchMode); ++i)
        {
            if (bAllLoad == false)
            {
                // Unless bAllLoad is set, empty slots get no key at all, so later queries on them
                // return false, 0 or null.
                if (IsSlotEmpty(eBatchMode, i) == true)
                    continue;
            }

            for (int j = 0; j < iMaxGrid; ++j)
            {
                // One entry per grid cell, so each loaded slot's list has exactly iMaxGrid
                // entries, some possibly null.
                NkSoldierInfo _SoldierInfo = GetSlotBatchSoldierInfo(eBatchMode, i, j, bAllLoad);

                byte nBattlePos = 0;
                byte nBattlePosType = 0;
                SoldierBatch.GetCalcBattlePos(j + 1, ref nBattlePos, ref nBattlePosType);

                AddSlotSoldierInfo(i, _SoldierInfo);
            }
        }
    }

    private void ClearSlotSoldierInfoList()
    {
        m_dicSlotSoldierInfo.Clear();
    }

    public bool IsSlotEmpty(eSOLDIER_BATCH_MODE eBatchMode, int iSlotID)
    {
        return SoldierBatch_SlotBatch.CheckSlotSolNotExist(eBatchMode, iSlotID, true);
    }

    /// <summary>
    /// Creates the slot's list on the first add; later adds append in call order, which is grid
    /// order.
    /// </summary>
    private void AddSlotSoldierInfo(int iSlotID, NkSoldierInfo SoldierInfo)
    {
        if (m_dicSlotSoldierInfo.ContainsKey(iSlotID))
        {
            m_dicSlotSoldierInfo[iSlotID].Add(SoldierInfo);
        }
        else
        {
            List<NkSoldierInfo> listAddSoldierInfo = new List<NkSoldierInfo>();
            listAddSoldierInfo.Add(SoldierInfo);
            m_dicSlotSoldierInfo.Add(iSlotID, listAddSoldierInfo);
        }
    }

    /// <summary>
    /// Reads the cache only. A cached slot passes when every non-null entry has position type 0;
    /// for example types 0, 0, 1 give false. A slot whose entries are all null passes.
    /// </summary>
    public bool IsCanAttackMilitary(int iSlotID)
    {
        if (!m_dicSlotSoldierInfo.ContainsKey(iSlotID))
            return false;

        List<NkSoldierInfo> listSolInfo = m_dicSlotSoldierInfo[iSlotID];

        foreach (NkSoldierInfo curInfo in listSolInfo)
        {
            if (curInfo == null)
                continue;

            if (curInfo.GetSolPosType() != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Counts only entries that are non-null, have a positive soldier ID and report IsValid.
    /// </summary>
    private int GetSlotSoldierInfoCount(int iSlotID)
    {
        int iResultCount = 0;
        List<NkSoldierInfo> InfoList = GetSoldierInfoListBySlot(iSlotID);

        if (InfoList == null)
            return 0;

        foreach (NkSoldierInfo curInfo in InfoList)
        {
            if (curInfo == null)
                continue;
            if (curInfo.GetSolID() <= 0)
                continue;
            if (curInfo.IsValid() == false)
                continue;

            ++iResultCount;
        }

        return iResultCount;
    }

    /// <summary>
    /// Sums the slot's cached members and returns 0 for an uncached slot. The power source is
    /// picked from the global SoldierBatch.SOLDIER_BATCH_MODE, not from the mode the cache was
    /// loaded with.
    /// </summary>
    public long GetTotalFightingPower(int iSlotID)
    {
        long lFigthPower = 0;

        if (m_dicSlotSoldierInfo.ContainsKey(iSlotID))
        {
            for (int i = 0; i < m_dicSlotSoldierInfo[iSlotID].Count; ++i)
            {
                if (m_dicSlotSoldierInfo[iSlotID][i] == null)
                    continue;

                // TotalFightPower() 를 처리하지 않는 컨텐츠에 관해서만 주의하세요 ! 
                if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP
                    || SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
                {
                    lFigthPower += m_dicSlotSoldierInfo[iSlotID][i].GetFightPower();
                }
                else
                {
                    lFigthPower += m_dicSlotSoldierInfo[iSlotID][i].GetTotalFightPower();
                }
            }
        }

        return lFigthPower;
    }
    
    /// <summary>
    /// Power is picked by mode as in GetTotalFightingPower. Only positive values qualify, and ties
    /// go to the later entry because of &lt;=. For example, powers 300, 500, 500 give the third
    /// entry. If no power is positive, the result is null.
    /// </summary>
    public NkSoldierInfo GetTopFightingPowerBySlotID(int iSlotID)
    {
        NkSoldierInfo retInfo = null;
        long lOnce = 0, lCurrent = 0;
        if (m_dicSlotSoldierInfo.ContainsKey(iSlotID))
        {
            for (int i = 0; i < m_dicSlotSoldierInfo[iSlotID].Count; ++i)
            {
                if (m_dicSlotSoldierInfo[iSlotID][i] == null)
                    continue;

                // TotalFightPower() 를 처리하지 않는 컨텐츠에 관해서만 주의하세요 ! 
                if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP
                    || SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
                {
                    lCurrent = m_dicSlotSoldierInfo[iSlotID][i].GetFightPower();
                }
                else
                {
                    lCurrent = m_dicSlotSoldierInfo[iSlotID][i].GetTotalFightPower();
                }

                if (lCurrent > 0 && lOnce <= lCurrent)
                {
                    lOnce = lCurrent;
                    retInfo = m_dicSlotSoldierInfo[iSlotID][i];
                }

            }
        }

        return retInfo;
    }

    /// <summary>
    /// A known slot returns the cached list object itself, so changes a caller makes to it change
    /// the cache. An unknown slot gets a new empty list.
    /// </summary>
    private List<NkSoldierInfo> GetSoldierInfoListBySlot(int iSlotID)
    {
        if (m_dicSlotSoldierInfo.ContainsKey(iSlotID))
        {
            return m_dicSlotSoldierInfo[iSlotID];
        }

        return new List<NkSoldierInfo>();
    }

    // 새로 로딩해서 가져온다 ! 
    public List<NkSoldierInfo> GetCurSoldierInfoListBySlot(eSOLDIER_BATCH_MODE eBatchMode, int iSlotID, bool bIsPos = false, bool bAllLoad = false)
    {
        // Rebuilds the whole cache for eBatchMode before reading, so the result reflects current
        // storage.
        LoadSlotSoldierInfoList(eBatchMode, bAllLoad);

        List<NkSoldierInfo> listReturnSol = new List<NkSoldierInfo>();

        // In MODE_MYSOLDIER, iSlotID and the cache are ignored. The list is built from the
        // player's own soldier list, indexed by battle position, and its size comes from the
        // global mode's grid.
        if (eBatchMode == eSOLDIER_BATCH_MODE.MODE_MYSOLDIER)
        {
            NrPersonInfoUser kMyInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (kMyInfo != null && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
            {
                NrSoldierList kMySoldierList = kMyInfo.GetSoldierList();
                listReturnSol = new List<NkSoldierInfo>();

                int nSlot_Count = GetMaxGrid(SoldierBatch.SOLDIER_BATCH_MODE);

                // Pre-filled with nulls so soldiers can be placed by index. With 5 cells, a
                // soldier at battle position 3 lands at index 3, and positions outside 0 to 4 are
                // dropped.
                for (int i = 0; i < nSlot_Count; i++)
                {
                    listReturnSol.Add(null);
                }

                for (int i = 0; i < nSlot_Count; i++)
                {
                    NkSoldierInfo kSoldierInfo = kMySoldierList.GetSoldierInfo(i);
                    if (kSoldierInfo != null)
                    {
                        if (kSoldierInfo.GetBattlePos() >= 0 && kSoldierInfo.GetBattlePos() < nSlot_Count)
                            listReturnSol[kSoldierInfo.GetBattlePos()] = kSoldierInfo;
                    }
                }
            }
        }
        else
            listReturnSol = GetSoldierInfoListBySlot(iSlotID);

        // Without bIsPos, nulls are removed, so indexes no longer match grid cells. In the other
        // modes this list is the cached one, so the removal also strips nulls from the cache. The
        // loop runs backwards so a removal does not skip the next element.
        if (!bIsPos)
        {
            // Null은 다 걸러냅니다.
            for (int i = listReturnSol.Count - 1; i >= 0; --i)
            {
                if (listReturnSol[i] == null)
                {
                    listReturnSol.Remove(listReturnSol[i]);
                }
            }
        }
        return listReturnSol;
    }

    //내 용사와 연계되어 있다면 삭제해 준다.
    public void AllDeleteClientSlotInfo(long i64SolID)
    {
        // Casts each integer 0 to 24 to a batch mode and clears the soldier from each.
        for (int i = 0; i < 25; ++i)
        {
            DeleteClientSlotInfoByBatchMode((eSOLDIER_BATCH_MODE)i, i64SolID);
        }
    }

    /// <summary>
    /// Every slot is reloaded with bIsPos and bAllLoad set, so nulls stay in place and j equals the
    /// grid cell that GetPlayerPrefsString needs to address the key. Afterwards the cache holds the
    /// last slot load of this mode.
    /// </summary>
    public void DeleteClientSlotInfoByBatchMode(eSOLDIER_BATCH_MODE eBatchMode, long i64SolID)
    {
        int nSlot_Count = SoldierBatch.GetSlotMax(eBatchMode);
        List<NkSoldierInfo> listSoldierInfo = null;
        for (int i = 0; i < nSlot_Count; ++i)
        {
            listSoldierInfo = GetCurSoldierInfoListBySlot(eBatchMode, i, true, true);
            for (int j = 0; j < listSoldierInfo.Count; ++j)
            {
                if (listSoldierInfo[j] != null
                    && listSoldierInfo[j].GetSolID() == i64SolID)
                {
                    string strKeyName = GetPlayerPrefsString(eBatchMode, i, j);
                    PlayerPrefs.SetString(strKeyName, "0");
                }
            }
        }
    }

    /// <summary>
    /// The checks run in order: an empty slot only logs an error, and a slot that cannot attack
    /// shows a notice. IsCanAttackMilitary reads the cache without reloading, so the cache must
    /// already be loaded for the current mode.
    /// </summary>
    public void StartGoMilitary(int iSlotID)
    {
        if (IsSlotEmpty(SoldierBatch.SOLDIER_BATCH_MODE, iSlotID) == true)
        {
            Debug.LogError(string.Format("StartMine IsSlotEmpty is True Error SlotID : {0}", iSlotID));
            return;
        }

        if (IsCanAttackMilitary(iSlotID) == false)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1037"), SYSTEM_MESSAGE_TYPE.CENTER_MSG);
            return;
        }

        TsAudioManager.Instance.AudioContainer.RequestAudioClip(
            "UI_SFX", "PLUNDER", "FORMATION-COMPLETE",
            new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));

        {
            int iSlotSolCount = GetSlotSoldierInfoCount(iSlotID);
            int iNeedSolCount = 0;
            long lKeyID = 0;
            byte bKeyGrade = 0;

            GAME.eLEGION_MODE eCombinationModeType = GAME.eLEGION_MODE.MODE_END;

            // Only mine and kings war makeup set these values. Other modes keep a need of 0,
            // MODE_END, key 0 and grade 0, so they always get the enough-soldiers box.
            switch (SoldierBatch.SOLDIER_BATCH_MODE)
            {
                case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
                    iNeedSolCount = 5;
                    eCombinationModeType = GAME.eLEGION_MODE.MODE_MINE_DEFENCE;

                    lKeyID = SoldierBatch.MINE_INFO.m_i64MineID;
                    bKeyGrade = SoldierBatch.MINE_INFO.m_nMineGrade;

                    break;

                case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
                    iNeedSolCount = 5;
                    eCombinationModeType = GAME.eLEGION_MODE.MODE_KINGSWAR_DEFENCE;

                    lKeyID = SoldierBatch.KINGSWAR_INFO.m_i16CastleID;
                    bKeyGrade = SoldierBatch.KINGSWAR_INFO.m_nCastleGrade;

                    break;
            }

            // For example, slot 2 with key 900 and grade 3 becomes "2_<mode byte>_900_3". The
            // callback splits this on '_' and needs exactly four parts.
            string strMessageBoxUserData = string.Format("{0}_{1}_{2}_{3}"
                , iSlotID
                , (byte)eCombinationModeType
                , lKeyID
                , bKeyGrade
                );

            // The count comes from the cache. With 3 counted soldiers and 5 needed, the not-enough
            // box shows 3 and 5. Either box's yes button runs the private overload with this
            // string.
            if (iSlotSolCount < iNeedSolCount)
            {
                ShowMessageBox_NotEnough_SolNumBatch(StartGoMilitary, iSlotSolCount, iNeedSolCount, strMessageBoxUserData);
            }
            else
            {
                ShowMessageBox_Enough_SolNumBath(StartGoMilitary, strMessageBoxUserData);
            }
        }
    }

    private void StartGoMilitary(System.Object obj)
    {
        // A string that does not split into four parts returns without sending anything.
        string[] strArr = ((string)obj).Split('_');

        if (strArr.Length != 4)
            return;

        // PROTOCOL GS_SET_SOLDIER_MILITARY_REQ
        GS_SET_SOLDIER_MILITARY_REQ packet = new GS_SET_SOLDIER_MILITARY_REQ();
        
        packet.m_nGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();

        // A failed TryParse leaves the field 0. The third part fills m_nMineID even in kings war,
        // where it holds the castle ID.
        byte.TryParse(strArr[1], out packet.m_nMode);
        long.TryParse(strArr[2], out packet.m_nMineID);
        byte.TryParse(strArr[3], out packet.m_nMineGrade);

        int iCheckSolIndex = 0;
        int iMaxGrid = SoldierBatch_SlotBatch.GetMaxGrid(SoldierBatch.SOLDIER_BATCH_MODE);

        int iSlotID = 0;
        int.TryParse(strArr[0], out iSlotID);

        packet.nCombinationUnique = GetSolCombinationUnique(iSlotID);

        Debug.Log(string.Format("### COMBINATION CHECK ### GS_SET_SOLDIER_MILITARY_REQ KEY : {0}", packet.nCombinationUnique));

        // Reads the grid straight from slot storage with bAllLoad set rather than from the cache.
        // Any result other than CAN_NOT_BATCH_RESULT_NOT_SOLDIER_LIST aborts the whole send, so no
        // packet goes out.
        for (int i = 0; i < iMaxGrid; ++i)
        {
            NkSoldierInfo _SoldierInfo = GetSlotBatchSoldierInfo(SoldierBatch.SOLDIER_BATCH_MODE, iSlotID, i, true);
            if (_SoldierInfo == null)
                continue;

            GAME.eCanNotBatchResult eResult = SoldierBatch_SolList.IsNotExcludeSol(_SoldierInfo, SoldierBatch.SOLDIER_BATCH_MODE);
            if (GAME.eCanNotBatchResult.CAN_NOT_BATCH_RESULT_NOT_SOLDIER_LIST != eResult)
            {
                if (eResult == GAME.eCanNotBatchResult.CAN_NOT_BATCH_RESULT_LIMIT_LEVEL)
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1092"), SYSTEM_MESSAGE_TYPE.CENTER_MSG);
                else
                {
                    Debug.LogError(string.Format("### SmartMilitary Plunder Failed ### Result : {0}", eResult));
                }
                return;
            }

            byte nBattlePos = 0;
            byte eSolPosType = 0;
            // The position type is derived from the 1-based grid cell, passed through
            // SetCalcBattlePos with position 0, and derived again. Only the resulting type goes
            // into the packet.
            SoldierBatch.GetCalcBattlePos(i + 1, ref nBattlePos, ref eSolPosType);
            int iCalcGrid = SoldierBatch.SetCalcBattlePos(0, eSolPosType);
            SoldierBatch.GetCalcBattlePos(iCalcGrid, ref nBattlePos, ref eSolPosType);

            // iCheckSolIndex packs soldiers contiguously and skips null cells, so packet entries
            // do not keep grid positions.
            packet.MilitaryInfo[iCheckSolIndex].SolID = _SoldierInfo.GetSolID();
            packet.MilitaryInfo[iCheckSolIndex].SolPosType = eSolPosType;
            packet.MilitaryInfo[iCheckSolIndex].MilitaryUnique = 0;
            ++iCheckSolIndex;
        }

        // The stage reset, dialog close and kings war refresh that follow run right after sending,
        // without waiting for a reply.
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SET_SOLDIER_MILITARY_REQ, packet);

        NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();

        Battle_SaveSolListDlg solListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_SAVESOLLIST_DLG) as Battle_SaveSolListDlg;
        if (solListDlg != null)
            solListDlg.Close();

        KingsWar_Battle_DLG kingsWarDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_BATTLE_DLG) as KingsWar_Battle_DLG;
        if (kingsWarDlg != null)
            kingsWarDlg.RefreshData();
    }

    /// <summary>
    /// Both boxes use the same yes text and OK/Cancel type, and both hand userData back to yesDel.
    /// </summary>
    private void ShowMessageBox_Enough_SolNumBath(YesDelegate yesDel, System.Object userData)
    {
        string YesButtonText = string.Empty;
        string message = string.Empty;

        YesButtonText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94");
        message = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("157");

        MsgBoxUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (dlg != null)
        {
            dlg.SetMsg(yesDel, userData, YesButtonText, message, eMsgType.MB_OK_CANCEL, 2);
        }
    }

    private void ShowMessageBox_NotEnough_SolNumBatch(YesDelegate yesDel, int iCurrentSolCnt, int iTotalSolCntMax, System.Object userData)
    {
        string YesButtonText = string.Empty;
        string message = string.Empty;
        string strTemp = string.Empty;

        YesButtonText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94");

        strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("147");
        // Fills the currentnum and maxnum placeholders of the template into message.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, strTemp
            , "currentnum", iCurrentSolCnt
            , "maxnum", iTotalSolCntMax
            );

        MsgBoxUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (dlg != null)
        {
            dlg.SetMsg(yesDel, userData, YesButtonText, message, eMsgType.MB_OK_CANCEL, 2);
        }
    }

    /// <summary>
    /// Looks up the recent battle combination key for the mine or kings war room type and slot; any
    /// other mode gives 0.
    /// </summary>
    private int GetSolCombinationUnique(int iSlotID)
    {
        int iSolCombinationKey = 0;

        switch (SoldierBatch.SOLDIER_BATCH_MODE)
        {
            case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
                iSolCombinationKey = NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.GetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.eROOMTYPE_MINE_A, iSlotID);
                break;

            case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
                iSolCombinationKey = NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.GetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.eROOMTYPE_KINGSWAR, iSlotID);
                break;
        }

        return iSolCombinationKey;
    }
}
