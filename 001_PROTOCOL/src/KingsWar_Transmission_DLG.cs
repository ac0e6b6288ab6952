/*
 * Drives a castle siege relay-battle viewer. Before the fight it shows a countdown with both guild
 * names; during the fight it shows nine portrait slots per side with a fighter marker, dead marks,
 * fight-power bars and a winner banner. Set_CastleData supplies the castle snapshot and a time
 * reference, and Update counts the remaining attack time down each frame. Update sends at most one
 * open request to the server and plays the start effect once two seconds or less remain.
 * Set_MilitrayData then fills both sides, and Update_BattleState applies each server notification
 * until a side wins. Effect prefabs load asynchronously, and a marker request made before they
 * arrive is reserved and replayed in the download callback.
 */
using UnityForms;
using UnityEngine;
using System;
using GAME;

/// <summary>
/// All state lives in instance fields shared by three callers: the per-frame Update, the
/// packet-driven public setters and the bundle download callbacks.
/// </summary>
public class KingsWar_Transmission_DLG : Form
{
    /// <summary>
    /// ATTACKER and DEFENDER (1 and 2) also serve as one-based indexes into m_goFightMilitary
    /// (value minus one), and they match the 1/2 codes stored in m_i8WinMilitary.
    /// </summary>
    private enum eKINGSWAR_TRANSMISSION_MILITARY
    {
        NONE = 0,
        ATTACKER,
        DEFENDER
    }

    /// <summary>
    /// Layer numbers passed to SetShowLayer and MoveLayerWithAni; SetControl_BattleState loops from
    /// BG to DEFENDER inclusive, so the values must stay contiguous.
    /// </summary>
    private enum eKINGSWAR_READY_LAYER
    {
        BG = 5,
        TITLE = 6,
        ATTACKER = 7,
        DEFENDER = 8
    }

    private const string EMPTY_SLOT_TEXTUREKEY = "Win_T_ItemEmpty";

    /// <summary>
    /// Snapshot accepted by Set_CastleData; it stays null until a valid one arrives, and OnClose
    /// sends the close request only when it is set.
    /// </summary>
    private PROTOCOL.GAME.KINGSWAR_CASTLE_STATE     m_CastleState;

    private DrawTexture     m_dtBG;

    private Label           m_lbBattleCondition;

    private Label           m_lbGuildName_ATK;
    private DrawTexture     m_dtHP_ATK;
    private Label           m_lbGuildName_DEF;
    private DrawTexture     m_dtHP_DEF;

    /// <summary>
    /// Nine slots per side, indexed 0–8; the control names use the index plus one as two digits, so
    /// index 0 binds the control ending in Atk01 or Def01.
    /// </summary>
    private ItemTexture[]   m_itSolFace_ATK = new ItemTexture[9];
    private DrawTexture[]   m_dtSlotSelect_ATK = new DrawTexture[9];
    private DrawTexture[]   m_dtDeadEffect_ATK = new DrawTexture[9];
    private Label[]         m_lbUserName_ATK = new Label[9];
    private ItemTexture[]   m_itSolFace_DEF = new ItemTexture[9];
    private DrawTexture[]   m_dtSlotSelect_DEF = new DrawTexture[9];
    private DrawTexture[]   m_dtDeadEffect_DEF = new DrawTexture[9];
    private Label[]         m_lbUserName_DEF = new Label[9];

    private DrawTexture     m_dtWin_ATK;
    private DrawTexture     m_dtWin_DEF;

    /// <summary>
    /// Countdown effect instance created by funcBattleCountDownload; until that download finishes
    /// it is null and Show_BattleStartEffect does nothing.
    /// </summary>
    private UnityEngine.GameObject   m_goBattleStartEffect;
    private float                    m_fStartEffectShowTime;   // 전투 시작 연출 표시시간 체크

    /// <summary>
    /// Base z for slot controls; dead marks sit 0.1 below it, and win banners and ready-screen
    /// guild panels sit 1.0 below it, so each group gets its own depth.
    /// </summary>
    private const float SLOT_DEPTH = -2.0f;
    /// <summary>
    /// Bounds in seconds of the random wait between portrait shakes, passed to the float overload
    /// of Random.Range.
    /// </summary>
    private const float MIN_SHAKINGEFFECT_TIME = 1f;
    private const float MAX_SHAKINGEFFECT_TIME = 3f;
    private const float READY_TIME = 3f;
    /// <summary>
    /// Length of each portrait shake, also reused as the duration of the ready-screen slide
    /// animations.
    /// </summary>
    private const float SHAKING_TIME = 1f;
    private const float START_EFFECT_ENDTIME = 4f;
    private const int READY_ATTACK_LAYER = 5;
    private const float WIN_EFFECT_SHOWTIME = 0.5f;
    /// <summary>
    /// Remaining seconds at or below which the countdown stops and the start effect plays; it is
    /// compared against whole seconds.
    /// </summary>
    private const float START_EFFECTSHOW_STARTTIME = 2f;

    private float                    m_fBattleEndTime;		// 전투 승패 연출 표시시간 체크   
    
    /// <summary>
    /// Remaining attack time in whole seconds, recomputed each frame while the countdown runs.
    /// </summary>
    private long                     m_i64AttackLeftEndTime;

    /// <summary>
    /// Shake amplitude on x and y only; z stays fixed so depth ordering is kept.
    /// </summary>
    private Vector3                  m_v3ShakeAmount = new Vector3 (5f, 5f, 0);

    /// <summary>
    /// Holds a Time.realtimeSinceStartup reading; zero means no countdown is running, and that zero
    /// is also what lets Update call Request_KingsWarBroadCast.
    /// </summary>
    private float                    m_fAttackLeftStartTime;   // 공격 가능 시간 체크

    /// <summary>
    /// Fight marker instances: index 0 for the attacker, index 1 for the defender; both stay null
    /// until funcFightingDownload fills them.
    /// </summary>
    private UnityEngine.GameObject[]  m_goFightMilitary = new UnityEngine.GameObject[ 2 ];

    /// <summary>
    /// Two-digit hour, minute and second parts, plus the formatted timer text built from them.
    /// </summary>
    private string                  m_strAttackTimeHour = string.Empty;
    private string                  m_strAttackTimeminute = string.Empty;
    private string                  m_strAttackTimeSecond = string.Empty;
    private string                  m_strAttackTime = string.Empty;

