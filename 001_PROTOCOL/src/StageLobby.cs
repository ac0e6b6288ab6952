/*
 * Drives the lobby stage of the scene flow, from preparing the scene change through loading to
 * per-frame upkeep. OnPrepareSceneChange resets per-entry flags and records the battle room type.
 * OnEnter then queues coroutine tasks for scene cleanup, audio, notices and load finalisation.
 * Once the stage prework is done, each update runs a one-shot first-frame routine and retries the
 * lobby BGM until audio has downloaded. The tutorial check in that first-frame routine can block
 * the BGM by setting the same flag. A static flag limits the country-code lookup to the first
 * lobby entry while the class stays loaded.
 */
using ICSharpCode.SharpZipLib.Zip;
using Teldetec.Framework.Stage;
using PROTOCOL;
using PROTOCOL.GAME;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class StageLobby : AStage
{
	/// <summary>
	/// Set by the first FirstFrameProcess call so the work there runs once per lobby entry;
	/// OnPrepareSceneChange clears it.
	/// </summary>
	private bool m_bFirstFrameByLoadEnd;

	/// <summary>
	/// Stops InitLobbyBGM from requesting the clip again. OpenTutorial also sets it, which keeps
	/// lobby BGM off while the tutorial is unfinished.
	/// </summary>
	private bool m_bBGMPlay;

	/// <summary>
	/// Static, so it is not reset on re-entry; it only lets the country-code request go out on the
	/// first lobby visit.
	/// </summary>
	private static bool m_bIsFirstLobby = true;

	public override Scene.Type SceneType()
	{
		return Scene.Type.LOBBY;
	}

	/// <summary>
	/// Reset to ERRORCODE on every scene-change preparation and only filled in when arriving from
	/// BATTLE, so any other previous scene reads ERRORCODE.
	/// </summary>
	static eBATTLE_ROOMTYPE m_eBattleRoomType;
	public static eBATTLE_ROOMTYPE BATTLEROOM_TYPE
	{
		get { return StageLobby.m_eBattleRoomType; }
		set { StageLobby.m_eBattleRoomType = value; }
	}


    #region override AStage function
	public override void OnPrepareSceneChange()
	{
        NrLoadPageScreen.DecideLoadingType(Scene.CurScene, SceneType());
        NrLoadPageScreen.StepUpMain(1);
        NmMainFrameWork.DeleteImage();
        base.ResetCoTasks();

        m_bFirstFrameByLoadEnd = false;
        m_bBGMPlay = false;

        m_eBattleRoomType = eBATTLE_ROOMTYPE.ERRORCODE;


		// The loading image is shown by default. Coming from BATTLE it is shown only for an
		// observer or a rematch broadcast room, so a player leaving a normal battle sees none.
		bool showLoadingImg = true;
        if (Scene.CurScene == Scene.Type.BATTLE)
        {
            m_eBattleRoomType = Battle.BATTLE.BattleRoomtype;
            showLoadingImg = Battle.BATTLE.Observer == true || m_eBattleRoomType == eBATTLE_ROOMTYPE.eREMATCH_BROADCAST;
        }

		if (showLoadingImg)
		{
			NrLoadPageScreen.ShowHideLoadingImg( true );
		}
	}
	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);

        // Asks for the lobby background early so its bundle can load while the queued tasks below
        // run.
        RequestLobbyMainBG();

		Scene.ChangeSceneType(SceneType());

		StartTaskSerial(StageHelper.CommonTasks.InitializeChangeScene());

        if (Scene.PreScene != Scene.Type.BATTLE)
        {
            // Dialogs outside KEEP_DIALOGS are closed only when not returning from battle; a
            // battle return keeps the current forms.
            NrTSingleton<UnityForms.FormsManager>.Instance.CloseAllExcepts( FormsDefine.LobbyStage.KEEP_DIALOGS );
        }

        // 로딩 화면으로 진입시는 사운드를 뮤트상태로 바꾸어 처리한다. (BGM저해현상 방지)
        if (Scene.PreScene != Scene.Type.BATTLE)
        {
            StartTaskSerial(StageHelper.CommonTasks.BGMExceptMuteAudio(true));
            StartTaskSerial(StageHelper.CommonTasks.MuteAudio(false));
        }
        // The audio stack is cleared on every entry, including returns from battle where the mute
        // steps above are skipped.
        StartTaskSerial(StageHelper.CommonTasks.ClearAudioStack());

		StartTaskSerial(StageHelper.CommonTasks.LoadEmptyMainScene());

        // Runs after the empty main scene load queued just before it, so scene cleanup and the
        // lobby switch work on the loaded base scene.
        StartTaskSerial(_LobbyStageProcess());

        if (NrTSingleton<NrPlatform>.Instance.IsMobile)
        {
            // On mobile the notice opens unless the new-notice limit is on and the app also runs
            // in the editor.
            if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimiteNewNotice() || !NrTSingleton<NrPlatform>.Instance.IsEditor)
            {
                StartTaskSerial(OpenMobileNotice());
            }
        }

		// Finalisation and EndLobbyLoad come after the lobby process and notice tasks in the
		// serial queue. The two tasks started with StartTaskPararell go to the parallel queue
		// instead.
		StartTaskSerial(StageHelper.CommonTasks.FinalizeChangeScene(true));
        StartTaskSerial(EndLobbyLoad());

		StartTaskPararell(StageHelper.CommonTasks.WaitGoToBattleWorld());

        StartTaskPararell(OnCharInfoSetComplete());
	}

	/// <summary>
	/// Closes the dialogs that can stay open in the lobby, drops the UI bundle data and deletes the
	/// lobby scene objects.
	/// </summary>
	public override void OnExit()
	{
        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.COLLECTION_CARD_SELECT_DLG);

        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.PVP_AUTO_MATCH_DLG_WAIT);

		NrTSingleton<UnityForms.UIDataManager>.Instance.DeleteBundle();

        TsSceneSwitcher.Instance.DeleteScene( TsSceneSwitcher.ESceneType.LobbyScene );
	}

	protected override void OnUpdateAfterStagePrework()
	{
        // Must run before InitLobbyBGM: on the first update OpenTutorial may set m_bBGMPlay, which
        // keeps the lobby BGM from starting in the same frame.
        FirstFrameProcess();
        AlarmManager.GetInstance().LevelUpAlarmUpdate();
		// Called every update; it does nothing until the audio container finishes downloading,
		// then plays once.
		InitLobbyBGM();
    }
    #endregion override AStage function

    #region LobbyProcess
    private void FirstFrameProcess()
    {
        if( m_bFirstFrameByLoadEnd )
            return;
        m_bFirstFrameByLoadEnd = true;

        // The tutorial-completed event goes to the app event log only when the client logic
        // reports this as the first lobby.
        if ( NrTSingleton<NkClientLogic>.Instance.isLobbyFist() == true )
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>() {
								{ AppEventsConstants.EVENT_PARAM_CONTENT_ID,  "COMPLETED_TUTORIAL"},
								{ AppEventsConstants.EVENT_PARAM_SUCCESS, AppEventsConstants.EVENT_PARAM_VALUE_YES}
							};
            NmFacebookManager.instance.LogEvent(AppEventsConstants.EVENT_NAME_COMPLETED_TUTORIAL, parameters);
        }

        OpenTutorial();
        ShowPopUpShop();
        RestoreItem();
        RecordCountryCodeToDB();
    }

    /// <summary>
    /// Registers one loading item, then yields once so the rest runs on a later frame.
    /// </summary>
    IEnumerator _LobbyStageProcess()
    {
        NrLoadPageScreen.AddLoadingItemCnt(1);

        yield return true;

        //다른 신의 물건 치우기
        Clean_Scenes();

        RequestUserStateIdle();

        // Looked up by name so that repeated lobby entries reuse one UserPlayState object instead
        // of adding another.
        GameObject goUserPlayState = GameObject.Find("UserPlayState");
        if (null == goUserPlayState)
        {
            GameObject go = new GameObject("UserPlayState");
            go.AddComponent( typeof(UserPlayState) );
        }

        NrTSingleton<NkClientLogic>.Instance.Request_LobbyEffect();

        // Tells the whisper system that the user is now in the lobby chat state.
        NrTSingleton<WhisperManager>.Instance.SendUserState((int)GAME.eCHAT_USERSTATE.LOBBY);

        ChatRenewal_DLG RenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
        if (RenewDlg != null)
        {
            RenewDlg.Change_ChatMode();
        }
    }

    /// <summary>
    /// Reports load completion to the game server with the IDLE map user state.
    /// </summary>
    void RequestUserStateIdle()
    {
        GS_LOAD_COMPLETED_REQ req = new GS_LOAD_COMPLETED_REQ();
        req.Status = (long)GAME.eMAP_USERSTATE.IDLE;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LOAD_COMPLETED_REQ, req);
    }

	/// <summary>
	/// Split by two yields, so the UI texture load and dialog changes, then the notices and daily
	/// attend notify, each run on later frames.
	/// </summary>
	IEnumerator EndLobbyLoad()
	{
		yield return true;
        NrTSingleton<UnityForms.UIDataManager>.Instance.LoadUITexture();

        if (null != NmMainFrameWork.loginCamera)
        {
            NmMainFrameWork.loginCamera.gameObject.SetActive(false);
        }

        MenuIconDlg form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MENUICON_DLG) as MenuIconDlg;
        if (form != null)
        {
            form.ShowDownButton(true);
        }

        Battle_ResultTutorialDlg pkDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RESULT_TUTORIAL_DLG) as Battle_ResultTutorialDlg;
        if (pkDlg != null)
        {
            pkDlg.Close();
        }

        // Set after the login camera is hidden and the menu icon button is shown.
        NmFacebookManager.instance.WorldConnect = true;

        yield return true;

        //ローカル通知設定
        NrTSingleton<ChallengeManager>.Instance.ShowNotice();

        // サブデータ項目知らせ
        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ShowSubDataWaring();

        // 추천길드 
        if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0 )
        {
            if( PlayerPrefs.GetInt( NrPrefsKey.RECOMMENC_GUILD_DAY ) != System.DateTime.Now.Day )
            {

            }
        }

        // Logs the funnel step for the current scene, which is the lobby once OnEnter has changed
        // the scene type.
        NrTSingleton<FiveRocksEventManager>.Instance.StageFunnelsLog(Scene.CurScene);
        NrTSingleton<NrDailyGiftManager>.Instance.SetDailyAttendNotify();
    }


    /// <summary>
    /// Runs only after the tutorial ends and only while the platform's FirstNoticeOpen is false.
    /// </summary>
    IEnumerator OpenMobileNotice()
    {
        yield return true;

        if (NrTSingleton<NkClientLogic>.Instance.IsTutorialEnd() == true)
        {
            Debug.LogError("Tutorial End");
            if (NrTSingleton<NrPlatform>.Instance.FirstNoticeOpen == false)
            {
                NrTSingleton<NkClientLogic>.Instance.SetOTPRequestInfo(SERVICE.eOTPRequestType.eOTP_REQUESTTYPE_ENTER);
                NrTSingleton<NrPlatform>.Instance.GetPlayLockID();
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString(NrPrefsKey.SHOP_PRODUCT_ID)))
                {
                    // 상품구매 BM_REQ를 보내지 않도록 초기화 시켜준다.
                    PlayerPrefs.SetString(NrPrefsKey.SHOP_PRODUCT_ID, string.Empty);
                }

                NrTSingleton<FiveRocksEventManager>.Instance.Placement("game_enter");

                // Records the world entry time from the realtime clock, which ignores time scale.
                NrTSingleton<NrMainSystem>.Instance.WorldEnterTime = Time.realtimeSinceStartup;

                NrMyCharInfo kChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                // Without own character info the attendance part is skipped, after the steps above
                // have already run.
                if (kChar == null)
                    yield break;

                // The attendance dialog opens only when the DAILY_ATTEND detail is 0. Subdata type
                // 1 or 3 loads the normal dialog and passes the type in. Type 2 shows the new
                // dialog. Any other type opens nothing; for example type 3 with detail 0 gives
                // Normal_Attend_Dlg.InitData(3).
                int type = (int)kChar.GetCharSubData(GAME.eCHAR_SUBDATA.DAILY_ATTEND);
                long dailyAttend = kChar.GetCharDetail((int)GAME.eCHAR_DETAIL.DAILY_ATTEND);       // 출석 데이터

                if (dailyAttend == 0 )
                {
                    if( type == 1 ||  type == 3)// 일반 
                    {
                        Normal_Attend_Dlg l_dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.NORMAL_ATTEND_DLG) as Normal_Attend_Dlg ;
                        if(l_dlg != null )
                        {
                            l_dlg.InitData(type);
                        }
                            
                    }
                    else if( type == 2 )
                    {
                        New_Attend_Dlg l_dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.NEW_ATTEND_DLG) as New_Attend_Dlg;
	                    if( l_dlg != null )
	                        l_dlg.Show();

                        if( dailyAttend != 0 && l_dlg != null)
                            l_dlg.DailyEventDay_View();
                    }
                }
            }
        }
    }





    #endregion LobbyProcess

    #region LobbyBGM
    /// <summary>
    /// Skips the request when the texture is already cached, so re-entering the lobby does not
    /// request the bundle twice.
    /// </summary>
    private void RequestLobbyMainBG()
    {
        if (NrTSingleton<UIImageBundleManager>.Instance.GetTexture("ui/uibutton/LobbyBG") != null)
        {
            return;
        }

        NrTSingleton<UIImageBundleManager>.Instance.RequestBundleImage("ui/uibutton/LobbyBG", null);
    }

	/// <summary>
	/// Returns early until the audio download completes, so each update retries; m_bBGMPlay then
	/// makes the request happen only once per entry.
	/// </summary>
	private void InitLobbyBGM()
	{
		if (m_bBGMPlay)
			return;

		if (!TsAudioManager.Instance.AudioContainer.IsDownloadComplete)
			return;

		TsAudioManager.Instance.AudioContainer.RequestAudioClip(
				"BGM",
				"LOBBY",
				"START",
				new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay),
				TsAudioManager.MINI_SOUND,
				true);
		m_bBGMPlay = true;
	}
    #endregion LobbyBGM

    #region Clean_Scenes
	/// <summary>
	/// Map objects are collected for all three scene types; only the lobby call passes true.
	/// </summary>
	void Clean_Scenes()
    {
		TsSceneSwitcher.Instance.CollectAllMapGameObjects(TsSceneSwitcher.ESceneType.WorldScene,  false);
		TsSceneSwitcher.Instance.CollectAllMapGameObjects(TsSceneSwitcher.ESceneType.BattleScene, false);
		TsSceneSwitcher.Instance.CollectAllMapGameObjects(TsSceneSwitcher.ESceneType.LobbyScene,  true);

        // The battle scene is deleted only after a battle, and the world scene only after a scene
        // whose enum value is below LOBBY, or after PVP.
        if (Scene.PreScene == Scene.Type.BATTLE)
        {
            TsSceneSwitcher.Instance.DeleteScene(TsSceneSwitcher.ESceneType.BattleScene);
        }
        if( (int)Scene.PreScene < (int)Scene.Type.LOBBY || Scene.PreScene == Scene.Type.PVP ) 
        {
            TsSceneSwitcher.Instance.DeleteScene(TsSceneSwitcher.ESceneType.WorldScene);
		}

        // Switches to the lobby scene after the deletions.
        TsSceneSwitcher.Instance.Switch(TsSceneSwitcher.ESceneType.LobbyScene);
    }
   
    #endregion Clean_Scenes

    #region Tutorial
    /// <summary>
    /// Only runs while the tutorial is unfinished. It sends the scenario battle request, blocks the
    /// lobby BGM and closes dialogs that would cover the tutorial.
    /// </summary>
    void OpenTutorial()
    {
        if (NrTSingleton<NkClientLogic>.Instance.IsTutorialEnd() == true)
            return;

        //튜토리얼용 Adventure정보를 요청한다.
        GS_QUEST_SCENARIOBATTLE_REQ req = new GS_QUEST_SCENARIOBATTLE_REQ();
        req.m_nScenarioBattleUnique = 99999999;
        SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_QUEST_SCENARIOBATTLE_REQ, req);

        m_bBGMPlay = true;

        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.PVP_AUTO_MATCH_DLG_WAIT);
        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.RIGHTMENU_QUEST_DLG);
        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.COLLECTION_CARD_SELECT_DLG);

        // Loads the audio XML when the container reports its download as not complete.
        if (TsAudioManager.Container.IsDownloadComplete == false)
        {
            TsAudioManager.Container.LoadXML();
        }
    }
    #endregion Tutorial

    #region ShowPopUpShop
    /// <summary>
    /// Asks the server for the login-type popup shop entry; it sends nothing when there is no own
    /// character or no such entry.
    /// </summary>
    void ShowPopUpShop()
    {
        NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (kMyChar == null)
            return;

        ITEMMALL_POPUPSHOP shopMall = NrTSingleton<ItemMallPoPupShopManager>.Instance.GetAtbToIDX(ItemMallPoPupShopManager.ePoPupShop_Type.Login);
        if (null == shopMall)
            return;


        GS_ITEMSHOP_ITEMPOPUP_INFO_REQ req = new GS_ITEMSHOP_ITEMPOPUP_INFO_REQ();
        req.i64PersonID = kMyChar.m_PersonID;
        req.i64Idx = shopMall.m_Idx;
        req.i32ATB = 1;
        SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMSHOP_ITEMPOPUP_INFO_REQ, req);
    }
    #endregion ShowPopUpShop

    #region RestoreItem
    /// <summary>
    /// Item restoration runs only for the two store billing types handled here; any other billing
    /// type does nothing.
    /// </summary>
    void RestoreItem()
    {
        if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_TStore)
        {
            BillingManager_TStore Billing = BillingManager_TStore.Instance.GetComponent<BillingManager_TStore>();
            if (Billing != null)
            {
                Billing.CheckRestoreItem();
            }
        }
        else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_NStore)
        {
            BillingManager_NStore Billing = BillingManager_NStore.Instance.GetComponent<BillingManager_NStore>();
            if (Billing != null)
            {
                Billing.CheckRestoreItem();
            }
        }
    }
    #endregion RestoreItem

    #region RecordCountryCodeToDB
    /// <summary>
    /// Starts the lookup on the main framework's coroutine runner, not through the stage task
    /// queue, and clears the static flag first so later entries skip it.
    /// </summary>
    void RecordCountryCodeToDB()
    {
        if (!m_bIsFirstLobby)
        {
            return;
        }

        m_bIsFirstLobby = false;

        NmMainFrameWork.GetMainFrameWork().StartCoroutine(RequestIPCountryCode());
    }
    /// <summary>
    /// On a request error only a log line is written. A parse or lookup exception is caught and
    /// logged, so no country code packet is sent in either case.
    /// </summary>
    public IEnumerator RequestIPCountryCode()
    {
        WWW www = new WWW("http://ip-api.com/json");

        yield return www;

        // check for errors
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("ERROR, RequestIPInfo(), error : " + www.error);
        }
        else
        {
            try
            {
                var ipInfo = JSONNode.Parse(www.text);

                // 테스트 메세지
                Debug.Log("Json Content : " + ipInfo.ToString());

                string countryCode = (string)ipInfo["countryCode"];

                Debug.Log("countryCode : " + countryCode);

                // 국가코드 DB에 저장 요청
                GS_COUNTRY_CODE_RECORD_REQ req = new GS_COUNTRY_CODE_RECORD_REQ();
                // Copies the parsed country code into the packet's CountryCode field before
                // sending.
                TKString.StringChar(countryCode, ref req.CountryCode);
                PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_COUNTRY_CODE_RECORD_REQ, req);
            }
            catch (Exception ex)
            {
                Debug.LogError("ERROR, RequestIPInfo(), node error : " + ex.ToString());
            }
        }

    }
    #endregion RecordCountryCodeToDB

    /// <summary>
    /// Waits one frame, then polls each frame until the user character's info is ready before
    /// refreshing the quest panel. If there is no user character it ends with no refresh.
    /// </summary>
    public IEnumerator OnCharInfoSetComplete()
    {
        yield return null;
        NrCharBase MyChar = NrTSingleton<NkCharManager>.Instance.GetChar(CHAR_INFO.USER);
        if (MyChar == null)
            yield break;

        while (!MyChar.IsReayCreateCharInfo())
            yield return true;

        RightMenuQuestUI dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RIGHTMENU_QUEST_DLG) as RightMenuQuestUI;
        if (dlg != null)
        {
            dlg.QuestUpdate();
        } 
    }
}
