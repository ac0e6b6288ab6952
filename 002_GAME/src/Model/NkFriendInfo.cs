/*
 * Holds two independent collections: friends keyed by person ID, and a list of recommended persons
 * whose help soldiers may be borrowed. Both only take entries with a positive person ID. A
 * recommended person stops counting once they are a friend or their use count reaches
 * MAX_RECOMMAND_USE.
 */
using System.Collections.Generic;
using GAME;

/// <summary>
/// The own friend list by person ID, and the recommended friends whose soldiers can be borrowed.
/// </summary>
public class NkFriendInfo
{
	/// <summary>
	/// With 1, each recommended soldier can be used once: a use count of 0 allows it and 1 blocks
	/// it.
	/// </summary>
	public const int MAX_RECOMMAND_USE = 1;

	private Dictionary<long, USER_FRIEND_INFO> m_kFriend = new Dictionary<long, USER_FRIEND_INFO>();
	private List<USER_FRIEND_INFO> m_kRecommandFriend = new List<USER_FRIEND_INFO>();

	public void AddFriend(USER_FRIEND_INFO kInfo)
	{
		// Null infos and non-positive person IDs are dropped silently.
		if (kInfo == null || kInfo.nPersonID <= 0L)
			return;
		// The indexer overwrites the entry, which is why UpdateFriend can just call AddFriend.
		m_kFriend[kInfo.nPersonID] = kInfo;
	}

	public void UpdateFriend(USER_FRIEND_INFO kInfo)
	{
		AddFriend(kInfo);
	}

	public void DelFriend(long i64PersonID)
	{
		m_kFriend.Remove(i64PersonID);
	}

	public USER_FRIEND_INFO GetFriend(long i64PersonID)
	{
		USER_FRIEND_INFO kInfo = null;
		m_kFriend.TryGetValue(i64PersonID, out kInfo);
		return kInfo;
	}

	public bool IsFriend(long i64PersonID)
	{
		return m_kFriend.ContainsKey(i64PersonID);
	}

	public int GetFriendCount()
	{
		return m_kFriend.Count;
	}

	public Dictionary<long, USER_FRIEND_INFO> GetFriendList()
	{
		return m_kFriend;
	}

	public Dictionary<long, USER_FRIEND_INFO>.ValueCollection GetFriendInfoValues()
	{
		return m_kFriend.Values;
	}

	/// <summary>
	/// Friends who used the own soldier and whose reward is not taken yet.
	/// </summary>
	public int GetCount_CanGetHelpSolReward()
	{
		int nCount = 0;
		foreach (USER_FRIEND_INFO kInfo in m_kFriend.Values)
		{
			if (kInfo.bUsedMySol && !kInfo.bIsGetReward)
				nCount++;
		}
		return nCount;
	}

	public void Add_RecommandFriend(USER_FRIEND_INFO kInfo)
	{
		if (kInfo == null || kInfo.nPersonID <= 0L)
			return;
		// Removing first keeps one entry per person; a re-added person moves to the end of the
		// list.
		m_kRecommandFriend.RemoveAll(x => x.nPersonID == kInfo.nPersonID);
		m_kRecommandFriend.Add(kInfo);
	}

	public void Clear_RecommandFriend()
	{
		m_kRecommandFriend.Clear();
	}

	public USER_FRIEND_INFO Get_RecommandFriendInfoBySolID(long i64SolID)
	{
		// Returns the first recommended person lending that soldier, or null.
		return m_kRecommandFriend.Find(x => x.FriendHelpSolInfo.i64HelpSolID == i64SolID);
	}

	public void Update_RecommandFriend_UseCount(long i64PersonID, long i64SolID, byte ui8UseCount)
	{
		// Both the person and the soldier must match; otherwise nothing changes.
		USER_FRIEND_INFO kInfo = m_kRecommandFriend.Find(x => x.nPersonID == i64PersonID && x.FriendHelpSolInfo.i64HelpSolID == i64SolID);
		if (kInfo != null)
			kInfo.ui8UseFriendSolCount = ui8UseCount;
	}

	/// <summary>
	/// A recommended (not yet befriended) person whose soldier is still unused.
	/// </summary>
	public bool Can_UseRecommandFriend(long i64PersonID)
	{
		// A person already on the friend list is never offered as a recommendation.
		if (IsFriend(i64PersonID))
			return false;
		USER_FRIEND_INFO kInfo = m_kRecommandFriend.Find(x => x.nPersonID == i64PersonID);
		return kInfo != null && kInfo.ui8UseFriendSolCount < MAX_RECOMMAND_USE;
	}
}
