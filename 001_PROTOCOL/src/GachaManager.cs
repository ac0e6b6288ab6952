/*
 * Drives the box gacha exchange between client and server. The Send methods, OpenGacha and
 * CloseGacha build request packets, and each returns without sending while the magic box content
 * limit is set. RewardGachaFromServer, UpdateGacha and SetBoxGachaInfo take server replies and
 * pass their data to the item mall and box gacha dialogs when those dialogs are found. When a
 * reply comes in and the item mall dialog is missing, the handlers send a CLOSE user state back to
 * the server. BoxGachaRewardInfo and BoxGachaInfo only hold data, and BoxGachaInfo keeps a list of
 * reward entries for each box.
 */
using UnityEngine;
using UnityForms;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

public class GachaManager : NrTSingleton<GachaManager> {

	// 클라이언트 -> 서버로 보낼 것들
	enum eGACHA_USERSTATE
	{
		NONE=0,
		OPEN,
		CLOSE,
		MAX
	}
	
	// 서버 -> 클라이언트로 보낼 것들.
	enum eGACHA_ALERTTYPE
	{
		/// <summary>
		/// Compared against i8AleryType in UpdateGacha. NONE and MAX have no branch there, so
		/// notices with those values change nothing.
		/// </summary>
		NONE=0,
		START,
		NOTIFY,
		UPDATE,
		JACKPOT,
		REFRESH,
		MAX
	}
	
	/// <summary>
	/// Cast straight from a nonzero i8Result, so result 1 maps to NEEDITEMLACK and result 4 maps to
	/// NOGACHATIME.
	/// </summary>
	enum eGACHA_ERRORTYPE
	{
		NONE=0,
		NEEDITEMLACK,
		NOGACHADATA,
		NOREWARDDATA,
		NOGACHATIME,
		MAX
	}
	
	private GachaManager()
	{

	}

