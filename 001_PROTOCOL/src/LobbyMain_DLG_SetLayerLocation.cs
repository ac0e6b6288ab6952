/*
 * Holds the lobby chat preview, the control-moving helper, and the badge calculations for daily
 * dungeon, arena and myth raid that Update_LobbyContentsNotice uses. The three badge methods
 * report through ref flags that the caller starts at false. Each may send a request and return
 * early when its cached data is not loaded yet, leaving the flags unchanged, so the badge appears
 * only on a later refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public partial class LobbyMain_DLG : Form
{
    //채팅
    public void AddChat(string strName, string strMsg, string strColor, short nGrade)
    {
        // Shows all three preview controls and replaces the previous line: the label is cleared
        // before the new text is pushed, so only the latest message is kept.
        m_DT_ChatBubble_01.Visible = true;
        m_LB_Chat_01.Visible = true;
        m_DT_ChatBubbleTale_01.Visible = true;
       
        string strFinalName;
        // The colour string for strColor comes from the GetTextColor message handler and is passed
        // on both sides of the name to UIDataManager.GetString.
        strFinalName = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", new object[] { strColor });
        string strTemp = NrTSingleton<UIDataManager>.Instance.GetString(strFinalName, strName, strFinalName );
        m_LB_Chat_01.Clear();
        m_LB_Chat_01.PushText(strTemp, strMsg, strColor, null, true );
        
    }

    public void SetLayerChat()
    {
        // Same threshold as Set_LayerLocation: with less than 10 of extra height nothing moves.
        // Example: 120 of extra height moves each control 60 down.
        float y_size = GUICamera.height - GetSizeY();
        if (y_size < 10.0f)
        {
            return;
        }

        MoveControl(m_DT_ChatBubble_01, ChildLocation.BOTTOM, y_size * 0.5f);
        MoveControl(m_LB_Chat_01, ChildLocation.BOTTOM, y_size * 0.5f);
        MoveControl(m_DT_ChatBubbleTale_01, ChildLocation.BOTTOM, y_size * 0.5f);
    }

    /// <summary>
    /// Shifts a control's local position by fAmount, leaving it unchanged for any other direction
    /// and skipping a control that has no GameObject. BOTTOM and LEFT subtract, so a positive
    /// amount with BOTTOM moves the control down along Unity's upward y axis.
    /// </summary>
    public void MoveControl(IUIObject _Control, ChildLocation eDirection, float fAmount)
    {
        Vector3 vpos = Vector3.zero;

        GameObject goMove = _Control.gameObject;
        if (goMove == null)
        {
            return;
        }

        vpos = goMove.transform.localPosition;

        switch (eDirection)
        {
            case ChildLocation.TOP: vpos.y += fAmount; break;
            case ChildLocation.BOTTOM: vpos.y -= fAmount; break;
            case ChildLocation.RIGHT: vpos.x += fAmount; break;
            case ChildLocation.LEFT: vpos.x -= fAmount; break;
        }

        goMove.transform.localPosition = vpos;
    }


    public void UpdateNotice_DailyDungeon(ref bool bNotice, ref bool bReward)
    {
        if (NrTSingleton<DailyDungeonManager>.Instance == null )
            return;

        ///처음에 요일정보에 대한 체크를 한다.
        if ( NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek() == -1 )
        {
            // A day of week of -1 means the data is not loaded yet: the current day is stored, a
            // data-only daily dungeon request is sent, and the method returns with the flags
            // untouched.
            NrTSingleton<DailyDungeonManager>.Instance.SetDayOfWeek( (sbyte)NrTSingleton<DailyDungeonManager>.Instance.GetCurrWeekofDay() );
            GS_CHARACTER_DAILYDUNGEON_GET_REQ kPacket = new GS_CHARACTER_DAILYDUNGEON_GET_REQ();
            kPacket.bOnlyData = true;
            SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_REQ, kPacket );
            return;
        }

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo == null)
            return;

        bool bDuelReward = DailyDungeonRewardCheck();

        sbyte nToday = ( sbyte )NrTSingleton<DailyDungeonManager>.Instance.GetCurrWeekofDay();

        int nClearToday = DailyDungeonClearCheck();
        long nMaxReset = MaxResetCount();
        long nResetCount = NrTSingleton<DailyDungeonManager>.Instance.GetResetCount();
        // Days 1 to 5. An open day that has dungeon info sets the notice flag unless any reward
        // flag is set, and the day matching the cleared day sets bReward to the opposite of that
        // flag. Example: cleared day 3 with no entry flagged IsReward gives bReward true, and any
        // open day gives bNotice true.
        for ( int nIndex = 0; nIndex < 5; ++nIndex )
        {
            sbyte Day = ( sbyte )( nIndex + 1 );

            //사용할수 있는 일정인지
            EVENT_DAILY_DUNGEON_INFO kDailyDungeonInfo = EVENT_DAILY_DUNGEON_DATA.GetInstance().GetDailyDungeonInfo( ( sbyte )( 1 ), Day );
            if ( kDailyDungeonInfo == null )
                continue;

            //현재 오픈 되어 있는지
            bool bToday = NrTSingleton<DailyDungeonManager>.Instance.IsOpenDailyDungeon(Day);

            if ( bNotice == false )
            {
                if ( bToday )
                {
                    if (bDuelReward == false)
                        bNotice = true;
                }
            }

            //클리어 했는지
            if ( nClearToday == Day )
            {
                bReward = !bDuelReward;
            }
        }
    }
    /// <summary>
    /// Default reset count plus the bonus for the VIP level derived from VIP experience; for
    /// example, a default of 2 and a bonus of 1 give 3. Returns 0 without character info.
    /// </summary>
    public long MaxResetCount()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
        {
            return 0;
        }

        long lVipExp = kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.VIP_EXP);
        long lDefaultReset = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.DAILYDUNGEON_DEFAULTRESET);
        byte nLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)lVipExp);

        byte nBonusReset = NrTSingleton<NrTableVipManager>.Instance.GetDailyDungeonResetByVipLevel(nLevel);

        return lDefaultReset + nBonusReset;
    }

    /// <summary>
    /// True if any entry with a non-zero day has a non-zero m_i8IsReward; entries with day 0 are
    /// skipped.
    /// </summary>
    public bool DailyDungeonRewardCheck()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo == null)
            return false;

        Dictionary<int, DAILYDUNGEON_INFO> mapDailyDungeonStatus = NrTSingleton<DailyDungeonManager>.Instance.GetTotalDailyDungeonInfo();
        if (mapDailyDungeonStatus == null)
            return false;

        foreach (DAILYDUNGEON_INFO kInfo in mapDailyDungeonStatus.Values)
        {
            if (kInfo.m_i32DayOfWeek == 0)
                continue;

            if (kInfo.m_i8IsReward != 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the day of the first entry, in dictionary order, with a non-zero day and a non-zero
    /// clear flag, or 0 if there is none. A result of 0 never matches the days 1 to 5 the caller
    /// tests.
    /// </summary>
    public int DailyDungeonClearCheck()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo == null)
            return 0;

        Dictionary<int, DAILYDUNGEON_INFO> mapDailyDungeonStatus = NrTSingleton<DailyDungeonManager>.Instance.GetTotalDailyDungeonInfo();
        if (mapDailyDungeonStatus == null)
            return 0;

        foreach (DAILYDUNGEON_INFO kInfo in mapDailyDungeonStatus.Values)
        {
            if (kInfo.m_i32DayOfWeek == 0)
                continue;

            if (kInfo.m_i32IsClear != 0)
                return kInfo.m_i32DayOfWeek;
        }

        return 0;
    }

    public void UpdateNotice_Arena(ref bool bNotice, ref bool bReward )
    {
        if ( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null )
            return;

        ///초기 데이터 가져오기.
        if ( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TicketNum < 0 )
        {
            // A negative ticket count means arena data is not loaded: a rank request with person
            // ID 0 is sent and the flags stay as they are.
            GS_ARENA_RANK_GET_REQ kPacket = new GS_ARENA_RANK_GET_REQ();
            kPacket.i64PersonID = 0;
            SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, kPacket );
            return;
        }

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if ( kMyCharInfo != null )
        {
            // A new colosseum reward sets only the notice flag, and only when the new colosseum is
            // not limited.
            if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum() &&
                kMyCharInfo.IsCanGetNewColosseumReward == true)
            {
                bNotice = true;
            }

            if ( NrTSingleton<ContentsLimitManager>.Instance.IsArenaMode() && !NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena() )
            {
                // In arena mode with the arena not limited, an ArenaReward of 0 sets the reward
                // flag and any remaining tickets set the notice flag. Both can be true, and the
                // caller then shows the reward icon.
                if ( kMyCharInfo.ArenaReward == 0 )
                {
                    bReward = true;                        
                }

                if ( kMyCharInfo.Arena_TicketNum > 0 )
                {
                    bNotice = true;
                }
            }
        }

    }

    /// <summary>
    /// Loads lazily in three steps: a negative clearRound, MythRank or DemigodRank requests that
    /// difficulty's info and returns, so up to three refreshes pass before any flag is set. After
    /// that, a claimable reward wins. Otherwise a clearRound under 6 gives a notice; beyond that,
    /// open type 2 gives a notice unless MythRank is above 0, and any other open type gives a
    /// notice unless DemigodRank is above 0.
    /// </summary>
    public void UpdateNoticeRaid(ref bool bNotice, ref bool bReward)
    {        
        if (null == NrTSingleton<MythRaidManager>.Instance )
        {
            return;
        }

        if (NrTSingleton<MythRaidManager>.Instance.clearRound < 0)
        {            
            NrTSingleton<MythRaidManager>.Instance.RequestMyInfo(eMYTHRAID_DIFFICULTY.BASIC);
            return;
        }
        if (NrTSingleton<MythRaidManager>.Instance.MythRank < 0)
        {            
            NrTSingleton<MythRaidManager>.Instance.RequestMyInfo(eMYTHRAID_DIFFICULTY.MYTH);
            return;
        }
        if (NrTSingleton<MythRaidManager>.Instance.DemigodRank < 0)
        {            
            NrTSingleton<MythRaidManager>.Instance.RequestMyInfo(eMYTHRAID_DIFFICULTY.DEMIGOD);
            return;
        }
        
        //보상때문에 나중에 체크
        if (NrTSingleton<MythRaidManager>.Instance.AllCanGetReward)
        {
            bReward = true;
        }
        //알림
        else if (NrTSingleton<MythRaidManager>.Instance.clearRound < 6)
        {
            bNotice = true;
        }
        else if (NrTSingleton<MythRaidManager>.Instance.GetMyInfo().nRaidOpenType == 2)
        {
            if (NrTSingleton<MythRaidManager>.Instance.MythRank > 0)
                return;//이미 신화점령함
            else
                bNotice = true;
        }
        else
        {
            if (NrTSingleton<MythRaidManager>.Instance.DemigodRank > 0)
                return;//이미 반신점령함
            else
                bNotice = true;
        }        
    }
    /// <summary>
    /// Sends an empty ranking-open request; Set_Init calls it after the lock refresh.
    /// </summary>
    public void Send_GS_RANKING_OPEM_REQ()
    {
        GS_RANKING_OPEN_REQ kPacket = new GS_RANKING_OPEN_REQ();
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_RANKING_OPEN_REQ, kPacket);
    }
}
