/*
 * Shows the result screen after a colosseum battle. Initialize fills in the win/lose image, battle
 * time, grade and points, reward item and gold from the server result. It then hides every layer
 * but layer 0 and starts a victory or defeat animation built from Battle.BATTLE.ResultEffect.
 * Update polls that animation each frame. When the animation stops, or its real-time deadline
 * passes, Update destroys the effect, reveals all layers, and shows a loading label until
 * StageHelper.CommonTasks.IsEndOfPrework allows closing. InitBattleSoldier fills the hero list two
 * soldiers per row, and several close paths do nothing until that same prework flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityForms;
using Teldetec.Framework.Stage;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL;

public class NewColosseumResultDlg : Form
{
	/// <summary>
	/// Assigned as the last step of Initialize. Once the effect ends, Update reads ui8WinAlly and
	/// i64Gold from it to decide whether the gold and reward widgets stay visible.
	/// </summary>
	private GS_NEWCOLOSSEUM_RESULT_ACK	m_ResultACK;

	private DrawTexture	m_dtBackground;
		
	private DrawTexture	m_dtRewardItem;
    private DrawTexture m_dtUserGrade;
    private DrawTexture m_dtResult;

    // 골드 승리시 보상..
    private DrawTexture m_dtGold;

    private Label m_lbWinCount;
	private Label	m_lbBattleTime;
	private Label	m_lbRewardItem;
    private Label m_lbUserPoint;
    private Label m_lbGetPoint;
    private Label m_lbLoading;
    private Label m_lbGetExp;
    private Label m_lbClose;

    // 골드 승리시 보상..
    private Label m_lbGold;

    private Button m_btClose;
    /// <summary>
    /// Copied from Battle.Replay in Initialize. When true, the per-soldier experience, gauge and
    /// level cells and the total-exp label are hidden.
    /// </summary>
    private bool m_bIsBattleReplay = false;

    /// <summary>
    /// Deadline measured on Time.realtimeSinceStartup, so it is not affected by Time.timeScale.
    /// Update treats the animation as finished once this time has passed.
    /// </summary>
    private float m_fResultAniEndTime = 0.0f;
    /// <summary>
    /// Holds the instantiated result effect and the Animation pieces found on it. IsInitSuccess is
    /// set only by StartResultEffect and is not reset by Destroy.
    /// </summary>
    private class EffectData
    {
        public GameObject Effect = null;
        public Animation AniComp = null;
        public AnimationClip AniClip = null;
        public AnimationState AniState = null;
        public bool IsInitSuccess = false;
        public string AniName = string.Empty;

		public EffectData()
		{
		}
		/// <summary>
		/// All four references plus a non-empty clip name are required. Destroy clears them, so
		/// after destruction this returns false and Update falls through to its else branch.
		/// </summary>
		public bool IsAvaliable()
		{
			if( null == Effect || null == AniComp || null == AniClip || null == AniState || string.Empty == AniName )
			{
                return false;
			}
			return true;
		}
		/// <summary>
		/// False when the effect is unavailable or its AnimationState is disabled; otherwise
		/// reports whether the Animation component is playing anything.
		/// </summary>
		public bool IsPlaying()
		{
			if( false == IsAvaliable() )
			{
                return false;
			}
			if( false == AniState.enabled )
			{
                return false;
			}
			return AniComp.isPlaying;
		}
        /// <summary>
        /// Starts the named clip only when the component is idle, so repeated calls do not restart
        /// a clip already in progress.
        /// </summary>
        public void Play()
        {
            if (false == IsAvaliable())
            {
                return;
            }
            if ( false == AniComp.isPlaying )
            {
                AniComp.Play(AniName);
            }
        }
        /// <summary>
        /// Destroys the GameObject but leaves the Effect field holding its reference; availability
        /// turns false through the other cleared fields and the empty name.
        /// </summary>
        public void Destroy()
        {
            if( null != Effect )
            {
                GameObject.Destroy(Effect);
            }
            AniComp = null;
            AniClip = null;
            AniState = null;
            AniName = string.Empty;
        }
    }
    private EffectData m_ResultEffectData = new EffectData();
	public NewColosseumResultDlg()
	{
	}
	/// <summary>
	/// Loads the dialog layout under its G_ID, registers it as a main-type form, sets
	/// ChangeSceneDestory to false, and pins its depth to DIRECT_UI_DEPTH - 4.
	/// </summary>
	public override void InitializeComponent()
	{
		Scale = true;
		Form ThisForm = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref ThisForm,
												"NewColosseum/DLG_NewColosseum_Result",
												G_ID.NEWCOLOSSEUM_RESULT_DLG,
												true );

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		ChangeSceneDestory = false;

        DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH - 4);
	}
	public override void SetComponent()
	{
		SetScreenCenter();

        // Removing the black background's value-changed delegate leaves it with no click handler.
        // SetControl must run before Initialize, because every setter reads the fields it binds.
        ShowBlackBG(1.0f);
        if (null != BLACK_BG)
        {
            BLACK_BG.SetValueChangedDelegate(null);
        }

		SetControl();
	}
	/// <summary>
	/// Works in three phases. Before IsInitSuccess nothing happens. While the effect is available,
	/// it waits for the animation to end. After Destroy, the else branch enables closing once
	/// prework is over.
	/// </summary>
	public override void Update()
    {
        if (false == m_ResultEffectData.IsInitSuccess)
        {
            return;
        }

        if (true == m_ResultEffectData.IsAvaliable())
        {
            // The real-time deadline is a fallback, so the screen moves on even if IsPlaying keeps
            // returning true.
            bool bIsAniEnd = (m_fResultAniEndTime < Time.realtimeSinceStartup);
            if (false == m_ResultEffectData.IsPlaying() || bIsAniEnd)
            {
                m_ResultEffectData.Destroy();
                if (true == AvaliableManager.IsNullptr(m_ResultACK))
                {
                    CloseBattleStage();
                    CloseForm(InteractivePanel);
                }
                // Reveals the five layers that Initialize hid while the effect played.
                SetShowAllLayer(true);

                // 전투에서 패배하거나 골드개미가 나오지 않은 경우 숨겨준다.
                if (m_ResultACK.ui8WinAlly != 0 || m_ResultACK.i64Gold == 0)
                {
                    m_dtGold.Visible = false;
                    m_lbGold.Visible = false;

                    m_dtRewardItem.Visible = false;
                    m_lbRewardItem.Visible = false;
                }

                m_lbGetExp.Visible = !m_bIsBattleReplay;                
                CloseBattleStage();
                // Shows the loading label instead of the close button. On later frames IsAvaliable
                // is false, so the else branch turns the button on once IsEndOfPrework becomes
                // true.
                SetCloseEnable(false);
            }
        }
        else
        {
            if (true == StageHelper.CommonTasks.IsEndOfPrework)
            {
                SetCloseEnable(true);
            }
        }

        base.Update();
    }
	/// <summary>
	/// Ignored entirely, including base.OnClose, until prework has finished. After that it tears
	/// down the effect and sends a warp request if the local character is flagged m_bNoMove.
	/// </summary>
	public override void OnClose()
	{
        if (false == StageHelper.CommonTasks.IsEndOfPrework)
		{
			return;
		}

        m_ResultEffectData.Destroy();

		if( true == NrTSingleton< NkCharManager >.Instance.m_kMyCharInfo.m_bNoMove )
		{
			RequestWarp();
		}
		base.OnClose();
	}
	/// <summary>
	/// Expects SetComponent to have bound the controls. Texts and images are filled first, then all
	/// layers except 0 are hidden. The effect starts only if the background texture loads;
	/// otherwise it returns early, IsInitSuccess stays false and Update does nothing.
	/// </summary>
	public void Initialize( GS_NEWCOLOSSEUM_RESULT_ACK ACK )
	{
        m_bIsBattleReplay = Battle.Replay;
        SetResult( ACK.ui8WinAlly );
		// The cast truncates fractional seconds, so 125.9 becomes 125.
		SetBattleTime( (int)ACK.fBattleTime );
		SetaUserInfo( ACK );
		SetRewardItem( ACK.i32ItemUnique, ACK.i32ItemNum );

        m_dtGold.SetTexture("Com_I_MoneyIcon");
        m_lbGold.Text = ANNUALIZED.Convert(ACK.i64Gold);
        m_btClose.AddValueChangedDelegate( OnClickClose );

        // Only layer 0 stays visible while the result animation plays; Update reveals the rest
        // afterwards.
        SetShowAllLayer(false);
        SetShowLayer(0, true);

        Texture Tex = (Texture)CResources.Load(NrTSingleton<UIDataManager>.Instance.FilePath + "Texture/Loading/0_mobile");
        if (true == AvaliableManager.IsNullptr(Tex))
        {
            return;
        }
        m_dtBackground.SetTexture(Tex);
		StartResultEffect(ACK.ui8WinAlly);
		m_ResultACK = ACK;
	}
	/// <summary>
	/// Groups soldiers into rows of two. An even index creates a fresh row, cleared by
	/// InitBattleSolItem and inserted at the front, and fills it from COLUMN_0. An odd index fills
	/// the front row from COLUMN_9. With soldiers 0–3, ItemList ends as [row(2,3), row(0,1)]. The
	/// reverse loop below then adds row(0,1) first, so display order follows list order. Total exp
	/// sums i32AddExp of every soldier kept.
	/// </summary>
	public void InitBattleSoldier( List< GS_BATTLE_NEWRESULT_SOLDIER > BattleSoldierList )
	{
		NewListBox NLB_HeroInfo = GetControl<NewListBox>("NLB_NewColosseum_HeroInfo");
		if ( true == AvaliableManager.IsNullptr( NLB_HeroInfo ) )
		{
			return;
		}

		NLB_HeroInfo.BackButtonAniEnable( false );

		int i32TotalExp = 0;
		List< NewListItem > ItemList = new List< NewListItem >();
		for( int i = 0; i < BattleSoldierList.Count; ++i )
		{
			// Parity comes from the list index i, not from how many soldiers were kept, so a
			// skipped entry leaves its half of a row hidden.
			if( 0 >= BattleSoldierList[i].SolID )
			{
				continue;
			}			if( 0 == i % 2 )
			{
				ItemList.Insert( 0,  new NewListItem( NLB_HeroInfo.ColumnNum, true, string.Empty ) );
				InitBattleSolItem( ItemList[ 0 ] );
			}

			// Each soldier's cells run from this start index at offsets +0 to +8 (SetBattleSolItem
			// leaves +6 unused).
			byte i8StartIndex = ( 0 == i % 2 ) ? (byte)NewListBoxColumn.COLUMN_0 : (byte)NewListBoxColumn.COLUMN_9;
			SetBattleSolItem( ItemList[ 0 ], i8StartIndex, BattleSoldierList[ i ] );
			i32TotalExp += BattleSoldierList[ i ].i32AddExp;
		}

		for( int i = ItemList.Count - 1; i >= 0; --i )
		{
			NLB_HeroInfo.Add( ItemList[ i ] );
		}
		SetTotalExp( i32TotalExp );
	}
	/// <summary>
	/// Does nothing until prework has ended, and then only when the current scene is
	/// BATTLE_NEWCOLOSSEUM. This lets Update and StartResultEffect call it without checking the
	/// scene themselves.
	/// </summary>
	private void CloseBattleStage()
	{
		if( false == StageHelper.CommonTasks.IsEndOfPrework )
		{
			return;
		}

		Scene.Type eType = Scene.CurScene;

		if( Scene.Type.BATTLE_NEWCOLOSSEUM == eType )
		{
			NrTSingleton< NkClientLogic >.Instance.SetClearMiddleStage();
		}
	}
	private void SetShowAllLayer( bool isVisible )
	{
		// The dialog has layers 0 to 4.
		int i32MaxLayerNum = 5;
		for( int i = 0; i < i32MaxLayerNum; ++i )
		{
			SetShowLayer( i, isVisible );
		}
	}
	/// <summary>
	/// Linear search over GetSoldierInfoList for the first valid entry with the given SolID. It
	/// returns null when none matches, which makes SetBattleSolItem hide the gauge, level and count
	/// cells.
	/// </summary>
	private NkSoldierInfo GetSoldierInfo( long i64SolID )
	{
		List< NkSoldierInfo > SoldierInfoList = GetSoldierInfoList();
		foreach( NkSoldierInfo LoopInfo in SoldierInfoList )
		{
			if( false == LoopInfo.IsValid() )
			{
				continue;
			}
			if( LoopInfo.GetSolID() == i64SolID )
			{
				return LoopInfo;
			}
		}
		return null;
	}
	/// <summary>
	/// Combines the soldier list of person info 1 with the values of the local character's ready
	/// list. It returns an empty list if either lookup yields null.
	/// </summary>
	private List< NkSoldierInfo > GetSoldierInfoList()
	{
		List< NkSoldierInfo > SoldierInfoList = new List< NkSoldierInfo >();
		NrPersonInfoUser PersonInfo = NrTSingleton< NkCharManager >.Instance.GetCharPersonInfo( 1 );
		if( null == PersonInfo )
		{
			return SoldierInfoList;
		}
		NrMyCharInfo MyCharInfo = NrTSingleton< NkCharManager >.Instance.GetMyCharInfo();
		if( null == MyCharInfo )
		{
			return SoldierInfoList;
		}
		NrSoldierList kSoldierList = PersonInfo.GetSoldierList();
		NkReadySolList kReadySolList = MyCharInfo.GetReadySolList();

		SoldierInfoList.AddRange( kSoldierList.m_kSolInfo );
		SoldierInfoList.AddRange( kReadySolList.GetList().Values );

		return SoldierInfoList;
	}
	#region COMPONENT CONTROL
	/// <summary>
	/// Returns default(T), which is null for the control classes used here, when the control is
	/// missing or of another type. That is why most setters test their field with IsNullptr first.
	/// </summary>
	private T GetControl<T>( string strName )
	{
		T control = default( T );

		IUIObject Obj = GetControl( strName );
		if( true == AvaliableManager.IsNullptr( Obj ) )
		{
			return control;
		}
		if( true == AvaliableManager.IsSameType< T >( Obj ) )
		{
			control = ( T )Obj;
			return control;
		}
		return control;
	}
	private void SetControl()
	{
		m_dtBackground		= GetControl<DrawTexture>( "DT_Result_BG" );
		m_dtRewardItem		= GetControl<DrawTexture>( "DT_TargetGrade" );
        m_dtUserGrade = GetControl<DrawTexture>("DT_UserGrade");
        m_dtResult = GetControl<DrawTexture>("DT_Result");

        // 골드 승리시 보상 개미 그림 정보..
        m_dtGold = GetControl<DrawTexture>("DT_TargetGrade_C");

        m_lbWinCount			= GetControl<Label>( "LB_TargetPointInfo" );
		m_lbBattleTime		= GetControl<Label>( "LB_BattleTime" );
		m_lbRewardItem		= GetControl<Label>( "LB_TargetPoint" );
        m_lbUserPoint = GetControl<Label>("LB_UserPoint");
        m_lbGetPoint = GetControl<Label>("LB_GetPoint");
        m_lbLoading = GetControl<Label>("LB_Loading");
        m_lbGetExp = GetControl<Label>("LB_GetEXPCount");
        m_lbClose = GetControl<Label>("LB_OK");

        // 골드 승리시 보상 금액.
        m_lbGold = GetControl<Label>("LB_TargetPoint_C");

        m_btClose			= GetControl<Button>( "Btn_OK" );
	}
	private void SetResult( byte ui8WinAlly )
	{
		if( true == AvaliableManager.IsNullptr( m_dtResult ) )
		{
			return;
		}		string strKey = ( 0 == ui8WinAlly ) ? "Bat_I_ResultWin" : "Bat_I_ResultLose";
		m_dtResult.SetTexture( strKey );
	}
	/// <summary>
	/// Splits whole seconds into hours, minutes and seconds. For example, 3725 gives 1 h
	/// (3725-3600=125), 2 min (125-120=5) and 5 s, shown as 01, 02 and 05. D2 only pads, so 100
	/// hours still prints as 100.
	/// </summary>
	private void SetBattleTime( int i32BattleTime )
	{
		if( true == AvaliableManager.IsNullptr( m_lbBattleTime ) )
		{
			return;
		}
		int i32Hour = i32BattleTime / 3600;
		i32BattleTime -= ( i32Hour * 3600 );
		int i32Min = i32BattleTime / 60;
		i32BattleTime -= ( i32Min * 60 );
		int i32Sec = i32BattleTime;

		string strBattleTime = string.Empty;
		string strInter = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "976" );

		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strBattleTime,
														 strInter,
														 "hour",
														 string.Format( "{0:D2}", i32Hour ),
														 "min",
														 string.Format( "{0:D2}", i32Min ),
														 "sec",
														 string.Format( "{0:D2}", i32Sec ) );
		m_lbBattleTime.SetText( strBattleTime );
    }
	/// <summary>
	/// Sets the grade icon, total points, points gained and the capped win count. Grade choice: at
	/// or above D's minimum points, the server's ui8Grade is used; below it, the grade is looked up
	/// from the point total.
	/// </summary>
	private void SetaUserInfo( GS_NEWCOLOSSEUM_RESULT_ACK ACK )
	{
        if (true == AvaliableManager.IsNullptr(m_dtUserGrade) || true == AvaliableManager.IsNullptr(m_lbUserPoint) || true == AvaliableManager.IsNullptr(m_lbGetPoint))
		{
			return;
        }
        NEWCOLOSSEUM_GRADE_DATA CompareGrade_D = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade(GAME.eNEWCOLOSSEUM_GRADE.D);
        if (true == AvaliableManager.IsNullptr(CompareGrade_D))
        {
            return;
        }

        NEWCOLOSSEUM_GRADE_DATA GradeData = null;
        if (ACK.i16ResultPoint >= CompareGrade_D.GetGradeMinPoint())        // 총 포인트가 D 보다 높으면
        {
            GradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)ACK.ui8Grade);
		}
		else
        {
            GradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByPoint(ACK.i16ResultPoint);
        }
        if (true == AvaliableManager.IsNullptr(GradeData))
        {
            return;
        }
        m_dtUserGrade.SetTexture(GradeData.GetGradeIconKey());

        string strText = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
                                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
                                                        "userpoint",
                                                        ACK.i16ResultPoint);
        m_lbUserPoint.SetText(strText);

        // 새 획득 포인트
        if (0 != ACK.ui8UpGradeBattleType)  // 승급 포인트 계산
        {
            byte winCount = (byte)GAME.eNEWCOLOSSEUM_GRADE_RULE.AUTO_PROMOTION_WINCOUNT;

            if (winCount == ACK.ui8UpGradeWinCount)
            {
                string strKey = (1 == ACK.ui8UpGradeBattleType) ? "4412" : "4414";  // 검/ 도 승리 획득 포인트
                strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strKey);
            }
            else if (winCount == ACK.ui8UpGradeLoseCount)
            {
                string strKey = (1 == ACK.ui8UpGradeBattleType) ? "4413" : "4415";
                strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strKey);
            }
            else
            {
                string strInter = (1 == ACK.ui8UpGradeBattleType) ? "4367" : "4368";  // x 승 / x패. 승급 게이지 획득 포인트
                string rateInfo = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref rateInfo,
                                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4400"), "count1", ACK.ui8UpGradeWinCount, "count2", ACK.ui8UpGradeLoseCount);
                strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strInter) + " (" + rateInfo + ")";
            }
        }
        else // 일반 포인트 계산
        {
            // Normal battle: a win fills "getpoint" and a loss fills "count" in a different text.
            // Math.Abs shows the magnitude, so an i16WinPoint of -15 displays as 15.
            string strKey = (0 == ACK.ui8WinAlly) ? "4254" : "4410"; // "n 포인트 획득" : "x 개미 승리"
            string paramName = (0 == ACK.ui8WinAlly) ? "getpoint" : "count";
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
                                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strKey), paramName, System.Math.Abs(ACK.i16WinPoint));
        }        m_lbGetPoint.SetText(strText);

        // 승률
        int limitWinCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.RESULT_COUNT);

        // Caps the displayed win count at the RESULT_COUNT constant and writes the cap back into
        // ACK's field. For example, with a limit of 10, a count of 12 shows as 10 out of 10.
        if (ACK.i16CurrentWinCount > limitWinCount) 
            { ACK.i16CurrentWinCount = (short)limitWinCount; }

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
                                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4389"),
                                                        "count1",
                                                        ACK.i16CurrentWinCount
                                                        ,"count2"
                                                        ,limitWinCount
                                                        );
        m_lbWinCount.SetText(strText);
    }
	/// <summary>
	/// If the item has no texture loader, it returns before setting the count label, so neither the
	/// icon nor the count is updated.
	/// </summary>
	private void SetRewardItem( int i32ItemUnique, int i32ItemNum )
	{
		if( true == AvaliableManager.IsNullptr( m_dtRewardItem ) || true == AvaliableManager.IsNullptr( m_lbRewardItem ) )
		{
			return;
		}

		UIBaseInfoLoader LoadControl = NrTSingleton<ItemManager>.Instance.GetItemTexture( i32ItemUnique );
		if( true == AvaliableManager.IsNullptr( LoadControl ) )
		{
			return;
		}
		m_dtRewardItem.SetTexture( LoadControl );

		string strParam = string.Empty;
		string strInter = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "889" );
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strParam, strInter, "count1", i32ItemNum );
		m_lbRewardItem.Text = strParam;
	}
	private void SetTotalExp( int i32TotalExp )
	{
		if( true == AvaliableManager.IsNullptr( m_lbGetExp ) )
		{
			return;
        }

        string totalExp = ANNUALIZED.Convert(i32TotalExp);
        m_lbGetExp.SetText(totalExp);
    }
	/// <summary>
	/// Fills one soldier's cells at offsets from i8StartIndex. It sets the frame (falling back to
	/// Win_T_ItemEmpty when there is no legend frame), the portrait with grade, and the legend
	/// name. Outside replay it also needs the soldier's local info to show the exp gauge, the
	/// added-exp or max-level text, and the current/max level.
	/// </summary>
	private void SetBattleSolItem( NewListItem Item, byte i8StartIndex, GS_BATTLE_NEWRESULT_SOLDIER BattleSoldier )
	{
		if( true == AvaliableManager.IsNullptr( Item ) )
		{
			return;
		}
		byte i8TextStartIndex = i8StartIndex;
		byte i8FrameStartIndex = ( byte )( i8StartIndex + 1 );
		byte i8EquipStartIndex = ( byte )( i8StartIndex + 2 );
		byte i8NameStartIndex = ( byte )( i8StartIndex + 3 );
		byte i8ExperienceStartIndex = ( byte )( i8StartIndex + 4 );
		byte i8GaugeStartIndex = ( byte )( i8StartIndex + 5 );
		byte i8LvTextStartIndex = ( byte )( i8StartIndex + 7 );
		byte i8CountStartIndex = ( byte )( i8StartIndex + 8 );



		Item.SetListItemData( i8TextStartIndex, true );

		UIBaseInfoLoader Frame = NrTSingleton< NrCharKindInfoManager >.Instance.GetLegendFrame( BattleSoldier.CharKind, BattleSoldier.SolGrade );
		if( null == Frame )
		{
			Frame = NrTSingleton< UIImageInfoManager >.Instance.FindUIImageDictionary( "Win_T_ItemEmpty" );
		}

		Item.SetListItemData( i8FrameStartIndex, true );
		Item.SetListItemData( i8FrameStartIndex, Frame, null, null, null );

		NkListSolInfo kSolInfo = new NkListSolInfo();
		kSolInfo.ExPlusGrade = BattleSoldier.ExPlusGrade;
		kSolInfo.SolCharKind = BattleSoldier.CharKind;
		kSolInfo.SolGrade = BattleSoldier.SolGrade;
		kSolInfo.ShowLevel = false;
		kSolInfo.ShowGrade = true;
		kSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath( BattleSoldier.i32CostumeUnique );

		Item.SetListItemData( i8EquipStartIndex, true );
		Item.SetListItemData( i8EquipStartIndex, kSolInfo, null, null, null );

		string strName = NrTSingleton< NrCharKindInfoManager >.Instance.GetName( BattleSoldier.CharKind );
		string strLegendName = NrTSingleton< NrCharKindInfoManager >.Instance.GetLegendName( BattleSoldier.CharKind, BattleSoldier.SolGrade, strName );

		Item.SetListItemData( i8NameStartIndex, true );
		Item.SetListItemData( i8NameStartIndex, strLegendName, null, null, null, true, SpriteText.Font_Effect.Stroke );
		if( false == m_bIsBattleReplay )
		{
			NkSoldierInfo kTargetInfo = GetSoldierInfo( BattleSoldier.SolID );
			// The experience column was never enabled on this path, so it stays hidden as
			// InitBattleSolItem left it.
			if( true == AvaliableManager.IsNullptr( kTargetInfo ) )
			{
				Item.SetListItemData( i8GaugeStartIndex, false );
				Item.SetListItemData( i8CountStartIndex, false );
				Item.SetListItemData( i8LvTextStartIndex, false );
				return;
			}

			float fGaugePercent = kTargetInfo.GetExpPercent();
			// Negative percentages are clamped to 0. Gauge width is 163 times the percentage, so
			// 0.5 gives 81.5.
			fGaugePercent = ( 0.0f > fGaugePercent ) ? 0.0f : fGaugePercent;

			Item.SetListItemData( i8GaugeStartIndex, true );
			Item.SetListItemData( i8GaugeStartIndex, "Com_T_GauWaPr4", 163.0f * fGaugePercent, null, null, true, SpriteText.Font_Effect.Stroke );


			Item.SetListItemData( i8ExperienceStartIndex, true );

			string strAddExp = string.Empty;
			if( true == kTargetInfo.IsMaxLevel() )
			{
				strAddExp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "286" );
			}
			else
			{
				string strInter = NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface( "1801" );
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strAddExp, strInter, "exp", BattleSoldier.i32AddExp.ToString() );
			}

			Item.SetListItemData( i8LvTextStartIndex, true );
			Item.SetListItemData( i8LvTextStartIndex, strAddExp, null, null, null, true, SpriteText.Font_Effect.Stroke );

			string strLevelCount = string.Empty;
			NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strLevelCount,
															   NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface( "167" ),
															   "count1", BattleSoldier.i16Level.ToString(),
															   "count2", kTargetInfo.GetSolMaxLevel().ToString() );
			Item.SetListItemData( i8CountStartIndex, true );
			Item.SetListItemData( i8CountStartIndex, strLevelCount, null, null, null, true, SpriteText.Font_Effect.Stroke );
		}
		else
		{
			Item.SetListItemData( i8ExperienceStartIndex, false );
			Item.SetListItemData( i8GaugeStartIndex, false );
			Item.SetListItemData( i8CountStartIndex, false );
			Item.SetListItemData( i8LvTextStartIndex, false );
		}
	}
	/// <summary>
	/// Hides every column of a new row, so cells not later filled by SetBattleSolItem stay
	/// invisible.
	/// </summary>
	private void InitBattleSolItem( NewListItem Item )
	{
		if( true == AvaliableManager.IsNullptr( Item ) )
		{
			return;
		}
		for( int i = 0; i < Item.m_nMaxCoulmnNum; ++ i )
		{
			Item.SetListItemData( i, false );
		}
	}
	/// <summary>
	/// The close button and its OK label always share one visibility, and the loading label always
	/// takes the opposite.
	/// </summary>
	private void SetCloseEnable( bool bIsEnable )
	{
		m_btClose.Visible = bIsEnable;
		m_lbClose.Visible = bIsEnable;
		m_lbLoading.Visible = !bIsEnable;
	}
	#endregion
	#region EVENT
	/// <summary>
	/// Ignored until prework has finished. It then closes the batch team manager and this dialog by
	/// its G_ID, and sends an empty GS_NEWCOLOSSEUM_INFO_REQ packet.
	/// </summary>
	private void OnClickClose( IUIObject Obj )
	{
		if( false == StageHelper.CommonTasks.IsEndOfPrework )
		{
			return;
		}

        Battle_NewColosseumBatchTeamManager.Instance.Close();
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWCOLOSSEUM_RESULT_DLG);
        
        GS_NEWCOLOSSEUM_INFO_REQ info_req = new GS_NEWCOLOSSEUM_INFO_REQ();
        SendPacket.GetInstance().SendObject(
            eGAME_PACKET_ID.GS_NEWCOLOSSEUM_INFO_REQ, 
            info_req);
    }
	#endregion
	private void RequestWarp()
	{
		GS_WARP_REQ WARP_REQ = new GS_WARP_REQ();
		WARP_REQ.nMode = 1;
		SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_WARP_REQ, WARP_REQ );
    }
	#region Effect
	/// <summary>
	/// Instantiates the result effect, parents it under InteractivePanel and moves it to the screen
	/// centre through GetEffectUIPos. It then looks up the "result" child's Animation and picks the
	/// "victory" or "defeat" clip. Any missing piece returns false, after which StartResultEffect
	/// closes the stage and the form.
	/// </summary>
	private bool SetResultEffect( byte i8WinAlly )
	{
		if( true == AvaliableManager.IsNullptr( Battle.BATTLE ) || true == AvaliableManager.IsNullptr( Battle.BATTLE.ResultEffect ) )
		{
			return false;
		}

		m_ResultEffectData.Effect = ( GameObject )GameObject.Instantiate( Battle.BATTLE.ResultEffect, Vector3.zero, Quaternion.identity) as GameObject;
		if( true == AvaliableManager.IsNullptr( m_ResultEffectData.Effect ) )
		{
			return false;
		}
		m_ResultEffectData.Effect.SetActive(true);

		m_ResultEffectData.Effect.transform.parent = InteractivePanel.transform;

		// Integer halves of the screen size, so 1280×720 becomes (640, 360) before conversion to
		// UI space.
		Vector2 ScreenCenterPos = new Vector2( UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2 );
		m_ResultEffectData.Effect.transform.position = GetEffectUIPos( ScreenCenterPos );

		Transform Child = NkUtil.GetChild( m_ResultEffectData.Effect.transform, "result" );
		if( true == AvaliableManager.IsNullptr( Child ) )
		{
			return false;
		}

		m_ResultEffectData.AniComp = Child.GetComponent< Animation >();
		if( true == AvaliableManager.IsNullptr( m_ResultEffectData.AniComp ) )
		{
			return false;
		}
		// Stopping and rewinding every state to normalizedTime 0 makes the later Play start the
		// chosen clip from its beginning.
		m_ResultEffectData.AniComp.Stop();
		foreach ( AnimationState State in m_ResultEffectData.AniComp )
		{
			State.normalizedTime = 0.0f;
		}

		m_ResultEffectData.AniName = ( 0 == i8WinAlly ) ? "victory" : "defeat";
		m_ResultEffectData.AniClip = m_ResultEffectData.AniComp.GetClip( m_ResultEffectData.AniName );
		if( true == AvaliableManager.IsNullptr( m_ResultEffectData.AniClip ) )
		{
			return false;
		}

		m_ResultEffectData.AniState = m_ResultEffectData.AniComp[ m_ResultEffectData.AniName ];
		if( null == m_ResultEffectData.AniState )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Runs setup only while the effect is unavailable, so a second call does not instantiate
	/// another effect. The deadline is the clip length plus 0.1 s; a 2.5 s clip started at real
	/// time 100 ends at 102.6.
	/// </summary>
	private void StartResultEffect( byte i8WinAlly )
	{
		if( false == m_ResultEffectData.IsAvaliable() )
		{
			m_ResultEffectData.IsInitSuccess = SetResultEffect( i8WinAlly );
			if( false == m_ResultEffectData.IsInitSuccess )
			{
				CloseBattleStage();
				CloseForm( InteractivePanel );
				return;
			}
			m_ResultEffectData.Play();

            const float fAniEndInterval = 0.1f;
			float fAniPlayTime = m_ResultEffectData.AniState.length + fAniEndInterval;
            m_fResultAniEndTime = Time.realtimeSinceStartup + fAniPlayTime;
        }
	}
#endregion    
}
