using System.Collections.Generic;
using GAME;

/// <summary>
/// Exploration: the table of expeditions (unique -> map and time), the soldiers the player has
/// out exploring, and the rewards the explorations brought in so far.
/// </summary>
public class ExplorationManager
{
	private Dictionary<int, ExplorationTable> m_dicTable = new Dictionary<int, ExplorationTable>();
	private List<long> m_lstSolID = new List<long>();
	private long m_i64RewardMoney = 0;
	private List<ITEM> m_lstRewardItem = new List<ITEM>();

	private ExplorationManager()
	{
	}

	public void AddExplorationTable(ExplorationTable kData)
	{
		m_dicTable[kData.m_nUnique] = kData;
	}

	/// <summary>The soldier left the player (sold, used as material...): it no longer explores.</summary>
	public void RemoveSolInfo(long i64SolID)
	{
		m_lstSolID.Remove(i64SolID);
	}

	public void AddReward(long i64Money, ITEM kItem)
	{
		m_i64RewardMoney += i64Money;
		if (kItem != null && kItem.IsValid())
		{
			ITEM kCopy = new ITEM();
			kCopy.Set(kItem);
			m_lstRewardItem.Add(kCopy);
		}
	}
}
