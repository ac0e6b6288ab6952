using System.Collections.Generic;
using TsLibs;

/// <summary>A char kind collected in the guild hideout: its code, collect type and the hideout level it needs.</summary>
public class AGITCOLLECTION_INFO : NrTableData
{
	public string m_strCollectCharCode = string.Empty;

	public sbyte m_nCollectType;

	public int m_nAgitLevel;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_strCollectCharCode);
		row.GetColumn(1, ref this.m_nCollectType);
		row.GetColumn(2, out this.m_nAgitLevel);
	}
}

/// <summary>A floor of the abyss: its boss, the boss's weapon type code, hp and explanation text.</summary>
public class BabelAbyss_Info : NrTableData
{
	public short m_nFloor;

	public string m_strBossCharCode = string.Empty;

	public string m_strWeaponType = string.Empty;

	public GAME.eWEAPON_TYPE m_eWeaponType;

	public long m_nBossMaxHp;

	public int m_nExplain;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_nFloor);
		row.GetColumn(1, out this.m_strBossCharCode);
		row.GetColumn(2, out this.m_strWeaponType);
		row.GetColumn(3, ref this.m_nBossMaxHp);
		row.GetColumn(4, out this.m_nExplain);
	}
}

/// <summary>Rewards of an abyss floor: first clear (gold and an item) and daily.</summary>
public class BabelAbyss_Reward : NrTableData
{
	public short m_nFloor;

	public long m_nFirst_RewardGold;

	public int m_nFirst_RewardItem;

	public int m_nFirst_RewardItem_Num;

	public int m_nDaily_RewardItem;

	public int m_nDaily_RewardItem_Num;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nFloor);
		row.GetColumn(i++, ref this.m_nFirst_RewardGold);
		row.GetColumn(i++, out this.m_nFirst_RewardItem);
		row.GetColumn(i++, out this.m_nFirst_RewardItem_Num);
		row.GetColumn(i++, out this.m_nDaily_RewardItem);
		row.GetColumn(i++, out this.m_nDaily_RewardItem_Num);
	}
}

/// <summary>A product of the item mall.</summary>
public class ITEM_MALL_ITEM : NrTableData
{
	public long m_Idx;

	public int m_nGroup;

	public int m_nMoneyType;

	public string m_strTextKey = string.Empty;

	public long m_nItemUnique;

	public int m_nItemNum;

	public int m_nPrice;

	public float m_fPrice;

	public string m_strIconPath = string.Empty;

	/// <summary>Product id of the outside store.</summary>
	public string m_strStoreItem = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref this.m_Idx);
		row.GetColumn(i++, out this.m_nGroup);
		row.GetColumn(i++, out this.m_nMoneyType);
		row.GetColumn(i++, out this.m_strTextKey);
		row.GetColumn(i++, ref this.m_nItemUnique);
		row.GetColumn(i++, out this.m_nItemNum);
		row.GetColumn(i++, out this.m_nPrice);
		row.GetColumn(i++, out this.m_fPrice);
		row.GetColumn(i++, out this.m_strIconPath);
		row.GetColumn(i++, out this.m_strStoreItem);
	}

	public string GetStoreItem()
	{
		return this.m_strStoreItem;
	}
}

/// <summary>Option increase of an item tier, by quality level and rank.</summary>
public class Item_Rank : NrTableData
{
	public int QuailtyLevel;

	public int ItemRank;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.QuailtyLevel);
		row.GetColumn(1, out this.ItemRank);
	}
}

/// <summary>Skipping the quests of a chapter: whether dialogs/skips are limited and what skipping gives.</summary>
public class SKIPQUEST : NrTableData
{
	public const int MAX_REWARD_ITEM = 8;

	public byte m_byQuestChapter;

	public byte m_byDialogLimit;

	public byte m_bySkipLimit;

	public long m_i64RewardExp;

	public long m_i64RewardMoney;

	public int[] m_i32RewardItemUnique = new int[MAX_REWARD_ITEM];

	public int[] m_i32RewardItemNum = new int[MAX_REWARD_ITEM];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref this.m_byQuestChapter);
		row.GetColumn(i++, ref this.m_byDialogLimit);
		row.GetColumn(i++, ref this.m_bySkipLimit);
		row.GetColumn(i++, ref this.m_i64RewardExp);
		row.GetColumn(i++, ref this.m_i64RewardMoney);
		for (int j = 0; j < MAX_REWARD_ITEM; j++)
		{
			row.GetColumn(i++, out this.m_i32RewardItemUnique[j]);
			row.GetColumn(i++, out this.m_i32RewardItemNum[j]);
		}
	}
}

/// <summary>Guide entry of a hero: grade, flag set, skill, alchemy and arena ATB (the table fills the kind and ATB).</summary>
public class SOL_GUIDE : NrTableData
{
	public string m_strCharCode = string.Empty;

