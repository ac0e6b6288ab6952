using System.Collections.Generic;

/// <summary>Item skill reinforcement costs by skill level (the table has one row per level).</summary>
public class ITEMSKILLREINFORCE_Manager
{
	private Dictionary<int, ITEMSKILLREINFORCE> m_dicData = new Dictionary<int, ITEMSKILLREINFORCE>();

	private ITEMSKILLREINFORCE_Manager()
	{
	}

	public void SetItemSkillReinforceData(ITEMSKILLREINFORCE kData)
	{
		m_dicData[kData.nSkillLevel] = kData;
	}

	/// <summary>The cost of raising a skill of the group to the given level; null past the last level.</summary>
	public ITEMSKILLREINFORCE GetItemskillReinforceData(int iGroupUnique, int iSkillLevel)
	{
		ITEMSKILLREINFORCE kData = null;
		m_dicData.TryGetValue(iSkillLevel, out kData);
		return kData;
	}
}

/// <summary>Item evolutions by source item, and whether evolving is currently limited by the server.</summary>
public class ITEMEVOLUTION_Manager
{
	private Dictionary<int, ITEMEVOLUTION> m_dicData = new Dictionary<int, ITEMEVOLUTION>();
	private bool m_bEvolutionLimit = false;

	private ITEMEVOLUTION_Manager()
	{
	}

	public void SetItemEvolutioneData(ITEMEVOLUTION kData)
	{
		m_dicData[kData.nItemUnique] = kData;
	}

	public ITEMEVOLUTION GetItemEvolutionData(int iItemUnique)
	{
		ITEMEVOLUTION kData = null;
		m_dicData.TryGetValue(iItemUnique, out kData);
		return kData;
	}

	/// <summary>Evolution follows the contents limit sent at login.</summary>
	public void SetEvolutionLimit()
	{
		m_bEvolutionLimit = NrTSingleton<ContentsLimitManager>.Instance.IsItemEvolution();
	}
}

/// <summary>Item rank (tier) values by quality level and rank.</summary>
public class Item_Rank_Manager
{
	private static Item_Rank_Manager s_Instance = null;

	private Dictionary<long, Item_Rank> m_dicData = new Dictionary<long, Item_Rank>();

	public static Item_Rank_Manager Get_Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = new Item_Rank_Manager();
		}
		return s_Instance;
	}

	private static long Key(int iQualityLevel, int iItemRank)
	{
		return ((long)iQualityLevel << 32) | (uint)iItemRank;
	}

	public void Set_Value(int iQualityLevel, int iItemRank, Item_Rank kData)
	{
		m_dicData[Key(iQualityLevel, iItemRank)] = kData;
	}

	public Item_Rank Get_Value(int iQualityLevel, int iItemRank)
	{
		Item_Rank kData = null;
		m_dicData.TryGetValue(Key(iQualityLevel, iItemRank), out kData);
		return kData;
	}
}

/// <summary>Guild war rewards as read from the guild war reward table, in table order.</summary>
public class GuildWarManager
{
	private List<GUILDWAR_REWARD_DATA> m_lstReward = new List<GUILDWAR_REWARD_DATA>();

	/// <summary>The player's guild applied for the guild war.</summary>
	public bool bIsGuildWar = false;
	/// <summary>The guild's application is set to be withdrawn.</summary>
	public bool bIsGuildWarCancelReservation = false;

	private bool m_bCanGetGuildWarReward = false;

	private GuildWarManager()
	{
	}

	public void Set_Value(GUILDWAR_REWARD_DATA kData)
	{
		m_lstReward.Add(kData);
	}

	public void SetCanGetGuildWarReward(bool bCanGet)
	{
		m_bCanGetGuildWarReward = bCanGet;
	}

	/// <summary>Closes the guild-war window so it is built again from fresh data.</summary>
	public void ClearDlg()
	{
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.NEW_GUILDWAR_MAIN_DLG);
	}
}

/// <summary>Experience a soldier composition gives, by the material's grade/level row.</summary>
public class ComposeExpManager
{
	private List<ComposeExpData> m_lstData = new List<ComposeExpData>();

	private ComposeExpManager()
	{
	}

	public void Set_Value(ComposeExpData kData)
	{
		m_lstData.Add(kData);
	}

	public List<ComposeExpData> GetList()
	{
		return m_lstData;
	}
}
