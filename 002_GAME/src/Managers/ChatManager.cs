using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Chat traffic of the client: lines received from the server are kept in the history and wait in
/// the queue until the chat window takes them (one per frame), speech bubbles wait for their
/// character, and lines typed by the player go out as GS_CHAT_REQ.
/// </summary>
public class ChatManager
{
	/// <summary>Longest line the input fields accept.</summary>
	private const int MAX_INPUT_LENGTH = 60;

	/// <summary>Oldest lines are dropped beyond this many lines, in the history and in the queue.</summary>
	private const int MAX_CHAT_MSG = 100;

	private List<MainChatMsg> m_lstChatMsg = new List<MainChatMsg>();
	private Queue<MainChatMsg> m_ChatMsgQueue = new Queue<MainChatMsg>();
	private Queue<CharChat> m_CharChatQueue = new Queue<CharChat>();
	private Dictionary<int, int> m_dicRoomUnique = new Dictionary<int, int>();

	private bool m_bSetChatWindowLocation = false;
	private Vector3 m_v3ChatWindowLocation = Vector3.zero;
	private DateTime m_LastMessageTime = DateTime.Now;

	/// <summary>True while the full chat window is open, false in mini mode.</summary>
	public bool ChatWindowMode = false;

	private ChatManager()
	{
	}

	public static int Get_InputMaxLength()
	{
		return MAX_INPUT_LENGTH;
	}

	/// <summary>
	/// Name as shown in a chat line; the colosseum grade is put in front when it is above 0.
	/// </summary>
	public static string GetChatNameStr(string strName, int iColosseumGrade, bool bShowGrade = true)
	{
		if (bShowGrade && 0 < iColosseumGrade)
		{
			return string.Format("[{0}]{1}", iColosseumGrade, strName);
		}
		return strName;
	}

	/// <summary>Text colour key of a chat type in the main (lobby) chat.</summary>
	public static string GetChatColorKey(CHAT_TYPE eType)
	{
		switch (eType)
		{
		case CHAT_TYPE.GUILD:
		case CHAT_TYPE.NTGUILD:
			return "1107";
		case CHAT_TYPE.PARTY:
		case CHAT_TYPE.BABELPARTY:
		case CHAT_TYPE.MYTHRAID:
			return "1303";
		case CHAT_TYPE.WHISPER:
		case CHAT_TYPE.NUM:
			return "1110";
		case CHAT_TYPE.SYSTEM:
		case CHAT_TYPE.CHAT_TYPE_NOTIFY:
			return "303";
		case CHAT_TYPE.CHAT_TYPE_GM:
			return "1404";
		case CHAT_TYPE.SERVER:
			return "1304";
		default:
			return "1002";
		}
	}

	/// <summary>Text colour key of a chat type in the renewal chat window.</summary>
	public static string GetRenewalChatColorKey(CHAT_TYPE eType)
	{
		if (eType == CHAT_TYPE.NORMAL || eType == CHAT_TYPE.ALL)
		{
			return "1101";
		}
		return GetChatColorKey(eType);
	}

	public static ChatLabel MakeChatLabel(Form kForm, string strControlName, Vector2 size)
	{
		ChatLabel kLabel = kForm.GetControl(strControlName) as ChatLabel;
		if (kLabel != null && 0f < size.x)
		{
			kLabel.SetSize(size.x, kLabel.GetSize().y);
		}
		return kLabel;
	}

	/// <summary>An NPC's line goes to the chat list as an NPC line without a sender.</summary>
	public static void NPCTellChat(string strMsg)
	{
		NrTSingleton<ChatManager>.Instance.PushMsg(CHAT_TYPE.NPC, string.Empty, strMsg, false);
	}

	public void PushMsg(CHAT_TYPE eType, string strName, string strMsg, bool bMyChat)
	{
		PushMsg(eType, strName, strMsg, GetChatColorKey(eType), null, bMyChat);
	}

	public void PushSystemMsg(string strName, string strMsg)
	{
		PushMsg(CHAT_TYPE.SYSTEM, strName, strMsg, GetChatColorKey(CHAT_TYPE.SYSTEM), null, false);
	}

	public void PushSystemMsg(string strName, string strMsg, string strColorKey)
	{
		PushMsg(CHAT_TYPE.SYSTEM, strName, strMsg, strColorKey, null, false);
	}

