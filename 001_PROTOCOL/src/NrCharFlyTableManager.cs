/*
 * Stores fly table rows keyed by level and answers fly progression queries for the hero. Rows
 * arrive through SetData, and only the first row read for each level is kept. Lookups return null,
 * -1 or 0 when data is missing. Hero queries chain GetHeroSoldierInfo to the fly level, then
 * GetHeroFlyLevelData to that level's row, and read the exp from the player's char info, so each
 * result needs both sources to be present.
 */
using System.Collections.Generic;
using TsLibs;
using UnityEngine;

public class NrCharFlyTableManager : NrTSingleton<NrCharFlyTableManager>
{
	/// <summary>
	/// Maps level to row; only SetData adds entries and nothing here removes them.
	/// </summary>
	private Dictionary<int, CharFlyInfo_Data> m_flyDataByLevel;

	private NrCharFlyTableManager()
	{
		this.m_flyDataByLevel = new Dictionary<int, CharFlyInfo_Data>();
	}

	public void SetData(int dataIdx, TsDataReader.Row dataRow)
	{
		CharFlyInfo_Data charFlyInfo_Data = new CharFlyInfo_Data();
		charFlyInfo_Data.SetData(dataRow);
		if (this.m_flyDataByLevel == null)
		{
			Debug.LogError("ERROR, NrCharFlyTableManager.cs, SetData(), _flyDataByLevel is Null ");
		}
		else if (this.m_flyDataByLevel == null)
		{
			Debug.LogError("ERROR, NrCharFlyTableManager.cs, SetData(), _flyDataByLevel is Null ");
		}
		else if (!this.m_flyDataByLevel.ContainsKey(charFlyInfo_Data.m_iLevel))
		{
			this.m_flyDataByLevel.Add(charFlyInfo_Data.m_iLevel, charFlyInfo_Data);
		}
	}

	/// <summary>
	/// Copies the non-null rows into a new list in dictionary enumeration order, which is not
	/// sorted by level; returns null only when the map is null.
	/// </summary>
	public List<CharFlyInfo_Data> GetDataList()
	{
		if (this.m_flyDataByLevel == null)
		{
			return null;
		}
		List<CharFlyInfo_Data> list = new List<CharFlyInfo_Data>();
		foreach (CharFlyInfo_Data current in this.m_flyDataByLevel.Values)
		{
			if (current != null)
			{
				list.Add(current);
			}
		}
		return list;
	}

	public CharFlyInfo_Data GetDataByLevel(int ilevel)
	{
		if (this.m_flyDataByLevel == null || !this.m_flyDataByLevel.ContainsKey(ilevel))
		{
			return null;
		}
		return this.m_flyDataByLevel[ilevel];
	}

	/// <summary>
	/// Material values come from the level 1 row alone, and are 0 when that row is missing.
	/// </summary>
	public int GetExpMaterialUnique()
	{
		CharFlyInfo_Data dataByLevel = this.GetDataByLevel(1);
		return (dataByLevel == null) ? 0 : dataByLevel.m_iExpMaterial;
	}

	public int GetEvolutionMaterialUnique()
	{
		CharFlyInfo_Data dataByLevel = this.GetDataByLevel(1);
		return (dataByLevel == null) ? 0 : dataByLevel.m_iEvolutionMaterial;
	}

	/// <summary>
	/// Scans every key for the largest, so keys {1, 2, 5} give 5 and an empty table gives -1.
	/// </summary>
	public int GetFlyMaxLevel()
	{
		if (this.m_flyDataByLevel == null)
		{
			return -1;
		}
		int num = -1;
		foreach (int current in this.m_flyDataByLevel.Keys)
		{
			if (current >= num)
			{
				num = current;
			}
		}
		return num;
	}

