using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The adventure pages, built from the adventure table (a row's index is its page), and whether
/// the own character is on an adventure quest.
/// </summary>
public class NkAdventureManager
{
	private SortedDictionary<int, Adventure> m_kAdventure = new SortedDictionary<int, Adventure>();
	private int m_nLoadedCount = -1;

	private NkAdventureManager()
	{
	}

	private void Refresh()
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<TableData_AdventureInfo>();
		int nCount = (kRows == null) ? 0 : kRows.Count;
		if (nCount == m_nLoadedCount)
			return;
		m_nLoadedCount = nCount;
		m_kAdventure.Clear();
		if (kRows == null)
			return;
		foreach (TableData_AdventureInfo kRow in kRows)
		{
			Adventure kAdventure = null;
			if (!m_kAdventure.TryGetValue(kRow.i32Index, out kAdventure))
			{
				kAdventure = new Adventure();
				kAdventure.m_nIndex = kRow.i32Index;
				m_kAdventure.Add(kRow.i32Index, kAdventure);
			}
			Adventure.AdventureInfo kInfo = new Adventure.AdventureInfo();
			kInfo.questGroupUnique = kRow.i32QuestGroupUnique;
			kInfo.mapIndex = kRow.i32MapIndex;
			kInfo.destX = kRow.i32DestX;
			kInfo.destY = kRow.i32DestY;
			kInfo.monsterCode = kRow.strMonsterCode;
			kAdventure.m_kInfoList.Add(kInfo);
		}
	}

	public Adventure GetAdventureFromIndex(int nIndex)
	{
		Refresh();
		Adventure kAdventure = null;
		m_kAdventure.TryGetValue(nIndex, out kAdventure);
		return kAdventure;
	}

	/// <summary>
	/// The page the quest group is on, -1 when it is on none.
	/// </summary>
	public int GetAdventureIndexFromQuestUnique(int i32QuestGroupUnique)
	{
		Refresh();
		foreach (Adventure kAdventure in m_kAdventure.Values)
		{
			if (kAdventure.GetAdventureInfoByUnqiue(i32QuestGroupUnique) != null)
				return kAdventure.m_nIndex;
		}
		return -1;
	}

	/// <summary>
	/// True while one of the own current quests belongs to an adventure stage's group.
	/// </summary>
	public bool IsAcceptQuest()
	{
		NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
		foreach (int i32Group in kQuestManager.GetCurrentQuestGroups())
		{
			if (GetAdventureIndexFromQuestUnique(i32Group) >= 0)
				return true;
		}
		return false;
	}
}
