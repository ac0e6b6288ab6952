using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Whisper rooms (private multi-user chats) the server has put the player in. Each room keeps its
/// users and lines; one room at a time is shown in the whisper window, the others are minimised.
/// </summary>
public class WhisperManager
{
	private Dictionary<int, WhisperRoom> m_dicRoom = new Dictionary<int, WhisperRoom>();
	private HashSet<int> m_MiniRooms = new HashSet<int>();

	/// <summary>Colour key of the player's whisper lines (one of the chat colour keys, parsed as a number when sent).</summary>
	public string ChatColor = "1107";

	/// <summary>Set while this client's own invite is on its way, so the add-user notify does not close the window.</summary>
	public bool MySendRequest = false;

	/// <summary>The whisper window was closed by the user; a room filling up does not reopen it.</summary>
	public bool WindowClose = false;

	private WhisperManager()
	{
	}

	public static string GetStatText(byte byPlayState)
	{
		return ((eCHAT_USERSTATE)byPlayState).ToString();
	}

	public WhisperRoom GetRoom(int iRoomUnique)
	{
		WhisperRoom kRoom = null;
		m_dicRoom.TryGetValue(iRoomUnique, out kRoom);
		return kRoom;
	}

	public int GetRoomUserCount(int iRoomUnique)
	{
		WhisperRoom kRoom = GetRoom(iRoomUnique);
		return (kRoom == null) ? 0 : kRoom.GetUsers().Count;
	}

	public void AddUser(int iRoomUnique, long i64PersonID, string strName, byte byPlayState, int iFaceKind, bool bRequest)
	{
		WhisperRoom kRoom = GetRoom(iRoomUnique);
		if (kRoom == null)
		{
			kRoom = new WhisperRoom();
			m_dicRoom.Add(iRoomUnique, kRoom);
		}

		List<WhisperUser> lstUser = kRoom.GetUsers();
		WhisperUser kUser = lstUser.Find(u => u.PersonID == i64PersonID);
		if (kUser == null)
		{
			kUser = new WhisperUser();
			kUser.PersonID = i64PersonID;
			lstUser.Add(kUser);
		}
		kUser.Name = strName;
		kUser.byPlayState = byPlayState;
		kUser.nFaceKind = iFaceKind;

		if (bRequest)
		{
			// An invite the player asked for opens the room at once.
			ChangeRoom(iRoomUnique);
		}
	}

	public void DelUser(int iRoomUnique, long i64PersonID)
	{
		WhisperRoom kRoom = GetRoom(iRoomUnique);
		if (kRoom == null)
		{
			return;
		}
		kRoom.GetUsers().RemoveAll(u => u.PersonID == i64PersonID);
		UpdateDlg(iRoomUnique);
	}

