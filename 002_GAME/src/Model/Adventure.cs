using System.Collections.Generic;

/// <summary>
/// One page of the adventure (episode) map: its stages, each a quest group with the place and
/// monster it is fought at.
/// </summary>
public class Adventure
{
	public class AdventureInfo
	{
		public int questGroupUnique;
		public int mapIndex;
		public int destX;
		public int destY;
		public string monsterCode = string.Empty;
	}

	public int m_nIndex;
	public List<AdventureInfo> m_kInfoList = new List<AdventureInfo>();

	public AdventureInfo GetAdventureInfoByUnqiue(int i32QuestGroupUnique)
	{
		return m_kInfoList.Find(x => x.questGroupUnique == i32QuestGroupUnique);
	}
}
