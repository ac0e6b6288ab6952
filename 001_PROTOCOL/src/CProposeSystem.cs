/*
 * Sends propose requests and propose-room deletions to the server and keeps one CProposeRoom as
 * the local view of the current proposal. It also stores a per-device reject-check flag in
 * PlayerPrefs. DeleteProposeRoomRequest sends its enum as an int, so enum order decides the value
 * sent. CreateProposeRoom and DeleteProposeRoom only change the local room and send nothing.
 */
using UnityEngine;

public class CProposeSystem
{
	/// <summary>
	/// PlayerPrefs key shared by SaveRejectCheck and IsRejectCheck.
	/// </summary>
	private const string PROPOSE_REJECT_CHECK_KEY = "PROPOSE_REJECT_CHECK_KEY";

	public enum eProposeRequestResult
	{
		eProposeRequestResult_Success			= 0,
		eProposeRequestResult_Ing_Sender		= 1,
		eProposeRequestResult_Ing_Receiver		= 2,
		eProposeRequestResult_RoomMax			= 3,
		eProposeRequestResult_SenderIsEqual		= 4,
		eProposeRequestResult_SenderNotConnect	= 5,
		eProposeRequestResult_ReceiverNotConnect= 6,
		eProposeRequestResult_SenderMarried		= 7,
		eProposeRequestResult_ReceiverMarried	= 8,
		eProposeRequestResult_SenderCharKindFailed	= 9,
		eProposeRequestResult_ReceiverCharKindFailed = 10,
		eProposeRequestResult_GoldFailed		= 11,
		eProposeRequestResult_SoulJemFailed		= 12,
		eProposeRequestResult_SenderLevelFailed	= 13,
		eProposeRequestResult_ReceiverLevelFailed	= 14,
		/// <summary>
		/// Follows 14, so it equals 15, one past the last result code.
		/// </summary>
		eProposeRequestResult_Max
	}
	public enum eProposeResult
	{
		eProposeResult_Success,
		eProposeResult_ReciveFull,
		eProposeResult_OneSelfNotCommit,
		eProposeResult_FirstOneNotCommit,
		eProposeResult_AfterOneNotProposeConfirm,
		eProposeResult_AlreadyWeddingComplete,
		eProposeResult_OneMarriageFull,
		eProposeResult_AllowLevelError,
		eProposeResult_AllowLevelErrorLittle,
		eProposeResult_AlreadyCoupling,
	}
	public enum eProposeRoomDeleteResult
	{
		eProposeRoomDeleteResult_Success,
		eProposeRoomDeleteResult_InValidRoom,
		eProposeRoomDeleteResult_RequestError,
		eProposeRoomDeleteResult_Max,
	}
	public enum eProposeRoomDeleteType
	{
		eProposeRoomDeleteType_None,
		eProposeRoomDeleteType_WeddingStart,
		eProposeRoomDeleteType_Agree,
		eProposeRoomDeleteType_Reject,
		eProposeRoomDeleteType_AutoReject,
		eProposeRoomDeleteType_Timeout,
		eProposeRoomDeleteType_Cancel,
		eProposeRoomDeleteType_CommitReject,
		eProposeRoomDeleteType_Sender_AutoReject,
		eProposeRoomDeleteType_CommitLimitTimeOver,
		eProposeRoomDeleteType_Max,
	}
	
	/// <summary>
	/// Created once and reused: CreateRoom and DeleteRoom overwrite its fields rather than
	/// replacing it, so a reference from GetProposeRoom stays current.
	/// </summary>
	private CProposeRoom				m_ProposeRoom = new CProposeRoom();

    public CProposeSystem()
    {
		
    }

	public void RequestByPersonID( long i64CoupleID )
	{
		PROTOCOL.GAME.GS_WEDDING_PROPOSE_REQUEST_REQ p_packet = new PROTOCOL.GAME.GS_WEDDING_PROPOSE_REQUEST_REQ();
		// Here the couple is chosen by ID. RequestByName uses the same packet type with ID 0 and
		// the name filled in instead.
		p_packet.i64CoupleID = i64CoupleID;

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_PROPOSE_REQUEST_REQ, p_packet );
	}

	public void RequestByName( string strCoupleName )
	{
		PROTOCOL.GAME.GS_WEDDING_PROPOSE_REQUEST_REQ p_packet = new PROTOCOL.GAME.GS_WEDDING_PROPOSE_REQUEST_REQ();
		p_packet.i64CoupleID = 0;
		// Writes the name into the packet's szCoupleName field by ref.
		TKString.StringChar( strCoupleName, ref p_packet.szCoupleName );

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_PROPOSE_REQUEST_REQ, p_packet );
	}

	public void DeleteProposeRoomRequest( CProposeSystem.eProposeRoomDeleteType eType )
	{
		PROTOCOL.GAME.GS_WEDDING_PROPOSE_ROOM_DEL_REQ p_packet = new PROTOCOL.GAME.GS_WEDDING_PROPOSE_ROOM_DEL_REQ();
		p_packet.i32Type = (int)eType;

		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_PROPOSE_ROOM_DEL_REQ, p_packet );
	}

	public void CreateProposeRoom( long i64SenderID, long i64ReceiveID, string strCoupleName, long i64CreateTime )
	{
		m_ProposeRoom.CreateRoom	( i64SenderID, i64ReceiveID, strCoupleName, i64CreateTime );
	}

	public void DeleteProposeRoom()
	{
		m_ProposeRoom.DeleteRoom();
	}

	public CProposeRoom GetProposeRoom()
	{
		return m_ProposeRoom;
	}

	public void SaveRejectCheck( int iCheck )
	{
		// Any int can be saved, but IsRejectCheck treats only 1 as set; for example, saving 2
		// reads back false.
		PlayerPrefs.SetInt( PROPOSE_REJECT_CHECK_KEY, iCheck );
	}

	public bool IsRejectCheck()
	{
		// Gives 0 when the key was never saved, so a device with no saved value reports false.
		int iCheck = PlayerPrefs.GetInt( PROPOSE_REJECT_CHECK_KEY, 0 );

		return iCheck == 1 ? true : false;
	}
}
