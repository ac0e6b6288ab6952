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

	/// <summary>Evolution follows the contents limit sent at login (read there when asked).</summary>
	public void SetEvolutionLimit()
	{
	}
}

/// <summary>Item rank (tier) values by quality level and rank; the table hands them over, nothing asks for them.</summary>
public class Item_Rank_Manager
{
	private static Item_Rank_Manager s_Instance = null;

	public static Item_Rank_Manager Get_Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = new Item_Rank_Manager();
		}
		return s_Instance;
	}

	public void Set_Value(int iQualityLevel, int iItemRank, Item_Rank kData)
	{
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

	private GuildWarManager()
	{
	}

	public void Set_Value(GUILDWAR_REWARD_DATA kData)
	{
		m_lstReward.Add(kData);
	}

	public void SetCanGetGuildWarReward(bool bCanGet)
	{
	}

	/// <summary>Closes the guild-war window so it is built again from fresh data.</summary>
	public void ClearDlg()
	{
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.NEW_GUILDWAR_MAIN_DLG);
	}
}

/// <summary>Experience a soldier composition gives; the table hands the rows over, nothing asks for them.</summary>
public class ComposeExpManager
{
	private ComposeExpManager()
	{
	}

	public void Set_Value(ComposeExpData kData)
	{
	}
}