	// 서버로 보내는 것
	public void SendGachaInfoToServer()
	{
        // While the magic box content is limited, this returns before any packet is built. All
        // four outgoing methods start with the same guard.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitMagicBox() == true)
            return;

		GS_GACHA_INFO_REQ req = new GS_GACHA_INFO_REQ();

		SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_GACHA_INFO_REQ, req );
	}
	
	public void SendBuyGachaToServer( byte GachaIndex, byte NeedItemIndex ) 
	{
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitMagicBox() == true)
            return;

		// Both indexes go to the server unchanged, and the outcome comes back through
		// RewardGachaFromServer.
		GS_GACHA_REWARD_REQ req = new GS_GACHA_REWARD_REQ();
		req.i8GachaIndex = GachaIndex;
		req.i8NeedItemIndex	= NeedItemIndex;
		
		SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_GACHA_REWARD_REQ, req );
	}
	
	public void OpenGacha() 
	{
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitMagicBox() == true)
            return;

		GS_GACHA_USER_STATE_NFY req = new GS_GACHA_USER_STATE_NFY();
		// The enum value is narrowed to sbyte to fit the packet field.
		req.i8UserGachaState = (sbyte)eGACHA_USERSTATE.OPEN;

		SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_GACHA_USER_STATE_NFY, req );
	}
	
	public void CloseGacha()
	{
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitMagicBox() == true)
            return;
        
		GS_GACHA_USER_STATE_NFY req = new GS_GACHA_USER_STATE_NFY();
		req.i8UserGachaState = (sbyte)eGACHA_USERSTATE.CLOSE;

		SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_GACHA_USER_STATE_NFY, req );
	}
		
	// 서버에서 받는 것
	public void RewardGachaFromServer(GS_GACHA_REWARD_ACK pAck)
	{
		// Any nonzero result is treated as an error code, and the dialog is left alone.
		if( pAck.i8Result != 0 )
		{
			ErrorGacha((eGACHA_ERRORTYPE)pAck.i8Result);
			return;
		}

		// If the box gacha dialog is not loaded, a successful ack is not shown anywhere.
		BoxGacha_DLG boxGachaDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.BOXGACHA_DLG ) as BoxGacha_DLG;

		if( boxGachaDlg != null )
			boxGachaDlg.WinRewardBoxGacha(pAck);
	}
	
	public void UpdateGacha(NkDeserializePacket kDeserializePacket)
	{
		// The notice header is read first. The UPDATE and JACKPOT branches then read further
		// records from the same packet, so these reads must follow the packet layout.
		GS_GACHA_UPDATE_NFY Nfy = kDeserializePacket.GetPacket<GS_GACHA_UPDATE_NFY>();

		if( Nfy.i8AleryType == (int)eGACHA_ALERTTYPE.START )
		{
			// START posts the event message and, if the item mall is open, reloads its box gacha
			// data.
			EventLabel_DLG.Add_EventMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1057"), "1306");
			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
				itemMallDlg.RefreshBoxGachaData();
		}
		if( Nfy.i8AleryType == (int)eGACHA_ALERTTYPE.NOTIFY )
		{
			EventLabel_DLG.Add_EventMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1058"), "1306");
		}
		else if( Nfy.i8AleryType == (int)eGACHA_ALERTTYPE.REFRESH )
		{
			// REFRESH reloads the mall data. If a box gacha dialog is loaded, it also posts a
			// notice and closes that dialog.
			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
				itemMallDlg.RefreshBoxGachaData();

			BoxGacha_DLG boxGachaDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.BOXGACHA_DLG ) as BoxGacha_DLG;
			
			if( boxGachaDlg != null )
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1084"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
				boxGachaDlg.Close();
			}
		}
		else if( Nfy.i8AleryType == (int)eGACHA_ALERTTYPE.UPDATE )
		{
			// UPDATE carries one winner record after the header. Its reward index and name go to
			// the mall together with the gacha index and count from the notice.
			BOXGACHAWIN_INFO WinInfo = kDeserializePacket.GetPacket<BOXGACHAWIN_INFO>();

			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
			{
				itemMallDlg.UpdateBoxGachaData(Nfy.i8AleryType, Nfy.i8GachaIndex, Nfy.i32GachaCount, WinInfo.i8RewardIndex, TKString.NEWString(WinInfo.szCharName));
			}
			else
			{
				// With no item mall dialog the data has nowhere to go, so the server is told that
				// the gacha view is closed.
				NrTSingleton<GachaManager>.Instance.CloseGacha();
			}

			BoxGacha_DLG boxGachaDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.BOXGACHA_DLG ) as BoxGacha_DLG;
			
			if( boxGachaDlg != null )
				boxGachaDlg.UpdateGachaData();
		}
		else if( Nfy.i8AleryType == (int)eGACHA_ALERTTYPE.JACKPOT )
		{
			// JACKPOT carries a winner record and then a reward record, and they are read in that
			// order.
			BOXGACHAWIN_INFO WinInfo = kDeserializePacket.GetPacket<BOXGACHAWIN_INFO>();
			BoxGachaRewardInfo RewardInfo = kDeserializePacket.GetPacket<BoxGachaRewardInfo>();

			// 보상 받을 수 없으니 닫는다.
			BoxGacha_DLG boxGachaDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.BOXGACHA_DLG ) as BoxGacha_DLG;
			
			if( boxGachaDlg != null )
			{
				// The message is not posted while the roulette dialog is showing, but the box
				// dialog is closed either way.
				if( !NrTSingleton<FormsManager>.Instance.IsShow( G_ID.GETROULETTE_DLG ) )
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1059"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
				}
					
				boxGachaDlg.Close();
			}

			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
				itemMallDlg.RefreshBoxGachaData();
			
			// This uses LoadForm rather than GetForm, then fills the dialog with the reward item,
			// its count, the gacha count and the winner name.
			Congraturation_DLG congraturation_DLG = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.CONGRATURATION_DLG ) as Congraturation_DLG;
			
			if( congraturation_DLG != null )
			{
				congraturation_DLG.PushBoxGachaNoti(RewardInfo.i32RewardItemUnique, RewardInfo.i32RewardItemNum, Nfy.i32GachaCount, WinInfo.szCharName );
				congraturation_DLG.Show();
			}
		}
	}
	
	public void SetBoxGachaInfo(NkDeserializePacket kDeserializePacket)
	{
		// The ack header holds the gacha index, state, timing and cost, plus the counts of reward
		// records and win records that follow it in the packet.
		GS_GACHA_INFO_ACK Ack = kDeserializePacket.GetPacket<GS_GACHA_INFO_ACK>();
		
		// Every record is read even when the mall dialog is missing. Each such record sends
		// another CLOSE notice, so one ack can send several.
		for (int i = 0; i < Ack.i8RewardDataCount; i++)
		{
			// A null record is skipped and not passed on.
			BoxGachaRewardInfo RewardInfo = kDeserializePacket.GetPacket<BoxGachaRewardInfo>();
			
			if( RewardInfo == null )
				continue;
			
			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
			{
				itemMallDlg.AddBoxGachaInfo(Ack.i8GachaIndex, RewardInfo);
			}
			else
			{
				NrTSingleton<GachaManager>.Instance.CloseGacha();
			}
		}
		
		for (int i = 0; i < Ack.i32WinDataCount; i++)
		{
			BOXGACHAWIN_INFO WinInfo = kDeserializePacket.GetPacket<BOXGACHAWIN_INFO>();
			
			if( WinInfo == null )
				continue;
			
			ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			
			if( itemMallDlg != null )
			{
				itemMallDlg.AddBoxGachaWinInfo(WinInfo);
			}
			else
			{
				NrTSingleton<GachaManager>.Instance.CloseGacha();
			}
		}
		
		// The current box header is applied last, after all reward and win entries have been
		// added.
		ItemMallDlg SecondItemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		
		if( SecondItemMallDlg != null )
			SecondItemMallDlg.SetNowBoxGachaInfo(Ack.i8GachaIndex, Ack.i8GachaState, Ack.i32NowSelectNum, Ack.i64GachaStartTime, Ack.i32NeedItemUnique, Ack.i32NeedItemNum, Ack.i32ReadyTime, Ack.i32RefreshTime);
		else
		{
			NrTSingleton<GachaManager>.Instance.CloseGacha();
		}
	}
	
	// 에러케이스
	void ErrorGacha(eGACHA_ERRORTYPE error)
	{
		// Only a matched case sets the message. A value outside the enum leaves it empty, and the
		// empty message is still posted.
		string message = string.Empty;
		
		switch( error )
		{
		case eGACHA_ERRORTYPE.NONE:
			message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678");
			break;
		case eGACHA_ERRORTYPE.NEEDITEMLACK:
			
			// The item-lack notify text has its targetname parameter replaced with an interface
			// text, and the result is written into message.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref message, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168"),
			                                               "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("192"));
			break;
		case eGACHA_ERRORTYPE.NOGACHADATA:
			message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350");
			break;
		case eGACHA_ERRORTYPE.NOREWARDDATA:
			message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("355");
			break;
		case eGACHA_ERRORTYPE.NOGACHATIME:
			message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("839");
			break;
		}
		
		Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
	}
}

