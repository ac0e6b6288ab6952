using System;
using System.Collections.Generic;

/// <summary>
/// A whisper (private chat) room: its users and its messages, with when the last one came.
/// </summary>
public class WhisperRoom
{
	public const int MAX_MSG = 50;
	private List<WhisperUser> m_lstUser = new List<WhisperUser>();
	private Queue<ChatMsg> m_MsgQueue = new Queue<ChatMsg>();
	private DateTime m_LastMessageTime = DateTime.MinValue;

	public List<WhisperUser> GetUsers()
	{
		return m_lstUser;
	}

	/// <summary>
	/// Keeps the last MAX_MSG messages.
	/// </summary>
	public void PushMsg(ChatMsg kMsg)
	{
		m_MsgQueue.Enqueue(kMsg);
		if (m_MsgQueue.Count > MAX_MSG)
			m_MsgQueue.Dequeue();
		m_LastMessageTime = DateTime.Now;
	}

	public Queue<ChatMsg> GetMsgQueue()
	{
		return m_MsgQueue;
	}

	public DateTime ReciveLastMessageTime()
	{
		return m_LastMessageTime;
	}
}
