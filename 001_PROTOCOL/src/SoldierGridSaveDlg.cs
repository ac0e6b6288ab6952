/*
 * Drives a form where the player picks a battle mode, arranges soldiers on that mode's grid and
 * saves the formation into a numbered slot. SetComponent binds the controls and fills the mode
 * drop-down. Choosing a mode writes the shared static SoldierBatch.SOLDIER_BATCH_MODE and
 * m_CurrentInfo, switches the visible grid layer and reinitialises the companion slot form. Every
 * placement change (auto fill, reset, combination pick, slot load) ends in RefreshCurSoldierBatch,
 * which redraws everything from m_CurrentInfo. Mode switches, slot loads and Save go through
 * IsChangeSoldierBatch, which offers to save unsaved changes first; the companion slot form opens
 * and closes with this one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityForms;

public class SoldierGridSaveDlg : Form
{
	/// <summary>
	/// Holds the control references that SetComponent looks up by name; each is cast with as, so a
	/// control of another type leaves the field null.
	/// </summary>
	public struct MAIN_CONTROL
	{
		public DropDownList DDL_BatchType;
		public NewListBox NLB_SolList;
		public Button Btn_Save;
		public Label LB_SolCount02;
		public DrawTexture DT_SolSaveSlotArea;

		public DrawTexture DT_Auto;
		public Button Btn_AutoGrid;
		public Button Btn_Refresh;
		public Button Btn_Initiative;
		public Button Btn_AutoBattle;
		public Button Btn_Combination;
		public DropDownList DDL_Combination;
		public DrawTexture DT_CombinationBG;
		public Label LB_Combination;
		public Label LB_CombinationBtn;
	};

	/// <summary>
	/// Values are layer indices given to SetShowLayer: layers 2 to 4 hold the three grid sizes, and
	/// layers 0, 1 and 5 are the base layers InitLayer shows. NONE is 0, a base layer that is
	/// already visible, so a mode without a grid shows no grid layer at all.
	/// </summary>
	public enum eGridLayer
	{
		eGridLayer_NONE = 0,
		eGridLayer_3X3 = 2,
		eGridLayer_4X4 = 3,
		eGridLayer_5X4 = 4,
	}

	public delegate void ChangeBatch_PostProcessFunction( System.Object UserData );
	/// <summary>
	/// Set by IsChangeSoldierBatch when the save prompt opens, then run and cleared at the end of
	/// SaveSoldierGridBatch, so the deferred action runs only after the OK-save path has finished.
	/// </summary>
	private YesDelegate m_ChangeBatch_PostProcessFunc_YES;

	#region CONTROLS
	SoldierGridSave_CurrentInfo m_CurrentInfo = new SoldierGridSave_CurrentInfo();
	private MAIN_CONTROL m_Main_Control;

	#endregion

	/// <summary>
	/// Rebuilds DDL_Combination from the char kinds currently on the grid; see
	/// RenewCompleteCombinationDDL.
	/// </summary>
	PlunderSolNumDlgUI.SolCompleteCombinationDDLManager m_solCompleteCombination = new PlunderSolNumDlgUI.SolCompleteCombinationDDLManager();

	/// <summary>
	/// Fallback mode used by LoadSelectBatchMode when the stored client mode is content-limited;
	/// IsContentLimit has no case for plunder, so it is never hidden.
	/// </summary>
	private const eSOLDIER_BATCH_MODE DEFAULT_SELECT_BATCH_ID = eSOLDIER_BATCH_MODE.MODE_PLUNDER;

	public SoldierGridSaveDlg()
	{

	}

	/// <summary>
	/// Loads the "Plunder/DLG_SolGridSave" layout into this form under its form id, then centres it
	/// over a half-opaque black backdrop and locks dragging.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Scale = true;

		Form tmpForm = this;
		fileManager.LoadFileAll( ref tmpForm, "Plunder/DLG_SolGridSave", (int)(G_ID.SOLGRIDSAVE_DLG), false, true );

		ShowBlackBG(0.5f);
		SetScreenCenter();
		Draggable  = false;
	}

	public override void SetComponent()
	{
		SetScreenCenter();

		// Hides every grid layer before any control is bound, so only the base layers show until a
		// mode picks its grid.
		InitLayer();
		
		DrawTexture BG = GetControl("DT_ImgBox") as DrawTexture;
		BG.SetTextureFromBundle("UI/Etc/SolGridSaveBG");

		m_Main_Control.LB_SolCount02 = GetControl("LB_SolCount02") as Label;

		m_Main_Control.DDL_BatchType = GetControl("DDL_Type") as DropDownList; // 구역 DDL
		m_Main_Control.DDL_BatchType.AddValueChangedDelegate( OnClickType );

		m_Main_Control.NLB_SolList = GetControl("NLB_SolList") as NewListBox; // 부대원 리스트
		m_Main_Control.NLB_SolList.AddReUseScrollDelegate(SoldierListScrollCallBack);
		m_Main_Control.NLB_SolList.ReUse = true;
		m_Main_Control.NLB_SolList.Reserve = false;

		m_Main_Control.Btn_Save = GetControl("Btn_Save") as Button;
		m_Main_Control.Btn_Save.Click = OnClickSave; // 저장

		m_Main_Control.DT_SolSaveSlotArea = GetControl("DT_SolSaveSlotArea") as DrawTexture;

		m_Main_Control.Btn_AutoGrid = GetControl("Btn_AutoGrid") as Button;
		m_Main_Control.Btn_AutoGrid.Click = OnClickAutoBatch; // 자동생성

		m_Main_Control.Btn_Refresh = GetControl("Btn_Refresh") as Button;
		m_Main_Control.Btn_Refresh.Click = OnClickRefresh; // 초기화
		
		m_Main_Control.Btn_Initiative = GetControl("Btn_Initiative") as Button;
		m_Main_Control.Btn_Initiative.Click = OnClickInitiative; // 선공편성버튼

		m_Main_Control.Btn_AutoBattle = GetControl("Btn_Auto") as Button;
		m_Main_Control.Btn_AutoBattle.Click = OnClickAutoBattle; // 전투 자동 버튼

		m_Main_Control.DT_Auto = GetControl("DT_Auto") as DrawTexture;
		
		m_Main_Control.Btn_Combination = GetControl("Btn_Combination") as Button;
		m_Main_Control.Btn_Combination.Click = OnClickCombination; // 부대원 조합 버튼

		m_Main_Control.DDL_Combination = GetControl("DDL_Combination") as DropDownList;
		m_Main_Control.DDL_Combination.AddValueChangedDelegate( Change_CombinationDDL ); // 부대원 조합

		m_Main_Control.DT_CombinationBG = GetControl("DT_CombinationBG") as DrawTexture;
		m_Main_Control.LB_Combination = GetControl("LB_Combination") as Label;
		m_Main_Control.LB_CombinationBtn = GetControl("LB_CombinationBtn") as Label;

		// Besides hiding them, this moves the combination controls to layer 999, which no
		// SetShowLayer call in this form turns on, so later layer toggles cannot reveal them
		// again.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsSolCombinationLimit())
		{
			m_Main_Control.Btn_Combination.Visible = false;
			m_Main_Control.Btn_Combination.Layer = 999;
			m_Main_Control.DDL_Combination.SetVisible(false);
			m_Main_Control.DDL_Combination.Layer = 999;
			m_Main_Control.DT_CombinationBG.Visible = false;
			m_Main_Control.DT_CombinationBG.Layer = 999;
			m_Main_Control.LB_Combination.Visible = false;
			m_Main_Control.LB_Combination.Layer = 999;
			m_Main_Control.LB_CombinationBtn.Visible = false;
			m_Main_Control.LB_CombinationBtn.Layer = 999;
		}

		// Selects the mode and fills the mode list; the grid and soldier list are drawn later
		// through RefreshCurSoldierBatch.
		BatchTypeDropDownListUpdate();

		NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (myChar != null)
		{
			// The auto-battle indicator is set only when the player's char info exists; otherwise
			// DT_Auto keeps its layout texture.
			SetAutoBattleTexture(myChar.GetAutoBattle() == E_BF_AUTO_TYPE.AUTO);
		}
	}

	public override void Show()
	{
		base.Show();
		// The batch slot form is opened alongside this one; OnClose closes it again before the
		// base close runs.
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.SOL_COMPOSE_BATCHSLOT_DLG);
	}

	public override void OnClose()
	{
		Form tmpForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_COMPOSE_BATCHSLOT_DLG);
		if( tmpForm != null)
		{
			tmpForm.Close();
		}

		base.OnClose();
	}

	#region ACCESSOR
	public SoldierGridSave_CurrentInfo GetCurrentInfo()
	{
		return m_CurrentInfo;
	}
	#endregion


	// **********************************************************
	//
	// class Function
	// 
	// **********************************************************

	#region Function
	private void BatchTypeDropDownListUpdate()
	{
		// Runs first so that GetCurrentData() already holds the selected mode's row when the loop
		// below looks for the default index.
		LoadSelectBatchMode();

		m_Main_Control.DDL_BatchType.Visible = false;
		m_Main_Control.DDL_BatchType.SetViewArea( m_Main_Control.DDL_BatchType.Count );
        m_Main_Control.DDL_BatchType.Clear();

		int iDefaultIdx = 0;
		int iCnt = 0;

		// Table rows are 1-based, hence i + 1. Limited modes are skipped, so iCnt counts only
		// added items and iDefaultIdx is a position in the filtered list: with rows 1 to 3, row 2
		// limited and the current mode on row 3, iDefaultIdx becomes 1.
		for ( int i =0 ; i < NrTSingleton< TableSoldierGridSave >.Instance.GetBatchModeTypeCount() ; i++ )
		{
			SoldierGridSaveData Data = NrTSingleton< TableSoldierGridSave >.Instance.GetSoldierGridSaveDataValueByIDX( i + 1 );
			eSOLDIER_BATCH_MODE Key = NrTSingleton< TableSoldierGridSave >.Instance.GetSoldierGridSaveDataKeyByIDX( i + 1 );
			
			if( IsContentLimit( Key ) == true )
				continue;

			CreateBatchTypeDropDownList( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( Data.m_strTextKey ), Key );
			
			// If no shown row matches the current data, iDefaultIdx stays 0 and the first item is
			// selected.
			if( m_CurrentInfo.GetCurrentData().m_iIDX == Data.m_iIDX )
            	iDefaultIdx = iCnt;
                      
            iCnt++;
		}

		m_Main_Control.DDL_BatchType.RepositionItems();
		m_Main_Control.DDL_BatchType.SetSelectedItem( iDefaultIdx );
		m_Main_Control.DDL_BatchType.SetIndex( iDefaultIdx );
	}

	/// <summary>
	/// Returns true when a mode must be hidden. The checks do not share one polarity: IsMythRaidOn
	/// and IsGuildBoss hide the mode when false, while the other ContentsLimitManager checks hide
	/// it when true, and most cases also need an achievement unlock. Modes without a case are never
	/// hidden.
	/// </summary>
	private bool IsContentLimit(eSOLDIER_BATCH_MODE eBatch_Mode)
	{
		switch(eBatch_Mode)
		{
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			{
				if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.BABELTOWER ) )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn() == false )	return true;
				if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.MYTHSCLEAR ) )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsGuildBoss() == false )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsBountyHunt() == true )	return true;
				if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.BOUNTYHUNTING ) )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit() == true )	return true;
				if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.DAILYDUNGEON ) )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsNewExplorationLimit() == true ) return true;
				if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.NEWEXPLORATION ) )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsMineLimit() == true )	return true;
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
			{
				if( NrTSingleton<ContentsLimitManager>.Instance.IsLImitTimeDungeon() )	return true;
			}break;
		}
		
		return false;
	}

	/// <summary>
	/// With ReUse on, real items are built only until the reuse limit is reached; the remaining
	/// rows get empty placeholders, which SoldierListScrollCallBack fills with built items when
	/// they scroll into view.
	/// </summary>
	private void SoldierListInit()
	{
		List< NkSoldierInfo > SoldierList = GetSolList();

		m_Main_Control.NLB_SolList.Clear();

		//CachingMilitaryPosList
		if (SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE))
		{
			// Military caching is started before any list item is built, and each item queries
			// m_CurrentInfo for placement state.
			m_CurrentInfo.StartMilitaryCaching(SoldierBatch.SOLDIER_BATCH_MODE);
		}

		for ( int i = 0 ; i < SoldierList.Count ; i++ )
		{
			if( m_Main_Control.NLB_SolList.IsReUseListItemsExcced() == false )
			{
				m_Main_Control.NLB_SolList.Add( GetSoldierListItem(SoldierList[i]) );
			}
			else
			{
                m_Main_Control.NLB_SolList.Add( new NewListItem( m_Main_Control.NLB_SolList.ColumnNum, true ) );
			}
		}

		m_Main_Control.NLB_SolList.RepositionItems();
	}

	/// <summary>
	/// Builds one list row. bIsCombatOn (the soldier can be placed) decides whether column 3 shows
	/// a reason text and which marker column, 2 or 4, is lit.
	/// </summary>
	NewListItem GetSoldierListItem(NkSoldierInfo SoldierInfo)
	{
		NewListItem Item = new NewListItem( m_Main_Control.NLB_SolList.ColumnNum, true );
		bool bIsCombatOn = (m_CurrentInfo.IsCanSoldierBatch(SoldierInfo) == GAME.eCanNotBatchResult.OK);
		
		//0 I_전설 프레임
		UIBaseInfoLoader texLegendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame( SoldierInfo );
		Item.SetListItemData(0, texLegendFrame != null);
		if( texLegendFrame != null)
			Item.SetListItemData(0, texLegendFrame, null, null, null);
		
		//1 뷰 표시 부분
		Texture2D leaderSolPortrait = GetPortraitLeaderSol(SoldierInfo.GetCharKind());
		// GetPortraitLeaderSol returns a texture only for the player's own custom portrait; every
		// other soldier gets an icon description built from its stats.
		if(leaderSolPortrait != null )
		{
			Item.SetListItemData(1, leaderSolPortrait, SoldierInfo, SoldierInfo.GetLevel(), null, OnClickListBox);
		}
		else
		{
			NkListSolInfo Data = new NkListSolInfo();
			Data.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(SoldierInfo);		// 초월 별 (단계)
			Data.DemiGodFightPower	= SoldierInfo.GetDemiGodFightPower();	// 수호신 전투력
			Data.FightPower			= SoldierInfo.GetFightPower();
			Data.SolCharKind		= SoldierInfo.GetCharKind();
			Data.SolGrade			= SoldierInfo.GetGrade();
			Data.SolLevel			= SoldierInfo.GetLevel();
			Data.ShowCombat			= bIsCombatOn;
			Data.ShowLevel			= !bIsCombatOn;
			// Mine and kings-war makeup hide the demigod combat value; every other mode shows it.
			if(m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP ||
				m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
				Data.ShowCombatDemigod = false;
			else
				Data.ShowCombatDemigod = true;

			Data.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SoldierInfo);
            Item.SetListItemData(1, Data, SoldierInfo, null, OnClickListBox);
		}

		// 레벨 / 전투력 표시
		if (!bIsCombatOn)
		{
			//3 레벨 표시
			Item.SetListItemData(3, GetCanNotBatchString(SoldierInfo), null, null, null, true, SpriteText.Font_Effect.Stroke);
		}
		else
		{
			//3 전투력 표시
			Item.SetListItemData(3, string.Empty, null, null, null, true, SpriteText.Font_Effect.Stroke);
		}
		// Column 3 stays visible only for soldiers that cannot be placed, so for placeable
		// soldiers the empty string set above is hidden anyway.
		Item.SetListItemData(3, !bIsCombatOn);
		
		//2 T_표시
		GAME.eCanNotBatchResult isMineCanBatch = m_CurrentInfo.IsCanSoldierBatch(SoldierInfo);
		// Placeable soldiers show neither marker. An unplaceable soldier lights column 4 when the
		// reason is MINE_COOLDOWN or RELEASE_COOLDOWN, and column 2 for any other reason.
		bool IsMine = (!bIsCombatOn && isMineCanBatch != GAME.eCanNotBatchResult.MINE_COOLDOWN && !(isMineCanBatch == GAME.eCanNotBatchResult.RELEASE_COOLDOWN));
		bool IsCool = (!bIsCombatOn && (isMineCanBatch == GAME.eCanNotBatchResult.MINE_COOLDOWN || isMineCanBatch == GAME.eCanNotBatchResult.RELEASE_COOLDOWN));

		// In military modes a leader always shows the column-4 marker instead of column 2,
		// whatever its placement result.
		if (SoldierInfo.IsLeader()
			&& SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE))
		{
			IsMine = false;
			IsCool = true;
		}
			

		Item.SetListItemData(2, IsMine);
		
		//4 쿨타임
		Item.SetListItemData(4, IsCool);

		//5 전설
		Item.SetListItemData(5, false);
		if (SoldierInfo.IsArtifact())
		{
			Item.SetListItemData(6, "Main_B_Artifacts02", null, null, null, true, SpriteText.Font_Effect.Stroke);
		}
		else
		{
			Item.SetListItemData(6, false);
		}
		

		Item.SetListItemData(7, false);
		
		Item.SetListItemData(8, false);
		

		Item.SetListItemData(9, false);

		Item.SetListItemData(10, false);
		// Column 11 shows the demigod nature update icon only when DemigodManager returns one.
		UIBaseInfoLoader UpdateIcon = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(SoldierInfo);
		if (UpdateIcon != null)
		{
			Item.SetListItemData(11, UpdateIcon, null, null, null);
		}
		else
		{
			Item.SetListItemData(11, false);
		}
		
		// OnClickListBox reads the soldier back from the row's Data through the clicked control's
		// Container.
		Item.Data = SoldierInfo;

		return Item;
	}
	
	/// <summary>
	/// Picks the reason text for an unplaceable soldier by mode. In plunder a military-position
	/// soldier placed in slot index 0 gets text 3959 with count "1", and one in no slot gets an
	/// empty string; non-military soldiers get 121. Other military modes give leaders 4170,
	/// position type 1 gets 121, and others get the slot text. Every other mode shows 4170 for
	/// cooldowns and 4154 otherwise.
	/// </summary>
	private string GetCanNotBatchString( NkSoldierInfo SoldierInfo )
	{
		string	strValue		= string.Empty;
		string	strResult		= string.Empty;
		int		iSlotIndex		= -1;
		
		GAME.eCanNotBatchResult CanBatchTypeResult = m_CurrentInfo.IsCanSoldierBatch(SoldierInfo);

		// Plunder is tested before IsMilitary, so plunder soldiers never reach the general
		// military branch.
		if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_PLUNDER)
		{
			if( SoldierBatch.IsMilitaryPosType( SoldierInfo ) )
			{
				iSlotIndex = m_CurrentInfo.GetSoldierBatchSlotID(SoldierInfo, SoldierBatch.GetMilitarySoldierBatchMode());
				
				if( iSlotIndex != -1 )
				{
					strValue = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3959" ) ;
					strResult = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strResult, strValue, "count", ( iSlotIndex + 1 ).ToString() );
				}
			}
			else
			{
				strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "121" ) ;
			}
		}
		else if( SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE) )
		{
			iSlotIndex = m_CurrentInfo.GetSoldierBatchSlotID( SoldierInfo, SoldierBatch.SOLDIER_BATCH_MODE );
			
			// 대장
			if( SoldierInfo.IsLeader() )
			{
				strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4170" ) ;
			}
			else
			// 지원
			if( SoldierInfo.GetSolPosType() == 1 )
			{
				strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "121" ) ;
			}
			else
			// 부대원
			if( iSlotIndex != -1 )
			{
				strValue = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3959" );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strResult, strValue, "count", ( iSlotIndex + 1 ).ToString() );
			}
		}
		else // 이렇게 순차적으로 체크해줘야함
		{
			if( CanBatchTypeResult == GAME.eCanNotBatchResult.MINE_COOLDOWN || CanBatchTypeResult == GAME.eCanNotBatchResult.RELEASE_COOLDOWN )
			{
				strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4170" ) ;
			}
			else
			{
				strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4154" ) ;
			}
		}

		return strResult;
	}

	/// <summary>
	/// Returns the player's custom portrait only when it is enabled and the char with id 1 has the
	/// requested kind; in every other case it returns null and the caller builds an icon.
	/// </summary>
	Texture2D GetPortraitLeaderSol ( int iCharKind )
	{
		NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		
		if ( myChar != null && myChar.UserPortrait == true )
		{
			NrCharUser MyUser = NrTSingleton<NkCharManager>.Instance.GetChar( 1 ) as NrCharUser;
			
			if ( MyUser.GetCharKind() == iCharKind )
				return myChar.UserPortraitTexture;
		}

		return null;
	}

	void SoldierListScrollCallBack( IUIObject obj , int index )
	{
		List< NkSoldierInfo > SoldierList = GetSolList();

		// An index past the rebuilt list leaves the row unchanged, for example when the roster
		// shrank after SoldierListInit.
		if ( SoldierList.Count <= index ) return;		
		
		m_Main_Control.NLB_SolList.UpdateContents(index, GetSoldierListItem(SoldierList[index]));
	}

	private void CreateBatchTypeDropDownList( string strTypeName, eSOLDIER_BATCH_MODE eBatchMode )
	{
		ListItem Item = new ListItem();
		Item.SetColumnStr( 0, strTypeName );
		// The mode enum is stored as the key; OnClickType and OnClickTypePostProcess read it back
		// from the selected item.
		Item.Key = eBatchMode;
		
		m_Main_Control.DDL_BatchType.Add( Item );						
	}
	
	private void LoadSelectBatchMode()
	{
		eSOLDIER_BATCH_MODE eClientBatchMode = m_CurrentInfo.GetClientBatchMode();
		
		// A stored mode that has become content-limited is replaced by plunder before it is
		// applied.
		if ( true == IsContentLimit( eClientBatchMode ) )
			eClientBatchMode = DEFAULT_SELECT_BATCH_ID;
		
		SetSelectBatchMode( eClientBatchMode );
		GridSettingBySelectBatchMode();
	}
	
	/// <summary>
	/// The static mode is written first because GetGridShowLayer and GetGridName read
	/// SoldierBatch.SOLDIER_BATCH_MODE. The table row for the mode becomes the current data, and an
	/// open slot form is re-initialised so it follows the new mode.
	/// </summary>
	void SetSelectBatchMode( eSOLDIER_BATCH_MODE eSelectBatchMode )
	{
		SoldierBatch.SOLDIER_BATCH_MODE = eSelectBatchMode;					
		m_CurrentInfo.SetClientBatchMode( eSelectBatchMode );
		m_CurrentInfo.SetCurrentData( NrTSingleton< TableSoldierGridSave >.Instance.GetSoldierGridSaveDataValueByBatchMode( eSelectBatchMode ) );
		GridSettingBySelectBatchMode();
		
		Form tmpForm  = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.SOL_COMPOSE_BATCHSLOT_DLG );
		SoldierGridSaveSlotDlg SaveSlot = tmpForm as SoldierGridSaveSlotDlg;
		if( SaveSlot != null )
			SaveSlot.Initialize();
	}

	void InitLayer()
	{
		// Layers 0, 1 and 5 stay visible; all three grid layers are hidden until
		// GridSettingBySelectBatchMode shows one.
		SetShowLayer(0, true);
		SetShowLayer(1, true);
		SetShowLayer((int)eGridLayer.eGridLayer_3X3, false );
		SetShowLayer((int)eGridLayer.eGridLayer_4X4, false );
		SetShowLayer((int)eGridLayer.eGridLayer_5X4, false );
		SetShowLayer(5, true);
	}
	
	void GridSettingBySelectBatchMode()
	{
		InitLayer();
		
		SetShowLayer( (int)GetGridShowLayer(), true );
	}
	
	/// <summary>
	/// Maps the current mode to its grid layer; modes not listed, such as kings-war makeup, fall to
	/// NONE, while GetGridName still treats them as "3x3".
	/// </summary>
	eGridLayer GetGridShowLayer()
	{
		eGridLayer eResult = eGridLayer.eGridLayer_NONE;

		switch( SoldierBatch.SOLDIER_BATCH_MODE )
		{
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
		case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
		case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
		case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
		case eSOLDIER_BATCH_MODE.MODE_PLUNDER:
		case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
			eResult = eGridLayer.eGridLayer_3X3;
			break;
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
		case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			eResult = eGridLayer.eGridLayer_4X4;
			break;
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			eResult = eGridLayer.eGridLayer_5X4;
			break;
		}

		return eResult;
	}
	
	/// <summary>
	/// Returns leaders first, then the other soldiers sorted by ComparePower. Roster soldiers are
	/// skipped when their id is 0, when they are demigods or when their kind equals the
	/// LIGHTNING_ASSAULT_USER_CHAR constant; ready soldiers skip only the last two checks and
	/// always join the non-leader list. A null person info, roster or ready list yields an empty
	/// list.
	/// </summary>
	List< NkSoldierInfo > GetSolList()
	{
		List< NkSoldierInfo > list = new List< NkSoldierInfo >();
		List< NkSoldierInfo > listLeader = new List< NkSoldierInfo >();
		NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (personInfo == null)
			return new List< NkSoldierInfo >();

		int iUserChar = COMMON_CONSTANT_Manager.GetInstance().GetValue( GAME.eCOMMON_CONSTANT.LIGHTNING_ASSAULT_USER_CHAR );

		NrSoldierList sCharInfo = personInfo.GetSoldierList();
		if (sCharInfo == null)
			return new List< NkSoldierInfo >();

		foreach (NkSoldierInfo solinfo in sCharInfo.m_kSolInfo)
		{
			if (solinfo.GetSolID() == 0)
				continue;
			if (solinfo.IsDemiGod())
				continue;
			if (solinfo.GetCharKind() == iUserChar)
				continue;

			if (solinfo.IsLeader())
				listLeader.Add(solinfo);
			else
				list.Add(solinfo);
		}

		NkReadySolList ReadySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		// A null ready list drops the roster soldiers collected above as well, since a fresh empty
		// list is returned.
		if (ReadySol == null)
			return new List< NkSoldierInfo >();

		foreach (NkSoldierInfo v in ReadySol.GetList().Values)
		{
			if (v.IsDemiGod())
				continue;
			if (v.GetCharKind() == iUserChar)
				continue;

			list.Add(v);
		}

		// 전투력 순 정렬
		list.Sort(ComparePower);

		listLeader.AddRange(list);

		return listLeader;
	}
	
	/// <summary>
	/// Sorts by demigod type ascending in enum order, then by total fight power descending: with
	/// equal types, a = 5000 and b = 8000 give 8000.CompareTo(5000) = 1, so a comes after b.
	/// </summary>
	int ComparePower(NkSoldierInfo a, NkSoldierInfo b)
	{
		GAME.eSOLDIER_DEMIGOD_TYPE DemiGodA = a.GetSoldierDemigodType();
		GAME.eSOLDIER_DEMIGOD_TYPE DemiGodB = b.GetSoldierDemigodType();

		int DemiGood = DemiGodA.CompareTo(DemiGodB);
		if (DemiGood != 0)
			return DemiGood;

		long A = a.GetTotalFightPower();
		return b.GetTotalFightPower().CompareTo(A);
	}
	
	/// <summary>
	/// Resets all 45 cells of the three grids (9 + 16 + 20). Names use two-digit padding, so cell i
	/// = 0 of the 3x3 grid is "IT_3x3SolFace_01". Only the current grid's cells stay visible, and
	/// each is disabled, emptied and has its renderers turned off.
	/// </summary>
	private void InitSoldierBatch()
	{
		string[]	strSize = { "3x3", "4x4", "5x4" };
		int[]		iMax = { 9, 16, 20 };
		string		strSolFaceControl = string.Empty;
		string		strPowerBGControl = string.Empty;
		string		strPowerControl = string.Empty;
		
		for (int iSizeCnt = 0; iSizeCnt < strSize.Length ; ++iSizeCnt )
		{
			for ( int i = 0 ; i < iMax[iSizeCnt] ; ++i )
			{
				strSolFaceControl = string.Format("IT_{0}SolFace_{1:00}", strSize[iSizeCnt], i + 1);
				strPowerBGControl = string.Format("DT_{0}PowerBG{1:00}", strSize[iSizeCnt], i + 1);
				strPowerControl = string.Format("LB_{0}SolPower{1:00}", strSize[iSizeCnt], i + 1);	
				
				ItemTexture SolFace = GetControl( strSolFaceControl ) as ItemTexture;
				SolFace.Visible = ( strSize[iSizeCnt] == GetGridName() );
				SolFace.enabled = false;
				SolFace.data = null;

				// Passing true also reaches inactive children, so hidden child renderers are
				// switched off too.
				Renderer[] tmpRender = SolFace.GetComponentsInChildren<Renderer>(true);
				for( int renCnt = 0 ; renCnt < tmpRender.Length ; ++renCnt )
					tmpRender[renCnt].enabled = false;
				
				BoxCollider solCollider = SolFace.GetComponent<BoxCollider>();
				if (solCollider == null)
					solCollider = (BoxCollider)SolFace.gameObject.AddComponent(typeof(BoxCollider));
					
				// An 87 by 87 box centred at (43.5, -43.5) spans the cell from its origin
				// rightward and downward, which takes the clicks for OnClickBatchGrid.
				solCollider.size = new Vector3(87, 87, SolFace.transform.localPosition.z);
				solCollider.center = new Vector3(43.5f, -43.5f, 0);
								
				DrawTexture PowerBG = GetControl( strPowerBGControl ) as DrawTexture;
				PowerBG.Visible = false;
				
				Label PowerLabel = GetControl( strPowerControl ) as Label;
				PowerLabel.Visible = false;
			}
		}
	}

	/// <summary>
	/// Fills cell iPos (0-based) of the current grid; the control suffix is iPos + 1, so iPos 3
	/// targets "..._04". A mouse-down on the cell starts a drag through OnClickBatchGrid.
	/// </summary>
	void SetSoldierBatch( NkSoldierInfo SoldierInfo, int iPos )
	{
		string strSolFaceControl = string.Empty;
		string strPowerBGControl = string.Empty;
		string strPowerControl = string.Empty;
		string strGridName = GetGridName();
		
		strSolFaceControl = string.Format("IT_{0}SolFace_{1:00}", strGridName, iPos + 1);
		strPowerBGControl = string.Format("DT_{0}PowerBG{1:00}", strGridName, iPos + 1);
		strPowerControl = string.Format("LB_{0}SolPower{1:00}", strGridName, iPos + 1);	
		
		ItemTexture SolFace = GetControl( strSolFaceControl ) as ItemTexture;
		SolFace.enabled = true;
		SolFace.Data = SoldierInfo;
		
		Renderer[] tmpRender = SolFace.GetComponentsInChildren<Renderer>(true);
		for( int renCnt = 0 ; renCnt < tmpRender.Length ; ++renCnt )
			tmpRender[renCnt].enabled = true;
		
		NkListSolInfo pIconInfo = new NkListSolInfo();
		pIconInfo.ShowGrade = false;
		pIconInfo.ShowLevel = false;
		pIconInfo.SolCharKind = SoldierInfo.GetCharKind();
		pIconInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath( SoldierInfo );

		SolFace.SetSolImageTexure( UnityForms.eCharImageType.SMALL, pIconInfo );
		
		SolFace.AddMouseDownDelegate( OnClickBatchGrid );

		DrawTexture PowerBG = GetControl( strPowerBGControl ) as DrawTexture;
		PowerBG.Visible = true;
		
		Label PowerLabel = GetControl( strPowerControl ) as Label;
		PowerLabel.Visible = true;
		// Mine and kings-war makeup show base fight power; other modes show total power together
		// with the demigod flag.
		if( m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP ||
			m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
		{
			PowerLabel.SetText( NkUtil.GetFightPowerToString( SoldierInfo.GetFightPower(), false ) );
		}
		else
		{
			PowerLabel.SetText( NkUtil.GetFightPowerToString( SoldierInfo.GetTotalFightPower(), SoldierInfo.OnDemiGodFightPower() ) );
		}
	}

	string GetGridName()
	{
		string strResult = string.Empty;

		switch( GetGridShowLayer() )
		{
		case eGridLayer.eGridLayer_3X3:
			strResult = "3x3";
			break;
		case eGridLayer.eGridLayer_4X4:
			strResult = "4x4";
			break;
		case eGridLayer.eGridLayer_5X4:
			strResult = "5x4";
			break;
		default:
			strResult = "3x3";
			break;
		}
		
		return strResult;
	}
	
	/// <summary>
	/// Writes the grid's total label, such as "LB_4x4SolPower". The "n0" format adds group
	/// separators, so 1234567 becomes "1,234,567" under a culture that uses commas. The flag passed
	/// to GetTotalPower is true only for mine and kings-war makeup.
	/// </summary>
	void ToTalPowerUpdate()
	{	
		string strLabelName = string.Format("LB_{0}SolPower", GetGridName());
		Label ToTalPowerLabel = GetControl( strLabelName ) as Label;
		
		string tmpStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3804" ) ;
		string strText = string.Empty;

		bool bDemigodCombat = false;
		if(m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP ||
			m_CurrentInfo.GetClientBatchMode() == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
			bDemigodCombat = true;

		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, tmpStr, "count", m_CurrentInfo.GetTotalPower( bDemigodCombat ).ToString("n0") );

		ToTalPowerLabel.SetText( strText );
	}
	
	void UpdateCanBatchCount()
	{
		string tmpStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3183" );
		string strText = string.Empty;
		// count1 is the number of soldiers placed now, and count2 is the mode's limit from the
		// current table row.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, tmpStr, "count1", m_CurrentInfo.GetCurSlodierBatchCount().ToString(), "count2", m_CurrentInfo.GetCurrentData().m_iSolBatchMaxCount.ToString() );
		
		m_Main_Control.LB_SolCount02.SetText( strText );
	}
	
	/// <summary>
	/// Adds the slot area's local position to the interactive panel's and negates y: an area y of
	/// 40 inside a panel at y -300 gives 260.
	/// </summary>
	public Vector3 GetSolotDLGPos()
	{			
		float fSlot_PosX = m_Main_Control.DT_SolSaveSlotArea.transform.localPosition.x + InteractivePanel.transform.localPosition.x;
		float fSlot_PosY = m_Main_Control.DT_SolSaveSlotArea.transform.localPosition.y + InteractivePanel.transform.localPosition.y;
		float fSolt_PosZ = m_Main_Control.DT_SolSaveSlotArea.transform.localPosition.z + InteractivePanel.transform.localPosition.z;
		
		Vector3 vPos = new Vector3( fSlot_PosX, - fSlot_PosY, fSolt_PosZ );
				
		return vPos;
	}
	
	/// <summary>
	/// With unsaved changes it opens an OK/Cancel box naming slot index + 1. OK runs
	/// SaveSoldierGridBatch, which later runs the stored YES delegate, and Cancel runs the NO
	/// delegate directly, both with UserData. Without changes YES runs at once. It returns whether
	/// a prompt was shown.
	/// </summary>
	bool IsChangeSoldierBatch(YesDelegate PostProcessFunction_YES, NoDelegate PostProcessFunction_NO, System.Object UserData)
	{
		bool bChange = m_CurrentInfo.IsChangeSoldierBatch();

		if( bChange == true )
		{
			MsgBoxUI MsgBox = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.MSGBOX_DLG ) as MsgBoxUI;
			if( MsgBox != null )
			{
				string strSaveMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "393" );
				string strAlertMsg = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strAlertMsg, strSaveMsg, "count", (SoldierGridSave_CurrentInfo.GetCurrentSlotID()+1).ToString() );

				MsgBox.SetMsg( new YesDelegate(SaveSoldierGridBatch), UserData, PostProcessFunction_NO, UserData,NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "382" ), strAlertMsg, eMsgType.MB_OK_CANCEL );
				MsgBox.Show();
				
				// Stored after Show; a pending delegate from an earlier prompt is overwritten.
				m_ChangeBatch_PostProcessFunc_YES = PostProcessFunction_YES;
			}
		}
		else
		{
			if(PostProcessFunction_YES != null)
			{
				PostProcessFunction_YES(UserData);	
			}
		}

		return bChange;
	}
	
	/// <summary>
	/// Redraw order: clear every cell, draw placed soldiers up to the mode's grid size (null
	/// entries are empty cells, and entries past the grid size are ignored), then update the total
	/// power, soldier list, count label and combination list.
	/// </summary>
	public void RefreshCurSoldierBatch()
	{
		InitSoldierBatch();

		List< NkSoldierInfo > BatchList = m_CurrentInfo.GetCurSolGridSaveList();
		for ( int i = 0 ; i < SoldierBatch_SlotBatch.GetMaxGrid( SoldierBatch.SOLDIER_BATCH_MODE ) ; ++i )
		{
			if ( i >= BatchList.Count )
				continue;
				
			if( BatchList[i] == null )
				continue;
				
			SetSoldierBatch( BatchList[i], i );
		}

		ToTalPowerUpdate();
		SoldierListInit();
		UpdateCanBatchCount();				
		RenewCompleteCombinationDDL( 0 );
	}
	
	/// <summary>
	/// A missing leader, or an overlapping slot in a military mode, only posts a message and saves
	/// nothing. Otherwise the chosen combination is recorded for this room type and slot, then
	/// plunder sends a packet and other modes save on the client. The deferred YES action runs in
	/// all three cases.
	/// </summary>
	private void SaveSoldierGridBatch( System.Object obj ) // 이벤트 동작
	{						
		bool bIsPlunderSave_Packet = false;

		bool bIsLeader		= m_CurrentInfo.IsNeedLeaderCheck();
		int iDupPosIndex	= m_CurrentInfo.IsOverlapSlotID();
		if( bIsLeader == true ) // 대장이 없다면
		{
			NrCharBase MyUser = NrTSingleton<NkCharManager>.Instance.GetChar( 1 );
			string strTmpText = string.Empty;
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "124" );
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTmpText, strMessage, "charname", MyUser.GetCharName() );
			
			Main_UI_SystemMessage.ADDMessage( strTmpText, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG );
		}
		else if (iDupPosIndex != -1
			&& SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE))
		{
			string strMessage = string.Format("{0} : Overlap", iDupPosIndex);
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
		}
		else // 저장
		{
			(NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance).SetRecentBattleSolCombinationInfo(SoldierBatch.GetBatchModeRoomType(SoldierBatch.SOLDIER_BATCH_MODE),
																GetSelectedSolCombinationUniqueKey(),
																SoldierGridSave_CurrentInfo.GetCurrentSlotID());
			if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_PLUNDER)
			{
				SlodierGridSave_Plunder();				
			}
			else
			{
				SoldierGridSave_Normal();	
				bIsPlunderSave_Packet = true;
			}
		}

		if( m_ChangeBatch_PostProcessFunc_YES != null )
		{
			m_ChangeBatch_PostProcessFunc_YES( obj );
			m_ChangeBatch_PostProcessFunc_YES = null;
		}	
		
		// Despite the flag's name, this notification appears only after the non-plunder
		// client-side save.
		if( bIsPlunderSave_Packet == true )
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1161" ) );
		}
	}

	/// <summary>
	/// Packs the non-null grid entries to the front of the packet arrays: a list [A, null, B] fills
	/// index 0 with A and index 1 with B, each with its battle position looked up by soldier id.
	/// </summary>
	void SlodierGridSave_Plunder()
	{			
		List< NkSoldierInfo > BatchList = m_CurrentInfo.GetCurSolGridSaveList();
		PROTOCOL.GAME.GS_PLUNDER_BATCH_REQ send_Packet = new PROTOCOL.GAME.GS_PLUNDER_BATCH_REQ();
		
		int iBatchCount =0 ;
		for ( int i = 0 ; i < BatchList.Count ; ++i )
		{
			if( BatchList[i] != null )
			{
				send_Packet.i64SolID[iBatchCount] = BatchList[i].GetSolID();		
				send_Packet.i32BattlePos[iBatchCount] = m_CurrentInfo.GetCurSoldierBattlePos( BatchList[i].GetSolID() );
				iBatchCount++;
			}
		}
		
		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PLUNDER_BATCH_REQ, send_Packet );
	}
	
	void SoldierGridSave_Normal()
	{	
		// Stores the current grid under the active mode, then rebuilds the combination list from
		// the saved soldiers.
		SoldierGridSave_CurrentInfo.SoldierBatchClientSave( SoldierBatch.SOLDIER_BATCH_MODE, m_CurrentInfo.GetCurSolGridSaveList() );
		RenewCompleteCombinationDDL( 0 );
	}
	
	public void SetAutoBattleTexture( bool bActive )
	{
		// Picks the on or off texture for the auto-battle indicator; OnClickAutoBattle only sends
		// the request and does not change it.
		if ( bActive )
		{
			m_Main_Control.DT_Auto.SetTexture( "Win_B_Aouto1" );
		}
		else
		{	
			m_Main_Control.DT_Auto.SetTexture( "Win_B_Aouto2" );
		}
	}
	
	private void Change_CombinationDDL(IUIObject obj)
	{
		if ( m_Main_Control.DDL_Combination == null )
		{
			Debug.LogError("ERROR, PlunderSolNumDlg.cs, Change_CombinationDDL(), m_ddlSolCombination is Null");
			return;
		}
		
		// Records the selected combination key, or -1 when nothing is selected, as the current
		// combination.
		m_CurrentInfo.SetCurCombiantionID( GetSelectedSolCombinationUniqueKey() );
	}
	
	public void RenewCompleteCombinationDDL( short STARTPOS_INDEX )
	{		
		// Reads the combination last recorded for this room type and slot (the key
		// SaveSoldierGridBatch writes), mirrors it into the client id, then rebuilds the drop-down
		// from the char kinds on the grid.
		m_CurrentInfo.SetCurCombiantionID( (NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance).GetRecentBattleSolCombinationInfo( SoldierBatch.GetBatchModeRoomType(SoldierBatch.SOLDIER_BATCH_MODE), SoldierGridSave_CurrentInfo.GetCurrentSlotID() ) );
		m_CurrentInfo.SetClientCombinationID( m_CurrentInfo.GetCurCombinationID() );

		List< int > curSoldierCharKindList = m_CurrentInfo.GetBatchCharKindList();
		m_solCompleteCombination.RenewDDL( m_Main_Control.DDL_Combination, STARTPOS_INDEX, curSoldierCharKindList );
	}
		
	public void OnClickBatchPostProcess(System.Object SlotID)
	{
		// SlotID arrives boxed as an int from OnClickBatch. The slot's stored soldiers are loaded
		// into m_CurrentInfo before the redraw reads them.
		SoldierGridSave_CurrentInfo.SetCurrentSlotID( (int)SlotID );	

		m_CurrentInfo.AddRangeCurSoldierList( SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot( SoldierBatch.SOLDIER_BATCH_MODE, SoldierGridSave_CurrentInfo.GetCurrentSlotID() ) );

		RefreshCurSoldierBatch();			
	}
	
	private void OnClickTypePostProcess(System.Object BatchMode)
	{
		// Unboxes the enum key placed on the item by CreateBatchTypeDropDownList.
		SetSelectBatchMode( (eSOLDIER_BATCH_MODE)(int)BatchMode );
	}
	
	private void OnClickClosePostProcess( System.Object obj )
	{	
		// Closes the slot form and then calls base.OnClose directly, so this class's OnClose
		// override is not run.
		Form tmpForm  = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.SOL_COMPOSE_BATCHSLOT_DLG );
		if( tmpForm != null )
		{
			tmpForm.Close();
		}
		
		base.OnClose();
	}
	
	public int GetSelectedSolCombinationUniqueKey()
	{
		// Returns -1 when the control, its selection or the selection's data is missing; otherwise
		// it returns the key of the ListItem stored as data.
		if ( ( m_Main_Control.DDL_Combination == null )
			|| ( m_Main_Control.DDL_Combination.SelectedItem == null )
			|| ( m_Main_Control.DDL_Combination.SelectedItem.Data == null ) )
		{
			return -1; // return default value
		}
		
		ListItem tmpItem = m_Main_Control.DDL_Combination.SelectedItem.Data as ListItem;
		return (int)tmpItem.Key;
	}
	
	/// <summary>
	/// Char kinds of usable soldiers in GetSolList order; two soldiers of the same kind both add an
	/// entry.
	/// </summary>
	List< int > GetCharKindList()
	{
		List< int > iCharKindList = new List< int >();
		List< NkSoldierInfo > SolInfoList = GetSolList();
		for( int i = 0; i < SolInfoList.Count; i++ )
		{
			if (SolInfoList[i] == null)
				continue;
			
			if (m_CurrentInfo.IsCanUseSoldier(SolInfoList[i]) != GAME.eCanNotBatchResult.OK)
				continue;

			iCharKindList.Add( SolInfoList[i].GetCharKind() );
		}
		
		return iCharKindList;
	}
	
	// 부대원 저장
	public void OnClickBatch( int iSlotID, bool bChangeCheck = true)
	{
		// With the check on, unsaved changes are offered for saving first. Both delegates are
		// OnClickBatchPostProcess, so the slot loads whether the user confirms or cancels.
		if(bChangeCheck)
		{
			IsChangeSoldierBatch( OnClickBatchPostProcess, OnClickBatchPostProcess, iSlotID );
		}
		else
		{
			OnClickBatchPostProcess(iSlotID);	
		}
	}
	
	private void OnClickType( IUIObject obj )
	{
		// 값 저장
		ListItem Value = m_Main_Control.DDL_BatchType.SelectedItem.Data as ListItem;
	
		// 혹시 값이 그대로 라면
		if( SoldierBatch.SOLDIER_BATCH_MODE == (eSOLDIER_BATCH_MODE)(int)Value.Key )
			return;

        // Picking the mode already active returns early. Otherwise the switch runs after the save
        // prompt, or at once, and it runs on both OK and Cancel.
        IsChangeSoldierBatch( OnClickTypePostProcess, OnClickTypePostProcess, Value.Key );	
	}
		
	private void OnClickSave(IUIObject obj)
	{
		// With no delegates, an unchanged grid does nothing, and a changed one asks before
		// SaveSoldierGridBatch runs.
		IsChangeSoldierBatch( null, null, null );	
	}
	
	private void OnClickAutoBatch(IUIObject obj)
	{		
		// Rebuilds the grid from scratch. Leaders go first when the mode needs one and are removed
		// from the working list, so the fill loop does not place them again.
		m_CurrentInfo.ClearCurSoldierList();
			
		// 대장
		List< NkSoldierInfo > Soldierlist = GetSolList();
		
		int iMaxGrid = SoldierBatch_SlotBatch.GetMaxGrid( SoldierBatch.SOLDIER_BATCH_MODE );
		bool bLeader = SoldierBatch.IsNeedLeader( SoldierBatch.SOLDIER_BATCH_MODE );
		int iCnt = 0;
			
		for( int i = 0 ; i < Soldierlist.Count ; ++i )
		{
			if( true == Soldierlist[i].IsLeader() && bLeader == true )
			{
				m_CurrentInfo.SetCurSoldierList( Soldierlist[i], iCnt );
				Soldierlist.Remove( Soldierlist[i] );	
				iCnt++;
			}
		}


		for( int i = 0 ; i < Soldierlist.Count ; ++i )
		{
			// Both limits count leaders already placed: a 4x4 grid allows 16, but a row with
			// m_iSolBatchMaxCount 5 stops at 5. Candidates follow GetSolList order, which puts the
			// strongest first within each demigod type.
			if ( iCnt < iMaxGrid && iCnt < m_CurrentInfo.GetCurrentData().m_iSolBatchMaxCount
				&& m_CurrentInfo.IsCanSoldierBatch( Soldierlist[i] ) == GAME.eCanNotBatchResult.OK )
			{	
				// In plunder mode IsCheckLevel is queried with the slot count, and when it returns
				// false the soldier goes through SoldierSwapProcess instead of a direct placement.
				if( SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_PLUNDER && this.IsCheckLevel( iCnt ) == false )
				{
					if( !m_CurrentInfo.SoldierSwapProcess( Soldierlist[i], iCnt ) )
					{
						string strMessage = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1501"), NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("28"));
						Main_UI_SystemMessage.ADDMessage( strMessage, SYSTEM_MESSAGE_TYPE.BATTLE_MSG);
					}						
				}
				else
					m_CurrentInfo.SetCurSoldierList( Soldierlist[i], iCnt );
				
				iCnt++;
			}
		}
	
		RefreshCurSoldierBatch();		
	}

	// 전투 가능 인원수 체크
	bool IsCheckLevel( int solindex ) 
	{
		// Asks the player's char info whether a soldier can be added at index solindex.
		return (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().IsAddBattleSoldier(solindex)== true);
	}

	private void OnClickRefresh(IUIObject obj)
	{
		// Empties the working grid; the redraw then shows all cells empty.
		m_CurrentInfo.ClearCurSoldierList();
		RefreshCurSoldierBatch();
	}

	private void OnClickInitiative(IUIObject obj)
	{
		// Initiative setup needs at least one placed soldier; otherwise notice 740 is shown and no
		// form opens.
		if( m_CurrentInfo.GetCurSlodierBatchCount() <= 0 )
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("740"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG );
			return;
		}
		
		InitiativeSetDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.INITIATIVESET_DLG ) as InitiativeSetDlg;
		if( dlg != null )
		{
			dlg.SetBatchSolList( m_CurrentInfo.GetCurSolGridSaveList() );
		}
	}
	
	void OnClickAutoBattle( IUIObject obj )
	{	
		Battle.Send_GS_BATTLE_AUTO_REQ();
	}

	void OnClickCombination( IUIObject obj )
	{
		SolCombination_Dlg solCombinationDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOLCOMBINATION_DLG ) as SolCombination_Dlg;
		
		if ( solCombinationDlg == null )
		{
			Debug.LogError("ERROR, SolGuide_Dlg.cs, On_ClickCombination(), SolCombination_Dlg is Null");
			return;
		}

		// Registers CombinationSoldierBatchCallBack so that picking a combination fills this grid,
		// then builds the combination UI from the usable char kinds.
		solCombinationDlg._solCombinationRowItemMaker.SetOption(CombinationSoldierBatchCallBack, true);
		solCombinationDlg.MakeCombinationSolUI( GetCharKindList() , -1);
	}
	
	/// <summary>
	/// Places soldiers in the queue's order and skips ids that are missing or cannot be placed, so
	/// later ones move up: for a queue [7, 9, 4] with 9 unplaceable, 7 takes index 0 and 4 takes
	/// index 1.
	/// </summary>
	void CombinationSoldierBatchCallBack( Queue<long> soldierIDQueue )
	{
		m_CurrentInfo.ClearCurSoldierList();

		int index = 0;
		// Taken before the loop because each Dequeue lowers Count.
		int SoldierCnt = soldierIDQueue.Count;
		List< NkSoldierInfo > Soldierlist = GetSolList();

		
		// 큐 있는거 다빼기
		for( int SolQueCnt = 0 ; SolQueCnt < SoldierCnt ; ++SolQueCnt )
		{
			long SolObjID = soldierIDQueue.Dequeue();
			
			for( int i = 0 ; i < Soldierlist.Count ; ++i )
			{
				if( Soldierlist[i].GetSolID() == SolObjID && m_CurrentInfo.IsCanSoldierBatch( Soldierlist[i]) == GAME.eCanNotBatchResult.OK )
				{
					m_CurrentInfo.SetCurSoldierList( Soldierlist[i], index );
					index++;
				}
			}
		}
	
		SolCombination_Dlg solCombinationDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOLCOMBINATION_DLG ) as SolCombination_Dlg;
		
		if ( solCombinationDlg == null )
		{
			Debug.LogError("ERROR, SolGuide_Dlg.cs, On_ClickCombination(), SolCombination_Dlg is Null");
			return;
		}
		// Closes the combination form before the redraw; if it cannot be loaded, the grid keeps
		// the new soldiers but is not redrawn.
		solCombinationDlg.Close();

		this.RefreshCurSoldierBatch();
	}
		
	private void OnClickListBox( IUIObject obj )
	{
		ItemTexture ctrl = (ItemTexture)obj;
		if ( ctrl.Container != null && ctrl.Container.Data != null )
		{
			NkSoldierInfo solinfo = (NkSoldierInfo)ctrl.Container.Data;

			// A drag starts from the list only for soldiers that can be placed now.
			if (m_CurrentInfo.IsCanSoldierBatch( solinfo ) == GAME.eCanNotBatchResult.OK)
			{
				SoldierGridSave_MovingTexture.CreateMovingTexture( solinfo );
			}
		}
	}
	
	private void OnClickBatchGrid( IUIObject obj )
	{		
		ItemTexture ctrl = (ItemTexture)obj;
		// A grid cell starts a drag for any soldier it holds; InitSoldierBatch clears data, so
		// empty cells do nothing.
		if ( ctrl.data != null )
		{
			NkSoldierInfo solinfo = (NkSoldierInfo)ctrl.data;
			
			SoldierGridSave_MovingTexture.CreateMovingTexture( solinfo );
		}
	}
	
	private void DEBUG_LOG( string strLog )
	{
	}
	#endregion
}
