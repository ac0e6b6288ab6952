/*
 * Asks the player to confirm a divorce or a housemate date check in an OK/Cancel message box. The
 * matching wedding packet goes to the server only after OK is pressed. Request fills the message
 * with the soul-gem cost from the wedding constant table. It also passes the request type through
 * the box, so OnClickRequestOK gets it back as its object argument. If the message box form fails
 * to load, nothing is shown or sent.
 */
using UnityEngine;
using UnityForms;

public class CDivorceSystem
{
	public enum eDivorceRequestType
	{
		eDivorceRequestType_None,
		eDivorceRequestType_Compulsion,
		eDivorceRequestType_Agreement,
	}
	public enum eDivorceRequestResult
	{
		eDivorceRequestResult_Success,
		eDivorceRequestResult_TypeFailed,
		eDivorceRequestResult_SoulJemFailed,
	}
	public enum eDivorceResult
	{
		eDivorceResult_Success,
		eDivorceResult_AlreadyFullBelong,
	}

    public CDivorceSystem()
    {
		
    }
	public void Request( CDivorceSystem.eDivorceRequestType eType )
	{
		MsgBoxUI pBox = FormsManager.Instance.LoadForm( G_ID.MSGBOX_DLG ) as MsgBoxUI;

		if( pBox != null )
		{
			string sTitle			= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110005");
			string sMessage			= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110025");
			string sMsg				= string.Empty;

			// The compulsory-divorce soul cost is read whatever eType is, so the agreement type
			// shows the same number.
			int iUseSoulJem			= CWeddingSystem.Instance.GetConstantData().GetValue( WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_DIVORCE_COMPULSORY_SOUL );

			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sMsg, sMessage, "param1", iUseSoulJem );

			// eType is boxed as the callback argument and comes back unchanged in
			// OnClickRequestOK.
			pBox.SetMsg( new YesDelegate( this.OnClickRequestOK ), eType, null, null, sTitle, sMsg, eMsgType.MBT_OKCANCEL );
		}
	}

	private void OnClickRequestOK( object obj )
	{
		PROTOCOL.GAME.GS_WEDDING_DIVORCE_REQUEST_REQ p_packet	= new PROTOCOL.GAME.GS_WEDDING_DIVORCE_REQUEST_REQ();
		// obj is the boxed eDivorceRequestType given to SetMsg in Request. Unboxing it as int
		// works because int is the enum's underlying type.
		p_packet.i32Type = (int)obj;

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_DIVORCE_REQUEST_REQ, p_packet );
	}

	// 하우스메이트 신청 날짜 체크
	public void RequestHouseMateConnectDayCheck()
	{
		MsgBoxUI pBox = FormsManager.Instance.LoadForm( G_ID.MSGBOX_DLG ) as MsgBoxUI;

		if( pBox != null )
		{
			string sTitle			= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110005");
			string sMessage			= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5095");

			// No argument is passed; the OK handler ignores obj and sends an empty forced-divorce
			// packet.
			pBox.SetMsg( new YesDelegate( this.OnClickHouseMateCheckOK ), null, null, null, sTitle, sMessage, eMsgType.MBT_OKCANCEL );
		}
	}

	// 하우스메이트 신청 날짜 체크
	private void OnClickHouseMateCheckOK( object obj )
	{
		PROTOCOL.GAME.GS_WEDDING_FORCED_DIVORCE_REQ	p_packet = new PROTOCOL.GAME.GS_WEDDING_FORCED_DIVORCE_REQ();

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_FORCED_DIVORCE_REQ, p_packet );
	}
}
