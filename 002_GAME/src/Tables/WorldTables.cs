using System;
using System.Collections.Generic;
using TsLibs;

/// <summary>A group of monsters (eco): their codes and battle positions (-1 for an empty slot).</summary>
public class ECO : NrTableData
{
	public const int MAX_CHAR = 5;

	public int nEcoUnique;

	public string[] szCharCode = new string[MAX_CHAR];

	public int[] nBattlePos = new int[MAX_CHAR];

	public override string GetKeyValue()
	{
		return this.nEcoUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.nEcoUnique);
		for (int j = 0; j < MAX_CHAR; j++)
		{
			row.GetColumn(i++, out this.szCharCode[j]);
			if (!row.GetColumn(i++, out this.nBattlePos[j]))
			{
				this.nBattlePos[j] = -1;
			}
		}
	}
}

public class NrTableEco : NrTableBase
{
	public NrTableEco(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ECO>(dr);
	}
}

/// <summary>What an eco says: its text key.</summary>
public class ECO_TALK : NrTableData
{
	public int nEcoUnique;

	public override string GetKeyValue()
	{
		return this.nEcoUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.nEcoUnique);
	}
}

public class NrTableEcoTalk : NrTableBase
{
	public NrTableEcoTalk(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ECO_TALK>(dr);
	}
}

/// <summary>A map: its index, its unique (the id the server uses), the local map it belongs to, its name text and scene bundle.</summary>
public class MAP_INFO : NrTableData
{
	public int MAP_IDX;

	public int MAP_UNIQUE;

	public string TEXTKEY = string.Empty;

	public override string GetKeyValue()
	{
		return this.MAP_IDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.MAP_IDX);
		row.GetColumn(1, out this.MAP_UNIQUE);
		row.GetColumn(3, out this.TEXTKEY);
	}
}

public class NkTableMapInfo : NrTableBase
{
	public NkTableMapInfo() : base(CDefinePath.MAP_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MAP_INFO>(dr);
	}
}

/// <summary>A menu slot of an NPC's event dungeons: the scenario it starts and its text.</summary>
public class EVENTDUNGEON_DATA : NrTableData
{
	public string strCharCode = string.Empty;

	public int nCharKind;

	public int nIndex;

	public int nScenario;

	public int nTextKey;

	public override string GetKeyValue()
	{
		return this.nCharKind + "_" + this.nIndex;
	}

	/// <summary>The NPC's kind is looked up from its code, so the char kinds must be read first.</summary>
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strCharCode);
		row.GetColumn(1, out this.nIndex);
		row.GetColumn(2, out this.nScenario);
		row.GetColumn(3, out this.nTextKey);
		this.nCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(this.strCharCode);
	}
}

public class NrTableEventDungeon : NrTableBase
{
	public NrTableEventDungeon() : base(CDefinePath.EVENT_DUNGEON_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EVENTDUNGEON_DATA>(dr);
	}
}

public class NrTableFacebook_InviteReward : NrTableBase
{
	public NrTableFacebook_InviteReward() : base(CDefinePath.FACEBOOK_INVITEREWARD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<FACEBOOK_INVITEREWARD_INFO>(dr);
	}
}

/// <summary>Challenges; each row is one reward step, given to ChallengeManager, which then sorts the recommended ones.</summary>
public class NrTable_ChallengeTable : NrTableBase
{
	public NrTable_ChallengeTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			ChallengeTable kTable = new ChallengeTable();
			kTable.SetData(row);
			NrTSingleton<ChallengeManager>.Instance.AddChallengeTable(kTable);
		}
		// The recommended challenges are listed in their sequence once all rows are in.
		NrTSingleton<ChallengeManager>.Instance.RecommandSort();
		return true;
	}
}

/// <summary>Wedding constants by name (see WeddingConstantData), kept by the wedding system.</summary>
public class NrTabelWeddingConstant : NrTableBase
{
	public NrTabelWeddingConstant() : base(CDefinePath.WEDDING_CONSTANT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			string strName;
			int iValue;
			row.GetColumn(0, out strName);
			row.GetColumn(1, out iValue);
			CWeddingSystem.Instance.GetConstantData().SetValue(strName, iValue);
		}
		return true;
	}
}

/// <summary>Hero kinds of each gender for weddings (0 man, 1 woman), kept by the wedding system.</summary>
public class NrTabelWeddingGender : NrTableBase
{
	public NrTabelWeddingGender() : base(CDefinePath.WEDDING_GENDER_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			int iGender;
			string strCharCode;
			row.GetColumn(0, out iGender);
			row.GetColumn(1, out strCharCode);
			int iCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(strCharCode);
			CWeddingSystem.Instance.GetGenderData().AddCharKind((WeddingGenderData.eGenderType)iGender, iCharKind);
		}
		return true;
	}
}

/// <summary>Mines by grade: the name text of each data id and the hero level a grade allows.</summary>
public class BASE_MINE_DATA : NrTableBase
{
	private static Dictionary<short, string> s_kMineName = new Dictionary<short, string>();

	private static Dictionary<int, int> s_kSolPossibleLevel = new Dictionary<int, int>();

