/*
 * Caches two tables in a singleton. Info rows are grouped by kind and found by page, while
 * reset-cost rows are keyed by reset index. The largest page seen so far is tracked as rows are
 * inserted. IsNewBountyHuntTimeCheck decides whether the current hunt is still inside its time
 * window. NewBountyHuntStart counts the eligible soldiers in the saved bounty-hunting slot layout.
 * If there are none, it sends the lobby request directly and sets IsEmptyBatch. Otherwise it shows
 * a dialog whose Yes button sends an immediate-start request and whose No button sends the lobby
 * request. bImmediateBountyBattle records which of the two paths ran last.
 */
using PROTOCOL.GAME;
using PROTOCOL;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityForms;

public class NewBountyManager : NrTSingleton<NewBountyManager>
{
    /// <summary>
    /// Private constructor; the single instance is obtained through NrTSingleton.
    /// </summary>
    NewBountyManager() { }

    //--본능현상 신규 UI 관련 추가한 부분---------------------------------------

    Dictionary<int, List<TABLE_NEWBOUNTY_INFO_DATA>>    m_dicNewBountyInfo = new Dictionary<int, List<TABLE_NEWBOUNTY_INFO_DATA>>();
    /// <summary>
    /// Holds one row per i32Reset_Idx; a later insert with the same index replaces the earlier row.
    /// </summary>
    Dictionary<int, TABLE_NEWBOUNTY_RESET_INFO_DATA>    m_dicNewBountyRestInfo = new Dictionary<int, TABLE_NEWBOUNTY_RESET_INFO_DATA>();

    /// <summary>
    /// Starts at 0 and only ever grows. ClearNewBountyInfoData does not reset it, so the maximum
    /// survives a clear.
    /// </summary>
    int     i32MaxPage;
    /// <summary>
    /// Set true only by GoImmediateBountyBattle and false only by GoBountyBatch; other code reads
    /// it through IsImmediateBountyBattle.
    /// </summary>
    bool    bImmediateBountyBattle = false;

    /// <summary>
    /// True after NewBountyHuntStart found no eligible soldier and went straight to the lobby;
    /// false once the dialog path is taken.
    /// </summary>
    bool isEmptyBatch = false;
    public bool IsEmptyBatch 
    {
        set{ isEmptyBatch = value; }
        get{ return isEmptyBatch; }
    }

    public void ClearNewBountyInfoData()
    {
        m_dicNewBountyInfo.Clear();
    }
    //본능현상 데이터
    public void InsertNewBountyInfoData(TABLE_NEWBOUNTY_INFO_DATA _NewBountyInfoData)
    {
        if( null == _NewBountyInfoData)
            return;

        //현재 최대 페이지를 갱신해준다.
        if(i32MaxPage < _NewBountyInfoData.i16Page)            
            i32MaxPage = (int)_NewBountyInfoData.i16Page;

        List<TABLE_NEWBOUNTY_INFO_DATA>     ListTemp = null;
        // Rows are grouped per kind. Two rows with the same kind and page are both kept, and
        // GetNewBountyInfoData returns the one inserted first.
        if( m_dicNewBountyInfo.ContainsKey(_NewBountyInfoData.i32Kind) )
        {
            ListTemp = m_dicNewBountyInfo[_NewBountyInfoData.i32Kind]; 
        }
        else
        {
            ListTemp = new List<TABLE_NEWBOUNTY_INFO_DATA>();

            if (null == ListTemp)
                return;

            m_dicNewBountyInfo.Add(_NewBountyInfoData.i32Kind, ListTemp);
        }

        if(null == ListTemp)
            return;

        ListTemp.Add(_NewBountyInfoData);
    }
    //키값으로 본능현상 데이터를 가져옵니다.
    public TABLE_NEWBOUNTY_INFO_DATA GetNewBountyInfoData(int _i32Kind, Int16 _i16Page)
    {
        if(false == m_dicNewBountyInfo.ContainsKey(_i32Kind))
            return null;

        // Find returns null when the kind exists but no row has the requested page.
        return m_dicNewBountyInfo[_i32Kind].Find(Lhs => Lhs.i16Page == _i16Page);
    }

    public void ClearNewBountyReSetInfoData()
    {
        m_dicNewBountyRestInfo.Clear();
    }

    public int GetMaxPage_NewBounty()
    {
        return i32MaxPage;
    }