    /// <summary>
    /// Per-side shake timers: the start time marks when the current wait began and the time is the
    /// random wait length; a start of zero turns that side's shaking off.
    /// </summary>
    private float                   m_fATKShakingTime;
    private float                   m_fATKShakingStartTime;
    private float                   m_fDEFShakingTime;
    private float                   m_fDEFShakingStartTime;

    /// <summary>
    /// Winner code: 0 none, 1 attacker, 2 defender; Update picks the banner from it.
    /// </summary>
    private byte                    m_i8WinMilitary;

    private float                   m_fTotalFightPower_ATK;         // 공격군의 총 투지량
    private float                   m_fTotalFightPower_DEF;         // 수비군의 총 투지량
    /// <summary>
    /// Full bar widths and the attacker bar's original X, captured once in SetComponent so the bars
    /// can be scaled and restored.
    /// </summary>
    private float                   m_fHPwidth_ATK;
    private float                   m_fHPwidth_DEF;
    private float                   m_fHPLocationX_ATK;
    /// <summary>
    /// Index 0–8 of the slot currently fighting on each side; it places the marker, picks the
    /// portrait to shake and the slot to mark dead on a loss.
    /// </summary>
    private byte                    m_i8CurBattleMilitary_ATK;
    private byte                    m_i8CurBattleMilitary_DEF;

    /// <summary>
    /// Set after the open request is sent or after relay data arrives; once true,
    /// Request_KingsWarBroadCast returns without sending.
    /// </summary>
    private bool                    bBroadcastRequest = false;

    /// <summary>
    /// Set when a marker was asked for before the fight effect downloaded; funcFightingDownload
    /// replays both sides and clears it.
    /// </summary>
    private bool                    m_bReserveBattleSlotEffect = false;
    /// <summary>
    /// True while an open request is outstanding; it stops Update from calling
    /// Request_KingsWarBroadCast, and OnClose clears it.
    /// </summary>
    private bool                    m_bReserveTransmission = false;

    /// <summary>
    /// Last relay-room state; once it is a win state, Update_BattleState drops notifications until
    /// Set_MilitrayData sets FIGHT_READY again.
    /// </summary>
    private eKINGSWAR_BATTLEREALYROOM_STATE m_eBattleRommState;

    /// <summary>
    /// The ready title and guild panels start out shown, so a first call with true is a no-op; only
    /// a change of value plays a slide.
    /// </summary>
    private bool                    m_bReadyShowTitle = true;
    private bool                    m_bReadyShowMilitary = true;

    private DrawTexture                 m_dtReadyCountEffect;
    private DrawTexture                 m_dtReadyTopFrame;
    private Label                       m_lbReadyTopTitle;
    private Label                       m_lbReadyAttackTime;
    private DrawTexture                 m_dtReadyGuild_ATK;
    private Label                       m_lbReadyGuildName_ATK;
    private DrawTexture                 m_dtReadyGuild_DEF;
    private Label                       m_lbReadyGuildName_DEF;

    /// <summary>
    /// Loads the dialog layout file, turns dragging off, dims the background at half opacity and
    /// centres the dialog.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_KingswarTransmission", G_ID.KINGSWAR_TRANSMISSION_DLG, true);//본인 DLG파일을 배치한다.

