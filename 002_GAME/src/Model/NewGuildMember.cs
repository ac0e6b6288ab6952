/// <summary>
/// A member of the own guild: person, name, rank, level, contribution, face and where and whether
/// the member is on line.
/// </summary>
public class NewGuildMember
{
	public long m_i64PersonID;
	public string m_strCharName = string.Empty;
	/// <summary>
	/// Entries made directly start as plain members; Set and AddJoin overwrite the rank.
	/// </summary>
	public NEWGUILD_RANK m_eRank = NEWGUILD_RANK.MEMBER;
	public short m_i16Level;
	public long m_i64Contribute;
	public int m_i32FaceCharKind;
	public int m_i32CostumeUnique;
	public bool m_bConnected;
	public short m_i16ChannelID;
	public int m_i32MapUnique;
	public long m_i64LogOffTime;

	public long GetPersonID()			{ return m_i64PersonID; }
	public string GetCharName()			{ return m_strCharName; }
	public NEWGUILD_RANK GetRank()		{ return m_eRank; }
	public short GetLevel()				{ return m_i16Level; }
	public long GetContribute()			{ return m_i64Contribute; }
	public int GetFaceCharKind()		{ return m_i32FaceCharKind; }
	public int GetCostumeUnique()		{ return m_i32CostumeUnique; }
	public bool GetConnected()			{ return m_bConnected; }
	public short GetChannelID()			{ return m_i16ChannelID; }
	public int GetMapUnique()			{ return m_i32MapUnique; }
	public long GetLogOffTime()			{ return m_i64LogOffTime; }

	public void Set(PROTOCOL.GAME.NEWGUILD_MEMBER_INFO kInfo)
	{
		m_i64PersonID = kInfo.i64PersonID;
		// The name is built from the packet's character buffer, not kept as the packet's field.
		m_strCharName = TKString.NEWString(kInfo.szCharName);
		// The byte is cast without a range check, so a value outside NEWGUILD_RANK is kept as its
		// bare number.
		m_eRank = (NEWGUILD_RANK)kInfo.ui8Rank;
		m_i16Level = kInfo.i16Level;
		m_i64Contribute = kInfo.i64Contribute;
		m_i32FaceCharKind = kInfo.i32FaceCharKind;
		m_i32CostumeUnique = kInfo.i32CostumeUnique;
		m_bConnected = kInfo.bConnected;
		m_i16ChannelID = kInfo.i16ChannelID;
		m_i32MapUnique = kInfo.i32MapUnique;
		m_i64LogOffTime = kInfo.i64LogOffTime;
	}

	/// <summary>
	/// The rank's name (interface text 1380 + rank).
	/// </summary>
	public string GetRankText()
	{
		// Ranks map to consecutive interface text keys: OFFICER (2) reads key "1382", MASTER (4)
		// reads "1384".
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface((1380 + (int)m_eRank).ToString());
	}
}