	public void DelRoom(int iRoomUnique)
	{
		m_dicRoom.Remove(iRoomUnique);
		m_MiniRooms.Remove(iRoomUnique);

		WhisperRenewal_DLG kDlg = GetShownDlg(iRoomUnique);
		if (kDlg != null)
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.WHISPERCHAT_WINDOW);
		}
	}

	public void SetUserStateChange(long i64PersonID, int iRoomUnique, byte byState)
	{
		WhisperRoom kRoom = GetRoom(iRoomUnique);
		if (kRoom == null)
		{
			return;
		}
		WhisperUser kUser = kRoom.GetUsers().Find(u => u.PersonID == i64PersonID);
		if (kUser != null)
		{
			kUser.byPlayState = byState;
			UpdateDlg(iRoomUnique);
		}
	}

	public void PushText(int iRoomUnique, string strName, string strMsg, int iColor)
	{
		PushText(iRoomUnique, strName, strMsg, iColor, false);
	}

	/// <summary>A line for a room; shown at once when the room is open in the whisper window.</summary>
	public void PushText(int iRoomUnique, string strName, string strMsg, int iColor, bool bSystem)
	{
		WhisperRoom kRoom = GetRoom(iRoomUnique);
		if (kRoom == null)
		{
			return;
		}
		kRoom.PushMsg(new ChatMsg(strName, strMsg, iColor, bSystem));

		WhisperRenewal_DLG kDlg = GetShownDlg(iRoomUnique);
		if (kDlg != null)
		{
			kDlg.Push_ChatMsg(strName, strMsg, iColor.ToString());
		}
	}

	/// <summary>Opens the whisper window on a room and minimises the others.</summary>
	public void ChangeRoom(int iRoomUnique)
	{
		if (GetRoom(iRoomUnique) == null)
		{
			return;
		}
		m_MiniRooms.Remove(iRoomUnique);
		WhisperRenewal_DLG kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WHISPERCHAT_WINDOW) as WhisperRenewal_DLG;
		if (kDlg != null)
		{
			kDlg.Set_RoomInfo(iRoomUnique);
			kDlg.Show();
		}
	}

	/// <summary>Refreshes the user list of the whisper window when it shows this room.</summary>
	public void UpdateDlg(int iRoomUnique)
	{
		WhisperRenewal_DLG kDlg = GetShownDlg(iRoomUnique);
		if (kDlg != null)
		{
			kDlg.Update_UserState();
		}
	}

	public void Show_MiniWhisper(int iRoomUnique)
	{
		if (GetRoom(iRoomUnique) == null)
		{
			return;
		}
		m_MiniRooms.Add(iRoomUnique);
		WhisperRenewal_DLG kDlg = GetShownDlg(iRoomUnique);
		if (kDlg != null)
		{
			kDlg.Hide();
		}
	}

	public void Set_AllMiniWhispers()
	{
		foreach (int iRoomUnique in new List<int>(m_dicRoom.Keys))
		{
			Show_MiniWhisper(iRoomUnique);
		}
	}

	public void Set_AllMiniWhispersExcept(int iExceptRoomUnique)
	{
		foreach (int iRoomUnique in m_dicRoom.Keys)
		{
			if (iRoomUnique != iExceptRoomUnique)
			{
				m_MiniRooms.Add(iRoomUnique);
			}
		}
		m_MiniRooms.Remove(iExceptRoomUnique);
	}

	/// <summary>Opens the colour picker at the location, for the whisper window iParentWindowID.</summary>
	public void Load_ColorChangeDlg(int iParentWindowID, Vector3 v3Location)
	{
		WhisperColorChangeDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WHISPER_COLORCHANGE_DLG) as WhisperColorChangeDlg;
		if (kDlg != null)
		{
			kDlg.ParentWindowID = iParentWindowID;
			kDlg.SetLocation(v3Location);
		}
	}

	public void Close_ColorChangeDlg()
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.WHISPER_COLORCHANGE_DLG);
	}

	/// <summary>Tells the server where the player is (lobby, wedding room...), shown to whisper partners.</summary>
	public void SendUserState(int iState)
	{
		GS_WHISPER_STATE_CHANGE_REQ kReq = new GS_WHISPER_STATE_CHANGE_REQ();
		kReq.i8UserChatState = (byte)iState;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WHISPER_STATE_CHANGE_REQ, kReq);
	}

	/// <summary>Yes on an invite box: join the inviter's room.</summary>
	public void WhisperApplyYesDelegate(object a_oObject)
	{
		GS_WHISPER_INVITE_ACK kInvite = (GS_WHISPER_INVITE_ACK)a_oObject;
		GS_WHISPER_INVITE_ANSWER_REQ kReq = new GS_WHISPER_INVITE_ANSWER_REQ();
		kReq.i32RoomUnique = kInvite.i32RoomUnique;
		kReq.bAccept = true;
		MySendRequest = true;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WHISPER_INVITE_ANSWER_REQ, kReq);
	}

	/// <summary>No on an invite box: tell the inviter it was refused.</summary>
	public void WhisperApplyNoDelegate(object a_oObject)
	{
		GS_WHISPER_INVITE_ACK kInvite = (GS_WHISPER_INVITE_ACK)a_oObject;
		GS_WHISPER_INVITE_ANSWER_REQ kReq = new GS_WHISPER_INVITE_ANSWER_REQ();
		kReq.i32RoomUnique = kInvite.i32RoomUnique;
		kReq.bAccept = false;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WHISPER_INVITE_ANSWER_REQ, kReq);
	}

	private WhisperRenewal_DLG GetShownDlg(int iRoomUnique)
	{
		WhisperRenewal_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.WHISPERCHAT_WINDOW) as WhisperRenewal_DLG;
		if (kDlg != null && kDlg.RoomUnique == iRoomUnique)
		{
			return kDlg;
		}
		return null;
	}
}
