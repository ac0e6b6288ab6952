/*
 * Shows the battle result records one page at a time. List requests go to KingsWarManager on init,
 * on refresh, on tab change and from the page buttons. The answer arrives in SetList, which reads
 * ui8Count result entries from the packet, fills the list rows, and records the page number and
 * the page's first and last result IDs on the manager. A row's button asks for that battle's
 * report. The All button sends up to five listed entries in one take-all packet.
 */
using UnityEngine;
using UnityForms;
using System;
using PROTOCOL;

public class KingsWar_Record_DLG : Form
{
	private Label 			m_lbTitle;

	private Toolbar			m_tbTab;
	private NewListBox	    m_nlbRecordList;
	private Box				m_Box_Page;
	private Button 			m_btNextPage;
	private Button 			m_btPrevPage;

	private Button			m_btAll;

	/// <summary>
	/// Set only from the page number in SetList's response, so the page buttons always step from
	/// the last page actually received.
	/// </summary>
	private short			m_page = 1;


#region framework
	/// <summary>
	/// Requests page 1 of the tab-0 list before the layout is loaded, so the response may arrive at
	/// any point after this.
	/// </summary>
	public override void InitializeComponent()
	{
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ( false , 1 , false );

		Form form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form , "kingsWar/DLG_KingsWarRecord" , G_ID.KINGSWARRECORD_DLG , false , true );

