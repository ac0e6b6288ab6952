using System.Runtime.InteropServices;
using TsLibs;

/// <summary>
/// A recruit page's prices (table row): the items and counts one and ten recruits take.
/// </summary>
public class RANK_CONTROL_DATA : NrTableData
{
	public int m_i32RankUnique;
	public int m_i32PageTextKey;
	public int m_i32OneItemUnique;
	public int m_i32OneNeed;
	public int m_i32TenItemUnique;
	public int m_i32TenNeed;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_i32RankUnique);
		row.GetColumn(i++, out m_i32PageTextKey);
		row.GetColumn(i++, out m_i32OneItemUnique);
		row.GetColumn(i++, out m_i32OneNeed);
		row.GetColumn(i++, out m_i32TenItemUnique);
		row.GetColumn(i++, out m_i32TenNeed);
	}
}

/// <summary>
/// An exploration ranking reward (table row): the rank range and the items.
/// </summary>
public class NEWEXPLORATION_RANK_REWARD : NrTableData
{
	public byte bRankType;
	public short i16Min_Rank_Rate;
	public short i16MAX_Rank_Rate;
	public int[] i32ItemUnique = new int[3];
	public int[] i32ItemNum = new int[3];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref bRankType);
		row.GetColumn(i++, out i16Min_Rank_Rate);
		row.GetColumn(i++, out i16MAX_Rank_Rate);
		for (int j = 0; j < 3; j++)
			row.GetColumn(i++, out i32ItemUnique[j]);
		for (int j = 0; j < 3; j++)
			row.GetColumn(i++, out i32ItemNum[j]);
	}
}

/// <summary>
/// A soldier a select ticket can give (table row).
/// </summary>
public class SELECTSOL_TICKET : NrTableData
{
	public int m_i32GroupUnique;
	public int m_i32CharKind;
	public int m_i32SolGrade;
	public int m_i32Level;
	public int m_i32SkillLevel;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_i32GroupUnique);
		row.GetColumn(i++, out m_i32CharKind);
		row.GetColumn(i++, out m_i32SolGrade);
		row.GetColumn(i++, out m_i32Level);
		row.GetColumn(i++, out m_i32SkillLevel);
	}
}

/// <summary>
/// The state of a soldier's awakening tries.
/// </summary>
public class AWAKENING_TRY_INFO
{
	public int i16TryCount;
	public int i32RingSlotRate;
	public int i32ResetItemUnique;
	public int i32ResetItemNum;
}

/// <summary>
/// A shop banner as the server sends it.
/// </summary>
public class BANNERINFO
{
	public byte i8BannerType;
	public short i16BannerImageIndex;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
	public char[] strBundleName = new char[64];
}

/// <summary>
/// A reward for inviting friends (table row).
/// </summary>
public class FACEBOOK_INVITEREWARD_INFO : NrTableData
{
	public int nInviteCount;
	public int nItemUnique;
	public int nItemNum;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out nInviteCount);
		row.GetColumn(i++, out nItemUnique);
		row.GetColumn(i++, out nItemNum);
	}
}

/// <summary>
/// A gate between maps (table row).
/// </summary>
public class GATE_INFO : NrTableData
{
	public int GATE_IDX;
	public int DST_MAP_IDX;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out GATE_IDX);
		i++;
		row.GetColumn(i++, out DST_MAP_IDX);
	}
}

/// <summary>
/// What breaking an item gives (table row).
/// </summary>
public class ITEM_BREAK : NrTableData
{
	/// <summary>Quality level * 1000 + rank of the items the row is for (1006: quality 1, rank 6).</summary>
	public int i32BreakItemUnique;
	public int i32ItemUnique;
	public int i32ItemNum_Min;
	public int i32ItemNum_Max;
	public int i32Skill_increase_itemnum;

	public int i32QualityLevel
	{
		get { return i32BreakItemUnique / 1000; }
	}

	public int i32Rank
	{
		get { return i32BreakItemUnique % 1000; }
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out i32BreakItemUnique);
		row.GetColumn(i++, out i32ItemUnique);
		row.GetColumn(i++, out i32ItemNum_Min);
		row.GetColumn(i++, out i32ItemNum_Max);
		row.GetColumn(i++, out i32Skill_increase_itemnum);
	}
}

/// <summary>
/// A mine kind (table row): its id and grade.
/// </summary>
public class MINE_CREATE_DATA : NrTableData
{
	public byte i8Grade;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 1;
		row.GetColumn(i++, ref i8Grade);
	}

	public byte GetGrade()
	{
		return i8Grade;
	}
}

/// <summary>
/// A user in a whisper room.
/// </summary>
public class WhisperUser
{
	public long PersonID;
	public string Name = string.Empty;
	public int nFaceKind;
	public byte byPlayState;
}

/// <summary>
/// A soldier sent in a legion attack team.
/// </summary>
public class NewLegionSolInfo
{
	public long i64SolID;
	public long i64MilitaryID;
	public long i64LegionID;
	public int eContentType;
}

/// <summary>
/// One condition of a quest and its current value.
/// </summary>
public class QUEST_CONDITION
{
	public long i64ParamVal;
}

/// <summary>
/// A line an NPC says when a quest completes.
/// </summary>
public class CQuestNpcTell
{
	public int nCharKind;
	public bool bTellAll;
	public string szTextKey = string.Empty;
}

/// <summary>
/// A row of table HERO_WAREHOUSE (the warehouse size at a character level); no column is read.
/// </summary>
public class SolWarehouseInfo : NrTableData
{
	public override void SetData(TsDataReader.Row row)
	{
	}
}
