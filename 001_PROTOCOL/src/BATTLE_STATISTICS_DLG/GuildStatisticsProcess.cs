/*
 * Shows guild rankings in the battle statistics dialog. Init refills the owner's shared dropdown
 * with two guild views, resets the view to the arena guild list and sends a request. InitGuildUI
 * rebuilds the guild list from the returned rows. OnScroll_GuildStatistics refills single rows as
 * they scroll into view. Handlers check the current tab, so events from the shared dropdown are
 * ignored while another tab is active.
 */
using System.Collections.Generic;
using UnityForms;
using UnityEngine;
using GameMessage;
using PROTOCOL;
using GAME;

namespace BATTLE_STATISTICS_DLG
{
	public class GuildStatisticsProcess
	{
		BattleStatisticsDlg			m_Owner;
		private eSTATISTICE_GUILD_UI								m_eCurrentGuildStatistics;
		/// <summary>
		/// Maps each guild view to the interface text key of its dropdown label.
		/// </summary>
		private Dictionary<eSTATISTICE_GUILD_UI, string>			m_dicGuildStatistics;
		private List<NEWGUILD_LIST_INFO>				m_GuildList;

		public GuildStatisticsProcess( BattleStatisticsDlg owner )
		{
			m_Owner = owner;
			m_dicGuildStatistics = new Dictionary <eSTATISTICE_GUILD_UI, string>();
			m_dicGuildStatistics.Add( eSTATISTICE_GUILD_UI.SGUILD_ARENA, "2974" );	// 투기장 등록 길드
			m_dicGuildStatistics.Add( eSTATISTICE_GUILD_UI.SGUILD_ARENA_WIN, "2985" );	// 투기장 승패 랭킹
		}

		#region [ Public 함수 ]
		public void Init()
		{
			RefreshGuildListDDL();

			RequestGuildStatisticsInfo();
		}
		/// <summary>
		/// The list is cleared before the null check, so a null reply leaves it empty and keeps the
		/// previous m_GuildList for scrolling. bIsWarGuild is not used here.
		/// </summary>
		public void InitGuildUI( List<NEWGUILD_LIST_INFO> guildList, bool bIsWarGuild)
		{
			if( eBATTLE_STATISTICS_UI_TAB.BATTLE_STATISTICS_UI_TAB_GUILD != m_Owner.m_eCurrentTab )
				return;

			m_Owner.m_nlbGuildList.Clear();
			if(guildList == null)
				return;
			m_GuildList = guildList;
			RefreshListBox();
		}
		#endregion

		#region [ CALLBACK ]
		public void OnChange_StatisticsGuild( IUIObject obj)
		{
			if ( m_Owner.m_eCurrentTab != eBATTLE_STATISTICS_UI_TAB.BATTLE_STATISTICS_UI_TAB_GUILD )
				return;

			ListItem selectitems = m_Owner.m_ddlBattleRoomList.SelectedItem.Data as ListItem;

			if ( null == selectitems )
			{
				Debug.LogError( "ERROR, GuildStatisticsProcess.cs. OnChange_StatisticsGuild(), selectitems is null" );
				return;
			}

			// The enum was stored as the item key by RefreshGuildListDDL.
			eSTATISTICE_GUILD_UI viewTyp = (eSTATISTICE_GUILD_UI)(int)selectitems.Key;
			Debug.Log( "selectedGuildUI : " + viewTyp);

			// Reselecting the current view sends no new request.
			if ( m_eCurrentGuildStatistics == viewTyp )
				return;

			m_eCurrentGuildStatistics = viewTyp;

			RequestGuildStatisticsInfo();
		}
		// 스크롤 UI 갱신
		public void OnScroll_GuildStatistics( IUIObject obj, int index )
		{
			// Rebuilds only the row at index. An index past the end of m_GuildList is ignored.
			if ( m_GuildList.Count <= index )
				return;

			NEWGUILD_LIST_INFO data = m_GuildList[ index ];

			if( null == data )
				return;
			
			NewListItem item = new NewListItem( m_Owner.m_nlbGuildList.ColumnNum, true, "" );
			CreateGuildItem( ref item, data );
			item.Data = data;
			
			m_Owner.m_nlbGuildList.UpdateContents( index, item );
		}
		#endregion


