/*
 * Click handlers for the lobby buttons. Bookmark buttons mostly toggle one dialog, showing it if
 * hidden and closing it if shown, after hiding the UI guide if there is one. Content buttons first
 * consult m_dicContentsLimit: when the content is locked they show the message stored in the
 * clicked button's Data through Check_LimitNorify and stop. Otherwise they check level or download
 * requirements, then open a direction dialog or send a request packet. Babel Tower and Abyss share
 * the entry checks in BabelEnterCheck.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public partial class LobbyMain_DLG : Form
{
    //---------------------------------------
    void Click_Soldier(IUIObject Obj)
    {
        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHAR_INIT_DLG) == false)
        {
            NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.CHAR_INIT_DLG);
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHAR_INIT_DLG);
        }
    }

    void Click_Mission(IUIObject Obj)
    {
		if(m_UIGuideProcessor != null)
		{
			m_UIGuideProcessor.HideUIGuide();
		}        

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MISSION_DLG) == false)
        {
            // The mission dialog is opened with LoadForm and then told to set up its reward data;
            // a second click closes it.
            MissionDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MISSION_DLG) as MissionDlg;
			if( null != dlg )
			{
				dlg.InitRewardData();
			}            
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MISSION_DLG);
        }
    }

    void Click_Guild(IUIObject Obj)
    {
        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }

        // The guild toggle stops here when ShowDownLoadUI returns false.
        if (NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0, 0) == false)
            return;

        // 연무장 시스템 변경에 따른 DLG 매칭
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG) == false)
        {                        
            NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG);            
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG);
        }
    }

    void Click_Inventory(IUIObject Obj)
    {
		if(m_UIGuideProcessor != null)
		{
			m_UIGuideProcessor.HideUIGuide();
		}        

        NrTSingleton<FormsManager>.Instance.ShowHide(G_ID.INVENTORY_DLG);
    }

    void Click_Friend(IUIObject Obj)
    {
		if(m_UIGuideProcessor != null)
		{
			m_UIGuideProcessor.HideUIGuide();
		}        

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.COMMUNITYUI_DLG) == false)
        {
            CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            if (dlg != null)
            {
                dlg.RequestCommunityData(eCOMMUNITYDLG_SHOWTYPE.COMMUNITYUI_SHOW_FRIEND);
            }
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COMMUNITYUI_DLG);
        }
    }
    /// <summary>
    /// Unlike the other bookmark buttons, this one hides no UI guide.
    /// </summary>
    void Click_EquipUpgrade(IUIObject Obj)
    {
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EQUIPUPGRADE_DLG) == false)
        {
            NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.EQUIPUPGRADE_DLG);
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EQUIPUPGRADE_DLG);
        }
    }

    void Click_WorldMove(IUIObject Obj)
    {
  	    // CharWarpRequest(0) is sent on every click. The wedding check below is chained with else,
  	    // so on map 12 only MoveWorld runs and neither the wedding entry nor the mode 1 warp
  	    // follows.
  	    NrTSingleton<NkClientLogic>.Instance.CharWarpRequest( 0 );

        int nMapIndex = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kCharMapInfo.MapIndex;
        if (nMapIndex == 12)
        {
            MoveWorld();
        }

        // 웨딩
        else if (nMapIndex == CWeddingRoom.WEDDING_ROOM_MAP_IDX)
        {
            if (CWeddingSystem.Instance.GetWeddingRoom().IsWeddingRoomValid())
            {
                CWeddingSystem.Instance.GetWeddingRoom().EnterRequest();
            }
            else
            {
                MoveWorld();
            }
        }
        else
        {
            // Any other map sends a mode 1 warp with no gate or map index set.
            GS_WARP_REQ kPacket = new GS_WARP_REQ();
            kPacket.nMode = 1;
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WARP_REQ, kPacket);
        }
    }

    void Click_Chat(IUIObject Obj)
    {
        // Three cases. A visible mobile chat is swapped for the renewal chat; an existing renewal
        // chat is shown; otherwise a new renewal chat is loaded with the NORMAL chat type. The
        // lobby chat badge is cleared in every case.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHAT_MOBILE_DLG) == true)
        {
            NrTSingleton<FormsManager>.Instance.Show(G_ID.CHAT_RENEWAL_DLG);
            NrTSingleton<FormsManager>.Instance.Hide(G_ID.CHAT_MOBILE_DLG);
        }
        else if (NrTSingleton<FormsManager>.Instance.IsForm(G_ID.CHAT_RENEWAL_DLG) == true)
        {
            NrTSingleton<FormsManager>.Instance.Show(G_ID.CHAT_RENEWAL_DLG);
        }
        else /// 도킹도 없으면 새로만든다.
        {
            ChatRenewal_DLG chat = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
            if (chat != null)
            {                
                chat.Init_ChatType(CHAT_TYPE.NORMAL);
            }
        }

        Update_ChatNotice(false);
    }

    void Click_DailyDungeon(IUIObject obj)
    {
        // For locked content, the message that Set_LobbyContentsLimit saved in the button's Data
        // is shown and nothing else happens. The dictionary must already hold this key.
        if (m_dicContentsLimit[eLOBBY_MAIN_CONTENTS.DAILYDUNGEON] == true)
        {
            Check_LimitNorify(obj);
            return;
        }

        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }

        // This button only opens the dialog, and it does so by server request; a click while the
        // dialog is shown does nothing.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DAILY_DUNGEON_MAIN_DLG) == false)
        {
            GS_CHARACTER_DAILYDUNGEON_GET_REQ kPacket = new GS_CHARACTER_DAILYDUNGEON_GET_REQ();
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_REQ, kPacket);
        }
    }

    void Click_NewExploration(IUIObject obj)
    {
        if (m_dicContentsLimit[eLOBBY_MAIN_CONTENTS.NEWEXPLORATION] == true)
        {
            Check_LimitNorify(obj);
            return;
        }

        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWEXPLORATION_MAIN_DLG) == false)
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWEXPLORATION_MAIN_DLG);
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWEXPLORATION_MAIN_DLG);
        }

    }

    /// <summary>
    /// Shared entry gate for Babel Tower and Abyss. It checks, in order, the BABELTOWER lock entry,
    /// the character info, the minimum level constant and the download UI, and returns false at the
    /// first failure. Abyss is therefore gated by the BABELTOWER lock, not by its own entry.
    /// </summary>
    bool BabelEnterCheck(IUIObject obj)
    {
        if (m_dicContentsLimit[eLOBBY_MAIN_CONTENTS.BABELTOWER] == true)
        {
            Check_LimitNorify(obj);
            return false;
        }

        if (m_UIGuideProcessor != null)
            m_UIGuideProcessor.HideUIGuide();

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo == null)
            return false;

        int nMyLv = kMyCharInfo.GetLevel();
        int nEntLv = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_ENTER_MYLEVEL);
        // Example: level 19 against an entry level of 20 shows notify text 129 with its level
        // parameter set to 20 and returns false.
        if (nMyLv < nEntLv)
        {
            string strMsg = string.Empty;
            string strDefMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strDefMsg, "level", nEntLv.ToString());
            Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.CHAT_MESSAGE);
            return false;
        }

        if (false == NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0, 0))
            return false;

        return true;
    }

    void Click_BabelTower(IUIObject obj)
    {
        if (false == BabelEnterCheck(obj))
            return;

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo == null)
            return;

		// A limited Babel Abyss shows the not-use-floor dialog instead of the tower direction.
		if( NrTSingleton<ContentsLimitManager>.Instance.IsBabelAbyssLimit() == true )
        {
			NrTSingleton<FormsManager>.Instance.ShowForm( G_ID.BABEL_TOWER_NOTUSE_FLOOR_DLG );
            return;
        }
        
        DirectionDLG kDirectionDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
        if (null != kDirectionDLG)
        {
            kDirectionDLG.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, (int)DirectionDLG.eDIRECTION_BABEL.BABEL_TOWER);
        }

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.GROWTHGUIDE_ALERTHELP_DLG) == true)
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.GROWTHGUIDE_ALERTHELP_DLG);
        }
    }

    void Click_Abyss(IUIObject obj)
    {
        if (false == BabelEnterCheck(obj))
            return;

        // Abyss adds its own achievement check and reports the required level with notify text
        // 996.
        if (NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ABYSS) == false)
        {
            string strText = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("996"), "level", NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ABYSS));
            Main_UI_SystemMessage.ADDMessage(strText, SYSTEM_MESSAGE_TYPE.CHAT_MESSAGE);
            return;
        }
        DirectionDLG kDirectionDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
        if (null != kDirectionDLG)
        {
            kDirectionDLG.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, (int)DirectionDLG.eDIRECTION_BABEL.BABEL_ABYSS);
        }

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.GROWTHGUIDE_ALERTHELP_DLG) == true)
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.GROWTHGUIDE_ALERTHELP_DLG);
        }
    }

    void Click_MythRaid(IUIObject obj)
    {
        if (m_dicContentsLimit[eLOBBY_MAIN_CONTENTS.MYTHRAID] == true)
        {
            Check_LimitNorify(obj);
            return;
        }

        if (m_UIGuideProcessor != null)
            m_UIGuideProcessor.HideUIGuide();

        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null != kMyCharInfo)
        {
            // A level below MYTHRAID_ENTER_MYLEVEL shows notify text 908 (or nothing, if that text
            // is empty) and stops. Missing character info skips the level check.
            int iMinLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.MYTHRAID_ENTER_MYLEVEL);
            if (iMinLevel > kMyCharInfo.GetLevel())
            {
                string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("908");
                if (string.IsNullOrEmpty(strMsg))
                    return;
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.CHAT_MESSAGE);
                return;
            }
        }
        DirectionDLG kDirectionDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
        if (null != kDirectionDLG)
        {
            kDirectionDLG.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_MYTHRAID, (int)DirectionDLG.eDIRECTION_MYTHRAID.MAIN_MYTHRAID_DIRECT);
        }
    }

    void Click_Hunt(IUIObject obj)
    {
        if (m_dicContentsLimit[eLOBBY_MAIN_CONTENTS.HUNT] == true)
        {
            Check_LimitNorify(obj);
            return;
        }

        if (m_UIGuideProcessor != null)
            m_UIGuideProcessor.HideUIGuide();

        // Hunt opens by asking the server for bounty hunt details.
        GS_BOUNTYHUNT_DETAILINFO_REQ kPacket = new GS_BOUNTYHUNT_DETAILINFO_REQ();
        SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BOUNTYHUNT_DETAILINFO_REQ, kPacket);
    }

    void Click_AdventureStory(IUIObject obj)
    {
        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }
        AdventureDlg.SetAdventureReapeatHardPage(); // 모험진행시에 해당 난이도로 자동 변경됨
        AdventureDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
        if (dlg != null)
        {
            dlg.DrawAdventure(); // 난이도로 자동 변경 
        }

        // The open sound is requested whether or not the dialog loaded.
        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ADVENTURE", "OPEN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
    }

    void Click_Event(IUIObject obj)
    {
        // Event has no lock check; IsLimiteEvent decides which of two dialogs the button toggles.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteEvent())
        {
            //제한 이벤트
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWEVENT_MAIN_DLG) == false)
            {
                NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWEVENT_MAIN_DLG);
            }
            else
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWEVENT_MAIN_DLG);
            }
        }
        else
        {
            //언리미티드 이벤트
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_DLG) == false)
            {
                NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.EVENT_DLG);
            }
            else
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVENT_DLG);
            }
        }


    }

    void Click_PvpSelect(IUIObject obj)
    {
        if ( m_dicContentsLimit[ eLOBBY_MAIN_CONTENTS.PVP ] == true )
        {
            Check_LimitNorify( obj );
            return;
        }
        // When the patch is incomplete a message is shown, but the rank request is still sent.
        if( NPatch.Launcher.Instance.IsPatchLevelMax() == false )
        {
            Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("761") , SYSTEM_MESSAGE_TYPE.CHAT_MESSAGE );
        }

        GS_ARENA_RANK_GET_REQ kPacket = new GS_ARENA_RANK_GET_REQ();
        kPacket.i64PersonID = 0;
        SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, kPacket );
    }

    void OnClickEventDungeon(IUIObject obj)
    {
        // The event-dungeon controls are refreshed first. If time dungeons are not limited,
        // IsHaveData is reset before the info request is sent.
        SetEventDungeon();

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitTimeDungeon() == false)
        {
		    TimeDungeonManager.IsHaveData = false;
            NrTSingleton<TimeDungeonManager>.Instance.Send_GS_TIMEDUNGEON_INFO_REQ();
        }
		else
		{
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1236"), SYSTEM_MESSAGE_TYPE.CHAT_MESSAGE);
		}
    }

    public Vector2 GetEventLabelPosition()
    {
        // Returns (0, 0) when the label was not found in the layout.
        if ( m_lbEventLabelPosition == null )
            return new Vector2( 0, 0 );
        return new Vector2( m_lbEventLabelPosition.GetLocationX(), m_lbEventLabelPosition.GetLocationY() );
    }
    /// <summary>
    /// True only when the character and challenge info exist and the total reward count is above 0.
    /// </summary>
    bool GetChallengeBox()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

        if (kMyCharInfo == null)
            return false;

        UserChallengeInfo kInfo = kMyCharInfo.GetUserChallengeInfo();

        if (kInfo == null)
            return false;

        if (kInfo.GetTotalRewardCount() <= 0)
            return false;

        return true;
    }

    // 미개방 컨텐츠 입장시 출력되는 메세지 메소드
    void Check_LimitNorify(IUIObject Obj)
    {
        // Only a string held in Data is shown; any other Data is ignored.
        if (Obj == null || Obj.Data == null || !(Obj.Data is string))
            return;

        string strMessage = (string)Obj.Data;

        Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
    }
}