	public int m_i32CharKind;

	public int m_iSolGrade;

	public byte m_bFlagSet;

	public byte m_bFlagSetCount;

	public int m_i32SkillUnique;

	public bool m_bAlchemy;

	public string m_strArenaHeroATB = string.Empty;

	public long m_i64ArenaHeroATB;

	public override string GetKeyValue()
	{
		return this.m_strCharCode;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_strCharCode);
		row.GetColumn(i++, out this.m_iSolGrade);
		row.GetColumn(i++, ref this.m_bFlagSet);
		row.GetColumn(i++, ref this.m_bFlagSetCount);
		row.GetColumn(i++, out this.m_i32SkillUnique);
		row.GetColumn(i++, out this.m_bAlchemy);
		row.GetColumn(i++, out this.m_strArenaHeroATB);
	}
}

/// <summary>Hero guide entries by char kind.</summary>
public class NrTableSolGuideManager
{
	private Dictionary<int, SOL_GUIDE> m_kSolGuide = new Dictionary<int, SOL_GUIDE>();

	private NrTableSolGuideManager()
	{
	}

	public void AddSolGuide(SOL_GUIDE kData)
	{
		this.m_kSolGuide[kData.m_i32CharKind] = kData;
	}

	public SOL_GUIDE GetSolGuild(int i32CharKind)
	{
		SOL_GUIDE kData;
		this.m_kSolGuide.TryGetValue(i32CharKind, out kData);
		return kData;
	}

	/// <summary>The hero's grade; 0 for a kind without a guide entry.</summary>
	public int GetCharKindGrade(int i32CharKind)
	{
		SOL_GUIDE kData = this.GetSolGuild(i32CharKind);
		return (kData == null) ? 0 : kData.m_iSolGrade;
	}

	public bool GetCharKindAlchemy(int i32CharKind)
	{
		SOL_GUIDE kData = this.GetSolGuild(i32CharKind);
		return kData != null && kData.m_bAlchemy;
	}
}

/// <summary>A mission: its kind, group, page, condition and reward; MissionManager resolves the codes.</summary>
public class TableData_MissionData : NrTableData
{
	public int i32MissionUnique;

	public string strMissionType = string.Empty;

	public byte i8MissionType;

	public byte i8MissionGroup;

	public byte i8PageGroup;

	public short i16MissionParam;

	public string strParamText = string.Empty;

	public int i32MissionText;

	public string strTitleText = string.Empty;

	public List<int> ListTitleText = new List<int>();

	public string strOpenUI = string.Empty;

	public byte i8OpenUi;

	public short i16ChallengeUnique;

	public short i16Complete_Souljam;

	public int i32Mission_RewardUnique;

	public short i16Mission_RewardNum;

	public int i32Mission_RewardAchivementExp;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32MissionUnique);
		row.GetColumn(i++, out this.strMissionType);
		row.GetColumn(i++, ref this.i8MissionGroup);
		row.GetColumn(i++, ref this.i8PageGroup);
		row.GetColumn(i++, out this.i16MissionParam);
		row.GetColumn(i++, out this.strParamText);
		row.GetColumn(i++, out this.i32MissionText);
		row.GetColumn(i++, out this.strTitleText);
		row.GetColumn(i++, out this.strOpenUI);
		row.GetColumn(i++, out this.i16ChallengeUnique);
		row.GetColumn(i++, out this.i16Complete_Souljam);
		row.GetColumn(i++, out this.i32Mission_RewardUnique);
		row.GetColumn(i++, out this.i16Mission_RewardNum);
		row.GetColumn(i++, out this.i32Mission_RewardAchivementExp);
	}
}

/// <summary>A weekly mission reward: item kind and number.</summary>
public class TableData_MissionWeekReward : NrTableData
{
	public int i32Reward_Kind;

	public int i32Number;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Reward_Kind);
		row.GetColumn(1, out this.i32Number);
	}
}

/// <summary>An NPC the player can walk to automatically, and its name text.</summary>
public class NPCAUTOMOVE : NrTableData
{
	public string strCharCode = string.Empty;

	public string TextKey = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strCharCode);
		row.GetColumn(1, out this.TextKey);
	}

	public int GetCharKind()
	{
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(this.strCharCode);
	}
}

/// <summary>An exploration: its unique, map and the time it takes (minutes).</summary>
public class ExplorationTable : NrTableData
{
	public int m_nUnique;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_nUnique);
	}
}

/// <summary>Guild experience given by a contribution.</summary>
public class NEWGUILD_CONTRIBUTE_DATA : NrTableData
{
	public int i32ContributeType;

	public long i64ContributeValue;

	public long i64GuildExp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32ContributeType);
		row.GetColumn(1, ref this.i64ContributeValue);
		row.GetColumn(2, ref this.i64GuildExp);
	}
}
