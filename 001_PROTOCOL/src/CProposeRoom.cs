/*
 * Holds the client's copy of one propose room: sender and receiver IDs, couple name and creation
 * time. CreateRoom sets them together and DeleteRoom clears them.
 */
using UnityEngine;

public class CProposeRoom
{
	private long	m_i64SenderID;
	private long	m_i64ReceiveID;
	private long	m_i64CreateTime;
	private string	m_strCoupleName;

    public CProposeRoom()
    {
    }

	public void CreateRoom( long i64SenderID, long i64ReceiveID, string strCoupleName, long i64CreateTime )
	{
		m_i64SenderID	= i64SenderID;
		m_i64ReceiveID	= i64ReceiveID;
		m_i64CreateTime	= i64CreateTime;
		m_strCoupleName	= strCoupleName;
	}

	public void DeleteRoom()
	{
		m_i64SenderID	= 0;
		m_i64ReceiveID	= 0;
		m_i64CreateTime	= 0;
		m_strCoupleName	= string.Empty;
	}

	public long GetSenderID()
	{
		return m_i64SenderID;
	}

	public long GetReceiveID()
	{
		return m_i64ReceiveID;
	}

	public long GetCreateTime()
	{
		return m_i64CreateTime;
	}

	public string GetCoupleName()
	{
		return m_strCoupleName;
	}

	public bool IsValid()
	{
		// The room is valid only while the sender ID is positive, so the zero written by
		// DeleteRoom makes it invalid.
		return m_i64SenderID > 0;
	}
}
