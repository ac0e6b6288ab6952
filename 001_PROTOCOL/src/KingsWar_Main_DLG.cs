/*
 * Drives the kingdom-war main dialog, which shows each castle's lock state, guild marks, battle
 * effects and countdowns. SetComponent binds numbered controls per castle and sends the first
 * full-state request. Server replies arrive through SetAllCastleInfo or SetCastleInfo, which fill
 * m_CastleData, the map that every UI-refresh method reads. Update does nothing until the first
 * full reply sets m_bIsInit. After that it asks for fresh data every 10 seconds and counts the
 * timers down locally. Opening the dialog saves the audio mute state, and Close or CloseForm
 * restores it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

using UnityForms;

public class KingsWar_Main_DLG : Form
{
	/// <summary>
	/// Stays false until SetAllCastleInfo finishes, so Update never runs its timers against data
	/// that has not arrived.
	/// </summary>
	public bool m_bIsInit = false;
	/// <summary>
	/// Time.time of the last periodic full refresh request; Update compares against it with a
	/// 10-second period.
	/// </summary>
	float m_RefleshTimeCheck = 0;

	/// <summary>
	/// Holds the latest server state per 1-based castle data ID, the same ID stored in each castle
	/// button's Data. SetKingsWarCaslteData is the only writer.
	/// </summary>
	private Dictionary<Int16, KINGSWAR_CASTLE_STATE > m_CastleData = new Dictionary<Int16, KINGSWAR_CASTLE_STATE>();

	/// <summary>
	/// War-end and reward countdowns in seconds as received. They are measured against
	/// m_InfoSettingTime rather than decremented.
	/// </summary>
	long m_WarEndLeftTimeCheck = 0;
	long m_RewardLeftTimeCheck = 0;
	/// <summary>
	/// Time.realtimeSinceStartup when the last full reply arrived. Subtracting it gives the seconds
	/// elapsed since the countdowns were valid.
	/// </summary>
	float m_InfoSettingTime = 0;
	long m_i64KingGuildID = 0;
	eKINGSWAR_TIME_STATE m_eTimeState;

	/// <summary>
	/// Start time and length of the current phase of the layer-8 blink. The gap alternates between
	/// 15 s hidden and 0.3 s shown.
	/// </summary>
	float m_BridgeEffectTimeCheck = 0;
	float m_BridgeEffectTimeGap = 0;
	bool isShowBridge = false;

	private KingsWar_Main_DLG_Direction m_DirectionProcessor;
	/// <summary>
	/// Both maps hold the same keys, so a key found in the first can safely be looked up in the
	/// second. The first is the general icon set; the second is used when the castle reports
	/// bIsMyGuildExist.
	/// </summary>
	private Dictionary<eKINGSWAR_MYGUILD_CASTLE_STATE, string > m_TextureNameByGuildState;
	private Dictionary<eKINGSWAR_MYGUILD_CASTLE_STATE, string > m_MyTextureNameByGuildState;

	// 이건 밖에서 쓸 거
	public Int64 m_KingswarLeftTime = 0;

	#region Draw/Button UI

	Label m_LB_Time;
	Label m_LB_RewardTime;
	ChatLabel m_CL_Systemchat;

	DrawTexture[] m_DT_Castle;
	DrawTexture[] m_DT_CastleMark;
	DrawTexture[] m_DT_Lock;
	DrawTexture[] m_DT_BattleState_Effect;
	public Button[] m_BT_Castle;
	Button m_BT_BattleRecord;
	Button m_BT_BattleCondition;
	Button m_BT_Refresh;
	Button m_BT_CHAT;

	Label m_LB_Buff;
	DrawTexture m_DT_BGIMG01;
	Label m_LB_Notice;

	DrawTexture[] m_DT_MyGuild_StateMark;
	public DrawTexture[] m_DT_Effect_Position;
	#endregion
	Button m_BT_Help;

	/// <summary>
	/// Loads the layout, centers it over a half-opaque backdrop and builds the icon-name maps. The
	/// DEFENCE and ATTACK states share one texture in each map.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_kingswar_main", G_ID.KINGSWAR_MAIN_DLG, false);
		SetScreenCenter();
		ShowBlackBG(0.5f);

		m_DirectionProcessor = new KingsWar_Main_DLG_Direction( this );

		m_TextureNameByGuildState = new Dictionary<eKINGSWAR_MYGUILD_CASTLE_STATE, string >();
		m_TextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_JUST,		"Win_I_KingsWarIconGuild01" );
		m_TextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_DEFENCE,	"Win_I_KingsWarIconGuild02" );
		m_TextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_ATTACK,	"Win_I_KingsWarIconGuild02" );
		m_TextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_OPENER,	"Win_I_KingsWarIconGuild03" );
		m_TextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_CLEARER,	"Win_I_KingsWarIconGuild04" );

		m_MyTextureNameByGuildState = new Dictionary<eKINGSWAR_MYGUILD_CASTLE_STATE, string >();
		m_MyTextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_JUST,	"Win_I_KingsWarIconMy01" );
		m_MyTextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_DEFENCE,	"Win_I_KingsWarIconMy02" );
		m_MyTextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_ATTACK,	"Win_I_KingsWarIconMy02" );
		m_MyTextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_OPENER,	"Win_I_KingsWarIconMy03" );
		m_MyTextureNameByGuildState.Add( eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_CLEARER,	"Win_I_KingsWarIconMy04" );
	}

	/// <summary>
	/// Binds every per-castle control by a 1-based two-digit suffix: for i = 0 it looks up
	/// "BT_Castle01", "DT_GuildMark01", and so on. It then hooks up the buttons, starts the BGM and
	/// sends the first full-state request. All arrays are sized by GetCastleTotalNum, so a layout
	/// with fewer numbered controls leaves null entries.
	/// </summary>
	public override void SetComponent()
	{
		m_LB_Time = GetControl("LB_Time") as Label;
		m_LB_RewardTime = GetControl("LB_RewardTime") as Label;

		m_DT_BGIMG01 = GetControl("DT_BGIMG01") as DrawTexture;
		m_DT_BGIMG01.SetTextureFromBundle("UI/kingswar/KingsWar_MainBG");

		string name = string.Empty;

	
		m_DT_Castle = new DrawTexture[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_DT_CastleMark = new DrawTexture[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_DT_Lock = new DrawTexture[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_BT_Castle = new Button[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_DT_Effect_Position = new DrawTexture[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_DT_BattleState_Effect = new DrawTexture[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];

		m_DT_MyGuild_StateMark = new DrawTexture[ NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum() ];


		for ( int i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); ++i )
		{
			name = string.Empty;
			name = string.Format( "DT_GuildMark{0:D2}", i + 1 );
			m_DT_CastleMark[ i ] = GetControl( name ) as DrawTexture;

			name = string.Format( "DT_Effect{0:D2}", i + 1 );
			m_DT_BattleState_Effect[ i ] = GetControl( name ) as DrawTexture;

			name = string.Format( "DT_BattleEffect{0:D2}", i + 1 );
			m_DT_Effect_Position[ i ] = GetControl( name ) as DrawTexture;
			// Effect-position textures and castle buttons forward effect loads to the direction
			// processor, which plays the battle and lock animations on them.
			m_DT_Effect_Position[i].AddEffectLoadDelegate(m_DirectionProcessor.OnEffectLoad);

			name = string.Empty;
			name = string.Format( "BT_Castle{0:D2}", i + 1 );
			m_BT_Castle[ i ] = GetControl( name ) as Button;
			m_BT_Castle[ i ].AddValueChangedDelegate( OnClickCastle );

			m_BT_Castle[ i ].AddEffectLoadDelegate(m_DirectionProcessor.OnEffectLoad);
			// Stores the 1-based castle ID; OnClickCastle casts it back to Int16 to find the
			// castle.
			m_BT_Castle[ i ].Data = (Int16)(i + 1);

			// Castle and lock textures are fetched only for grades other than Type1. Type1 entries
			// stay null, which is why SetCastleLock and UpdateCastleLockUI check for null.
			// IsCanAttack also treats Type1 castles as always open.
			if (NrTSingleton<KingsWarManager>.Instance.GetKingsWarGrade_CastleID((short)(i + 1)) != eKINGSWAR_GRADE.Type1)
			{
				name = string.Empty;
				name = string.Format( "DT_Castle{0:D2}", i + 1 );
				m_DT_Castle[i] = GetControl(name) as DrawTexture;
				m_DT_Castle[i].Visible = false;

				name = string.Empty;
				name = string.Format( "DT_Lock{0:D2}", i + 1 );
				m_DT_Lock[i] = GetControl(name) as DrawTexture;
				m_DT_Lock[i].Visible = true;
			}

			m_DT_MyGuild_StateMark[ i ] = GetControl( string.Format( "DT_ConditionMark{0:D2}", i + 1 ) ) as DrawTexture;
			m_DT_MyGuild_StateMark[ i ].Visible = false;
		}
		
		m_BT_BattleCondition = GetControl("BT_BattleCondition") as Button;
		m_BT_BattleCondition.Click += OnClickBattleCondition;

		m_BT_BattleRecord = GetControl("BT_BattleRecord") as Button;
		m_BT_BattleRecord.Click += OnClickBattleRecord;

		m_BT_Refresh = GetControl("BT_Refresh") as Button;
		m_BT_Refresh.AddValueChangedDelegate(OnClickReflesh);

		m_BT_CHAT = GetControl("BT_CHAT") as Button;
		m_BT_CHAT.AddValueChangedDelegate(OnClickChat);

		m_LB_Buff = GetControl("LB_Buff") as Label;
		m_LB_Notice = GetControl("LB_Notice") as Label;
		m_LB_Notice.SetText(string.Empty);

		m_CL_Systemchat = GetControl("CL_Systemchat") as ChatLabel;
		m_CL_Systemchat.Clear();

		// The bridge layer starts hidden, and the blink timer starts now. The first flash
		// therefore comes 15 seconds after opening.
		SetShowLayer( 8, false );
		m_BridgeEffectTimeGap = 15f;
		m_BridgeEffectTimeCheck = Time.time;

		m_BT_Help = GetControl("BT_Help") as Button;
		m_BT_Help.AddValueChangedDelegate(OnClickHelp);

		initKingsWarBGM();
		initCastleData();

		// Leaving the war-makeup batch mode here means a return from troop arrangement does not
		// keep that mode active on this screen.
		if( StageWorld.BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP )
		{
			StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_NONE;
		}

	}

	/// <summary>
	/// Runs every frame once initialized. It refreshes castle data every 10 s, redraws both
	/// countdowns and toggles the bridge layer.
	/// </summary>
	public override void Update()
	{
		if( m_bIsInit == false )
			return;

		if( m_bIsInit == true && Time.time - m_RefleshTimeCheck > 10f )
		{
			RefleshCastleData_All();
			m_RefleshTimeCheck = Time.time;
		}

 		// Remaining war seconds equal the server value minus whole seconds elapsed since receipt.
 		// The same value is published in m_KingswarLeftTime.
 		Int64 iSec = m_WarEndLeftTimeCheck - (Int64)( Time.realtimeSinceStartup - m_InfoSettingTime );
		m_KingswarLeftTime = iSec;
		if ( iSec <= 0 || m_WarEndLeftTimeCheck <= 0 )
		{
			m_LB_Time.SetText(string.Empty);
		}
		else
		{
			// Example: iSec = 3725 gives 01:02:05. The hour is taken modulo 24, so 90000 seconds
			// shows as 01:00:00.
			string timeH = string.Format( "{0:D2}", (iSec/60/60)%24 ); 
			string timeM = string.Format( "{0:D2}", (iSec/60)%60 ); 
			string timeS = string.Format( "{0:D2}", iSec%60 );
			string text = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1527"), 
				"hour", timeH, 
				"min", timeM,
				"sec", timeS);

			m_LB_Time.SetText(text);
		}

		// The reward timer is hidden when no reward time was sent or when the war countdown has
		// ended.
		if( m_RewardLeftTimeCheck == 0 || iSec <= 0 )
		{
			m_LB_RewardTime.SetText(string.Empty);
		}
		else
		{
			Int64 iRewardSec = m_RewardLeftTimeCheck - (Int64)( Time.realtimeSinceStartup - m_InfoSettingTime );
			// A reward time that has run out wraps forward by one 18000-second cycle. For example,
			// -20 becomes 17980, shown as 04:59:40.
			if( iRewardSec < 0)
				iRewardSec += 18000; //5시간

			string timeH = string.Format( "{0:D2}", (iRewardSec/60/60)%24 ); 
			string timeM = string.Format( "{0:D2}", (iRewardSec/60)%60 ); 
			string timeS = string.Format( "{0:D2}", iRewardSec%60 );
			string text = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1527"), 
				"hour", timeH, 
				"min", timeM,
				"sec", timeS);

			m_LB_RewardTime.SetText(text);
		}

		// The bridge blink is a two-phase toggle: after 15 s hidden, layer 8 is shown for 0.3 s,
		// then hidden again. Each switch restarts the timer.
		if( Time.time - m_BridgeEffectTimeCheck > m_BridgeEffectTimeGap )
		{
			if( isShowBridge == false)
			{
				isShowBridge = true;
				SetShowLayer( 8, true );
				m_BridgeEffectTimeGap = 0.3f;
			}
			else
			{
				isShowBridge = false;
				SetShowLayer( 8, false );
				m_BridgeEffectTimeGap = 15f;
			}
			m_BridgeEffectTimeCheck = Time.time;
		}

	}

	/// <summary>
	/// Does the same audio cleanup as CloseForm and also resets the batch mode. Both paths undo
	/// what initKingsWarBGM set up.
	/// </summary>
	public override void Close()
	{
		StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_NONE;

		if( null != BugFixAudio.PlayOnceRoot )
		{
			// GameObject.Destroy takes effect at the end of the frame, so childCount and the child
			// indices stay stable while this loop runs.
			int count = BugFixAudio.PlayOnceRoot.transform.childCount;
			for( int i = 0; i < count; ++i)
			{
				Transform child = BugFixAudio.PlayOnceRoot.transform.GetChild(i);
				if( child != null )
				{
					GameObject.Destroy(child.gameObject);
				}
			}
		}

		// Restores the mute state saved in initKingsWarBGM and reapplies it to all playing
		// sources.
		TsAudio.RestoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();

		base.Close();
	}

	public override void CloseForm(IUIObject obj)
	{
		if( null != BugFixAudio.PlayOnceRoot )
		{
			int count = BugFixAudio.PlayOnceRoot.transform.childCount;
			for( int i = 0; i < count; ++i)
			{
				Transform child = BugFixAudio.PlayOnceRoot.transform.GetChild(i);
				if( child != null )
				{
					GameObject.Destroy(child.gameObject);
				}
			}
		}

		TsAudio.RestoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();

		base.CloseForm(obj);
	}

	/// <summary>
	/// Saves the current mute state, unmutes UI audio and requests the throne BGM for immediate
	/// play. The saved state must be restored on close, which Close and CloseForm do.
	/// </summary>
	void initKingsWarBGM()
	{
		UIDataManager.MuteSound( false );

		TsAudio.StoreMuteAllAudio();
		TsAudio.SetExceptMuteAllAudio( EAudioType.UI, true );
		TsAudio.RefreshAllMuteAudio();

		TsAudioManager.Instance.AudioContainer.RequestAudioClip("BGM", "THRONE", "START", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay, string.Empty, true) ;
	}

	void initCastleData()
	{
		RefleshCastleData_All();
	}

	void OnClickReflesh(IUIObject obj)
	{
		RefleshCastleData_All();
	}

	/// <summary>
	/// Takes a 1-based ID and indexes at ID - 1. A visible castle texture means unlocked; a visible
	/// lock texture means locked. Null entries (Type1 castles) are left alone.
	/// </summary>
	void SetCastleLock( Int16 i16CastleDataID, bool isLock )
	{
		if( null != m_DT_Castle[ i16CastleDataID - 1 ] )
		{
			m_DT_Castle[ i16CastleDataID - 1 ].Visible = ! isLock;
		}
		if( null != m_DT_Lock[ i16CastleDataID - 1] )
		{
			m_DT_Lock[ i16CastleDataID - 1 ].Visible = isLock;
		}
	}

	// 게이트, 요새 해제
	//
	void InitCastleLock( bool isLock )
	{
		foreach( KINGSWAR_CASTLE_STATE castleData in m_CastleData.Values )
		{
			KingsWarCastleInfo castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(castleData.i16CastleDataID);
			if( null == castleInfo )
				continue;

			SetCastleLock( castleData.i16CastleDataID, isLock );
		}
	}

	/// <summary>
	/// Reads the castle ID from the clicked button's Data and opens the battle dialog for that
	/// castle's table ID. Clicks on castles with no table entry are ignored.
	/// </summary>
	void OnClickCastle(IUIObject obj)
	{
		Int16 castleDataID = 0;
		castleDataID = (Int16)((IEZDragDrop)obj).Data;

		KingsWarCastleInfo table = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(castleDataID);
		if (table == null )
			return;

		KingsWar_Battle_DLG battleDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_BATTLE_DLG) as KingsWar_Battle_DLG;
		if(battleDLG != null)
		{
			battleDLG.SetCastleID( table.DetailData.m_CastleID );
		}
	}

	public void OnClickBattleCondition(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_CONDITION_DLG);
	}

	public void OnClickBattleRecord(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWARRECORD_DLG);
		
	}

	public void OnClickChat(IUIObject obj)
	{
		ChatRenewal_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
		if (dlg != null)
			dlg.Init_ChatType(CHAT_TYPE.NORMAL);
	}

	/// <summary>
	/// Opens the guide page in the platform browser. A different guide address is used when the
	/// platform reports IsKakao.
	/// </summary>
	public void OnClickHelp(IUIObject obj)
	{
		string url = "http://community.example/guide/kingswar";

		if (NrTSingleton<NrPlatform>.Instance.IsKakao)
		{
			url = "http://partner-community.example/guide/kingswar";
		}

		NrTSingleton<NrPlatform>.Instance.OpenURL(url, null, true, true, false, true, true);
	}

	// 전체 전투 정보 갱신을 요청한다.
	public void RefleshCastleData_All()
	{
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ();
	}

	// 요새 하나의 전투 정보 갱신을 요청한다.
	public void RefleshCastleData_Part( Int16 i16CastleID )
	{
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CASTLE_STATE_INFO_REQ(i16CastleID);
	}

	/// <summary>
	/// Handles the full-state reply. It stores the timers relative to now, updates the notice,
	/// fills m_CastleData, forwards matching data to an open battle dialog, redraws everything and
	/// appends new log lines. It reads CastleInfoList for indices up to the castle total.
	/// </summary>
	public void SetAllCastleInfo( GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK ACK )
	{
		m_eTimeState = (eKINGSWAR_TIME_STATE)ACK.ui8TimeState;
		m_WarEndLeftTimeCheck = ACK.i64WarEndLeftTime;
		m_RewardLeftTimeCheck = ACK.i64RewardLeftTime;
		m_InfoSettingTime = Time.realtimeSinceStartup;
		m_i64KingGuildID = ACK.i64KingGuildID;

		string temp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp, 
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3964"), 
			"guildname", TKString.NEWString(ACK.szKingdomGuildName));

		m_LB_Notice.SetText( temp );

		KingsWar_Battle_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_BATTLE_DLG) as KingsWar_Battle_DLG;
		for ( int i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); i++)
		{
 			// A zero data ID marks an unused slot in the reply.
 			if ( ACK.CastleInfoList[ i ].i16CastleDataID == 0 )
				continue;
 			SetKingsWarCaslteData( ACK.CastleInfoList[i] );

			if( dlg != null && dlg.GetCastleDataID() == ACK.CastleInfoList[i].i16CastleDataID )
			{
				dlg.SetCastleInfo( ACK.CastleInfoList[i] );
			}
		}

		UpdateCastleUI();
		
 		SetChatLog();

		// Set last, so Update starts its timers and periodic refresh only after the first full
		// reply has been fully applied.
		m_bIsInit = true;
	}

	/// <summary>
	/// Handles a single-castle reply. It redraws all castle UI because lock states depend on
	/// neighbouring castles.
	/// </summary>
	public void SetCastleInfo(KINGSWAR_CASTLE_STATE castleState)
	{
		SetKingsWarCaslteData(castleState);
		UpdateCastleUI();

		KingsWar_Battle_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_BATTLE_DLG) as KingsWar_Battle_DLG;
		if( dlg != null && dlg.GetCastleDataID() == castleState.i16CastleDataID )
		{
			dlg.SetCastleInfo( castleState );
		}
	}

	/// <summary>
	/// Highest battle-log key already pushed to the chat label. A key enumerated after a larger one
	/// is skipped, so shown lines depend on keys arriving in ascending order.
	/// </summary>
	int m_LastLogNum = 0;
	void SetChatLog()
	{
		string sLine = string.Empty;
		Dictionary<int, KINGSWAR_BATTLE_LOG> logs = NrTSingleton<KingsWarManager>.Instance.GetBattleLog();
		foreach( KeyValuePair<int, KINGSWAR_BATTLE_LOG> data in logs )
		{
			// 이미 출력한 건 넘어간다~
			if (m_LastLogNum >= data.Key) continue;
			m_LastLogNum = data.Key;

			KINGSWAR_BATTLE_LOG info = data.Value;
			
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sLine, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4048"), 
				"targetname1", TKString.NEWString(info.m_szGuildName), 
				"targetname2", NrTSingleton<KingsWarManager>.Instance.GetCastleName(info.i16CastleID) );

			m_CL_Systemchat.PushText(sLine);
		}
	}

	/// <summary>
	/// Call order matters: lock UI and direction effects read m_CastleData, which the Set methods
	/// must fill first.
	/// </summary>
	public void UpdateCastleUI()
	{
		UpdateCastleMark();
		UpdateCastleLockUI();
		UpdateMyGuildStateUI();
		UpdateBattleStateUI();
	}

	void UpdateCastleMark()
	{
		KINGSWAR_CASTLE_STATE castleData = null;
		Int16 castleID = 0;
		for (Int16 i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); ++i)
		{
			castleID = (Int16)(i + 1);
		
			if (!m_CastleData.ContainsKey(castleID))
				continue;

			castleData = m_CastleData[castleID];
			// The defending guild's mark is shown only when valid; otherwise the mark slot is
			// hidden.
			if (castleData.DefenceGuildInfo.IsValid())
			{
				castleData.DefenceGuildInfo.SetGuildMark(m_DT_CastleMark[i]);
				m_DT_CastleMark[i].Visible = true;
			}
			else
			{
				m_DT_CastleMark[i].Visible = false;
			}
		}
	}

	// 요새 락 UI 갱신
	//
	void UpdateCastleLockUI()
	{
		// 버프 갱신
		//
		int buffNum = 0;
		buffNum = GetLargeCastleBuffNum();

		string temp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp, 
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3800"), 
			"count", buffNum);
		m_LB_Buff.SetText(temp);

		// 타임 스테이트가 전쟁중이고 왕국의 주인이 우리 길드면
		if (m_eTimeState == eKINGSWAR_TIME_STATE.STATE_1 && m_i64KingGuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID())
		{
			InitCastleLock(false);
			return;
		}

		// 길드가 없으면 오픈 안됨
		if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0)
		{
			InitCastleLock(true);
			return;
		}

		// Snapshots each castle texture's visibility (visible = unlocked) before relocking. The
		// direction processor compares old and new states to play lock or unlock animations. The
		// early-return branches above play no animation.
		bool[] isBeforelock = new bool[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];

		for (int i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); i++)
		{
			 if (m_DT_Castle[i] == null)
				isBeforelock[i] = false;
			else
				isBeforelock[i] = m_DT_Castle[i].Visible;
		}

		foreach (KINGSWAR_CASTLE_STATE castleData in m_CastleData.Values)
		{
			KingsWarCastleInfo castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(castleData.i16CastleDataID);
			if (null == castleInfo)
				continue;

			SetCastleLock(castleInfo.i16CastleID, !IsCanAttack(castleInfo.i16CastleID));
		}

		m_DirectionProcessor.PlayCastleLockUnLockDirection(m_DT_Castle, isBeforelock);
	}

	/// 공성 가능 여부
	public bool IsCanAttack(Int16 CastleDataID)
	{
		// 기본 요소 체크
		//
		KingsWarCastleInfo infoTable = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(CastleDataID);
		if( null == infoTable ) 
			return false;

		// Step1. 요새면
		if( infoTable.DetailData.m_CastleGrade == eKINGSWAR_GRADE.Type1 )
			return true;

		// Step2. 이미 그 요새를 점령중이거나 방어중이면
		KINGSWAR_CASTLE_STATE castleData = GetCastleData(CastleDataID);
		if ( castleData == null )
			return false;

		if (castleData.bIsMyGuildAttack || castleData.DefenceGuildInfo.IsMyGuild())
			return true;

		// Step3. 그 요새에 연결된 게이트 들 중에
		foreach (Int16 connectedCastleID in infoTable.listLInkData)
		{
			KINGSWAR_CASTLE_STATE linkCastleData = GetCastleData(connectedCastleID);
			if (linkCastleData == null)
				continue;

			// Step3-1. 하나라도 우리가 점령중이면 점령 가능
			if (linkCastleData.DefenceGuildInfo.IsMyGuild())
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Guildless players get no state icons. Otherwise each castle shows the icon for its my-guild
	/// state, or none if that state has no texture. The battle direction is played for every castle
	/// with data.
	/// </summary>
	void UpdateMyGuildStateUI()
	{
		Int64 iGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();

		// 내 길드 아이디가 없으면 모두 개방 ( 평소 길드 없는 유저 or pve 평소 때 )
		//
		if (iGuildID <= 0)
		{
			// 길드 표시하면 안됨
			for ( int i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); i++)
			{
				m_DT_MyGuild_StateMark[ i ].Visible = false;
			}
			return;
		}

		// 내 길드여부를 나타내는 표시를 개방 한다.
		//
		Int16 iterID = 0;
		for ( Int16 i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); ++i )
		{
			iterID = (Int16)(i + 1);
		
			if ( !m_CastleData.ContainsKey(iterID) )
				continue;

			KINGSWAR_CASTLE_STATE castleData = m_CastleData[ iterID ];
			if ( castleData == null )
				continue;

			eKINGSWAR_MYGUILD_CASTLE_STATE myGuildState = castleData.GetMyGuildCastleState(iGuildID);

			// 아이콘 표시
			if( m_TextureNameByGuildState.ContainsKey( myGuildState ) )
			{
				m_DT_MyGuild_StateMark[ i ].Visible = true;
				string textureString;
				if( castleData.bIsMyGuildExist )
				{
					textureString = m_MyTextureNameByGuildState[ myGuildState ];
				}
				else
				{
					textureString = m_TextureNameByGuildState[ myGuildState ];
				}
				m_DT_MyGuild_StateMark[ i ].SetTexture( textureString );

			}
			else
			{
				m_DT_MyGuild_StateMark[ i ].Visible = false;
			}

			m_DirectionProcessor.PlayBattleDirection( i, myGuildState, NrTSingleton<KingsWarManager>.Instance.GetCastleInfo( iterID ) );

		}
	}

	/// <summary>
	/// For each castle it first clears the previous effects: child effects, plus any child named
	/// with the attach-effect key, so effects do not pile up on repeated refreshes. It then
	/// attaches a new effect if the castle is under attack.
	/// </summary>
	void UpdateBattleStateUI()
	{
		for ( Int16 i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); ++i )
		{
			if( m_DT_BattleState_Effect[i] == null || m_DT_BattleState_Effect[i].transform == null )
				continue;

			Int16 iterID = (Int16)(i + 1);

			if( !m_CastleData.ContainsKey( iterID ) )
				continue;

			KINGSWAR_CASTLE_STATE castleData = m_CastleData[ iterID ];
			if ( castleData == null )
				continue;

			m_DT_BattleState_Effect[i].DeleteChildEffect();

			Transform[] childTransform = m_DT_BattleState_Effect[i].GetComponentsInChildren<Transform>();
			if ( childTransform != null )
			{
				foreach( Transform transform in childTransform )
				{
					if ( transform.name == NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName)
						GameObject.Destroy( transform.gameObject );
				}
			}

			// 공격 당하고 있는 곳은 이펙트를 붙여 준다.
			if( castleData.AttackGuildInfo.IsValid() )
			{
				// The attack countdown is compared with the seconds elapsed since the last full
				// reply. Example: 30 s left when received and 40 s elapsed gives 30 < 40, so the
				// battle effect is shown; with 50 s left the advance effect is shown instead.
				if( castleData.i64AttackLeftTime < Time.realtimeSinceStartup - m_InfoSettingTime )
				{
					NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_CASTLE_BATTLE", m_DT_BattleState_Effect[i], m_DT_BattleState_Effect[i].GetSize(), null );
				}
				else
				{
					NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_CASTLE_ADVANCE", m_DT_BattleState_Effect[i], m_DT_BattleState_Effect[i].GetSize(),  null );
				}
			}
		}
	}

	/// <summary>
	/// Returns null both when the ID is absent and when its entry is null, so callers need only one
	/// check.
	/// </summary>
	public KINGSWAR_CASTLE_STATE GetCastleData( Int16 CastleID )
	{
		KINGSWAR_CASTLE_STATE castleData = null;
		if ( m_CastleData.TryGetValue(CastleID, out castleData) && castleData != null )
		{
			return castleData;
		}
		return null;
	}

	/// <summary>
	/// Sums the first buff value of every Type3 or Type4 castle our guild defends. For example, two
	/// such castles with values 5 and 10 give 15. Guildless players always get 0.
	/// </summary>
	public int GetLargeCastleBuffNum()
	{
		if ( NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0 )
			return 0;

		int buffNum = 0;
		foreach( KINGSWAR_CASTLE_STATE castleData in m_CastleData.Values )
		{
			eKINGSWAR_GRADE grade = NrTSingleton<KingsWarManager>.Instance.GetKingsWarGrade_CastleID( castleData.i16CastleDataID );
			if ( grade == eKINGSWAR_GRADE.Type3 || grade == eKINGSWAR_GRADE.Type4 )
			{
				KingsWarCastleInfo castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(castleData.i16CastleDataID);
				if( null == castleInfo )
					continue;
				
				if( castleData.DefenceGuildInfo.IsMyGuild() )
				{
					buffNum += castleInfo.DetailData.m_BuffValue[0];
				}
			}
		}
		return buffNum;
	}

	/// <summary>
	/// Stores the passed object itself under its data ID, so any placeholder created first is
	/// replaced. Later changes to that object are visible through m_CastleData.
	/// </summary>
	public bool SetKingsWarCaslteData(KINGSWAR_CASTLE_STATE castleData)
	{
		if ( m_CastleData == null )
			return false;

		if (!m_CastleData.ContainsKey(castleData.i16CastleDataID))
		{
			m_CastleData.Add(castleData.i16CastleDataID, new KINGSWAR_CASTLE_STATE());
		}

		if ( m_CastleData[castleData.i16CastleDataID] == null )
		{
			m_CastleData[castleData.i16CastleDataID] = new KINGSWAR_CASTLE_STATE();
		}

		m_CastleData[castleData.i16CastleDataID] = castleData;
		return true;
	}


}