	/// <summary>
	/// True once the player's fly exp reaches m_iMaxExp for the current level's row; false when
	/// there is no hero soldier or no row for its level.
	/// </summary>
	public bool IsFlyExpFull()
	{
		NkSoldierInfo heroSoldierInfo = this.GetHeroSoldierInfo();
		if (heroSoldierInfo == null)
		{
			return false;
		}
		CharFlyInfo_Data dataByLevel = NrTSingleton<NrCharFlyTableManager>.Instance.GetDataByLevel((int)heroSoldierInfo.GetFlyLevelByStat());
		return dataByLevel != null && this.GetHeroFlyExp() >= dataByLevel.m_iMaxExp;
	}

	public int GetHeroFlyExp()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		return (myCharInfo == null || myCharInfo.GetFlyInfo() == null) ? 0 : myCharInfo.GetFlyInfo().i32Exp;
	}

	public int GetHeroFlyLevel()
	{
		NkSoldierInfo heroSoldierInfo = this.GetHeroSoldierInfo();
		return (heroSoldierInfo == null) ? -1 : heroSoldierInfo.GetFlyLevelByStat();
	}

	public CharFlyInfo_Data GetHeroFlyLevelData()
	{
		int heroFlyLevel = this.GetHeroFlyLevel();
		return NrTSingleton<NrCharFlyTableManager>.Instance.GetDataByLevel(heroFlyLevel);
	}

	public int GetNeedExpUpMaterialCount()
	{
		CharFlyInfo_Data heroFlyLevelData = this.GetHeroFlyLevelData();
		return (heroFlyLevelData == null) ? -1 : heroFlyLevelData.m_iNeedExpMaterial;
	}

	/// <summary>
	/// One percent of the level's max exp, rounded up: 250 gives 2.5, so 3.
	/// </summary>
	public int GetNeedExpOnePercent()
	{
		CharFlyInfo_Data heroFlyLevelData = this.GetHeroFlyLevelData();
		return (heroFlyLevelData == null) ? -1 : ((int)Mathf.Ceil((float)heroFlyLevelData.m_iMaxExp * 0.01f));
	}

	public int GetNeedExp()
	{
		CharFlyInfo_Data heroFlyLevelData = this.GetHeroFlyLevelData();
		return (heroFlyLevelData == null) ? -1 : heroFlyLevelData.m_iMaxExp;
	}

	public int GetFlyCurrentExpPercent()
	{
		// The cast truncates toward zero: 30 exp of 90 needed gives 33.33, so 33.
		float num = (float)this.GetHeroFlyExp() / (float)this.GetNeedExp() * 100f;
		return (int)num;
	}

	/// <summary>
	/// Follows the character fetched with key 1 to its leader soldier info, and returns null if any
	/// link in that chain is null.
	/// </summary>
	public NkSoldierInfo GetHeroSoldierInfo()
	{
		NrCharBase @char = NrTSingleton<NkCharManager>.Instance.GetChar(1);
		return (@char == null || @char.GetPersonInfo() == null || @char.GetPersonInfo().GetLeaderSoldierInfo() == null) ? null : @char.GetPersonInfo().GetLeaderSoldierInfo();
	}

	public int GetNeedLevelUpMaterialCount()
	{
		CharFlyInfo_Data heroFlyLevelData = this.GetHeroFlyLevelData();
		return (heroFlyLevelData == null) ? -1 : heroFlyLevelData.m_iNeedEvolutionMaterial;
	}

	public int GetNeedLebelUpMaterialCount()
	{
		CharFlyInfo_Data heroFlyLevelData = this.GetHeroFlyLevelData();
		return (heroFlyLevelData == null) ? -1 : heroFlyLevelData.m_iNeedEvolutionMaterial;
	}

	/// <summary>
	/// Returns -1 when the hero fly level is below iEquipFly; otherwise it packs both values as
	/// level + iEquipFly * 100000, so level 3 with iEquipFly 2 gives 200003.
	/// </summary>
	public int GetEquipSubData(int iEquipFly)
	{
		return (this.GetHeroFlyLevel() < iEquipFly) ? -1 : (this.GetHeroFlyLevel() + iEquipFly * 100000);
	}
}
