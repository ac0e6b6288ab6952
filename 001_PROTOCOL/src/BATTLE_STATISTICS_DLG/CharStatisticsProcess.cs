/*
 * Shows hero usage statistics for one battle room type at a time. RefreshRoomDDL fills the owner's
 * shared room dropdown and resets the room. Refresh clears the panel and requests data for the
 * current room. InitStatisticsUI takes the returned rows and rebuilds the list, then selects the
 * first hero. Row clicks and the selected data drive the 3D model, the name label and the costume
 * and preview buttons. m_eCurrentShowRoom and m_SelectedKindData are the state that these steps
 * share.
 */
using System;
using System.Collections.Generic;
using GameMessage;
using GAME;
using PROTOCOL;
using UnityForms;
using UnityEngine;

namespace BATTLE_STATISTICS_DLG
{
	public class CharStatisticsProcess
	{
		BattleStatisticsDlg			m_Owner;
		public eBATTLE_ROOMTYPE 	m_eCurrentShowRoom;
		/// <summary>
		/// Maps each room type offered in the dropdown to the interface text key of its label.
		/// </summary>
		public Dictionary<eBATTLE_ROOMTYPE, string>						m_dicRoomCharStatistics;
		/// <summary>
		/// Denominator for each row's usage percentage, taken from the last InitStatisticsUI call.
		/// </summary>
		long														m_iCharUseTotalCount;
		List<BATTLE_CHARKIND_STATISTICS>							m_dataList;
		/// <summary>
		/// Row last shown in the detail panel; used to skip repeat clicks and cleared by
		/// ClearStatisticUI.
		/// </summary>
		BATTLE_CHARKIND_STATISTICS									m_SelectedKindData;
		public Char3DProcess m_3DCharProcessor;
		