		private void RefreshGuildListDDL()
		{
			// The view is reset before SetFirstItem so the stored view matches the first dropdown
			// row, SGUILD_ARENA.
			m_eCurrentGuildStatistics = eSTATISTICE_GUILD_UI.SGUILD_ARENA;

			m_Owner.m_ddlBattleRoomList.Clear();
			((UIScrollList)m_Owner.m_ddlBattleRoomList).AddValueChangedDelegate( new EZValueChangedDelegate(  OnChange_StatisticsGuild ) );
			m_Owner.m_ddlBattleRoomList.SetViewArea( m_dicGuildStatistics.Count );
			foreach( var iter in m_dicGuildStatistics )
			{
				ListItem item = new ListItem();
				item.Key = (object)iter.Key;
				item.SetColumnStr( 0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(iter.Value) );

				m_Owner.m_ddlBattleRoomList.Add( item );
			}
			((UIScrollList)m_Owner.m_ddlBattleRoomList).RepositionItems();
			m_Owner.m_ddlBattleRoomList.SetFirstItem();
		}
		private void RefreshListBox()
		{			
			m_Owner.m_nlbGuildList.Clear();
			foreach( NEWGUILD_LIST_INFO tempGuildInfo in m_GuildList )
			{
				NewListItem item = new NewListItem( m_Owner.m_nlbGuildList.ColumnNum, true, "" );
				// Past the reuse limit, rows are added blank, without Data.
				// OnScroll_GuildStatistics fills them later by index.
				if  ( !m_Owner.m_nlbGuildList.IsReUseListItemsExcced() )
				{
					CreateGuildItem( ref item, tempGuildInfo );
				}
				
				if ( null == item )
					continue;

				m_Owner.m_nlbGuildList.Add( item );
			}
			m_Owner.m_nlbGuildList.RepositionItems();
		}

		private void RequestGuildStatisticsInfo()
		{			
			bool bIsWarGuild = false;
			// The request flag is true only for SGUILD_ARENA. SGUILD_ARENA_WIN and any other value
			// send false.
			switch(m_eCurrentGuildStatistics)
			{
				case eSTATISTICE_GUILD_UI.SGUILD_ARENA:				//투기장 일반
					{
						bIsWarGuild = ( m_eCurrentGuildStatistics == eSTATISTICE_GUILD_UI.SGUILD_ARENA ) ? true : false;
					}break;
				case eSTATISTICE_GUILD_UI.SGUILD_ARENA_WIN:			//투기장 승패
					{
					}break;
				default: break;
			}
			NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_NEWGUILD_STATISTICS_LIST_REQ( bIsWarGuild );
		}
		private void CreateGuildItem(ref NewListItem item, NEWGUILD_LIST_INFO data)
		{
			if( null == item )
				return;

			if( null == data)
				return;

			item.Data = data;

			// 순위
			string rank = data.i16Rank.ToString();
			// A rank of zero or below shows the interface text for "none" instead of a number.
			if (data.i16Rank <= 0)
				rank = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225"); // 없음
			item.SetListItemData( 1, rank );
			
			// 길드 이름
			item.SetListItemData( 2, data.NameInfo.GetUIGuildName());
			
			// 길드 포인트
			item.SetListItemData( 3, ANNUALIZED.Convert(data.i32Point) );

			// 길드 인원
			string guildUser = string.Empty;
			string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1808");	// {%count1}/{%count2}
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref guildUser, strTemp, "count1", data.i16CurGuildNum, "count2", data.i16MaxGuildNum );
			item.SetListItemData( 4, guildUser );
			
			// 길드마스터 이름
			item.SetListItemData( 5, TKString.NEWString(data.strMasterName) );