    //본능현상 초기화 소모 비용 데이터
    public void InsertNewBountyResetInfoData(TABLE_NEWBOUNTY_RESET_INFO_DATA _NewBountyInfoRestData)
    {
        if(null == _NewBountyInfoRestData)
            return;

        // Insert-or-replace, so reloading the table never throws on a duplicate index.
        if(m_dicNewBountyRestInfo.ContainsKey(_NewBountyInfoRestData.i32Reset_Idx))
            m_dicNewBountyRestInfo[_NewBountyInfoRestData.i32Reset_Idx] = _NewBountyInfoRestData;
        else
            m_dicNewBountyRestInfo.Add(_NewBountyInfoRestData.i32Reset_Idx, _NewBountyInfoRestData);
    }
    //키값으로 본능현상 초기화 하는데 소모되는 비용 데이터를 가져옵니다.
    public TABLE_NEWBOUNTY_RESET_INFO_DATA GetNewBountyResetInfoData(int _i32Reset_Idx)
    {
        if(false == m_dicNewBountyRestInfo.ContainsKey(_i32Reset_Idx))
            return null;

        return m_dicNewBountyRestInfo[_i32Reset_Idx];
    }
    //본능현상 처치 시간을 체크 합니다.
    public bool IsNewBountyHuntTimeCheck(NEWBOUNTYHUNT_CURRENT NewBountyHunt_Cur)
    {
        bool    bCheck       = true;
        DateTime TimeDueDate = PublicMethod.GetDueDate(PublicMethod.GetCurTime());

        // A missing (zero or negative) setup time or accept time makes the hunt invalid at once.
        if (0 >= NewBountyHunt_Cur.i64BossKINDSetupDate || 0 >= NewBountyHunt_Cur.i64AcceptTimeDate)
        {
            bCheck = false;
        }
        else
        {
            // One day in milliseconds (24*60*60*1000 = 86,400,000). A setup older than that is
            // always invalid.
            Int64 i64TempDate = (24*60*60) * 1000;
            Int64 i64CompDate = PublicMethod.GetCurTime() - NewBountyHunt_Cur.i64BossKINDSetupDate;

            if (i64CompDate > i64TempDate)
            {
                bCheck = false;
            }
            else
            {
                //보스 종족이 설정된 시점의 DateTime 를 구한다.
                DateTime TimeBossKind = PublicMethod.GetDueDate(NewBountyHunt_Cur.i64BossKINDSetupDate);

                // Checks whether an hour-6 boundary falls between setup and now. Only the day of
                // the month is compared. On the same day, a setup at 03:00 checked at 07:00 is
                // invalid. On different days, the hunt stays valid only if setup was at or after
                // 06:00 and now is before 06:00. For example, setup at 20:00 checked at 05:00 the
                // next day is valid, but checked at 07:00 it is invalid.
                if (TimeBossKind.Day != TimeDueDate.Day)
                {
                    if (TimeBossKind.Hour < 6 || TimeDueDate.Hour >= 6)
                    {
                        bCheck = false;
                    }
                }
                else if (TimeBossKind.Hour < 6 && TimeDueDate.Hour >= 6)
                {
                    bCheck = false;
                }
            }
        }

        return bCheck;
    }
    #region 본능현상 선발대 출전명령
    /// <summary>선발대 구성 가능 여부 확인</summary>
    bool CheckSolBatchEnable(long solID)
    {
        // Soldier lookup goes through the person info returned for 1. A solID that finds no
        // soldier makes the slot ineligible.
        NrPersonInfoUser m_pkPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1); 
        NkSoldierInfo pkSoldierInfo = m_pkPersonInfo.GetSoldierInfoFromSolID(solID);

        // Eligible soldiers have position type 0 or 1, or a military position type; any other type
        // is rejected.
        if(pkSoldierInfo == null )
        {
            return false;
        }
        else
        {
            // 일반병사 작전병사, 아니면 군사관련 중 하나
            if(pkSoldierInfo.GetSolPosType() == 1 ||
               pkSoldierInfo.GetSolPosType() == 0 ||
               pkSoldierInfo.IsMilitarySolPosType())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    #region //--본능현상 
    private void GoBountyBatch(object obj)
    {
        bImmediateBountyBattle = false;

        NEWBOUNTYHUNT_CURRENT currentBountyHunt = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntCur();    //GetNewBountyHuntCur를 받아옴

        if (null != currentBountyHunt)
        {
            // Reuses the babel-tower lobby request with mode, floors and person ID zeroed, filling
            // only the bounty kind and page.
            GS_BABELTOWER_GOLOBBY_REQ req = new GS_BABELTOWER_GOLOBBY_REQ();
            req.mode = 0;
            req.babel_floor = 0;
            req.babel_subfloor = 0;
            req.nPersonID = 0;

            //본능현상 추가
            req.i16BountyHuntUnique = 0;
            req.i32BountyHuntKind = currentBountyHunt.i32BountyKIND;
            req.i16BountyHuntPage = currentBountyHunt.i6Page;

            // Sent only when a current hunt exists; otherwise this path does nothing beyond
            // clearing the flag.
            SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, req);            // 로비이동요청
        }
    }

    public bool IsImmediateBountyBattle()
    {
        return bImmediateBountyBattle;
    }

