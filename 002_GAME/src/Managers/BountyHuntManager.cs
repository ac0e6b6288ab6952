using System.Collections.Generic;

/// <summary>
/// Bounty hunts from the bounty tables (hunt info by unique, monster ecos) and the questions the
/// bounty screens ask about them.
/// </summary>
public class BountyHuntManager
{
	private Dictionary<short, BountyInfoData> m_dicBountyInfo = new Dictionary<short, BountyInfoData>();
	private Dictionary<short, BountyEcoData> m_dicBountyEco = new Dictionary<short, BountyEcoData>();

	private BountyHuntManager()
	{
	}

	public void AddBountyInfoData(BountyInfoData kData)
	{
		m_dicBountyInfo[kData.i16Unique] = kData;
	}

	public void AddBountyEcoData(BountyEcoData kData)
	{
		m_dicBountyEco[kData.i16EcoUnique] = kData;
	}

	public BountyInfoData GetBountyInfoDataFromUnique(short i16Unique)
	{
		BountyInfoData kData = null;
		m_dicBountyInfo.TryGetValue(i16Unique, out kData);
		return kData;
	}

	/// <summary>
	/// Rows read before the char-kind table could not turn their NPC code into a kind; they are
	/// looked up again.
	/// </summary>
	public void CheckBountyHuntInfoNPCCharKind()
	{
		foreach (BountyInfoData kData in m_dicBountyInfo.Values)
		{
			if (kData.i32NPCCharKind <= 0 && !string.IsNullOrEmpty(kData.strNPCCharCode))
			{
				kData.i32NPCCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.strNPCCharCode);
			}
		}
	}

	/// <summary>The NPC that gives the player's current bounty is shown on the map (drawn only).</summary>
	public void UpdateClientNpc(int iCharKind)
	{
	}

	/// <summary>The player's current bounty has been cleared.</summary>
	public bool IsClearBounty()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null || kMyCharInfo.BountyHuntUnique <= 0)
		{
			return false;
		}
		return kMyCharInfo.IsBountyHuntClear(kMyCharInfo.BountyHuntUnique);
	}
}
