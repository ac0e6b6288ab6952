/*
 * Shows arena rankings in a dialog with a current-week tab and a last-week tab, paged ten ranks at
 * a time. Toggle clicks, the page buttons and the page-number input send rank requests to the game
 * server. ShowCurrentRankInfo and ShowLastWeekRankInfo take the server's data and store it in
 * mRankInfoList. They then work out the page counter, rebuild the list rows and fill the player's
 * own summary panel. In current mode, clicking a row records a practice target for the practice
 * button. The toggle and page-button handlers share one request throttle kept in mRequestTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;

public class ArenaRankDlg : Form
{
	//-------------------------------------------------------------------------------------------------------
	// Variables
	//-------------------------------------------------------------------------------------------------------

	Button mBtnPageSet							= null;
	Button mBtnPractice							= null;
	Button mBtnRewardGet						= null;
	DrawTexture mDtNotice						= null;
	NewListBox mNlbRankList						= null;
	/// <summary>
	/// Only slots 0 and 1 are filled, by InitToggle. The slot index is also stored in each toggle's
	/// data and cast straight to the rank mode, so slot order must match the mode enum's numbers.
	/// </summary>
	Toggle[] mToggleRank						= new Toggle[3];

	/// <summary>
	/// Decides which protocol type mRankInfoList holds, which notice label shows and whether row
	/// clicks and practice requests are accepted.
	/// </summary>
	private ArenaDefine.eARENA_RANKMODE mRankMode	= ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_OLD;
	/// <summary>
	/// One-based page shown in the counter. It is 0 when there are no ranks, and page 1 is the only
	/// page that gets top-three images.
	/// </summary>
	private int mCurrentPage						= 0;
	private int mMaxPage							= 0;
	/// <summary>
	/// Time of the last accepted toggle or page-button request, in PROTOCOL.PublicMethod.GetCurTime
	/// units. A new request passes only when the current time is more than one unit past it.
	/// </summary>
	private long mRequestTime						= 0;
	private PROTOCOL.GAME.ARENA_RANK_INFO mTargetInfo	= null;
	/// <summary>
	/// Holds ARENA_RANK_INFO entries after ChangeCurrentRankInfo, or ARENA_TOPRANK entries after
	/// ChangeLastWeekRankInfo, so each reader casts to the type of the last fill.
	/// </summary>
	private List<System.Object> mRankInfoList			= new List<System.Object>();

	//-------------------------------------------------------------------------------------------------------
	// System Function
	//-------------------------------------------------------------------------------------------------------

	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		fileManager.LoadFileAll( ref form, "Arena/DLG_Arena_Rank", G_ID.ARENA_RANK_DLG, true );
	}

	/// <summary>
	/// Order matters. InitStartInformation fires OnClickToggle, which needs the toggles,
	/// mBtnPractice and the notice labels. SetRewardTexture needs mBtnRewardGet and mDtNotice,
	/// which InitButton and InitDrawTexture fetch first.
	/// </summary>
	public override void SetComponent()
	{
		InitToggle();
		InitButton();
		InitNewListBox();
		InitDrawTexture();
		InitStartInformation();
		SetRewardTexture();

		SetScreenCenter();
		ShowBlackBG(1f);
		if (null != BLACK_BG)
		{
			// The backdrop's value-changed delegate is set to null, so no click handler is
			// attached to it.
			BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	//-------------------------------------------------------------------------------------------------------
	// Call Function
	//-------------------------------------------------------------------------------------------------------

	public void SetRewardTexture()
	{	
		// The reward button is enabled and the notice mark shown only while the character's
		// ArenaReward is exactly 0; any other value disables and hides both.
		bool bShow = false;
		if(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ArenaReward == 0)
		{
			bShow = true;
		}
		mBtnRewardGet.SetEnabled(bShow);
		mDtNotice.Visible = bShow;
	}

	public PROTOCOL.GAME.ARENA_RANK_INFO GetPracticeTargetInfo()
	{
		return mTargetInfo;
	}

	/// <summary>
	/// UpdatePage must run before SetCurrentRankList, because SetRankList reads mCurrentPage to
	/// decide whether rows get top-three images. Clearing mTargetInfo means a practice target must
	/// be picked again from the newly shown page.
	/// </summary>
	public void ShowCurrentRankInfo( PROTOCOL.GAME.GS_ARENA_RANK_ACK ACK, List<PROTOCOL.GAME.ARENA_RANK_INFO> RankInfoList )
	{	
		mRankMode = (ArenaDefine.eARENA_RANKMODE)ACK.ui8Type;
		mTargetInfo = null;

		UpdatePage( ACK.i32StartRank, ACK.i32LastIDX );
		ChangeCurrentRankInfo( RankInfoList );
		SetCurrentRankList();
		SetCurrentMyRank( ACK );
	}

	public void ShowLastWeekRankInfo( PROTOCOL.GAME.ARENA_TOPRANK TopRank, List<PROTOCOL.GAME.ARENA_TOPRANK> TopRankList )
	{
		mRankMode = ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_OLD;
		// Last week always shows as one page. UpdatePage(1, 10) gives current page 1 (1 % 10 is
		// not 0, so 1/10 + 1) and max page 1 (10 % 10 is 0, so 10/10).
		UpdatePage( 1, 10 );
		ChangeLastWeekRankInfo( TopRankList );
		SetLastWeekRankList();
		SetLastWeekMyRank( TopRank );
	}

	//-------------------------------------------------------------------------------------------------------
	// Set Function
	//-------------------------------------------------------------------------------------------------------

	void InitStartInformation()
	{
		// 현재 랭킹만 보여준다.
		mRankMode = ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CURRENT;
		// The mode's numeric value doubles as the toggle slot index, matching the data values set
		// in InitToggle.
		int nIndex = (int)mRankMode;

		mToggleRank[nIndex].SetToggleState( true );	
		OnClickToggle( mToggleRank[nIndex] );
	}

	void ChangeCurrentRankInfo( List<PROTOCOL.GAME.ARENA_RANK_INFO> RankInfoList )
	{
		// A null list leaves the previous entries in place, and the following SetCurrentRankList
		// redraws them.
		if( null == RankInfoList )
			return;

		mRankInfoList.Clear();

		foreach( PROTOCOL.GAME.ARENA_RANK_INFO Info in RankInfoList )
		{
			mRankInfoList.Add( Info );
		}
	}

	void ChangeLastWeekRankInfo( List<PROTOCOL.GAME.ARENA_TOPRANK> RankInfoList )
	{
		if( null == RankInfoList )
			return;

		mRankInfoList.Clear();

		foreach( PROTOCOL.GAME.ARENA_TOPRANK Info in RankInfoList )
		{
			mRankInfoList.Add( Info );
		}
	}

	void SetCurrentRankList()
	{
		mNlbRankList.Clear();

		for( int i = 0; i < mRankInfoList.Count; ++i )
		{		
			PROTOCOL.GAME.ARENA_RANK_INFO Info = mRankInfoList[i] as PROTOCOL.GAME.ARENA_RANK_INFO;			
			// Each row's Data is the person ID boxed as an object. OnClickRankItem casts it back
			// to long to find the practice target.
			SetRankList( i, Info.strName, Info.i32Point, Info.i32Grade, Info.i32Rank, Info.i32GradeLastRank, Info.i32BattleWinCount, Info.i32BattleTotalCount, Info.szWorldName, Info.i64PersonID );
		}

		mNlbRankList.RepositionItems();
	}

	void SetLastWeekRankList()
	{
		mNlbRankList.Clear();

		for( int i = 0; i < mRankInfoList.Count; ++i )
		{
			PROTOCOL.GAME.ARENA_TOPRANK Info = mRankInfoList[i] as PROTOCOL.GAME.ARENA_TOPRANK;
			// 서버 정보는 없다.
			char[] szServerName = new char[10];
			// Last-week rows pass LastRank 0, so non-master rows leave the rank column empty. Data
			// is null, so clicking these rows is ignored by OnClickRankItem.
			SetRankList( i, Info.szCharName, Info.i32Point, Info.i32Grade, Info.i32GradeRank, 0, Info.i32WinCnt, Info.i32BattleCnt, szServerName, null );
		}
		
		mNlbRankList.RepositionItems();
	}


	void SetCurrentMyRank( PROTOCOL.GAME.GS_ARENA_RANK_ACK ACK )
	{
		SetMyRank( ACK.myRankInfo.strName, ACK.myRankInfo.i32Grade, ACK.myRankInfo.i32Rank, ACK.myRankInfo.i32GradeLastRank, ACK.myRankInfo.i32Point,
					ACK.myRankInfo.i32BattleWinCount, ACK.myRankInfo.i32BattleTotalCount, ACK.myRankInfo.szWorldName );
	}

	void SetLastWeekMyRank( PROTOCOL.GAME.ARENA_TOPRANK ACK )
	{
		char[] szServerName = new char[10]; 
		SetMyRank( ACK.szCharName, ACK.i32Grade, ACK.i32GradeRank, 0, ACK.i32Point, ACK.i32WinCnt, ACK.i32BattleCnt, szServerName );
	}

	/// <summary>
	/// Fills the fixed "02" labels of the player's own panel. Unlike SetRankList, a non-master with
	/// LastRank 0 gets interface text "2225" instead of an empty rank.
	/// </summary>
	void SetMyRank( char[] Name, int Grade, int Rank, int LastRank, int Point, int WinCount, int TotalCount, char[] ServerName )
	{
		string strText = string.Empty;
		// 이름
		Label LB_Name = GetControl( "LB_UserName02" ) as Label;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1435" ), "charname", TKString.NEWString( Name ) );
		LB_Name.SetText( strText );
		
		// 그레이드
		DrawTexture DT_Grade = GetControl( "DT_UserGrade" ) as DrawTexture;
		// The grade table lookup supplies the texture resource for the grade icon. The same lookup
		// is used per row in SetRankList.
		ARENA_RANK_DATA arenaRankInfo = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade( Grade );
		DT_Grade.SetTexture( arenaRankInfo.RESOURCE );
		
		// 랭크 순위
		Label LB_Rank = GetControl( "LB_Rank02" ) as Label;
		// 그레이드 마스터라면 순위 %
		if( 1 == Grade )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4263" ), "count", Rank );
		}
		else
		{
			if( 0 == LastRank )
			{
				strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "2225" );
			}
			else
			{
				// Float division then truncation. For example, rank 30 with LastRank 200 gives
				// 0.15 × 100 = 15.
				int RankPercent = (int)( ( (float)Rank / (float)LastRank ) * 100 );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4262" ), "count", RankPercent );
			}
		}

		LB_Rank.SetText( strText );
		
		// 포인트
		Label LB_Point = GetControl( "LB_Point02" ) as Label;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4209" ), "userpoint", Point );
		LB_Point.SetText( strText );
		
		// 승리회수
		Label LB_Winning = GetControl( "LB_Winning_Streak02" ) as Label;
		int winningPercent = 0;
		strText = "0";
		if( TotalCount > 0 )
		{		
			// Guarded so zero battles shows 0 rather than dividing by zero. For example, 7 wins of
			// 12 gives 58.33, truncated to 58.
			winningPercent = (int)( ((float)WinCount / (float)TotalCount) * 100 );
		}
		
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "672" ), "Count", winningPercent );
		LB_Winning.SetText( strText );
		// 월드서버이름
		Label LB_Server = GetControl( "LB_ServerName02" ) as Label;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4326" ), "servername", TKString.NEWString( ServerName ) );		
		LB_Server.SetText( strText );
	}

	/// <summary>
	/// Builds one list row in fixed columns: 0 name, 1 points, 3 rank text, 4 win rate, 5 top-three
	/// image key, 9 grade image, 11 server name. Data is attached for row clicks.
	/// </summary>
	void SetRankList( int ItemIndex, char[] Name, int Point, int Grade, int Rank, int LastRank, int WinCount, int TotalCount, char[] ServerName, System.Object Data )
	{
		NewListItem item = new NewListItem( mNlbRankList.ColumnNum, true );
		
		//이름
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1435" ), "charname", TKString.NEWString( Name ) );
		item.SetListItemData( 0, strText );		
		
		// 포인트
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4209" ), "userpoint", Point );
		item.SetListItemData( 1, strText );		
		
		// 랭크순위
		// 그레이드 마스터라면 순위 %
		if( 1 == Grade )
		{
			// Grade 1 shows the absolute rank through text "4263". Other grades show rank as a
			// percentage of LastRank through "4262", and only when LastRank is non-zero.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4263" ), "count", Rank );
			item.SetListItemData( 3, strText );
		}
		else
		{
			if( 0 != LastRank )
			{
				int RankPercent = (int)( ( (float)Rank / (float)LastRank ) * 100 );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4262" ), "count", RankPercent );
				item.SetListItemData( 3, strText );
			}
		}
		
		// 승률
		int nWinningPercent = 0;
		if( TotalCount > 0 )
		{		
			nWinningPercent = (int)( ((float)WinCount / (float)TotalCount) * 100 );
		}
		
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "672" ), "Count", nWinningPercent );
		item.SetListItemData( 4, strText );

		// 상위 3명 프로필 사진
		if( ItemIndex < 3 && mCurrentPage == 1 )
		{
			// Row 0 gets rank 1's key, and so on, so only the first three rows of page 1 show the
			// top-three images.
			item.SetListItemData( 5, GetTopUserImageKey(ItemIndex+1) );
		}

		// 현재 그레이드
		ARENA_RANK_DATA arenaRankInfo = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade( Grade );
		item.SetListItemData( 9, arenaRankInfo.RESOURCE ); // 그레이드 이미지 번호

		// 서버명
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4326" ), "servername", TKString.NEWString( ServerName ) );
		item.SetListItemData( 11, strText );

		// data
		item.Data = Data;

		mNlbRankList.Add( item );
	}


	/// <summary>
	/// Builds a row for the player from local character data rather than server rank data, and
	/// inserts it among the current-week rows by rank. Celebrity mode or missing character info
	/// adds nothing.
	/// </summary>
	void InsertCurrentMyRankItem( PROTOCOL.GAME.GS_ARENA_RANK_ACK ACK )
	{
		NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo( 1 );
		if( null == userInfo )
			return;

		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == charInfo )
			return;

		if( (int)ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CELEBRITY == ACK.ui8Type )
		{
			return;
		}

		NewListItem item = new NewListItem( mNlbRankList.ColumnNum, true );
		// Item 의 타입( 홀수 짝수 격차별 ) 을 결정하여 입력하여 줌.
		int nInsertIndex = mRankInfoList.Count;

		// 내이름
		string strText = userInfo.GetCharName();
		item.SetListItemData( 0, strText );

		// 레벨
		strText = charInfo.GetLevel().ToString();
		item.SetListItemData( 1, strText );

		// 랭크순위

		strText = charInfo.Arena_Rank.ToString();

		// With a positive rank, the row goes before the first entry whose rank is equal or worse.
		// For example, with rows ranked 11 to 20 and my rank 15, it goes in at index 4. Otherwise
		// it stays at the list's end, and text "48" replaces the rank.
		if( charInfo.Arena_Rank > 0 )
		{
			for( int i = 0; i < mRankInfoList.Count; ++i )
			{		
				PROTOCOL.GAME.ARENA_RANK_INFO Info = mRankInfoList[i] as PROTOCOL.GAME.ARENA_RANK_INFO;
				if( Info.i32Rank >= charInfo.Arena_Rank )
				{
					nInsertIndex = i;
					break;
				}
			}
		}
		else
		{
			strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "48" );
		}

		item.SetListItemData( 3, strText );

		// 승률
		strText = string.Empty;
		if( charInfo.Arena_TotalCount > 0 )
		{		
			int nWinningPercent = (int)( ((float)charInfo.Arena_WinCount / (float)charInfo.Arena_TotalCount) * 100 );
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "672" ), "Count", nWinningPercent );
		}
		item.SetListItemData( 4, strText );


		// 상위 3명 프로필 사진
		if( ACK.myRankInfo.i32Grade == 1 )
		{
			// Only grade-1 players ranked 3 or better get a profile image. GetTopUserImageKey
			// returns an empty key for ranks outside 1 to 3.
			if( 3 >= ACK.myRankInfo.i32Rank )
			{
				item.SetListItemData( 5, GetTopUserImageKey(ACK.myRankInfo.i32Rank) );
			}
		}

		// data
		item.Data = userInfo.GetPersonID();

		mNlbRankList.InsertAdd( nInsertIndex, item );
		mNlbRankList.RepositionItems();
	}

	/// <summary>
	/// Maps rank 1, 2 and 3 to "Win_I_Rank03", "02" and "01", so higher ranks get higher suffixes.
	/// Any other rank gives an empty string.
	/// </summary>
	string GetTopUserImageKey( int Rank )
	{		
		string strImagePath = string.Empty;
		if( 3 >= Rank && 0 < Rank )
		{
			strImagePath = string.Format( "Win_I_Rank{0:D2}", 4-Rank );
		}
		
		return strImagePath;
	}

	void RequestCurrentRank( byte Type, int StartRank )
	{
		PROTOCOL.GAME.GS_ARENA_RANK_REQ pakage = new PROTOCOL.GAME.GS_ARENA_RANK_REQ();
		
		pakage.i8Type = Type;
		pakage.i32StartRank = StartRank;
		// Ten per request, matching the ten-per-page arithmetic in UpdatePage, OnClickPageChange
		// and CallbackPageSet.
		pakage.i32RankCount = 10;
		
		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_REQ, pakage );
	}	
	
	void RequestLastWeekRank()
	{
		NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == pMyCharInfo )
			return;
		
		PROTOCOL.GAME.GS_ARENA_REWARDINFO_REQ pakage = new PROTOCOL.GAME.GS_ARENA_REWARDINFO_REQ();
		
		pakage.i64PersonID = pMyCharInfo.m_PersonID;
		
		PROTOCOL.SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_REWARDINFO_REQ, pakage );
	}

	void UpdateNoticeLabel()
	{
		// The three labels LB_Notice01 to 03 are all hidden first, then the first is always shown.
		// The third shows for last week and the second for current week; celebrity mode shows only
		// the first.
		Label[] LabelNotice = new Label[3];
		for( int i = 0; i < LabelNotice.Length; ++i )
		{
			LabelNotice[i] = GetControl( string.Format( "LB_Notice{0:D2}", i + 1 ) ) as Label;
			LabelNotice[i].Visible = false;
		}
		
		LabelNotice[0].Visible = true;
		
		switch( mRankMode )
		{
		case ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_OLD:
			LabelNotice[2].Visible = true;
			break;
		case ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CURRENT:
			LabelNotice[1].Visible = true;
			break;
		}
	}

	void UpdateToggle()
	{
		switch( mRankMode )
		{
		case ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_OLD:
			// Practice is disabled on entering last week. Switching back to current does not
			// re-enable it; only clicking a current-week row in OnClickRankItem does.
			mBtnPractice.SetEnabled( false );
			RequestCurrentRank( (byte)ArenaDefine.eARENA_RANK_REQ_TYPE.eARENA_RANK_LASTWEEK, 1 );
			break;
		case ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CURRENT:
			RequestCurrentRank( (byte)ArenaDefine.eARENA_RANK_REQ_TYPE.eARENA_RANK_CURRENT, 1 );
			break;
		case ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CELEBRITY:
			// 명예의 전당 미사용
			break;
		}
	}

	/// <summary>
	/// Turns a start rank and total count into one-based page numbers, rounding up in groups of
	/// ten. For example, start rank 21 with 45 ranks gives page 3 of 5 (21/10 + 1 and 45/10 + 1).
	/// Start rank 10 gives page 1 because 10 % 10 is 0.
	/// </summary>
	void UpdatePage( int StartRank, int TotalCount )
	{
		// 랭크가 없다면 0 페이지로 표시
		if( TotalCount == 0 )
		{
			mCurrentPage = 0;
			mMaxPage = 0;
		}
		else
		{
			// 페이지 계산 : 랭킹은 1페이지가 1등부터
			mCurrentPage = ( (StartRank % 10) == 0 ) ? ( StartRank / 10 ) : ( StartRank / 10 ) + 1;
			mMaxPage = ( (TotalCount % 10) == 0 ) ? ( TotalCount / 10 ) : ( TotalCount / 10 ) + 1;
		}

		string strText = string.Empty;
		Label LB_Set = GetControl( "LB_Set" ) as Label;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "2226" ), "count", mCurrentPage, "maxcount", mMaxPage );
		LB_Set.SetText( strText );
	}

	void InitToggle()
	{
		string[] CtrlName = {	"Toggle_OldRank",
			"Toggle_CurrentRank" };		

		// Only the first two toggle slots are bound. The index i becomes each toggle's data and
		// later the rank mode.
		for( int i = 0 ; i < 2 ; ++i )
		{
			mToggleRank[i] = GetControl( CtrlName[i] ) as Toggle;
			mToggleRank[i].data = i;
			mToggleRank[i].AddValueChangedDelegate( OnClickToggle );	
		}
	}

	void InitButton()
	{
		Button BT_PageBack = GetControl( "Btn_PageBack" ) as Button;
		Button BT_PageNext = GetControl( "Btn_PageNext" ) as Button;
		// The button's Data holds the page step, -1 or +1, which OnClickPageChange adds to the
		// current page.
		BT_PageBack.Data = -1;
		BT_PageNext.Data = 1;
		BT_PageBack.AddValueChangedDelegate( OnClickPageChange );
		BT_PageNext.AddValueChangedDelegate( OnClickPageChange );		

		Button BT_RewardInfo = GetControl( "Btn_RewardInfo" ) as Button;
		BT_RewardInfo.AddValueChangedDelegate( OnClickRewardInfo );		

		mBtnPractice = GetControl( "Btn_Practice" ) as Button;
		mBtnPractice.AddValueChangedDelegate( OnClickPractice );

		//보상 받기.
		mBtnRewardGet = GetControl( "BT_RewardGet" ) as Button;
		mBtnRewardGet.AddValueChangedDelegate( OnClickRewardGet );

		//페이지 임의로 이동하기.
		mBtnPageSet = GetControl( "BT_Set" ) as Button;
		mBtnPageSet.AddValueChangedDelegate( OnClickPageSet );
	}

	void InitDrawTexture()
	{
		mDtNotice = GetControl( "DT_Notice" ) as DrawTexture;
		mDtNotice.Visible = false;
	}

	void InitNewListBox()
	{
		mNlbRankList = GetControl( "NLB_ArenaRankList" ) as NewListBox;
		mNlbRankList.AddValueChangedDelegate( OnClickRankItem );
	}

	//-------------------------------------------------------------------------------------------------------
	//
	// Event
	//
	//-------------------------------------------------------------------------------------------------------
	
	void OnClickToggle( IUIObject Obj )
	{
		Toggle toggle = Obj as Toggle;
		long curTime = PROTOCOL.PublicMethod.GetCurTime();
		if( true == toggle.GetToggleState() )
		{
			// A request is accepted only if more than one time unit has passed since the last
			// accepted one. Otherwise the toggle is switched back off and notify text "270" is
			// shown.
			if( curTime > (mRequestTime + 1) )
			{
				mRequestTime = PROTOCOL.PublicMethod.GetCurTime();
				mRankMode = (ArenaDefine.eARENA_RANKMODE)(int)toggle.data;
				UpdateToggle();
				UpdateNoticeLabel();
			}
			else
			{
				toggle.SetToggleState( false );
				Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "270" ), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM );
			}
		}
	}

	void OnClickPageChange( IUIObject Obj )
	{
		// Clamps the stepped page into 1 to mMaxPage. For example, going back from page 1 gives 0,
		// clamped to 1, which equals the current page, so nothing is sent. With mMaxPage 0 the
		// result is 0 and again nothing is sent.
		int nPage = (int)((IEZDragDrop)Obj).Data;
		int nSelectPage = mCurrentPage + nPage;
		nSelectPage = nSelectPage < 1 ? 1 : nSelectPage;
		nSelectPage = nSelectPage > mMaxPage ? mMaxPage : nSelectPage;

		long curTime = PROTOCOL.PublicMethod.GetCurTime();
		if( curTime > (mRequestTime + 1) )
		{		
			if( nSelectPage != mCurrentPage )
			{
				mRequestTime = PROTOCOL.PublicMethod.GetCurTime();
				// mCurrentPage is advanced here, before any reply arrives, and the start rank
				// follows from it; page 3 gives (3 - 1) × 10 + 1 = 21. The mode's numeric value is
				// sent as the request type.
				mCurrentPage = nSelectPage;
				int i32StartRank = (nSelectPage - 1) * 10 + 1;
				RequestCurrentRank( (byte)mRankMode, i32StartRank );
			}
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "270" ), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM );
		}
	}

	void OnClickRewardInfo( IUIObject Obj )
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == myCharInfo )
			return;

		// If the reward dialog cannot be loaded, no request is sent and this dialog stays open.
		// Otherwise the reward-info request goes out with param 1 and this dialog closes.
		ArenaRewardDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.ARENA_REWARD_DLG ) as ArenaRewardDlg;
		if( null == dlg )
			return;

		PROTOCOL.GAME.GS_ARENA_GET_REWARDINFO_REQ pakage = new PROTOCOL.GAME.GS_ARENA_GET_REWARDINFO_REQ();
		pakage.i64PersonID = myCharInfo.m_PersonID;
		pakage.param = 1;
		PROTOCOL.SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_GET_REWARDINFO_REQ, pakage );
		
		Close();
	}

	void OnClickPractice( IUIObject Obj )
	{
		// Practice needs the current-week mode and a target picked by OnClickRankItem since the
		// last ShowCurrentRankInfo cleared it.
		if( ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CURRENT != mRankMode )
		{
			// 현재 랭킹이 아니다.
			return;
		}

		if( null == mTargetInfo )
		{
			// 대상이 없다.
			return;
		}

		NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo( 1 );
		// 내 이름과 같다.
		if( userInfo.GetPersonID() == mTargetInfo.i64PersonID )
		{
			// 자기자신
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1083" ), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM );
			return;
		}

		PROTOCOL.GAME.GS_ARENA_PRACTICE_START_REQ pakage = new PROTOCOL.GAME.GS_ARENA_PRACTICE_START_REQ();

		// The target's world type is copied into the packet's fixed char buffer along with its
		// person ID, and the rank field is sent as 0.
		TKString.StringChar( TKString.NEWString( mTargetInfo.szWorldType ), ref pakage.szWorldType );
		pakage.i64TargetPersonID = mTargetInfo.i64PersonID;
		pakage.i32Rank = 0;

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_PRACTICE_START_REQ, pakage );
	}

	void OnClickRewardGet( IUIObject Obj )
	{
		// Loads the rank reward dialog only when GetForm finds none open, so repeated clicks do
		// not load it again.
		ArenaRankRewardDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.ARENA_RANK_REWARD_DLG ) as ArenaRankRewardDlg;
		if( null == dlg )
		{
			NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.ARENA_RANK_REWARD_DLG );
		}
	}

	void OnClickRankItem( IUIObject Obj )
	{
		if( ArenaDefine.eARENA_RANKMODE.ARENA_RANKMODE_CURRENT != mRankMode )
		{
			return;
		}

		if( null == mNlbRankList.SelectedItem || null == mNlbRankList.SelectedItem.Data )
			return;

		// Row Data holds a boxed long person ID, set only for current-week rows. An ID of 0 or
		// missing player info is ignored.
		long PlayerPersonID = (long)mNlbRankList.SelectedItem.Data;
		NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo( 1 );
		if( PlayerPersonID != 0 && null != userInfo )
		{
			mBtnPractice.SetEnabled( true );
			for( int i = 0; i < mRankInfoList.Count; ++i )
			{		
				PROTOCOL.GAME.ARENA_RANK_INFO Info = mRankInfoList[i] as PROTOCOL.GAME.ARENA_RANK_INFO;
				// Looks the clicked ID up in the stored entries. If no entry matches, mTargetInfo
				// keeps its previous value, though the practice button is still enabled.
				if( PlayerPersonID == Info.i64PersonID )
				{
					mTargetInfo = Info;
					break;
				}
			}
		}
	}

	void OnClickPageSet( IUIObject Obj )
	{
		InputNumberDlg pkInputForm = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.INPUTNUMBER_DLG ) as InputNumberDlg;

		pkInputForm.SetCallback( CallbackPageSet, null, CallbackClosePageSet, null );
		// The input is bounded to 1 through mMaxPage and starts at the current page.
		pkInputForm.SetMinMax( 1, (long)mMaxPage );
		pkInputForm.SetNum( mCurrentPage );
	}

	void CallbackPageSet( InputNumberDlg InputForm, System.Object OwnerObject )
	{
		long nSetPage = InputForm.GetNum();
		if( 1 > nSetPage )
		{
			nSetPage = 1;
		}

		NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.INPUTNUMBER_DLG );

		// Values below 1 are raised to 1 and values above mMaxPage lowered to it. Unlike
		// OnClickPageChange, this path has no throttle and leaves mCurrentPage unchanged until
		// ShowCurrentRankInfo runs UpdatePage.
		long nSelectPage = nSetPage > mMaxPage ? mMaxPage : nSetPage;
		if( nSelectPage != mCurrentPage )
		{		
			int i32StartRank = (int)(nSelectPage - 1) * 10 + 1;
			RequestCurrentRank( (byte)mRankMode, i32StartRank );
		}
	}

	void CallbackClosePageSet( InputNumberDlg InputForm, System.Object OwnerObject )
	{
		// Closing the input without confirming only closes the form; no page is requested.
		NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.INPUTNUMBER_DLG );
	}
}