/// <summary>
/// One reward entry of a box. The constructor sets every field to zero or false.
/// </summary>
public class BoxGachaRewardInfo
{
	public byte i8BoxGachaIndex;
	public byte i8RewardIndex;
	public int i32RewardItemUnique;
	public int i32RewardItemNum;
	public int i32GachaCount;
	public bool bIsJackpot;

	public BoxGachaRewardInfo()
	{
		i8BoxGachaIndex = 0;
		i8RewardIndex = 0;
		i32RewardItemUnique = 0;
		i32RewardItemNum = 0;
		i32GachaCount = 0;
		bIsJackpot = false;
	}
};

public class BoxGachaInfo
{
	public byte i8BoxGachaIndex;
	public int i32GachaNeedItemUnique;
	public int i32GachaNeedItemNum;
	
	/// <summary>
	/// Filled only through AddGachaRewardInfo.
	/// </summary>
	List< BoxGachaRewardInfo > RewardItemList;
	
	public BoxGachaInfo()
	{
		i8BoxGachaIndex = 0;
		i32GachaNeedItemUnique = 0;
		i32GachaNeedItemNum = 0;
		
		RewardItemList = new List< BoxGachaRewardInfo >();
	}
	
	/// <summary>
	/// List.Contains compares references here, because this class does not override Equals. A
	/// separate object with equal fields therefore counts as absent. A null list is recreated
	/// before the check.
	/// </summary>
	bool IsRewardInfo( BoxGachaRewardInfo RewardInfo )
	{
		if( RewardItemList == null )
			RewardItemList = new List< BoxGachaRewardInfo >();
		
		if( RewardItemList.Count <= 0 )
			return false;
		
		if( RewardItemList.Contains(RewardInfo) == false )
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Sums i32GachaCount over the entries whose item unique, item num and count are all positive.
	/// For example, counts of 3 and 5 plus an entry whose item num is 0 give 8.
	/// </summary>
	public int GetTotalGachaCount()
	{
		if( RewardItemList.Count <= 0 )
			return 0;
		
		int ReturnValue = 0;
		foreach( BoxGachaRewardInfo Info in RewardItemList )
		{
			if( Info.i32RewardItemUnique <= 0 )
				continue;
			
			if( Info.i32RewardItemNum <= 0 )
				continue;
			
			if( Info.i32GachaCount <= 0 )
				continue;
			
			ReturnValue += Info.i32GachaCount;
		}
		
		return ReturnValue;
	}
	
	/// <summary>
	/// Adds the entry unless that same object is already in the list.
	/// </summary>
	public void AddGachaRewardInfo(BoxGachaRewardInfo RewardInfo)
	{
		if( IsRewardInfo(RewardInfo) == true )
			return;
		
		RewardItemList.Add(RewardInfo);
	}
}