	private void PushMsg(CHAT_TYPE eType, string strName, string strMsg, string strColor, ITEM kLinkItem, bool bMyChat)
	{
		MainChatMsg kMsg = new MainChatMsg();
		kMsg.type = eType;
		kMsg.name = strName;
		kMsg.msg = strMsg;
		kMsg.color = strColor;
		kMsg.linkItem = kLinkItem;
		kMsg.bMyChat = bMyChat;

		m_lstChatMsg.Add(kMsg);
		if (m_lstChatMsg.Count > MAX_CHAT_MSG)
		{
			m_lstChatMsg.RemoveAt(0);
		}
		m_ChatMsgQueue.Enqueue(kMsg);
		if (m_ChatMsgQueue.Count > MAX_CHAT_MSG)
		{
			m_ChatMsgQueue.Dequeue();
		}
		m_LastMessageTime = DateTime.Now;
	}

	/// <summary>A speech bubble for a character, shown by the chat window on its next frame.</summary>
	public void PushCharChat(NrCharBase kChar, string strMsg, CHAT_TYPE eType)
	{
		CharChat kCharChat = new CharChat();
		kCharChat.Character = kChar;
		kCharChat.msg = strMsg;
		m_CharChatQueue.Enqueue(kCharChat);
	}

	/// <summary>Lines waiting for the chat window.</summary>
	public int GetChatMsgCount()
	{
		return m_ChatMsgQueue.Count;
	}

	public int GetChatMsgListCount()
	{
		return m_lstChatMsg.Count;
	}

	public MainChatMsg GetChatMsgData(int iIndex)
	{
		if (iIndex < 0 || iIndex >= m_lstChatMsg.Count)
		{
			return null;
		}
		return m_lstChatMsg[iIndex];
	}

	/// <summary>The oldest waiting line, taken from the queue; the history keeps it.</summary>
	public MainChatMsg ChatMsgDequeue()
	{
		if (m_ChatMsgQueue.Count == 0)
		{
			return null;
		}
		return m_ChatMsgQueue.Dequeue();
	}

	public int GetCharChatCount()
	{
		return m_CharChatQueue.Count;
	}

	public CharChat CharChatDequeue()
	{
		return m_CharChatQueue.Dequeue();
	}

	public DateTime Get_LastMessageTime()
	{
		return m_LastMessageTime;
	}

	/// <summary>The server's room for a chat type (guild, party...); lines of that type are sent to it.</summary>
	public void SetRoomUnique(int iChatType, int iRoomUnique)
	{
		m_dicRoomUnique[iChatType] = iRoomUnique;
	}

	public int GetRoomUnique(CHAT_TYPE eType)
	{
		int iRoomUnique = 0;
		m_dicRoomUnique.TryGetValue((int)eType, out iRoomUnique);
		return iRoomUnique;
	}

	public bool Is_SetChatWindowLocation()
	{
		return m_bSetChatWindowLocation;
	}

	public Vector3 Get_CurChatWindowLocation()
	{
		return m_v3ChatWindowLocation;
	}

	/// <summary>Only X is kept; the chat windows are re-centred and then moved to it.</summary>
	public void Set_CurChatWindowLocation(float fX)
	{
		m_v3ChatWindowLocation.x = fX;
		m_bSetChatWindowLocation = true;
	}

	/// <summary>In a myth-raid battle the normal chat goes to the raid party.</summary>
	public bool IsMythRaidMode()
	{
		return Battle.BATTLE != null && Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.MYTHRAID;
	}

	/// <summary>
	/// Lines starting with '/' are client commands, not chat; they are not sent. Returns true when
	/// the line was such a command.
	/// </summary>
	public bool ProcessClientCommand(string strText)
	{
		if (string.IsNullOrEmpty(strText) || strText[0] != '/')
		{
			return false;
		}
		PushSystemMsg(string.Empty, strText);
		return true;
	}

	/// <summary>The player's own line, shown at once in the chat list (the server does not echo it).</summary>
	public void MakeChatText(Form kOwner, CHAT_TYPE eType, int nColosseumGrade, string strText, ITEM kLinkItem)
	{
		string strName = string.Empty;
		NrPersonInfoUser kPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kPerson != null)
		{
			strName = GetChatNameStr(kPerson.GetCharName(), nColosseumGrade);
		}
		PushMsg(eType, strName, strText, GetChatColorKey(eType), kLinkItem, true);
	}

	public void SendMessage(CHAT_TYPE eType, string strText, bool bLinkItem, ITEM kLinkItem, short nColor, long i64LeaderPersonID, int iRoomUnique)
	{
		GS_CHAT_REQ kReq = new GS_CHAT_REQ();
		kReq.ChatType = (byte)eType;
		kReq.Color = nColor;
		kReq.i64LeaderPersonID = i64LeaderPersonID;
		kReq.RoomUnique = (0 < iRoomUnique) ? iRoomUnique : GetRoomUnique(eType);
		TKString.StringChar(strText, ref kReq.Msg);
		if (bLinkItem && kLinkItem != null)
		{
			kReq.LinkItem.Set(kLinkItem);
		}
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHAT_REQ, kReq);
	}
}