			// 길드마크
			switch( data.i16Rank )
			{
				case 1:						item.SetListItemData( 6, "Win_I_Rank03" );break;
				case 2:						item.SetListItemData( 6, "Win_I_Rank02" );break;
				case 3:						item.SetListItemData( 6, "Win_I_Rank01" );break;
				default:					item.SetListItemData( 6, false );break;
			}

			// 길드레벨
			item.SetListItemData( 7, data.i16Level.ToString() );
			
			// 성
			string strTemp1 = string.Empty;
			string strTemp2 = string.Empty;
			// An agit level of 0 shows the "none" text. Any other level is put into the "Lv.
			// {%level}" format.
			if( data.i16AgitLevel == 0)
			{
				strTemp2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2774");	// 없음
			}
			else
			{
				strTemp1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1436");	// Lv. {%level}
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp2, strTemp1, "level", data.i16AgitLevel);
			}
			item.SetListItemData( 8, strTemp2 );
						
			// 인원 초과 표시
			item.SetListItemData( 15, false );
		}

		// 우클릭 메뉴
		void ClickRightMenu( IUIObject obj )
		{
			// On web the open menu is always closed and a new one is built. Elsewhere, a click
			// while a menu is open only closes it, so the click acts as a toggle.
			if( NrTSingleton<NrPlatform>.Instance.IsWeb )
				NrTSingleton<CRightClickMenu>.Instance.CloseUI( CRightClickMenu.CLOSEOPTION.CLICK );
			else
			{
				if ( NrTSingleton<CRightClickMenu>.Instance.IsOpen() )
				{
					TsLog.Log( "CloseUI(CRightClickMenu.CLOSEOPTION.CLICK" );
					NrTSingleton<CRightClickMenu>.Instance.CloseUI( CRightClickMenu.CLOSEOPTION.CLICK );
					return;
				}
			}

			bool isMake = false;

			if ( null == obj || null == ((IEZDragDrop)obj).Data )
				return;

			NEWGUILD_LIST_INFO data = ((IEZDragDrop)obj).Data as NEWGUILD_LIST_INFO;

			if ( null == data )
				return;

			// Rows without a valid master person ID are logged and get no menu.
			if ( data.i64MasterPersonID <= 0 )
			{
				TsLog.LogError( "StatisticeGuild MasterPersonID == 0 :: GuildID -> {0} MasterName -> {1}", data.NameInfo.i64GuildID, new string( data.strMasterName ) );
				return;
			}

			NrCharBase ownerNkChar = NrTSingleton<NkCharManager>.Instance.GetChar( 1 );

			// No menu is made for the player's own guild master entry. GetChar(1) is the owning
			// player's character.
			if ( ownerNkChar.GetPersonID() == data.i64MasterPersonID )
				return;

			isMake = NrTSingleton<CRightClickMenu>.Instance.CreateUI( data.i64MasterPersonID, 0, new string( data.strMasterName ), CRightClickMenu.KIND.RANK_CLICK, CRightClickMenu.TYPE.SIMPLE_SECTION_1, false );

			UnityForms.Button btn = obj as UnityForms.Button;

			if ( null != btn && isMake )
			{
				// The menu rectangle takes the width of m_nlbFightPower and a fixed height of 28.
				// It is placed at that list's position plus the button's local offset, with the y
				// offset negated.
				float fsizeX = ( (UIScrollList) m_Owner.m_nlbFightPower ).GetSize().x;
				float fsizeY = 28f;

				float fposX = ( (UIScrollList) m_Owner.m_nlbFightPower ).GetLocation().x + ( (UnityEngine.Component) btn ).gameObject.transform.localPosition.x;
				float fposY = ( (UIScrollList) m_Owner.m_nlbFightPower ).GetLocationY() + -( (UnityEngine.Component) btn ).gameObject.transform.localPosition.y;

				UnityEngine.Rect BtnSize = new UnityEngine.Rect( fposX, fposY, fsizeX, fsizeY );

				NrTSingleton<CRightClickMenu>.Instance.SetWindowRect( BtnSize );

			}
		}
	}
}