        this.Draggable = false;
		this.ShowBlackBG(0.5f);
		SetScreenCenter();
    }

    /// <summary>
    /// Binds every control by name, sets depths and starting visibility, then starts the effect
    /// downloads; every setter below uses these references, so this must run first.
    /// </summary>
    public override void SetComponent()
    {
        //------- Base Component -------------------//
        m_dtBG = GetControl( "DT_BG" ) as DrawTexture;
        m_dtBG.SetTextureFromBundle( "UI/kingswar/KingswarTransmission_BG" );

        m_lbBattleCondition = GetControl( "LB_BattleCondition" ) as Label;

        m_lbGuildName_ATK = GetControl( "LB_AttackerInform" ) as Label;
        m_dtHP_ATK = GetControl( "DT_AttackerHP" ) as DrawTexture;
        m_lbGuildName_DEF = GetControl( "LB_DefenderInform" ) as Label;
        m_dtHP_DEF = GetControl( "DT_DefenderHP" ) as DrawTexture;

        // Each pass binds one attacker slot and one defender slot; selection frames and dead marks
        // start hidden and names start blank.
        for( int i = 0; i < 9; i++ )
        {
            m_itSolFace_ATK[ i ] = GetControl( string.Format( "IT_Solface_Atk{0:D2}", ( i + 1 ) ) ) as ItemTexture;
            m_itSolFace_ATK[ i ].SetLocationZ( SLOT_DEPTH );
            
            m_dtSlotSelect_ATK[ i ] = GetControl( string.Format( "DT_SlotSelect_Atk{0:D2}", ( i + 1 ) ) ) as DrawTexture;
            m_dtSlotSelect_ATK[ i ].SetLocationZ( SLOT_DEPTH );
            m_dtSlotSelect_ATK[ i ].Visible = false;

            m_dtDeadEffect_ATK[ i ] = GetControl( string.Format( "DT_DeadEffect_Atk{0:D2}", ( i + 1 ) ) ) as DrawTexture;
            m_dtDeadEffect_ATK[ i ].SetLocationZ( SLOT_DEPTH - 0.1f );
            m_dtDeadEffect_ATK[ i ].Visible = false;

            m_lbUserName_ATK[ i ] = GetControl( string.Format( "LB_UserName_Atk{0:D2}", ( i + 1 ) ) ) as Label;
            m_lbUserName_ATK[ i ].SetText( string.Empty );
            m_lbUserName_ATK[ i ].SetLocationZ( SLOT_DEPTH );
            

            m_itSolFace_DEF[ i ] = GetControl( string.Format( "IT_Solface_Def{0:D2}", ( i + 1 ) ) ) as ItemTexture;
            m_itSolFace_DEF[ i ].SetLocationZ( SLOT_DEPTH );
            
            m_dtSlotSelect_DEF[ i ] = GetControl( string.Format( "DT_SlotSelect_Def{0:D2}", ( i + 1 ) ) ) as DrawTexture;
            m_dtSlotSelect_DEF[ i ].SetLocationZ( SLOT_DEPTH );
            m_dtSlotSelect_DEF[ i ].Visible = false;

            m_dtDeadEffect_DEF[ i ] = GetControl( string.Format( "DT_DeadEffect_Def{0:D2}", ( i + 1 ) ) ) as DrawTexture;
            m_dtDeadEffect_DEF[ i ].SetLocationZ( SLOT_DEPTH - 0.1f );
            m_dtDeadEffect_DEF[ i ].Visible = false;

            m_lbUserName_DEF[ i ] = GetControl( string.Format( "LB_UserName_Def{0:D2}", ( i + 1 ) ) ) as Label;
            m_lbUserName_DEF[ i ].SetText( string.Empty );
            m_lbUserName_DEF[ i ].SetLocationZ( SLOT_DEPTH );
            
        }

        m_dtWin_ATK = GetControl( "DT_Win_Atk" ) as DrawTexture;
        m_dtWin_ATK.SetLocationZ( SLOT_DEPTH - 1.0f );
        m_dtWin_ATK.Visible = false;

        m_dtWin_DEF = GetControl( "DT_Win_Def" ) as DrawTexture;
        m_dtWin_DEF.SetLocationZ( SLOT_DEPTH - 1.0f );
        m_dtWin_DEF.Visible = false;

        // The designed bar widths and X are read here, before any scaling, because Set_Init and
        // Set_FightPowerHP scale from them; read later, they would hold a shrunk bar.
        m_fHPwidth_ATK = m_dtHP_ATK.width;
        m_fHPwidth_DEF = m_dtHP_DEF.width;
        m_fHPLocationX_ATK = m_dtHP_ATK.GetLocationX();

        //------- Ready Component -------------------//
        
        m_dtReadyCountEffect = GetControl( "DT_CountEffect" ) as DrawTexture;

        m_dtReadyTopFrame = GetControl( "DT_TopFrame" ) as DrawTexture;

        m_lbReadyTopTitle = GetControl( "LB_TopTitle" ) as Label;

        m_lbReadyAttackTime = GetControl( "LB_TimeCount" ) as Label;

        m_dtReadyGuild_ATK = GetControl( "DT_AtkBG" ) as DrawTexture;
        m_dtReadyGuild_ATK.SetTextureFromBundle( "UI/kingswar/WaitingKingsWar_Atk" );
        m_dtReadyGuild_ATK.SetLocationZ( SLOT_DEPTH - 1f );

        m_lbReadyGuildName_ATK = GetControl( "LB_AtkGuildName" ) as Label;
        m_lbReadyGuildName_ATK.SetLocationZ( SLOT_DEPTH - 1f );

        m_dtReadyGuild_DEF = GetControl( "DT_DefBG" ) as DrawTexture;
        m_dtReadyGuild_DEF.SetTextureFromBundle( "UI/kingswar/WaitingKingswar_Def" );
        m_dtReadyGuild_DEF.SetLocationZ( SLOT_DEPTH - 1f );

        m_lbReadyGuildName_DEF = GetControl( "LB_DefGuildName" ) as Label;
        m_lbReadyGuildName_DEF.SetLocationZ( SLOT_DEPTH - 1f );

        //-------------------------------------------//
        closeButton.SetLocationZ( - UIPanelManager.NOTIFY_UI_DEPTH );

        // The callbacks may run after battle data has already arrived; the reserve flag in
        // Set_BattleSlotEffect covers that case.
        Request_EffectBundle();
    }

    public override void Update()
    {
        //---------- 전투 승패 표시 연출 --------------//
        if ( m_fBattleEndTime > 0f && Time.realtimeSinceStartup > m_fBattleEndTime + 0.5f )
        {
            // The banner appears half a second after the win notice, and zeroing m_fBattleEndTime
            // makes it fire once per win; any code other than 1 shows the defender banner.
            if( m_i8WinMilitary == 1 )
            {
                m_dtWin_ATK.Visible = true;
            }
            else
            {
                m_dtWin_DEF.Visible = true;
            }

            m_fBattleEndTime = 0f;
        }
        //---------------------------------------------//

        //--------- 현재 공성전 시간 체크 --------------//
        if(  m_fAttackLeftStartTime <= 0f && !m_bReserveTransmission )
        {
            // Runs only while no countdown is active and no request is pending; after the first
            // send, the bBroadcastRequest check inside makes later calls return at once.
            Request_KingsWarBroadCast();
        }

        if ( m_CastleState != null )
        {
            if ( m_fAttackLeftStartTime > 0f )
            {
                // Remaining time is the server left time minus the real seconds since the
                // reference, truncated to whole seconds. Example: left 3725, reference 100.0, now
                // 105.4 gives 3719.6, truncated to 3719.
                m_i64AttackLeftEndTime = (Int64 )( m_CastleState.i64AttackLeftTime -
                               ( Time.realtimeSinceStartup - m_fAttackLeftStartTime ) );

                if ( m_i64AttackLeftEndTime > START_EFFECTSHOW_STARTTIME )
                {
                    // Splits the seconds into two-digit parts, with hours wrapping at 24. Example:
                    // 3719 gives 01 hours, 3719/60 % 60 = 01 minutes and 3719 % 60 = 59 seconds.
                    m_strAttackTimeHour = string.Format( "{0:D2}",
                                                    ( m_i64AttackLeftEndTime / 60 / 60 % 24 ) );
                    m_strAttackTimeminute = string.Format( "{0:D2}",
                                                    ( m_i64AttackLeftEndTime / 60 % 60 ) );
                    m_strAttackTimeSecond = string.Format( "{0:D2}",
                                                    ( m_i64AttackLeftEndTime % 60 ) );

                    // Puts the hour, min and sec values into the placeholders of interface text
                    // 1527 and shows the result on the ready timer label.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref m_strAttackTime, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1527"), "hour", m_strAttackTimeHour,
                                                                                                                                            "min", m_strAttackTimeminute,
                                                                                                                                            "sec", m_strAttackTimeSecond );
                    m_lbReadyAttackTime.SetText( m_strAttackTime );
                }
                else
                {
                    m_strAttackTime = string.Empty;
                    // Zeroing the reference ends this branch for later frames and lets the
                    // open-request check above fire on the next frame.
                    m_fAttackLeftStartTime = 0f;

                    m_lbReadyAttackTime.SetText( m_strAttackTime );

                    Show_BattleStartEffect();
                }
            }
        }
        //---------------------------------------------//

        //------------- 전투 이펙트 진동 --------------//
        if ( m_fDEFShakingStartTime > 0f && Time.realtimeSinceStartup > m_fDEFShakingStartTime + m_fDEFShakingTime )
        {
            // When the random wait since the last start has passed, shakes the defender's current
            // fighter portrait for one second and plays the hit sound.
            iTween.ShakePosition( m_itSolFace_DEF[ m_i8CurBattleMilitary_DEF ].gameObject,
                                                                  m_v3ShakeAmount, SHAKING_TIME );

            TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "THRONE", "HIT", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );

            // The next wait starts when this shake ends, so with a 1–3 s wait shakes begin every
            // 2–4 s. Example: a shake at 10.0 sets the next start to 11.0; with a 2.5 s wait, the
            // next shake comes after 13.5.
            m_fDEFShakingStartTime = Time.realtimeSinceStartup + SHAKING_TIME;
            m_fDEFShakingTime = UnityEngine.Random.Range( MIN_SHAKINGEFFECT_TIME, MAX_SHAKINGEFFECT_TIME );
        }
        // Same cycle for the attacker, with its own independent random wait.
        if ( m_fATKShakingStartTime > 0f &&  Time.realtimeSinceStartup > m_fATKShakingStartTime + m_fATKShakingTime )
        {
            iTween.ShakePosition( m_itSolFace_ATK[ m_i8CurBattleMilitary_ATK ].gameObject,
                                                                  m_v3ShakeAmount, SHAKING_TIME );

            TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "THRONE", "HIT", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );

            m_fATKShakingStartTime = Time.realtimeSinceStartup + SHAKING_TIME;
            m_fATKShakingTime = UnityEngine.Random.Range( MIN_SHAKINGEFFECT_TIME, MAX_SHAKINGEFFECT_TIME );
        }
        //---------------------------------------------//
    }

    public override void OnClose()
    {
        // Tells the server to close this castle's relay room before the base close runs; skipped
        // if no castle snapshot was ever accepted.
        if ( m_CastleState != null )
        {
            PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_CLOSE_REQ Packet =
                                                    new PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_CLOSE_REQ();

            Packet.i16CastleID = m_CastleState.i16CastleDataID;

            PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_BATTLERELAYROOM_CLOSE_REQ, Packet);

            // Clears the pending flag so Update may call Request_KingsWarBroadCast again.
            m_bReserveTransmission = false;
        }

        base.OnClose();
    }

    /// <summary>
    /// Returns both panels to empty: banners, portraits, frames and dead marks are hidden, names
    /// are blanked and fight markers are deactivated. Bars go back to full size, and the totals,
    /// winner code and current indices are reset to zero. Callers sum the totals after this, so it
    /// has to run before the summing starts.
    /// </summary>
    void Set_Init()
    {
        m_dtWin_ATK.Visible = false;
        m_dtWin_DEF.Visible = false;

        // 정예 슬롯과 이펙트 초기화
        for( int i = 0; i < 9; i++ )
        {
            m_itSolFace_ATK[ i ].Visible = false;
            m_itSolFace_DEF[ i ].Visible = false;

            m_dtSlotSelect_ATK[ i ].Visible = false;
            m_dtSlotSelect_DEF[ i ].Visible = false;

            m_dtDeadEffect_ATK[ i ].Visible = false;
            m_dtDeadEffect_DEF[ i ].Visible = false;

            m_lbUserName_ATK[ i ].SetText( string.Empty );
            m_lbUserName_DEF[ i ].SetText( string.Empty );
        }

        // 병종 슬롯 이펙트 초기화
        for( int i = 0; i < 2; i++ )
        {
            // The effects may still be downloading, so either entry may be null.
            if ( m_goFightMilitary[ i ] != null )
            {
                m_goFightMilitary[ i ].SetActive( false );
            }
        }

        // 투지량 초기화
        m_dtHP_ATK.SetSize( m_fHPwidth_ATK, m_dtHP_ATK.height );
        m_dtHP_DEF.SetSize( m_fHPwidth_DEF, m_dtHP_DEF.height );
        // Only the attacker bar moves on X as it shrinks, so only its X needs restoring.
        m_dtHP_ATK.SetLocationX( m_fHPLocationX_ATK );

        m_fBattleEndTime = 0f;
        m_fTotalFightPower_ATK = 0f;
        m_fTotalFightPower_DEF = 0f;

        m_i8CurBattleMilitary_ATK = 0;
        m_i8CurBattleMilitary_DEF = 0;
        
        m_i8WinMilitary = 0;
    }

    void Request_EffectBundle()
    {
        {
            // Builds a lower-cased path from the effect name, the data manager's path suffix and
            // the asset extension.
            string strFullName	= string.Format( "{0}{1}{2}",
                                                "Effect/Instant/" + "fx_battlecount_ui",
                                                NrTSingleton<UIDataManager>.Instance.AddFilePath,
                                                TsBundle.Option.extAsset ).ToLower();

		    // This bundle is held independently of the stage stack; the second one below uses the
		    // stack name that the message handler returns instead.
		    TsBundle.WWWItem	wItem	= TsBundle.Holder.TryGetOrCreateBundle( strFullName, TsBundle.Option.IndependentFromStageStackName );

		    wItem.SetItemType( TsBundle.ItemType.MAIN );
		    wItem.SetCallback( this.funcBattleCountDownload, null );

            // Downloads as a coroutine, and funcBattleCountDownload receives the result.
            TsImmortal.bundleService.RequestDownloadCoroutine( wItem, TsBundle.DownGroup.NONE, true );
        }
        //==========================================================================================
        {
            // The message handler supplies the file name for this effect id; the name is used as
            // returned, without lower-casing.
            string strEffectFileName = GameMessage.MsgHandler.HandleReturn< string >( "EffectFileName",
                                                                                     "FX_KINGSWAR_BATTLE_SOL" );
            
            string strFullName = string.Format( "{0}{1}", 
                                                strEffectFileName,
                                                TsBundle.Option.extAsset );

            TsBundle.WWWItem wItem = TsBundle.Holder.TryGetOrCreateBundle( strFullName,
                                        GameMessage.MsgHandler.HandleReturn< string >( "UIBundleStackName" ) );

            wItem.SetItemType( TsBundle.ItemType.MAIN );
            wItem.SetCallback( this.funcFightingDownload, null );

            TsImmortal.bundleService.RequestDownloadCoroutine( wItem, TsBundle.DownGroup.NONE, true );
        }
    }

    /// <summary>
    /// Accepts a snapshot only when both guild infos are valid and the attacker/defender guild pair
    /// differs from the one already held. A repeat for the same pair returns early, which keeps the
    /// running countdown reference.
    /// </summary>
    public void Set_CastleData( PROTOCOL.GAME.KINGSWAR_CASTLE_STATE castleState, float fAttackSettingTime )
    {
        if ( castleState == null )
        {
            return;
        }

        if ( !castleState.AttackGuildInfo.IsValid() ||
             !castleState.DefenceGuildInfo.IsValid() )
        {
            return;
        }

        if ( m_CastleState != null && ( m_CastleState.AttackGuildInfo.i64GuildID == castleState.AttackGuildInfo.i64GuildID && 
                                        m_CastleState.DefenceGuildInfo.i64GuildID == castleState.DefenceGuildInfo.i64GuildID ) )
        {
            return;
        }

        m_CastleState = castleState;

        // fAttackSettingTime is subtracted from Time.realtimeSinceStartup, so it must be a reading
        // on that clock; a left time of zero or less leaves the reference at zero, so no countdown
        // runs.
        if ( castleState.i64AttackLeftTime > 0 )
        {
            m_fAttackLeftStartTime = fAttackSettingTime;
        }
        else
        {
            m_fAttackLeftStartTime = 0f;
        }

        SetControl_CastleState();
    }

    private void SetControl_CastleState()
    {
        // Converts the raw guild names to strings once; both the ready panels and the battle
        // labels use them.
        string szAtkGuildname = TKString.NEWString( m_CastleState.AttackGuildInfo.szGuildName );
        string szDefGuildname = TKString.NEWString( m_CastleState.DefenceGuildInfo.szGuildName );

        m_lbReadyGuildName_ATK.SetText( szAtkGuildname );
        m_lbReadyGuildName_DEF.SetText( szDefGuildname );

        string szReadyTitleGuildName = string.Empty;

        // Puts the attacker guild name into interface text 4117 to make the ready-screen title.
        NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szReadyTitleGuildName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4117"), "guildname", szAtkGuildname );
        
        m_lbReadyTopTitle.SetText( szReadyTitleGuildName );

        // szAtkGuildname and szDefGuildname are overwritten here with texts 4051 and 4052, so the
        // ready labels above must be set first to get the bare names.
        NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szAtkGuildname, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4051"), "atkguildname", szAtkGuildname );
        NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szDefGuildname, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4052"), "defguildname", szDefGuildname );

        m_lbGuildName_ATK.SetText( szAtkGuildname );
        m_lbGuildName_DEF.SetText( szDefGuildname );

        SetControl_BattleState();
    }

    private void SetControl_BattleState()
    {
        // Uses the same remaining-time formula as Update. With a zero reference, a left time of 30
        // at realtimeSinceStartup 500 gives -470, so the fighting view is chosen.
        if ( (long)( m_CastleState.i64AttackLeftTime - ( Time.realtimeSinceStartup - m_fAttackLeftStartTime ) ) > START_EFFECTSHOW_STARTTIME )
        {
            // More than two seconds left: clears the panels and shows ready layers 5–8, then
            // slides in the title and guild panels. Otherwise the layers are hidden and the
            // fighting text 3843 replaces the timer.
            Set_Init();

            m_lbBattleCondition.SetText( string.Empty );

            for ( int i = (int)eKINGSWAR_READY_LAYER.BG; i <= (int)eKINGSWAR_READY_LAYER.DEFENDER; i++ )
            {
                SetShowLayer( i, true );
            }

            Show_BattleReadyTitle( true );
            Show_BattleReadyMilitary( true );
        }
        else
        {
            m_lbBattleCondition.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3843" ) );
            m_lbReadyAttackTime.SetText( string.Empty );

            for ( int i = (int)eKINGSWAR_READY_LAYER.BG; i <= (int)eKINGSWAR_READY_LAYER.DEFENDER; i++ )
            {
                SetShowLayer( i, false );
            }
        }
    }

    public void Set_MilitrayData( PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK BattleRoomInfo )
    {
        // A null acknowledgement closes the dialog instead of filling it.
        if ( BattleRoomInfo == null )
        {
            Close();
            return;
        }

        // The reset must come first, because the fight-power totals below are summed from zero.
        Set_Init();

        //----- 투지량 새팅전에 한번 정리 해주자. 다시 새팅됨 -----
        // 전투시작 연출 보여주는 중에 새팅되는 경우에는 없애줌
        if ( m_goBattleStartEffect != null && m_fStartEffectShowTime > 0f )
        {
            // m_fStartEffectShowTime is zeroed only here, so this block runs at most once after
            // each Show_BattleStartEffect.
            m_goBattleStartEffect.SetActive( false );
            SetShowLayer( (int)eKINGSWAR_READY_LAYER.BG, false );
            Show_BattleReadyMilitary( false );
            m_fStartEffectShowTime = 0f;
        }
        //---------------------------------------------------------

        m_eBattleRommState = eKINGSWAR_BATTLEREALYROOM_STATE.FIGHT_READY;

        //---------- 정예 부대 인포 입력 --------------//
        int iIndex = 0;


        // One NkListSolInfo is shared by all eighteen slots; each pass overwrites the kind, grade
        // and portrait path before the slot is set.
        NkListSolInfo listSolInfo = new NkListSolInfo();

        PROTOCOL.GAME.KINGSWAR_BATTLERELAYROOM_MILITARYINFO MilitaryInfo = null;
        // Reads entries 0–8 of the attacker array, so the packet must carry at least nine.
        for ( iIndex = 0; iIndex < 9; iIndex++ )
        {
            MilitaryInfo = BattleRoomInfo.AttackRelayRoomMilitaryInfo[ iIndex ];
            listSolInfo.SolCharKind = MilitaryInfo.FirstSol_Charkind;
            listSolInfo.SolGrade = MilitaryInfo.FirstSol_Grade;
			listSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(MilitaryInfo.FirstSol_CostumeUnique);
            // The total is the sum of every slot's AllSolFightPower and becomes the bar's
            // denominator. Example: nine slots of 1000 give 9000.
            m_fTotalFightPower_ATK += (float)BattleRoomInfo.AttackRelayRoomMilitaryInfo[ iIndex ].AllSolFightPower;
            SetControl_MilitaryInfo( iIndex, listSolInfo, eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER, MilitaryInfo );
        }
        // Sizes the bar from the current power against that total; Set_FightPowerHP leaves the bar
        // unchanged when the total is zero.
        Set_FightPowerHP( BattleRoomInfo.NowAttackSolFightPower,  
                          eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER );

        // Places the marker on the slot the loop recorded as FIGHTING, or on slot 0 if no slot
        // was.
        Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER, true );

       
        // Same steps for the defender side, using its own array, total and bar.
        for ( iIndex = 0; iIndex < 9; iIndex++ )
        {
            MilitaryInfo = BattleRoomInfo.DefenceRelayRoomMilitaryInfo[ iIndex ];
            listSolInfo.SolCharKind = MilitaryInfo.FirstSol_Charkind;
            listSolInfo.SolGrade = MilitaryInfo.FirstSol_Grade;
			listSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(MilitaryInfo.FirstSol_CostumeUnique);
            m_fTotalFightPower_DEF += (float)BattleRoomInfo.DefenceRelayRoomMilitaryInfo[ iIndex ].AllSolFightPower;
            SetControl_MilitaryInfo( iIndex, listSolInfo, eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER, MilitaryInfo );
        }
        Set_FightPowerHP( BattleRoomInfo.NowDefSolFightPower, 
                          eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER );

        Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER, true );

        m_lbBattleCondition.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3843") );

        m_dtWin_ATK.Visible = false;
        m_dtWin_DEF.Visible = false;

        // Blocks any further open request now that the data has arrived.
        bBroadcastRequest = true;

        // Starts both sides' shake timers, with fresh random waits from now.
        Set_ShakingEffect( true );
    }
    //------------------------------------------------//

    private void SetControl_MilitaryInfo( int Index, NkListSolInfo SolInfo,
                            eKINGSWAR_TRANSMISSION_MILITARY eMilitrayType,
                            PROTOCOL.GAME.KINGSWAR_BATTLERELAYROOM_MILITARYINFO MilitaryInfo )
    {
        // Either argument null leaves the slot as Set_Init left it.
        if ( SolInfo == null || MilitaryInfo == null)
        {
            return ;
        }

        string strUserName = string.Empty;

        if ( eMilitrayType == eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER )
        {
            // A character kind of zero or less marks an empty slot and hides its portrait.
            if ( SolInfo.SolCharKind <= 0 )
            {
                m_itSolFace_ATK[ Index ].Visible = false;
            }
            else
            {
                m_itSolFace_ATK[ Index ].Visible = true;
                m_itSolFace_ATK[ Index ].SetSolImageTexure( eCharImageType.SMALL, SolInfo, false );
            }

            // A FIGHTING slot becomes the current fighter; with several, the last one in the loop
            // wins.
            if ( MilitaryInfo.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.FIGHTING )
            {
                m_i8CurBattleMilitary_ATK = (byte)Index;
            }

            if( MilitaryInfo.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.DEAD )
            {
                m_dtDeadEffect_ATK[ Index ].Visible = true;
            }

            // Whenever the recorded fighting index is above zero, slot 0 also gets the dead mark.
            if ( m_i8CurBattleMilitary_ATK > 0 )
            {
                m_dtDeadEffect_ATK[ 0 ].Visible = true;
            }

            strUserName = TKString.NEWString( MilitaryInfo.szCharName );
            // Puts the character name into interface text 4054 before showing it under the slot.
            NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strUserName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4054"), "username", strUserName );
            m_lbUserName_ATK[ Index ].SetText( strUserName );
        }
        else if ( eMilitrayType == eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER )
        {
            // Defender branch mirrors the attacker steps using the defender arrays and index.
            if ( SolInfo.SolCharKind <= 0 )
            {
                m_itSolFace_DEF[ Index ].Visible = false;
            }
            else
            {
                m_itSolFace_DEF[ Index ].Visible = true;
                m_itSolFace_DEF[ Index ].SetSolImageTexure( eCharImageType.SMALL, SolInfo, false );
            }

            if ( MilitaryInfo.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.FIGHTING )
            {
                m_i8CurBattleMilitary_DEF = (byte)Index;
            }

            if( MilitaryInfo.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.DEAD )
            {
                m_dtDeadEffect_DEF[ Index ].Visible = true;
            }

            if ( m_i8CurBattleMilitary_DEF > 0 )
            {
                m_dtDeadEffect_DEF[ 0 ].Visible = true;
            }

            strUserName = TKString.NEWString( MilitaryInfo.szCharName );
            NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strUserName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4054"), "username", strUserName );
            m_lbUserName_DEF[ Index ].SetText( strUserName );
        }
    }

    public void Update_BattleState( PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_INFO_NFY NFY )
    {
        // Applies one server notification: first the room-wide state, then the change for the side
        // the notification names.
        if ( NFY == null )
        {
            return;
        }

        // Win states are final: later notifications are dropped until Set_MilitrayData sets
        // FIGHT_READY again.
        if ( m_eBattleRommState == eKINGSWAR_BATTLEREALYROOM_STATE.ATTACKER_WIN
            || m_eBattleRommState == eKINGSWAR_BATTLEREALYROOM_STATE.DENFENCER_WIN )
        {
            return;
        }

        // Takes the packet's state value as the enum without checking it; values that match no
        // case fall to the default and change nothing here.
        m_eBattleRommState = (eKINGSWAR_BATTLEREALYROOM_STATE)NFY.BattleRealyRoomState;

        switch ( m_eBattleRommState )
        {
            case eKINGSWAR_BATTLEREALYROOM_STATE.FIGHT_READY:
                m_lbBattleCondition.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3843") );
				// A return to ready hides both banners.
				m_dtWin_DEF.Visible = false; m_dtWin_ATK.Visible = false;
                break;

            case eKINGSWAR_BATTLEREALYROOM_STATE.ATTACKER_WIN:
                // Both win cases use text 4053. Each records the end time and winner code, marks
                // the loser's current fighter dead, stops shaking and plays the win sound; Update
                // shows the banner half a second later.
                m_lbBattleCondition.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4053") );
                m_fBattleEndTime = Time.realtimeSinceStartup;
                m_i8WinMilitary = 1;
                m_dtDeadEffect_DEF[ m_i8CurBattleMilitary_DEF ].Visible = true;

                Set_ShakingEffect( false );

                TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "BATTLE", "WIN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );
                break;

            case eKINGSWAR_BATTLEREALYROOM_STATE.DENFENCER_WIN:
                m_lbBattleCondition.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4053") );
                m_fBattleEndTime = Time.realtimeSinceStartup;
                m_i8WinMilitary = 2;
                m_dtDeadEffect_ATK[ m_i8CurBattleMilitary_ATK ].Visible = true;

                Set_ShakingEffect( false );

                TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "BATTLE", "WIN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );
                break;

            default:
                break;
        }

        // MilitaryType picks which side the index, state and power fields describe; any other
        // value updates only the state handled above.
        if ( NFY.MilitaryType == (int)eKINGSWAR_BATTLERELAY_MILITARYTYPE.OFFENCE )
        {
            if ( NFY.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.FIGHTING )
            {
                // The old frame is hidden before the index changes, then the new one is shown; in
                // the other order the old frame would stay visible.
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER, false );
                m_i8CurBattleMilitary_ATK = NFY.MilitaryIndex;
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER, true );
            }

            // The bar is updated from every notification for that side, whatever its military
            // state.
            Set_FightPowerHP( NFY.NowFightPower, eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER );

            if ( NFY.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.DEAD )
            {
                // MilitaryIndex is used directly as an array index, so it must be 0–8.
                m_dtDeadEffect_ATK[ NFY.MilitaryIndex ].Visible = true;
            }
        }
        else if ( NFY.MilitaryType == (int)eKINGSWAR_BATTLERELAY_MILITARYTYPE.DEFENSE )
        {
            if ( NFY.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.FIGHTING )
            {
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER, false );
                m_i8CurBattleMilitary_DEF = NFY.MilitaryIndex;
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER, true );
            }

            Set_FightPowerHP( NFY.NowFightPower, eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER );

            if ( NFY.MilitaryState == (int)eKINGSWAR_BATTLERELAY_MILITARY_STATE.DEAD )
            {
                m_dtDeadEffect_DEF[ NFY.MilitaryIndex ].Visible = true;
            }
        }
    }

    private void Set_FightPowerHP( long i64NowFightPower, eKINGSWAR_TRANSMISSION_MILITARY eLEGION_MODE )
    {
        if ( eLEGION_MODE == eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER )
        {
            // A total of zero or less returns with the bar unchanged, which avoids dividing by
            // zero.
            if ( m_fTotalFightPower_ATK <= 0f )
            {
                return;
            }

            if ( i64NowFightPower <= 0 )
            {
                // Zero or negative power collapses the bar to zero width and leaves X where it
                // was.
                m_dtHP_ATK.SetSize( 0f, m_dtHP_ATK.height );
            }
            else
            {
                // The long is divided by a float, so the ratio keeps its fraction. Example: full
                // width 200, total 1000, now 250 gives width 50, and X moves by 150 so the right
                // edge stays put.
                float fReverse = m_fHPwidth_ATK * ( i64NowFightPower / m_fTotalFightPower_ATK );

                m_dtHP_ATK.SetSize( fReverse, m_dtHP_ATK.height );
                m_dtHP_ATK.SetLocationX( m_fHPLocationX_ATK + ( m_fHPwidth_ATK - fReverse ) );
            }
        }
        else if ( eLEGION_MODE == eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER )
        {
            if ( m_fTotalFightPower_DEF <= 0f )
            {
                return;
            }

            if ( i64NowFightPower <= 0 )
            {
                m_dtHP_DEF.SetSize( 0f, m_dtHP_DEF.height );
            }
            else
            {
                // The defender bar keeps its X, so it keeps its left edge and loses width on the
                // right.
                m_dtHP_DEF.SetSize( m_fHPwidth_DEF * ( i64NowFightPower / m_fTotalFightPower_DEF ), m_dtHP_DEF.height );
            }
        }
    }

    public void Show_BattleStartEffect()
    {
        // If the countdown effect has not downloaded, nothing happens, and the title stays in
        // place.
        if ( m_goBattleStartEffect == null )
        {
            return;
        }

        Show_BattleReadyTitle( false );

        m_goBattleStartEffect.SetActive( true );
        // This time is later read by Set_MilitrayData to know the effect is still on screen.
        m_fStartEffectShowTime = Time.realtimeSinceStartup;

        TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "THRONE", "COUNT", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );
    }

    private void Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY eMilitaryType,
                                       bool bVisible )
    {
        // The frame comes from the side's current fighter index, so that index must be set before
        // calling.
        DrawTexture dtTemp = null;

        if ( eMilitaryType == eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER )
        {
            dtTemp = m_dtSlotSelect_ATK[ m_i8CurBattleMilitary_ATK ];
        }
        else
        {
            dtTemp = m_dtSlotSelect_DEF[ m_i8CurBattleMilitary_DEF ];
        }

        dtTemp.Visible = bVisible;

        // (int)type - 1 maps ATTACKER 1 to index 0 and DEFENDER 2 to index 1. The frame's
        // visibility is set even when the effect is missing; only the effect is deferred through
        // the reserve flag.
        if ( m_goFightMilitary[ (int)eMilitaryType - 1 ] == null )
        {
            m_bReserveBattleSlotEffect = true;
            return;
        }

        m_goFightMilitary[ (int)eMilitaryType - 1 ].SetActive( bVisible );

        // Moves the effect from the frame's local position by half the frame size: x is added and
        // y subtracted, and z is reset to 0.
        Vector3 v3LocalPos = dtTemp.transform.localPosition;
        v3LocalPos.x += dtTemp.GetSize().x * 0.5f;
        v3LocalPos.y -= dtTemp.GetSize().y * 0.5f;
        v3LocalPos.z = 0f;

        m_goFightMilitary[ (int)eMilitaryType - 1 ].transform.localPosition = v3LocalPos;
    }

    private void Set_ShakingEffect( bool bSet )
    {
        // True restarts both timers now with fresh 1–3 s waits; false zeroes them, and Update's
        // greater-than-zero checks then skip shaking.
        if ( bSet )
        {
            m_fATKShakingStartTime = Time.realtimeSinceStartup;
            m_fATKShakingTime = UnityEngine.Random.Range( MIN_SHAKINGEFFECT_TIME, MAX_SHAKINGEFFECT_TIME );

            m_fDEFShakingStartTime = Time.realtimeSinceStartup;
            m_fDEFShakingTime = UnityEngine.Random.Range( MIN_SHAKINGEFFECT_TIME, MAX_SHAKINGEFFECT_TIME );
        }
        else
        {
            m_fATKShakingStartTime = 0f;
            m_fATKShakingTime = 0f;

            m_fDEFShakingStartTime = 0f;
            m_fDEFShakingTime = 0f;
        }
    }

    private void Show_BattleReadyMilitary( bool bShow )
    {
        // The state guard matters because the slides are relative moves; a repeated call in the
        // same direction would push the panels further off.
        if ( m_bReadyShowMilitary == bShow )
        {
            return;
        }

        if ( bShow == false )
        {
            // Hiding slides the attacker panel left and the defender panel right by their width
            // plus 100 over one second and plays a transition sound; showing moves them back the
            // other way.
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.ATTACKER, ChildLocation.LEFT, m_dtReadyGuild_ATK.width + 100.0f, SHAKING_TIME );
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.DEFENDER, ChildLocation.RIGHT, m_dtReadyGuild_DEF.width + 100.0f, SHAKING_TIME );

            TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "THRONE", "TRANSMISSION", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay) );
        }
        else
        {
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.ATTACKER, ChildLocation.RIGHT, m_dtReadyGuild_ATK.width + 100.0f, SHAKING_TIME );
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.DEFENDER, ChildLocation.LEFT, m_dtReadyGuild_DEF.width + 100.0f, SHAKING_TIME );
        }

        m_bReadyShowMilitary = bShow;
    }

    private void Show_BattleReadyTitle( bool bShow )
    {
        if ( m_bReadyShowTitle == bShow )
        {
            return;
        }

        if ( bShow == false )
        {
            // The title slides up by the frame height plus 100 to hide and down by the same amount
            // to show.
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.TITLE, ChildLocation.TOP, m_dtReadyTopFrame.height + 100.0f, SHAKING_TIME );
        }
        else
        {
            MoveLayerWithAni( (int)eKINGSWAR_READY_LAYER.TITLE, ChildLocation.BOTTOM, m_dtReadyTopFrame.height + 100.0f, SHAKING_TIME );
        }

        m_bReadyShowTitle = bShow;
    }

    private void Request_KingsWarBroadCast()
    {
        // Returns at once after the first send or after relay data has arrived.
        if ( bBroadcastRequest )
        {
            return;
        }
        
        PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_OPEN_REQ Packet =
                                                    new PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_OPEN_REQ();

        // Reads m_CastleState, so it relies on Set_CastleData having accepted a snapshot first.
        Packet.i16CastleID = m_CastleState.i16CastleDataID;

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_BATTLERELAYROOM_OPEN_REQ, Packet);

        bBroadcastRequest = true;

        // Marking the request pending stops Update from calling again until OnClose clears the
        // flag.
        m_bReserveTransmission = true;
    }

    private void funcBattleCountDownload( TsBundle.IDownloadedItem wItem, object obj )
	{
		try
		{
            // Drops the reference to any earlier instance before a new one is created.
            if ( m_goBattleStartEffect != null )
            {
                m_goBattleStartEffect = null;
            }

			UnityEngine.GameObject goAsset = ( wItem.mainAsset as UnityEngine.GameObject );

            if( goAsset != null )
            {
                m_goBattleStartEffect = UnityEngine.GameObject.Instantiate( goAsset ) as UnityEngine.GameObject;
                NkUtil.SetAllChildLayer( m_goBattleStartEffect, GUICamera.UILayer );

                // Parents the instance to the count-effect texture and places it half the screen
                // width across and a quarter of the screen height down. It stays inactive until
                // Show_BattleStartEffect.
                m_goBattleStartEffect.transform.parent = m_dtReadyCountEffect.transform;

                Vector3 v3LocalPos = new Vector3( GUICamera.width * 0.5f, -( GUICamera.height * 0.25f ), 0f );

                m_goBattleStartEffect.transform.localPosition = v3LocalPos;
                m_goBattleStartEffect.SetActive( false );

                // Shader conversion runs only when the platform reports both mobile and editor.
                if( NrTSingleton<NrPlatform>.Instance.IsMobile && 
                    NrTSingleton<NrPlatform>.Instance.IsEditor )
                {
                    NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert( ref m_goBattleStartEffect );
                }
            }
        }
        catch(Exception e)
        {
            // Exceptions are logged as warnings only, so the field keeps whatever was assigned
            // before the failure.
            Debug.LogWarning( e );
        }
	}

    void funcFightingDownload( TsBundle.IDownloadedItem wItem, object obj )
    {
        try
        {           
            UnityEngine.GameObject goAsset = ( wItem.mainAsset as UnityEngine.GameObject );

            // Creates two instances of the same prefab, one per side; if the asset is null both
            // stay null, and the replay below just sets the reserve flag again.
            for( int i = 0; i < 2; i++ )
            {
                m_goFightMilitary[ i ] = null;

                if( goAsset != null )
                {
                    m_goFightMilitary[ i ] = UnityEngine.GameObject.Instantiate( goAsset ) as UnityEngine.GameObject;
                    NkUtil.SetAllChildLayer( m_goFightMilitary[ i ], GUICamera.UILayer );

                    Vector3 v3LocalPos = new Vector3( GUICamera.width / 2f, -GUICamera.height / 2f, 0f );

                    // localPosition is set while the instance has no parent, and the parent is
                    // assigned afterwards. Assigning transform.parent keeps the world position, so
                    // the final local offset depends on the panel's transform.
                    m_goFightMilitary[ i ].transform.localPosition = v3LocalPos;
                    m_goFightMilitary[ i ].transform.parent = InteractivePanel.transform;
                    // The scale is set after parenting, so 0.7 applies relative to the panel.
                    m_goFightMilitary[ i ].transform.localScale = new Vector3( 0.7f, 0.7f, 1f );
                    m_goFightMilitary[ i ].SetActive( false );

                    if( NrTSingleton<NrPlatform>.Instance.IsMobile && 
                        NrTSingleton<NrPlatform>.Instance.IsEditor )
                    {
                        NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert( ref m_goFightMilitary[ i ] );
                    }
                }
            }

            // Replays the marker for both sides at their current indices, now that the instances
            // exist.
            if ( m_bReserveBattleSlotEffect )
            {
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.ATTACKER, true );
                Set_BattleSlotEffect( eKINGSWAR_TRANSMISSION_MILITARY.DEFENDER, true );

                m_bReserveBattleSlotEffect = false;
            }
        }
        catch(Exception e)
        {
            Debug.LogWarning( e );
        }
    }
}
