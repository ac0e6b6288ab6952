/*
 * Handles server packets for the king's war and the market. Each handler reads a fixed header with
 * GetPacket, then reads as many trailing records as the header's counts give, in the same order as
 * they sit in the stream. Results are passed on to open dialogs, to the KingsWarManager singleton,
 * to the system message bar or chat, and for market trades to the player's money and inventory.
 * Dialogs fetched with GetForm are only updated if they are already open, while LoadForm is used
 * where the handler must show a dialog. Several handlers also send a follow-up request for money
 * or a market list.
 */
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{		
		/// <summary>
		/// Either starts the first attack straight away or fills the legion detail dialog with the
		/// legion's users and mercenaries, depending on bShowMode, the open battle dialog and the
		/// guild id.
		/// </summary>
		public static void GS_KINGSWAR_MILITARY_SOLINFO_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_MILITARY_SOLINFO_ACK packet = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_MILITARY_SOLINFO_ACK >();

			// Mode 0 only leaves early when the battle dialog is open and the user list is empty.
			// With users present or no battle dialog, it falls through and shows the detail dialog
			// like the other modes.
			if( packet.bShowMode == ( byte )0x00 )
			{
				KingsWar_Battle_DLG kBattleDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_BATTLE_DLG ) as KingsWar_Battle_DLG;

				if( kBattleDlg != null && 0 >= packet.i32UserListCount )
				{
					// 첫 출전이므로 바로 공격한다.
					kBattleDlg.AttackFirstMilitary();
					return;
				}
			}
			else if( 0 >= packet.i64GuildID )
			{
				string szStr = string.Empty;

				if( packet.bShowMode == 0x01 )
				{
					szStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1003" );
				}

				if( packet.bShowMode == 0x02 )
				{
					szStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1036" );
				}

				Main_UI_SystemMessage.ADDMessage( szStr , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				return;
			}
		
			KingsWar_SearchDetailInfo_DLG kSearchDetailDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.KINGSWAR_SEARCHDETAIL_DLG ) as KingsWar_SearchDetailInfo_DLG;
			// LoadForm may still give null. Returning here leaves the trailing user and mercenary
			// records unread in this packet.
			if( null == kSearchDetailDlg )
				return;

			// Init runs before SetLegionInfo and the Add calls, so the dialog starts empty before
			// this packet's data is added.
			kSearchDetailDlg.Init();
			kSearchDetailDlg.SetLegionInfo( packet );

			// 길드 정보 세팅.
			for( int i = 0; i < packet.i32UserListCount; ++i )
			{
				KINGSWAR_MILITARY_USERINFO UserInfo = kDeserializePacket.GetPacket< KINGSWAR_MILITARY_USERINFO >();
				kSearchDetailDlg.AddUserInfo( UserInfo );
			}

			// 용병 정보 세팅.
			for( int i = 0; i < packet.i32SolListCount; ++i )
			{
				KINGSWAR_MILITARY_SOLINFO SolInfo = kDeserializePacket.GetPacket< KINGSWAR_MILITARY_SOLINFO >();
				kSearchDetailDlg.AddSolInfo( SolInfo );
			}

			// This runs once, after every user has been added, so the icon update sees the full
			// list.
			kSearchDetailDlg.SetUserIconTexture( -1 );
		}
		
		/// <summary>
		/// Reports the result of setting a respect entry and records it locally on success. On
		/// failure, the result code is handed to KingsWarErrMessage.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_RESPECT_SET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_SET_ACK GSKingsWarResPectSetAck = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_SET_ACK >();
			string message = string.Empty;
			string tempstr = string.Empty;
			if( GSKingsWarResPectSetAck.i32Result == 0 )
			{
				// A start time above zero picks the notify text with the king's name filled into
				// "targetname". A start time of zero or less picks a text with no parameters.
				if( GSKingsWarResPectSetAck.i64StartTime > 0 )
				{
					tempstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "976" );

					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref message ,
					                                                 tempstr,
					                                                 "targetname",
					                                                 GSKingsWarResPectSetAck.szKingName.NEWString() );
				}
				else
				{
					message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "977" );
					
				}

				Main_UI_SystemMessage.ADDMessage( message , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				// AddRespectInfo gets the type and start time on every success, including when the
				// start time is zero or less.
				NrTSingleton<KingsWarManager>.Instance.AddRespectInfo( GSKingsWarResPectSetAck.i8Type , GSKingsWarResPectSetAck.i64StartTime );
			}
			else
			{
				KingsWarErrMessage( GSKingsWarResPectSetAck.i32Result , string.Empty );
			}
			
		}
		
		public static void GS_KINGSWAR_REWARD_RESPECT_INIT_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_INIT_NFY GSKingsWarResPectInitNfy = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_INIT_NFY >();
			// Respect info is cleared only when the result is 0. Any other result leaves the
			// stored entries as they are.
			if( GSKingsWarResPectInitNfy.i32Result == 0 )
			{
				NrTSingleton<KingsWarManager>.Instance.ClearAllRespectInfo();
			}
		}
		
		public static void GS_KINGSWAR_REWARD_RESPECT_GET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_GET_ACK GSKingswarRewardRespectGetAck = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_RESPECT_GET_ACK >();
			// Only results -1 and -2 produce a notice. Every other value, 0 included, is ignored
			// here.
			switch( GSKingswarRewardRespectGetAck.i32Result )
			{
			case -1 : Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "979" ) , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE ); break;
			case -2 : Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1006" ) , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE ); break;
			}
			
		}
		
		/// <summary>
		/// Stores the winning guild's id, guild name and king name. It then appends one respect
		/// entry for each trailing record.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_KING_INFO_GET_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_KING_INFO_GET_NFY GSKingsWarRewardKingInfoGetNfy = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_KING_INFO_GET_NFY >();
			// The king name stored here is what the appoint-rank handler later reads back through
			// GetWinGuildInfo when it builds its message.
			NrTSingleton<KingsWarManager>.Instance.SetWinGuildInfo( GSKingsWarRewardKingInfoGetNfy.i64WinGuildID ,
			                                                       GSKingsWarRewardKingInfoGetNfy.szKingGuildName.NEWString() ,
			                                                       GSKingsWarRewardKingInfoGetNfy.szKingName.NEWString() );
			
			for( int i = 0; i < GSKingsWarRewardKingInfoGetNfy.i32RespectInfoCount; ++i )
			{
				KINGSWAR_REWARD_RESPECT_INFO info = kDeserializePacket.GetPacket< KINGSWAR_REWARD_RESPECT_INFO >();
				NrTSingleton<KingsWarManager>.Instance.AddRespectInfo( info.i8Type , info.i64StartTime );
			}
		}
		
		/// <summary>
		/// Fills the battle result dialog, loading it if needed, with the summary, the mercenary
		/// rows and the contribution-rank rows, in that order.
		/// </summary>
		public static void GS_KINGSWAR_BATTLE_RESULT_REPORT_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_BATTLE_RESULT_REPORT_ACK packet = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_BATTLE_RESULT_REPORT_ACK >();

			KingsWar_Battle_Result_DLG kResultDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.KINGSWA_BATTLE_RESULT_DLG ) as KingsWar_Battle_Result_DLG;
			if( null == kResultDlg )
				return;

			kResultDlg.SetResult( packet );

			// 용병 정보 받기
			for( int i = 0; i < packet.i32SolCount; i++ )
			{
				PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER sol_info = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER >();
				kResultDlg.AddSolData( sol_info );
			}

			// Repositioning comes after the last AddSolData, so the list is laid out once over all
			// rows. The rank list below follows the same pattern.
			kResultDlg.SetSolListReposition();

			for( int i = 0; i < packet.i32ConRankUserInfoCount; i++ )
			{
				KINGSWAR_REPORT_CONTRANK_USER_INFO user_info = kDeserializePacket.GetPacket< KINGSWAR_REPORT_CONTRANK_USER_INFO >();
				kResultDlg.AddRank( user_info );
			}
			
			kResultDlg.SetRankListReposition();
		}
		
		/// <summary>
		/// Shows the outcome of putting an item into a legion military slot. It updates the detail
		/// dialog if that dialog is open.
		/// </summary>
		public static void GS_LEGION_MILITARY_ITEM_SET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_LEGION_MILITARY_ITEM_SET_ACK GSLegionMilitaryItemSetAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_LEGION_MILITARY_ITEM_SET_ACK >();

			// A non-zero result stops here, before the dialog or any notice is touched.
			if( 0 != GSLegionMilitaryItemSetAck.i32Result )
			{
				KingsWarErrMessage( GSLegionMilitaryItemSetAck.i32Result , string.Empty );
				return;
			}


			KingsWar_SearchDetailInfo_DLG kSearchInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_SEARCHDETAIL_DLG ) as KingsWar_SearchDetailInfo_DLG;
			if( null != kSearchInfoDlg )
			{
				kSearchInfoDlg.SetMilitaryItem( GSLegionMilitaryItemSetAck.i64LegionID ,
				                               GSLegionMilitaryItemSetAck.uiMilitaryUnique,
				                               GSLegionMilitaryItemSetAck.i32SlotNum,
				                               GSLegionMilitaryItemSetAck.i32ItemUnique,
				                               GSLegionMilitaryItemSetAck.i32ItemNum );
			}

			// A positive item count fills "itemname" and "count" into the notify text. For
			// example, an ack with count 3 shows that item's name and 3. A count of zero or less
			// shows a fixed text instead.
			if( 0 < GSLegionMilitaryItemSetAck.i32ItemNum )
			{
				string str = string.Empty;

				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref str ,
				               									 NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( ( 1000 ).ToString() ),
				               									 "itemname",
				               									 NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( GSLegionMilitaryItemSetAck.i32ItemUnique ),
				               									 "count",
				               									 GSLegionMilitaryItemSetAck.i32ItemNum );

				Main_UI_SystemMessage.ADDMessage( str , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1020" ) , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
			}
		}
		
		/// <summary>
		/// Builds the appointed-rank list from one or more packets and then refreshes the
		/// achievement dialog if it is open.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_APPOINT_LIST_GET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_LIST_GET_ACK GSKingswarRewardAppointListGetAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_LIST_GET_ACK >();

			// With bStart false the records are appended to what earlier packets stored. A list
			// split over several packets therefore builds up until the next packet with bStart
			// true.
			if( true == GSKingswarRewardAppointListGetAck.bStart )
			{
				// 시작 이라면 기존 정보를 날린다.
				NrTSingleton<KingsWarManager>.Instance.ClearAppointRankInfo();
			}

			for( int i = 0; i < GSKingswarRewardAppointListGetAck.i32Count; ++i )
			{
				KINGSWAR_REWARD_APPOINT_RANK_INFO RankInfo = kDeserializePacket.GetPacket< KINGSWAR_REWARD_APPOINT_RANK_INFO >();
				NrTSingleton<KingsWarManager>.Instance.AddAppointRankUser( RankInfo );
			}
			
			AchieveMent_Main_DLG kRankDLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.ACHIEVE_MAIN_DLG ) as AchieveMent_Main_DLG;
			if( null != kRankDLG )
				kRankDLG.RefreshData();
		}
		
		/// <summary>
		/// Handles the result of appointing a user to a rank. Only result 0 carries a trailing rank
		/// record. Results -2, -3 and -4 each show their own notice, and any other result does
		/// nothing.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_APPOINT_RANK_SET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_RANK_SET_ACK GSKingswarRewardAppointRankSetAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_RANK_SET_ACK >();
			
			string strMsg = string.Empty;
			string strTemp = string.Empty;

			switch( GSKingswarRewardAppointRankSetAck.i32Result )
			{
			case 0 :
				// This record is read only in the success case. The other cases must not read it,
				// because they carry no trailing record.
				KINGSWAR_REWARD_APPOINT_RANK_INFO RankInfo = kDeserializePacket.GetPacket< KINGSWAR_REWARD_APPOINT_RANK_INFO >();
				NrTSingleton<KingsWarManager>.Instance.AddAppointRankUser( RankInfo ); // 관직 정보에 추가해준다.

				strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "981" );
				// "targetname1" is the stored king name, "targetname2" is the appointee from the
				// record, and "title" is the rank name looked up by i32RankID.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strMsg , strTemp , "targetname1" , 
				                                                NrTSingleton<KingsWarManager>.Instance.GetWinGuildInfo().strKingName , 
				                                                "targetname2" , RankInfo.szCharName.NEWString() ,
				                                                "title" , NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByIdx( GSKingswarRewardAppointRankSetAck.i32RankID ) );

				Main_UI_SystemMessage.ADDMessage( strMsg , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );

				Kingswar_Control_DLG KingswarControlDLg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_CONTROL ) as Kingswar_Control_DLG;
				
				if( null != KingswarControlDLg )
					KingswarControlDLg.UpdateUIInfo();

				// Names of characters are refreshed so that a newly given rank shows up on the
				// characters already on screen.
				NrTSingleton<NkCharManager>.Instance.RefreshCharName( true );

				AchieveMent_Main_DLG kRankDLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.ACHIEVE_MAIN_DLG ) as AchieveMent_Main_DLG;
				if( null != kRankDLG )
					kRankDLG.RefreshData();
				break;
				
			case -2 :
				strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "982" );
				Main_UI_SystemMessage.ADDMessage( strMsg , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				break;
			case -3 :
				strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "983" );
				// Only this failure names the rank in its message, using the same rank-name lookup
				// as the success case.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strMsg , strTemp , "title" , 
				                                                 NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByIdx( GSKingswarRewardAppointRankSetAck.i32RankID ) );
				Main_UI_SystemMessage.ADDMessage( strMsg , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				break;
			case -4 :
				strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "985" );
				Main_UI_SystemMessage.ADDMessage( strMsg , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				break;
			}
		}
		
		/// <summary>
		/// Announces in the chat's notify channel that a user holding an appointed rank has come
		/// in.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_APPOINT_USER_ENTER_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_USER_ENTER_NFY GSKingswarRewardAppointUserEnterNfy
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_APPOINT_USER_ENTER_NFY >();
			
			string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4049");
			string strMsg = string.Empty;
			
			// "targetname1" gets the rank name and "targetname2" gets the user name from the
			// packet.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strMsg , strTemp , "targetname1" , 
			                                                 NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByIdx( GSKingswarRewardAppointUserEnterNfy.i32RankID ) , 
			                                                 "targetname2" , GSKingswarRewardAppointUserEnterNfy.szUserName.NEWString() );

			// The sender label is the interface text wrapped in square brackets, so the chat line
			// reads "[label]" before the message.
			string strFromkingsWar = string.Format( "[{0}]" , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "556" ) );
			NrTSingleton<ChatManager>.Instance.PushMsg( CHAT_TYPE.CHAT_TYPE_NOTIFY , strFromkingsWar , strMsg , false );
		}
		
		/// <summary>
		/// Reports the result of giving an award. On success it adds the awarded members to the
		/// control dialog, if that dialog is open.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_AWARD_SET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_SET_ACK GSKingswarRewardAwardSetAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_SET_ACK >();

			if( 0 != GSKingswarRewardAwardSetAck.i32Result )
			{
				// Results -20 and -30 have their own notices. Any other non-zero code shows a
				// generic text followed by the code, for example "text : -5".
				if( -20 == GSKingswarRewardAwardSetAck.i32Result )
					Main_UI_SystemMessage.ADDMessage( NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "1171" ) , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				else if( -30 == GSKingswarRewardAwardSetAck.i32Result )
					Main_UI_SystemMessage.ADDMessage( NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "1172" ) , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				else
					Main_UI_SystemMessage.ADDMessage( string.Format( "{0} : {1}" , NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "508" ) ,  GSKingswarRewardAwardSetAck.i32Result ) , SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
				return;
			}

			Main_UI_SystemMessage.ADDMessage( NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "1169" ) , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );

			Kingswar_Control_DLG kKingDLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_CONTROL ) as Kingswar_Control_DLG;

			if( null == kKingDLG )
				return;

			// All award member checkboxes are cleared before the new entries are added.
			kKingDLG.SetAwardMemberListCheckBox( false );

			// All 20 slots of i64MemberPersonID are walked. Slots with a person id of zero or less
			// are skipped. Each remaining member gets a new award info that shares the packet's
			// single i8AwardIndex.
			for( int i = 0; i < 20; ++i )
			{
				if( 0 >= GSKingswarRewardAwardSetAck.i64MemberPersonID[i] )
					continue;
				
				KINGSWAR_REWARD_AWARD_INFO info = new KINGSWAR_REWARD_AWARD_INFO();
				info.i64PersonID = GSKingswarRewardAwardSetAck.i64MemberPersonID[i];
				info.bAwardType = GSKingswarRewardAwardSetAck.i8AwardIndex;
				kKingDLG.AddAwardInfo( info );
				
				kKingDLG.UpdateAwardMemberInfo( GSKingswarRewardAwardSetAck.i64MemberPersonID[i] );
			}
			
			// The drop-down is rebuilt once, after every member from this ack has been added.
			kKingDLG.SetAwardDropDownList();
		}
		
		/// <summary>
		/// Replaces the control dialog's award list with the records in this packet.
		/// </summary>
		public static void GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK GSKingswarRewardAwardListGetAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK >();
			
			
			Kingswar_Control_DLG kKingDLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_CONTROL ) as Kingswar_Control_DLG;
			
			if( null != kKingDLG )
				kKingDLG.ClearAwardList();
			
			// The records are read whether or not the dialog is open. Only adding them depends on
			// the dialog being present.
			for( int i = 0; i < GSKingswarRewardAwardListGetAck.i8Count; ++i )
			{
				KINGSWAR_REWARD_AWARD_INFO info = kDeserializePacket.GetPacket< KINGSWAR_REWARD_AWARD_INFO >();
				
				if( null != kKingDLG )
					kKingDLG.AddAwardInfo( info );
			}
			
			// ResetAwardUIList and SetAwardDropDownList run after all records have been added, so
			// both see the complete list.
			if( null != kKingDLG )
			{
				kKingDLG.ResetAwardUIList();
				kKingDLG.SetAwardDropDownList();
			}
		}
		
		/// <summary>
		/// Passes the relay room's opening data to the transmission dialog. If that dialog is not
		/// open, the data is dropped.
		/// </summary>
		public static void GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK GSKingswarBattleomOpenAck
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK >();
			
			KingsWar_Transmission_DLG kKingwarTrans = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_TRANSMISSION_DLG ) as KingsWar_Transmission_DLG;
			
			if( null != kKingwarTrans )
				kKingwarTrans.Set_MilitrayData( GSKingswarBattleomOpenAck );
		}
		
		/// <summary>
		/// Passes the ongoing battle state to the transmission dialog, but only if that dialog is
		/// open.
		/// </summary>
		public static void GS_KINGSWAR_BATTLERELAYROOM_INFO_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_INFO_NFY GSKingswarBattleomInfoNfy
				= kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_KINGSWAR_BATTLERELAYROOM_INFO_NFY >();
			
			KingsWar_Transmission_DLG kKingwarTrans = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_TRANSMISSION_DLG ) as KingsWar_Transmission_DLG;
			
			if( null != kKingwarTrans )
				kKingwarTrans.Update_BattleState( GSKingswarBattleomInfoNfy );
		}

		/// <summary>
		/// This and the next two list handlers only write the header's item count to the log.
		/// </summary>
		public static void GS_MARKET_LIST_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_LIST_ACK kList = kDeserializePacket.GetPacket< GS_MARKET_LIST_ACK >();
			TsLog.Log( kList.m_nItemNum.ToString() );
		}

		public static void GS_MARKET_PRICE_LIST_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_PRICE_LIST_ACK kList = kDeserializePacket.GetPacket< GS_MARKET_PRICE_LIST_ACK >();
			TsLog.Log( kList.m_nItemNum.ToString() );
		}

		public static void GS_MARKET_SELL_LIST_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_SELL_LIST_ACK kList = kDeserializePacket.GetPacket< GS_MARKET_SELL_LIST_ACK >();
			TsLog.Log( kList.m_nItemNum.ToString() );
		}

		/// <summary>
		/// On success, it names the listed item in a notice, sets the player's money from the ack
		/// and asks the server for the money value again.
		/// </summary>
		public static void GS_MARKET_REGISTRY_SELL_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_REGISTRY_SELL_ACK kAck = kDeserializePacket.GetPacket< GS_MARKET_REGISTRY_SELL_ACK >();
			if( kAck.m_nResult == 0 )
			{
				// The item is looked up in the inventory by position type and slot. If no item is
				// found there, the notice is skipped, but the money is still updated.
				global::GAME.ITEM kItem = NkUserInventory.GetInstance().GetItem( kAck.m_byPosType , kAck.m_shPosItem );

				if( null != kItem )
				{
					string sTxt = string.Empty;
					string sItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( kItem );
					string sComments = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "61" );
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTxt , sComments , "Item_Name" , sItemName );
					Main_UI_SystemMessage.ADDMessage( sTxt , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
				}

				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kAck.m_lMoney;

				SendPacket.GetInstance().SendIDType((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_MONEY_REQ);
			}

			// The equip guide is removed whatever the result was, failures included.
			NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();
		}

		/// <summary>
		/// On success, it reports the total money from selling several items and asks the server
		/// for the money value again.
		/// </summary>
		public static void GS_MARKET_REGISTRY_MULTISELL_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_REGISTRY_MULTISELL_ACK kAck = kDeserializePacket.GetPacket< GS_MARKET_REGISTRY_MULTISELL_ACK >();
			if( kAck.m_nResult == 0 )
			{
				string sTxt = string.Empty;
				string sComments = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "845" );
				// The total sale money fills the "count" parameter of the notify text.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTxt , sComments , "count" , kAck.m_lSellItemAllMoney );
				Main_UI_SystemMessage.ADDMessage( sTxt , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );

				SendPacket.GetInstance().SendIDType((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_MONEY_REQ);
			}
			// As with a single sale, the equip guide is removed on every result.
			NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();
		}

		/// <summary>
		/// Reacts to cancelling a market listing. Only two result values are handled, and other
		/// results show nothing.
		/// </summary>
		public static void GS_MARKET_REGISTRY_SELL_CANCEL_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_REGISTRY_SELL_CANCEL_ACK kAck = kDeserializePacket.GetPacket< GS_MARKET_REGISTRY_SELL_CANCEL_ACK >();
			switch ( ( eRESULT ) kAck.m_nResult )
			{
			case eRESULT.OK:
				string sTxt = string.Empty;
				string sItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( kAck.m_cItem.m_nItemUnique );
				string sComments = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "62" );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sTxt , sComments , "Item_Name" , sItemName );
				Main_UI_SystemMessage.ADDMessage( sTxt , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
				break;

			// This result uses a separate text that names the item, and it is the only case here
			// that asks the server for the money value again.
			case eRESULT.R_MARKET_SELL_CANCEL:
				{
					string szMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szMessage , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "337" ) , "targetname" , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( kAck.m_cItem.m_nItemUnique ) );
					Main_UI_SystemMessage.ADDMessage( szMessage , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );

					SendPacket.GetInstance().SendIDType((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_MONEY_REQ);

					break;
				}
			}
		}

		/// <summary>
		/// Handles a market purchase. Both handled results ask the server for the market list
		/// again, using the ack's mode, so the list the player sees is current.
		/// </summary>
		public static void GS_MARKET_BUY_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_BUY_ACK kAck = kDeserializePacket.GetPacket< GS_MARKET_BUY_ACK >();
			switch ((eRESULT) kAck.m_nResult)
			{
				case eRESULT.OK:
				{
					// The bought item is written into the inventory, and the money is set from the
					// ack, before the notice and the list request go out.
					NkUserInventory.GetInstance().SetInfo( kAck.m_cItem , 8 );
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kAck.m_lMoney;
					string sMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("50");
					Main_UI_SystemMessage.ADDMessage( sMessage , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
					GS_MARKET_LIST_REQ kListReq = new GS_MARKET_LIST_REQ();
					// In the success case, the item unique for the new list request comes from the
					// bought item m_cItem.
					kListReq.m_nItemUnique = kAck.m_cItem.m_nItemUnique;
					kListReq.m_nMode = kAck.m_nMode;
					SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MARKET_LIST_REQ, kListReq );

					// 구매 효과음
					TsAudioManager.Instance.AudioContainer.RequestAudioClip(
						"UI_SFX",
						"MARKET",
						"BUY",
						NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay );
					break;
				}
				case eRESULT.R_MARKET_BUY:
				{
					string sMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("338");
					Main_UI_SystemMessage.ADDMessage( sMessage , SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
					GS_MARKET_LIST_REQ kListReq = new GS_MARKET_LIST_REQ();
					// In this case, the item unique comes from the ack's own m_nItemUnique field
					// and not from m_cItem.
					kListReq.m_nItemUnique = kAck.m_nItemUnique;
					kListReq.m_nMode = kAck.m_nMode;
					SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MARKET_LIST_REQ, kListReq );
					break;
				}
			}
		}

		public static void GS_MARKET_CURRENT_SELLMONEY_NFY( NkDeserializePacket kDeserializePacket )
		{
			GS_MARKET_CURRENT_SELLMONEY_NFY kAck = kDeserializePacket.GetPacket< GS_MARKET_CURRENT_SELLMONEY_NFY >();

			// Stores the current equipment sale money and the bAttackPlunder flag on the player's
			// own character info.
			NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().SetEquipSellMoney( kAck.m_lSellMoney , kAck.bAttackPlunder );
		}
	}
}