		/// <summary>
		/// The character-statistics room is always offered. Each other room is added only when its
		/// ContentsLimitManager check allows it, so the dropdown can hold from one to eight
		/// entries.
		/// </summary>
		public CharStatisticsProcess(BattleStatisticsDlg owner)
		{
			m_Owner = owner;
			m_dicRoomCharStatistics = new Dictionary<eBATTLE_ROOMTYPE, string>();
			m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_CHARSTATISTICS, "4391" );
			if( !NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena() )
			{
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_NEWARENA, "4229" );
			}
			m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_BUDOKAI, "630" );
				
			if( NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn() )
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_MYTHRAID, "3151" );
			if(!NrTSingleton<ContentsLimitManager>.Instance.IsKingsWarLimit())
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_KINGSWAR, "3768" );
			if( !NrTSingleton<ContentsLimitManager>.Instance.IsMineLimit() )
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_MINE, "1361" );
			if( !NrTSingleton<ContentsLimitManager>.Instance.IsLimitInfiBattle() )
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_INFI, "2218" );
			if( !NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum() )
			{
				m_dicRoomCharStatistics.Add( eBATTLE_ROOMTYPE.BATTLE_ROOM_TOURNAMENT, "436" );
			}

			m_3DCharProcessor = new Char3DProcess(owner);
		}



		#region [ 외부 접근용 프로퍼티]
		public BATTLE_CHARKIND_STATISTICS SelectedKindData
		{
			get { return m_SelectedKindData; }
			private set {}
		}
		#endregion

		#region [ Public 함수 ]
		/// <summary>
		/// Rows for any room other than the one now shown are ignored, so a reply that arrives
		/// after the user switched rooms cannot overwrite the list.
		/// </summary>
		public void InitStatisticsUI( int iBattleRoomType, long iTotalUseCount, List<BATTLE_CHARKIND_STATISTICS> dataList )
		{
			if( iBattleRoomType != (int)m_eCurrentShowRoom )
				return;

			m_3DCharProcessor.VisibleChar(true);

			m_iCharUseTotalCount = iTotalUseCount;
			m_dataList = dataList;
			if(m_dataList != null)
			{
				// Find returns only the first row whose kind equals the BATCH_LIMIT_SOL_KIND
				// constant, so at most one such row is removed. The removal changes the caller's
				// list, which is kept as m_dataList.
				int i32BatchLimitSolKind = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATCH_LIMIT_SOL_KIND);
				BATTLE_CHARKIND_STATISTICS tempHero = m_dataList.Find((Lhs) => Lhs.i32CharKind == i32BatchLimitSolKind);

				if (tempHero != null)
					m_dataList.Remove(tempHero);
			}
			RefreshListBox();
		}
		/// <summary>
		/// Clearing comes first so the old hero, name and buttons are gone while the new request
		/// for m_eCurrentShowRoom is pending.
		/// </summary>
		public void Refresh()
		{
			ClearStatisticUI();

			RequestCharStatistics();
		}
		public void RefreshRoomDDL()
		{
			// The first dictionary entry added is the character-statistics room, so resetting here
			// keeps m_eCurrentShowRoom in step with the row that SetFirstItem selects.
			m_eCurrentShowRoom = eBATTLE_ROOMTYPE.BATTLE_ROOM_CHARSTATISTICS;

			m_Owner.m_ddlBattleRoomList.Clear();
			((UIScrollList)m_Owner.m_ddlBattleRoomList).AddValueChangedDelegate( new EZValueChangedDelegate(  OnChange_BattleRoomType ) );
			m_Owner.m_ddlBattleRoomList.SetViewArea( m_dicRoomCharStatistics.Count );
			foreach( var iter in m_dicRoomCharStatistics )
			{
				ListItem item = new ListItem();
				item.Key = (object)iter.Key;
				item.SetColumnStr( 0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(iter.Value) );

				m_Owner.m_ddlBattleRoomList.Add( item );
			}
			((UIScrollList)m_Owner.m_ddlBattleRoomList).RepositionItems();
			m_Owner.m_ddlBattleRoomList.SetFirstItem();
		}
		/// <summary>
		/// Toggling the myth checkbox re-requests the current room with the new hardcore flag, but
		/// only while the hero tab is active.
		/// </summary>
		public void OnClick_MythCheckBox( IUIObject obj )
		{
			if ( obj == null)
				return;

			if ( m_Owner.m_eCurrentTab != eBATTLE_STATISTICS_UI_TAB.BATTLE_STATISTICS_UI_TAB_HERO)
				return;
			
			Refresh();
		}
		// 스크롤 클릭 시 
		public void OnClick_CharStatistics( IUIObject obj )
		{
			if ( ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem == null || ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem.Data == null )
				return;

			BATTLE_CHARKIND_STATISTICS kindData = ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem.Data as BATTLE_CHARKIND_STATISTICS;
			
			// 동일한 항목 선택한 경우는 스킵 한다.
			if( null != m_SelectedKindData && null != kindData && m_SelectedKindData.i32CharKind == kindData.i32CharKind && m_SelectedKindData.i32CostumeUnique == kindData.i32CostumeUnique )
				return;

			m_SelectedKindData = kindData;

			RefreshCharInfo( kindData );
		}
		// 스크롤 UI 갱신
		public void OnScroll_CharStatistics( IUIObject obj, int index )
		{
			// Rebuilds the one row at index from m_dataList. An index past the end of the list is
			// ignored.
			if ( m_dataList.Count <= index )
				return;

			var data = m_dataList[ index ];

			if( null == data )
				return;
			
			NewListItem item = new NewListItem( m_Owner.m_nlbCharList.ColumnNum, true, "" );
			CreateCharStatisticsItem( data, index, ref item );
			item.Data = data;
			
			m_Owner.m_nlbCharList.UpdateContents( index, item );
		}

		// 미리보기
		public void OnClick_PreView(IUIObject obj)
		{
			if ( ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem == null || ( (UIScrollList)m_Owner.m_nlbCharList ).SelectedItem.Data == null )
				return;
			
			BATTLE_CHARKIND_STATISTICS kindData = ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem.Data as BATTLE_CHARKIND_STATISTICS;

			MsgBoxUI msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

			if ( null == msg )
				return;
			// kindData is handed to the message box, which passes it to MessageBox_PreviewHero if
			// the user confirms.
			msg.SetMsg( new YesDelegate( MessageBox_PreviewHero ), kindData, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3293"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "438" ), eMsgType.MB_OK_CANCEL, 2 );
			msg.Show();
		}
		#endregion 

		#region [ CALLBACK ]
		public void OnChange_BattleRoomType( IUIObject obj)
		{
			if ( m_Owner.m_eCurrentTab != eBATTLE_STATISTICS_UI_TAB.BATTLE_STATISTICS_UI_TAB_HERO)
				return;

			ListItem selectitems = m_Owner.m_ddlBattleRoomList.SelectedItem.Data as ListItem;

			if ( null == selectitems )
			{
				Debug.LogError( "ERROR, BattleStatisticsDlg.cs. OnChangeBattleRoomType(), selectitems is null" );
				return;
			}

			// RefreshRoomDDL stored the room enum as the item key.
			eBATTLE_ROOMTYPE eViewBattleRoomType = (eBATTLE_ROOMTYPE)(int)selectitems.Key;
			Debug.Log( "SelectedShowRoom : " + eViewBattleRoomType);

			// Reselecting the room already shown sends no new request.
			if ( m_eCurrentShowRoom == eViewBattleRoomType )
				return;

			m_eCurrentShowRoom = eViewBattleRoomType;
			Refresh();
		}
		public void OnClick_Costume( IUIObject obj)
		{
			if ( ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem == null || ( (UIScrollList) m_Owner.m_nlbCharList ).SelectedItem.Data == null)
				return;

			BATTLE_CHARKIND_STATISTICS kindData = ((UIScrollList) m_Owner.m_nlbCharList ).SelectedItem.Data as BATTLE_CHARKIND_STATISTICS;

			if( null == kindData )
				return;
			List<int> costumeKindList = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeKindList();
			// The costume room opens only for kinds listed in the costume table.
			if( null == costumeKindList || false == costumeKindList.Contains( kindData.i32CharKind ) )
				return;
			
			CostumeRoom_Dlg pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
			if ( null == pDlg )
				return;
			
			pDlg.InitCostumeRoom( kindData.i32CharKind );
			pDlg.Show();
			
			// The 3D hero is hidden while the costume room is open. InitStatisticsUI shows it
			// again on the next data arrival.
			m_3DCharProcessor.VisibleChar(false);
		}
		/// <summary>
		/// Bound to column 7 of each row. It opens the board dialog for that character kind and
		/// then closes the statistics dialog.
		/// </summary>
		void	OnClickListSolFace(IUIObject obj)
		{
			NrCharKindInfo kindInfo = ((IEZDragDrop)obj).Data as NrCharKindInfo;
			if(kindInfo == null)
				return;
			SolBoardDLG pdlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLBOARD_DLG) as SolBoardDLG;
			if(pdlg != null)
				pdlg.SetInfo(kindInfo.GetCharKind());
			
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.STATISTICS_DLG);
		}
		#endregion


		private void ClearStatisticUI()
		{
			((AutoSpriteControlBase)m_Owner.m_btCostume).Visible = false;
			m_Owner.m_lbCostume.Visible = false;
			((AutoSpriteControlBase)m_Owner.m_btPreview).Visible = false;
			m_Owner.m_lbPreview.Visible = false;

			m_Owner.m_lbCharName.SetFlashLabel( string.Empty );
			// A null selection makes the next row click always count as a change in
			// OnClick_CharStatistics.
			m_SelectedKindData = null;
			m_3DCharProcessor.DestroyChar();
		}
		private void RequestCharStatistics()
		{
			int iBattleRoomType = (int)m_eCurrentShowRoom;
			// The myth checkbox becomes the hardcore byte, 1 when checked and 0 otherwise.
			byte bIsHardCore = m_Owner.m_cbShowMyth.IsChecked()? (byte)1 : (byte)0;
			
			NrTSingleton<BattleKindStatisticsManager>.Instance.Request_Statistics( iBattleRoomType, bIsHardCore );
		}
		/// <summary>
		/// Fills columns 0 (usage percent), 2 (rank), 5 (portrait), 6 (colored name with costume)
		/// and 7 (click target). Rows whose kind is missing from the kind table are left blank.
		/// </summary>
		private void CreateCharStatisticsItem(BATTLE_CHARKIND_STATISTICS data, int index, ref NewListItem item)
		{
			if( null == item || null == data )
				return;

			NrCharKindInfo	pCharKindInfo	= NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( data.i32CharKind );
			if( null == pCharKindInfo )
				return;
				
			// For example, 25 uses out of 200 gives (25 / 200) * 100 = 12.5, which "N1" shows as
			// "12.5".
			float fUsePer = ( (float)data.i32Count / (float)m_iCharUseTotalCount ) * 100f;

			string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672");	// 사용 %
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp, strTemp, "Count", fUsePer.ToString("N1") );
			item.SetListItemData( 0 ,strTemp );

			strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186");	// %d 위
			// Rank is one-based: index 0 shows as rank 1.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp, strTemp, "count", (index+1).ToString() );
			item.SetListItemData( 2, strTemp );

			CostumeDrawTextureInfo drawInfo = new CostumeDrawTextureInfo();
			drawInfo.imageType = UnityForms.eCharImageType.RANK;
			drawInfo.charKind = pCharKindInfo.GetCharKind();
			drawInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath( data.i32CostumeUnique );
			item.SetListItemData( 5, drawInfo );				

			string strFormat = string.Empty;
			string strCostumeName = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeName( data.i32CostumeUnique );
			string charnameColor = NrTSingleton<UIDataManager>.Instance.GetString(NrTSingleton<CTextParser>.Instance.GetTextColor( "1106" ), pCharKindInfo.GetName());
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strFormat, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3637"), "charname", charnameColor, "costumename", strCostumeName );
			item.SetListItemData( 6, strFormat );
			
			item.SetListItemData( 7, string.Empty, pCharKindInfo, OnClickListSolFace );
		}

		private void MessageBox_PreviewHero( object a_oObject )
		{
			BATTLE_CHARKIND_STATISTICS kindData = (BATTLE_CHARKIND_STATISTICS)a_oObject;

			if( null == kindData )
				return;
			
			PROTOCOL.GAME.GS_PREVIEW_HERO_START_REQ req = new PROTOCOL.GAME.GS_PREVIEW_HERO_START_REQ();
			req.i32CharKind = kindData.i32CharKind;
			req.i32CostumeUnique = kindData.i32CostumeUnique;
			
			PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PREVIEW_HERO_START_REQ, req );
		}
		
		private void RefreshCharInfo( BATTLE_CHARKIND_STATISTICS data )
		{
			if( null == data )
				return;
			// The costume button is shown only when the row has a costume unique above zero,
			// costumes are not limited, and the CHARGRADE achievement content is open. Preview is
			// always shown.
			bool isCostumeAvaliable = ( data.i32CostumeUnique > 0 ) ? true : false;
			if(NrTSingleton<ContentsLimitManager>.Instance.IsCostumeLimit())
			{
				isCostumeAvaliable = false;
			}
			
			//업적개방되지 않았다면 의상보기 비활성.
			if( !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( ePLAYERACHIEVEMENT_CONTENTTYPE.CHARGRADE ) )
				isCostumeAvaliable = false;

			((AutoSpriteControlBase)m_Owner.m_btCostume).Visible = isCostumeAvaliable;
			m_Owner.m_lbCostume.Visible = isCostumeAvaliable;
			((AutoSpriteControlBase)m_Owner.m_btPreview).Visible = true;
			m_Owner.m_lbPreview.Visible = true;
			
			NrCharKindInfo pCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( data.i32CharKind );
			
			m_3DCharProcessor.InitChar( data );

			string strCharName = string.Empty;
			string strCostumeName = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeName( data.i32CostumeUnique );
			// The name falls back to empty when the kind is missing from the kind table.
			string charnameColor = NrTSingleton<UIDataManager>.Instance.GetString(NrTSingleton<CTextParser>.Instance.GetTextColor( "1106" ), ( null != pCharKindInfo ) ? pCharKindInfo.GetName() : string.Empty);
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strCharName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3637"), "charname", charnameColor, "costumename", strCostumeName );
			m_Owner.m_lbCharName.SetFlashLabel( strCharName );
		}
		private void RefreshListBox()
		{
			int index = 0;
			m_Owner.m_nlbCharList.Clear();
			foreach( BATTLE_CHARKIND_STATISTICS data in m_dataList )
			{
				if( null == data )
					continue;

				NewListItem item = new NewListItem( m_Owner.m_nlbCharList.ColumnNum, true, "" );
				
				// Rows past the list's reuse limit are added with only Data set.
				// OnScroll_CharStatistics fills their contents by index when they scroll into
				// view.
				if ( !m_Owner.m_nlbCharList.IsReUseListItemsExcced() )
				{
					// index advances only for rows built here, and it becomes the rank shown in
					// column 2.
					CreateCharStatisticsItem( data, index++, ref item );
				}
				
				if ( null == item )
					continue;

				item.Data = data;
				m_Owner.m_nlbCharList.Add( item );
			}
			m_Owner.m_nlbCharList.RepositionItems();

			// On a non-empty list the first hero is selected and shown at once. The selection runs
			// OnClick_CharStatistics, which keeps that hero as m_SelectedKindData.
			if( 0 < m_dataList.Count )
			{
				((UIScrollList)m_Owner.m_nlbCharList).SetSelectedItem(0);
				RefreshCharInfo(m_dataList[0]);
			}
		}
	}
}
