/*
 * Keeps the client's record of one wedding room: its ID, creation time, state, the two partners'
 * person IDs, a changed character kind and a valid flag. EnterUser records the room and saves the
 * creator's name in PlayerPrefs, and EnterRequest later reads that saved name back to send the
 * enter request. Delete clears everything; when the wedding scene is showing, it first restores
 * the player's character kind and sends a warp to leave the scene.
 */
using System;
using System.Text;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;
using Teldetec.Framework.Stage;

public class CWeddingRoom
{
	public enum eWeddingRoomEnterResult
	{
		eWeddingRoomEnterResult_Success,
		eWeddingRoomEnterResult_RoomID_Invalid,
		eWeddingRoomEnterResult_StateError,
		eWeddingRoomEnterResult_AlreayEnter,

		eWeddingRoomEnterResult_Max,
	}

	public enum eWeddingRoomResult
	{
		eWeddingRoomResult_Success,
		eWeddingRoomResult_HostRoomMove,
	}

	public enum eWeddingRoomState
	{
		eWeddingRoomState_None,
		eWeddingRoomState_Waiting,
		eWeddingRoomState_Start,
		eWeddingRoomState_End,

		eWeddingRoomState_Max,
	}

	/// <summary>
	/// Reset value for the room ID, used by both Initialize and Delete.
	/// </summary>
	private const int WEDDING_ROOM_INVALID_ID = 0;
	private const string WEDDING_ROOM_INVALID = "";
	public static int WEDDING_ROOM_MAP_IDX = 121;
	public static int WEDDING_ROOM_MAP_UNIQUE = 282;

	/// <summary>
	/// PlayerPrefs key for the creator's name, so the name outlives this object and the app
	/// session.
	/// </summary>
	private const string WEDDING_ROOM_NAME_CLIENT_SAVE = "WEDDING_ROOM_NAME_CLIENT_SAVE";

	int m_i32RoomID;
	long m_i64RoomCreateTime;
	eWeddingRoomState m_eRoomState;
	long m_i64RoomCreaterPersonID;
	long m_i64TargetPersonID;
	int m_i32ChangeCharKind;
	/// <summary>
	/// Set true only by EnterUser and cleared by Initialize and Delete.
	/// </summary>
	bool m_bValid;

	public CWeddingRoom()
	{
		Initialize();
	}

	void Initialize()
	{
		m_i32RoomID = WEDDING_ROOM_INVALID_ID;
		m_i64RoomCreateTime = 0;
		m_eRoomState = eWeddingRoomState.eWeddingRoomState_None;
		m_i64RoomCreaterPersonID = 0;
		m_i64TargetPersonID = 0;
		m_i32ChangeCharKind = 0;
		m_bValid = false;
	}

	public void Delete()
	{
		// Outside the wedding scene only the fields are reset. The character kind comes from the
		// singleton's room and is read before the fields below are cleared; a value of 0 or less
		// leaves the character unchanged.
		if (Scene.CurScene == Scene.Type.WEDDING)
		{
			int nCharKind = CWeddingSystem.Instance.GetWeddingRoom().GetChangeCharKind();

			if (nCharKind > 0)
			{
				NkSoldierInfo pkPlayerSoldier = NrTSingleton<NkCharManager>.Instance.GetFaceSoldierInfo();

				if (null != pkPlayerSoldier)
				{
					pkPlayerSoldier.SetCharKind(nCharKind);
				}
			}

			// Set-map warp with gate 0 to map index 2.
			GS_WARP_REQ pkWarpReq = new GS_WARP_REQ();

			pkWarpReq.nMode = (int)PROTOCOL.GAME.WARP_MODE.WARP_MODE_SET_MAP;
			pkWarpReq.nGateIndex = 0;
			pkWarpReq.nWorldMapWarp_MapIDX = 2;

			PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WARP_REQ, pkWarpReq);
		}

		m_i32RoomID = WEDDING_ROOM_INVALID_ID;
		m_i64RoomCreateTime = 0;
		m_eRoomState = eWeddingRoomState.eWeddingRoomState_None;
		m_i64RoomCreaterPersonID = 0;
		m_i64TargetPersonID = 0;
		m_i32ChangeCharKind = 0;
		m_bValid = false;

		// Clears the saved name, so a later EnterRequest sends an empty name.
		PlayerPrefs.SetString(WEDDING_ROOM_NAME_CLIENT_SAVE, string.Empty);
	}

	/// <summary>
	/// Leaves the state and the partners' person IDs alone; the setters fill those.
	/// </summary>
	public void EnterUser(int i32RoomID, long i64RoomCreateTime, string strCreatePersonName)
	{
		m_i32RoomID = i32RoomID;
		m_i64RoomCreateTime = i64RoomCreateTime;

		PlayerPrefs.SetString(WEDDING_ROOM_NAME_CLIENT_SAVE, strCreatePersonName);

		if (!m_bValid)
			m_bValid = true;
	}

	string GetClientWeddingRoomName()
	{
		return PlayerPrefs.GetString(WEDDING_ROOM_NAME_CLIENT_SAVE, string.Empty);
	}

	public bool IsWeddingRoomValid()
	{
		return m_bValid;
	}

	public void EnterRequest()
	{
		GS_WEDDING_ROOM_ENTER_REQ req = new GS_WEDDING_ROOM_ENTER_REQ();

		// The name comes from PlayerPrefs, not from a field, so it is still there after a restart.
		TKString.StringChar(GetClientWeddingRoomName(), ref req.szCreatePersonName);

		SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_ROOM_ENTER_REQ, req);
	}

	/// <summary>
	/// After a reset both IDs are 0, so a person ID of 0 matches.
	/// </summary>
	public bool IsCouplePersonID(long i64PersonID)
	{
		return i64PersonID == GetRoomCreatePersonID() || i64PersonID == GetTargetPersonID();
	}

	public void SetRoomState(eWeddingRoomState eState)
	{
		m_eRoomState = eState;
	}

	public void SetRoomCreatePersonID(long i64PersonID)
	{
		m_i64RoomCreaterPersonID = i64PersonID;
	}

	public void SetTargetPersonID(long i64PersonID)
	{
		m_i64TargetPersonID = i64PersonID;
	}

	public void SetChangeCharKind(int i32CharKind)
	{
		m_i32ChangeCharKind = i32CharKind;
	}

	public int GetChangeCharKind()
	{
		return m_i32ChangeCharKind;
	}

	public eWeddingRoomState GetRoomState()
	{
		return m_eRoomState;
	}

	public int GetRoomID()
	{
		return m_i32RoomID;
	}

	public long GetCreateTime()
	{
		return m_i64RoomCreateTime;
	}

	public long GetRoomCreatePersonID()
	{
		return m_i64RoomCreaterPersonID;
	}

	public long GetTargetPersonID()
	{
		return m_i64TargetPersonID;
	}
}