    private void GoImmediateBountyBattle(object obj)
    {
        bImmediateBountyBattle = true;

        // This cap of 9 matches iMaxBatchSol in NewBountyHuntStart.
        int spreadMaxSolCount = 9;
        GS_NEWBOUNTYHUNT_IMMEDIATE_START_REQ req = new GS_NEWBOUNTYHUNT_IMMEDIATE_START_REQ();
        long[] arrSlotBatchInfo = SoldierBatch_SlotBatch.LoadExistSlotSolIDList(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING);
        Int16 realMySolCount = 0;

        NrPersonInfoUser m_pkPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1); 

        // Scans the 20 saved slots in order and keeps the first 9 eligible ones. Skipped slots do
        // not advance realMySolCount, so the request arrays stay packed from index 0.
        for (int i = 0; i < 20; i++)
        {
            if (realMySolCount >= spreadMaxSolCount)
            {
                break;
            }

            if (!CheckSolBatchEnable(arrSlotBatchInfo[i]))
            {
                continue;
            }

            byte myPosX = 0, myPosY = 0;
            // GetCalcBattlePos takes the 1-based slot number (UI index i plus 1); only myPosY is
            // copied into the request.
            SoldierBatch.GetCalcBattlePos(i + 1, ref myPosX, ref myPosY); // UI Index => Slot Index 1 ~ 20

            req.nSolID[realMySolCount] = arrSlotBatchInfo[i];
            req.nBattlePos[realMySolCount] = myPosY;

            realMySolCount++;
        }

        NEWBOUNTYHUNT_CURRENT currentBountyHunt = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntCur();    //GetNewBountyHuntCur를 받아옴

        // Without a current hunt, the kind and page keep their default values and the request is
        // still sent.
        if (null != currentBountyHunt)
        {
            req.i32BountyHuntKind = currentBountyHunt.i32BountyKIND;
            req.i16BountyHuntpage = currentBountyHunt.i6Page;
        }

        int lastStartSlot = SoldierBatch_SlotBatch.GetLastStartSlot(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING);

        // The combination lookup uses the last start slot recorded for bounty-hunting mode.
        req.nCombinationUnique = NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.GetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.BR_NEWBOUNTYHUNT, lastStartSlot);
        req.i16MySolCount = realMySolCount;
        req.nPersonID = m_pkPersonInfo.GetPersonID();


        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_IMMEDIATE_START_REQ, req);
    }
    #endregion

    /// <summary>선발대를 확인하는 함수</summary>
    public void NewBountyHuntStart()
    {
        // A character that cannot hunt gets no dialog and no packet.
        if (!NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsNewBountyHunt())
        {
            //해당 캐릭터는 본능 현상 보스를 잡을 수 없습니다.
            return;
        }

        // Shown to the player as iSlotIndex + 1 in message "385".
        int iSlotIndex = SoldierBatch_SlotBatch.GetExistSlotIndex(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING);

        //배치 사병 셋팅 및 존재 유무 확인
        long[] arrSlotBatchInfo = SoldierBatch_SlotBatch.LoadExistSlotSolIDList(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING);

        // 유효한 슬롯배치 카운트
        Int16 nEnableSlotBatchCount = 0;
        // Counts slots that are non-zero and eligible. A null list leaves the count at 0, which
        // leads to the direct lobby path below.
        for (int i = 0; i < 20; i++)
        {
            if (arrSlotBatchInfo == null)
                break;

            if (arrSlotBatchInfo[i] == 0 || !CheckSolBatchEnable(arrSlotBatchInfo[i]))
            {
                continue;
            }
            nEnableSlotBatchCount++;
        }

        int iMaxBatchSol = 9;
        // With no eligible soldier there is nothing to start immediately, so the dialog is skipped
        // and the lobby request is sent.
        if (nEnableSlotBatchCount == 0)
        {
            GoBountyBatch(null);    //< 배치();
            IsEmptyBatch = true;
            return;
        }
        // IsEmptyBatch = false를 해준다.
        IsEmptyBatch = false;   //< 선발대 구성창까지 열림

        string strMsg = string.Empty;

        // Fewer than 9 eligible soldiers picks the count message: with 4 eligible, currentnum is 4
        // and maxnum is 9. With 9 or more, the slot-number message is used instead.
        if (iMaxBatchSol > nEnableSlotBatchCount)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("398"), "currentnum", nEnableSlotBatchCount, "maxnum", iMaxBatchSol);
        }
        else
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("385"), "count", (iSlotIndex + 1));
        }

        MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (msgBox == null)
        {
            return;
        }

        // Yes runs GoImmediateBountyBattle and No runs GoBountyBatch; both receive null as their
        // object argument.
        msgBox.SetMsg(new YesDelegate(GoImmediateBountyBattle), null, new NoDelegate(GoBountyBatch), null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("384"), strMsg, eMsgType.MBT_OKCANCEL);
        msgBox.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("386"));
        msgBox.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("387"));
        msgBox.IsCloseButton(true);
        msgBox.Show();
    }
    #endregion
}
//--------------------------------------------------------------------