	public BASE_MINE_DATA() : base(CDefinePath.MINE_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		s_kMineName.Clear();
		s_kSolPossibleLevel.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			short i16DataID;
			int iGrade;
			string strTextKey;
			int iSolLevel;
			row.GetColumn(0, out i16DataID);
			row.GetColumn(1, out iGrade);
			row.GetColumn(2, out strTextKey);
			row.GetColumn(3, out iSolLevel);
			s_kMineName[i16DataID] = strTextKey;
			s_kSolPossibleLevel[iGrade] = iSolLevel;
		}
		return true;
	}

	/// <summary>The mine's name; empty for an unknown data id.</summary>
	public static string GetMineName(int iGrade, short i16DataID)
	{
		string strTextKey;
		if (!s_kMineName.TryGetValue(i16DataID, out strTextKey))
		{
			return string.Empty;
		}
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextKey);
	}

	/// <summary>Highest hero level a mine of the grade takes; 0 for an unknown grade.</summary>
	public static int GetMineMoneyFromSolPossibleLevel(int iGrade)
	{
		int iLevel;
		s_kSolPossibleLevel.TryGetValue(iGrade, out iLevel);
		return iLevel;
	}
}

/// <summary>How many friends a character level allows.</summary>
public class BASE_FRIENDCOUNTLIMIT_DATA : NrTableBase
{
	private static SortedDictionary<short, int> s_kLimit = new SortedDictionary<short, int>();

	public BASE_FRIENDCOUNTLIMIT_DATA() : base(CDefinePath.FRIENDCOUNT_LIMIT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		s_kLimit.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			short i16Level;
			int iCount;
			row.GetColumn(0, out i16Level);
			row.GetColumn(1, out iCount);
			s_kLimit[i16Level] = iCount;
		}
		return true;
	}

	/// <summary>The limit of the highest row at or below the level; 0 below the first row.</summary>
	public static int GetLimitFriendCount(short i16Level)
	{
		int iCount = 0;
		foreach (KeyValuePair<short, int> kPair in s_kLimit)
		{
			if (kPair.Key > i16Level)
			{
				break;
			}
			iCount = kPair.Value;
		}
		return iCount;
	}
}

/// <summary>
/// A table of named constants: each row is a constant's name and its value. The managers below are
/// single instances, as COMMON_CONSTANT_Manager is.
/// </summary>
public abstract class NAMED_CONSTANT_TABLE : NrTableBase
{
	private Dictionary<string, int> m_kValue = new Dictionary<string, int>();

	protected NAMED_CONSTANT_TABLE(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			string strName;
			int iValue;
			row.GetColumn(0, out strName);
			row.GetColumn(1, out iValue);
			this.m_kValue[strName] = iValue;
		}
		return true;
	}

	/// <summary>0 for a constant the table did not give.</summary>
	protected int GetValueByName(string strName)
	{
		int iValue;
		this.m_kValue.TryGetValue(strName, out iValue);
		return iValue;
	}
}

/// <summary>Battle constants, named as eBATTLE_CONSTANT's members.</summary>
public class BATTLE_CONSTANT_Manager : NAMED_CONSTANT_TABLE
{
	private static BATTLE_CONSTANT_Manager s_kInstance;

	private BATTLE_CONSTANT_Manager() : base(CDefinePath.BATTLE_CONSTANT_URL)
	{
	}

	public static BATTLE_CONSTANT_Manager GetInstance()
	{
		if (s_kInstance == null)
		{
			s_kInstance = new BATTLE_CONSTANT_Manager();
		}
		return s_kInstance;
	}

	public int GetValue(eBATTLE_CONSTANT eConstant)
	{
		return this.GetValueByName(eConstant.ToString());
	}
}

/// <summary>Mine constants, named as eMINE_CONSTANT's members.</summary>
public class MINE_CONSTANT_Manager : NAMED_CONSTANT_TABLE
{
	private static MINE_CONSTANT_Manager s_kInstance;

	private MINE_CONSTANT_Manager() : base(CDefinePath.MINE_CONSTANT_URL)
	{
	}

	public static MINE_CONSTANT_Manager GetInstance()
	{
		if (s_kInstance == null)
		{
			s_kInstance = new MINE_CONSTANT_Manager();
		}
		return s_kInstance;
	}

	public int GetValue(GAME.eMINE_CONSTANT eConstant)
	{
		return this.GetValueByName(eConstant.ToString());
	}
}

public class COLOSSEUM_CONSTANT_Manager : NAMED_CONSTANT_TABLE
{
	private static COLOSSEUM_CONSTANT_Manager s_kInstance;

	private COLOSSEUM_CONSTANT_Manager() : base(CDefinePath.COLOSSEUM_CONSTANT_URL)
	{
	}

	public static COLOSSEUM_CONSTANT_Manager GetInstance()
	{
		if (s_kInstance == null)
		{
			s_kInstance = new COLOSSEUM_CONSTANT_Manager();
		}
		return s_kInstance;
	}
}

public class EXPEDITION_CONSTANT_MANAGER : NAMED_CONSTANT_TABLE
{
	private static EXPEDITION_CONSTANT_MANAGER s_kInstance;

	private EXPEDITION_CONSTANT_MANAGER() : base(CDefinePath.EXPEDITION_CONSTANT_URL)
	{
	}

	public static EXPEDITION_CONSTANT_MANAGER GetInstance()
	{
		if (s_kInstance == null)
		{
			s_kInstance = new EXPEDITION_CONSTANT_MANAGER();
		}
		return s_kInstance;
	}
}