		ShowBlackBG(1.0f);
		SetScreenCenter();
	}	

	/// <summary>
	/// Button_Pre triggers OnClickPrev and Button_Next triggers OnClickNext. Tab 0 starts selected,
	/// which matches the false tab flag sent by InitializeComponent.
	/// </summary>
	public override void SetComponent()
	{
		m_lbTitle 		= GetControl( "Label_Title" ) as Label;
		m_lbTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3770" ) );

		m_tbTab = GetControl( "ToolBar_ToolBar" ) as Toolbar;
		m_tbTab.Control_Tab[0].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "2988" );
		m_tbTab.Control_Tab[1].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "2989" );
		m_tbTab.Control_Tab[0].ButtonClick += OnClickTab;
		m_tbTab.Control_Tab[1].ButtonClick += OnClickTab;
		m_tbTab.SetSelectTabIndex(0);

		m_nlbRecordList = GetControl( "NLB_kingswarRecord" ) as NewListBox;
		m_btNextPage	= GetControl( "Button_Pre" ) as Button;
		m_btNextPage.AddValueChangedDelegate( OnClickPrev );
		m_btPrevPage	= GetControl( "Button_Next" ) as Button;
		m_btPrevPage.AddValueChangedDelegate( OnClickNext );
		m_Box_Page		= GetControl( "Box_Page" ) as Box;

		m_btAll			= GetControl( "Button_ALL" ) as Button;
		m_btAll.AddValueChangedDelegate( OnClickAll );
	}

	/// <summary>
	/// Always asks for page 1 of the tab-0 list, whatever tab or page is showing.
	/// </summary>
	public void Refresh()
	{
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ( false , 1 , false );
	}

	/// <summary>
	/// There is no upper bound here. If the next page comes back empty, SetList ignores it and the
	/// current page stays: from page 3 it asks for page 4, and an empty answer leaves page 3 shown.
	/// </summary>
	void OnClickNext( IUIObject obj )
	{
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ( ( m_tbTab.CurrentPanel.index == 1 )?true:false , (short)(m_page + 1) , true );
	}

	void OnClickPrev( IUIObject obj )
	{
		// Page 1 is the floor, so no request is sent from it.
		if( m_page <= 1 ) return;
	
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ( ( m_tbTab.CurrentPanel.index == 1 )?true:false , (short)(m_page - 1) , false );
	}

	public void SetList( PROTOCOL.GAME.GS_KINGSWAR_BATTLE_RESULT_LIST_ACK _ACK , PROTOCOL.NkDeserializePacket kDeserializePacket )
	{
		// An empty page other than 1 is dropped, which keeps the current rows. An empty page 1
		// still clears the list.
		if( _ACK.i16Page != 1 && _ACK.ui8Count == 0 ) return;

		NoticeIconDlg.SetIcon( GAME.ICON_TYPE.KINGSWAR_RECORD , false );

		string temp = string.Empty;
		m_Box_Page.Text = _ACK.i16Page.ToString();
		m_nlbRecordList.Clear();
		m_page = _ACK.i16Page;
		// Reads one result entry per row, in sequence, from the packet.
		for( int i = 0; i < _ACK.ui8Count; i++ )
		{
			UnityForms.NewListItem item = new UnityForms.NewListItem( m_nlbRecordList.ColumnNum , true , string.Empty );
			var _result = kDeserializePacket.GetPacket<global::PROTOCOL.KINGSWAR_BATTLE_RESULT_INFO> ();
			// The manager keeps the ID of the page's first entry and, through the assignment
			// below, the ID of its last entry.
			if( i == 0 )
			{
				NrTSingleton<KingsWarManager>.Instance.m_i64FirstMilitaryResultID_By_List = _result.i64MilitaryResultID;
			}

			NrTSingleton<KingsWarManager>.Instance.m_i64LastMilitaryResultID_By_List = _result.i64MilitaryResultID;
			item.Data = _result;

			// A negative battle time leaves the date and time columns empty.
			if( _result.i64BattleTime >= 0 )
			{
				DateTime _time = PublicMethod.GetDueDate( _result.i64BattleTime );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref temp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "602" ) , "year" , _time.Year , "month" , _time.Month , "day" , _time.Day });
				item.SetListItemData( 1 , temp , null , null , null , true );

				// Each time part is padded to two digits, so 7 minutes shows as 07.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref temp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1527" ) , "hour" , string.Format("{0:00}", _time.Hour)  , "min" , string.Format("{0:00}", _time.Minute) , "sec" , string.Format("{0:00}", _time.Second) } );
				item.SetListItemData( 2 , temp , null , null , null , true );
			}

			item.SetListItemData( 3 , GetListText( _result ) , null , null , null , true );
			// The column-4 button carries the result as data for OnClickBattleResult, and column 6
			// also carries the result as its data.
			item.SetListItemData( 4 , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1088" ) , _result , OnClickBattleResult , null , true );
			item.SetListItemData( 6 , string.Empty , _result , null , null , true );
			m_nlbRecordList.Add( item );
		}

		m_nlbRecordList.RepositionItems();
	}

	void OnClickBattleResult( IUIObject obj )
	{
		var data = obj.Data as KINGSWAR_BATTLE_RESULT_INFO;

		// When the clicked control has no result data, the selected row's data is used instead,
		// and nothing is sent if neither has any.
		if( data == null )
		{	// getdata 는 fixedarray 로 구성된 item 입니다
			// 이것을 submit 으로 패킷에게 가는데 structarray 로 알아본다 그렇기 때문에 Build 가 Fault 납니다. 
			var item = m_nlbRecordList.SelectedItem; 
			if( item != null )
			{
				data = item.Data as KINGSWAR_BATTLE_RESULT_INFO;
			}

			if( data == null )
				return;
		}
			
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ(
			data.i64LegionActionID , data.ui8MilitaryUnique );
	}

	public void OnClickTab( IUIObject obj )
	{
		var tab = obj as UIPanelTab;
		// Clicking the tab that is already current does nothing. Otherwise the same page number is
		// requested for the new tab, and m_page changes only when the response arrives.
		if(( tab.panel.index == tab.panelManager.CurrentPanel.index ) ) return;

		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ( tab.panel.index == 1 ? true : false , m_page , false );

		if( tab.panel.index == 1 )
		{	// 자신 것
			m_btAll.Hide( true );
		}
		else
		{
			m_btAll.Hide( false );
		}
	}

	void OnClickAll( IUIObject obj )
	{
		var protocol = new global::PROTOCOL.GAME.GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_REQ();
		// Takes at most the first five rows and stops at the first row with no result data. Slots
		// after that are left as they were constructed.
		for( int i = 0; i < m_nlbRecordList.Count && i < 5; i++ )
		{
			var item = m_nlbRecordList.GetItem( i );
			if( item == null ) break;

			var data = item.Data as KINGSWAR_BATTLE_RESULT_INFO;
			if( data == null ) break;

			protocol.i64LegionActionID[i] = data.i64LegionActionID;
			protocol.ui8MilitaryUnique[i] = data.ui8MilitaryUnique;
		}

		SendPacket.GetInstance().SendObject( global::PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_REQ , protocol );
	}

	// 리스트 문자열
	public string GetListText( KINGSWAR_BATTLE_RESULT_INFO info )
	{
		// The move-back flag is checked first. Attack results are then split by win or loss and by
		// whether the enemy guild name is empty; for example, an attack with a loss and no guild
		// name uses key 3989 with only the castle name. Defence results always pass the guild
		// name. If no branch matches, the empty string is returned.
		string sTemp = string.Empty;
		string sGuildName		= TKString.NEWString( info.szEnemyGuildName );
		string sCastleName 		= NrTSingleton<KingsWarManager>.Instance.GetCastleName( info.i16CastleID );

		if( info.bMeveBack )
		{	// 부대 회군 공격성공
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp ,
				new object[] {NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3985" ),
					"targetname",sCastleName} );
		}
		else
		if( info.bAttack )
		{	// 성채 공격
			if( info.bWin )
			{
				if( sGuildName != string.Empty )
				{	// 행성 점령군의 반격을 막아내고 <color=red><targetname></color>의 <color=red><targetname2></color>을 점령하다.
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3983") , "targetname" , sGuildName , "targetname2" , sCastleName  } );
				}
				else
				{	// 중립지역으로  <color=red><targetname></color>을 성공적으로 점령함
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3984") , "targetname" , sCastleName } );
				}
			}
			else
			{
				if( sGuildName != string.Empty )
				{	// 부족한 점령능력으로 <color=red><targetname></color>의 <color=red><targetname2></color para=가 반격함으로 점령에 실패함.
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3986") , "targetname" , sGuildName , "targetname2" , sCastleName  } );
				}
				else
				{	// 중립지역  <color=red><targetname></color>의 점령에 실패함, 다시 공격해 주십시오.
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3989") , "targetname" , sCastleName } );
				}
			}
		}
		else
		if( info.bAttack == false )
		{
			// A defence win keeps the castle (key 3988). A defence loss means the castle was taken
			// (key 3987).
			if( info.bWin )
			{	// 행성 점령군이 <color=red><targetname></color>의 <color=red><targetname2></color>을 공격했지만 점령기지가 버텨냅니다.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3988") , "targetname" , sGuildName , "targetname2" , sCastleName  } );
			}
			else
			{	// 행성 점령군이 <color=red><targetname></color>의 <color=red><targetname2></color>을 공격하여 점령했습니다.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTemp , new object[]{ NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3987") , "targetname" , sGuildName , "targetname2" , sCastleName } );
			}
		}

		return sTemp;
	}
#endregion
}
