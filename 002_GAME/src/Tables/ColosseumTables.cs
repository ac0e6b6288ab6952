/*
 * Row types for the new colosseum (constants, grades, limited heroes and rank-range rewards), most
 * of which keep their columns private behind getters. There are also grade and reward rows for the
 * old colosseum. NrTable_ColosseumRankReward_Manager collects the old colosseum rows, with grades
 * in a dictionary keyed by grade and rewards in a list kept in insertion order.
 */
using System.Collections.Generic;
using TsLibs;

/// <summary>A constant of the new colosseum: code text (mapped by the table) and value.</summary>
public class NEWCOLOSSEUM_CONST_DATA : NrTableData
{
	public string strConstant = string.Empty;

	/// <summary>
	/// SetData does not set this, so after a read it holds the enum's default value (0).
	/// </summary>
	public GAME.eNEWCOLOSSEUM_CONSTANT m_eConstant;

	/// <summary>
	/// Private and read only through GetValue, so the value cannot be changed after SetData.
	/// </summary>
	private int m_i32Value;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strConstant);
		row.GetColumn(1, out this.m_i32Value);
	}

	public int GetValue()
	{
		return this.m_i32Value;
	}
}

/// <summary>A grade of the new colosseum: points, texts and its reward.</summary>
public class NEWCOLOSSEUM_GRADE_DATA : NrTableData
{
	private byte m_ui8Grade;

	private int m_i32MinPoint;

	private int m_i32BasePoint;

	private string m_strTextKey = string.Empty;

	private string m_strIconKey = string.Empty;

	private int m_i32RewardItemUnique;

	private int m_i32RewardItemCount;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// The grade is a byte column and uses the ref overload; the other columns use out.
		row.GetColumn(i++, ref this.m_ui8Grade);
		row.GetColumn(i++, out this.m_i32MinPoint);
		row.GetColumn(i++, out this.m_i32BasePoint);
		row.GetColumn(i++, out this.m_strTextKey);
		row.GetColumn(i++, out this.m_strIconKey);
		row.GetColumn(i++, out this.m_i32RewardItemUnique);
		row.GetColumn(i++, out this.m_i32RewardItemCount);
	}

	public byte GetGrade()
	{
		return this.m_ui8Grade;
	}

	public int GetGradeMinPoint()
	{
		return this.m_i32MinPoint;
	}

	public int GetBasePoint()
	{
		return this.m_i32BasePoint;
	}

	public string GetGradeTextKey()
	{
		return this.m_strTextKey;
	}

	public string GetGradeIconKey()
	{
		return this.m_strIconKey;
	}

	public int GetRewardItemUnique()
	{
		return this.m_i32RewardItemUnique;
	}

	public int GetRewardItemCount()
	{
		return this.m_i32RewardItemCount;
	}
}

/// <summary>A hero kind limited in the new colosseum.</summary>
public class NEWCOLOSSEUM_LIMIT_SOLDIER_DATA : NrTableData
{
	private string m_strCharCode = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Only the code text is stored; the kind is looked up whenever it is needed.
		row.GetColumn(0, out this.m_strCharCode);
	}

	public int GetCharKind()
	{
		// Resolves the kind on every call through NrCharKindInfoManager, so the result depends on
		// that manager's data being loaded at call time.
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(this.m_strCharCode);
	}
}

/// <summary>Reward of a rank range within a grade.</summary>
public class NEWCOLOSSEUM_RANK_REWARD_DATA : NrTableData
{
	private byte m_ui8Grade;

	private int m_i32MinRank;

	private int m_i32MaxRank;

	private int m_i32RewardItemUnique;

	private int m_i32RewardItemCount;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.m_ui8Grade);
		row.GetColumn(1, out this.m_i32MinRank);
		row.GetColumn(2, out this.m_i32MaxRank);
		row.GetColumn(3, out this.m_i32RewardItemUnique);
		row.GetColumn(4, out this.m_i32RewardItemCount);
	}

	public byte GetGrade()
	{
		return this.m_ui8Grade;
	}

	public int GetMinRank()
	{
		return this.m_i32MinRank;
	}

	public int GetMaxRank()
	{
		return this.m_i32MaxRank;
	}

	public int GetRewardItemUnique()
	{
		return this.m_i32RewardItemUnique;
	}

	public int GetRewardItemCount()
	{
		return this.m_i32RewardItemCount;
	}
}

/// <summary>A grade of the old colosseum and its texture.</summary>
public class COLOSSEUM_GRADEINFO : NrTableData
{
	public short i16Grade;

	public string strTexture = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i16Grade);
		row.GetColumn(1, out this.strTexture);
	}
}

/// <summary>Reward of the old colosseum for a rank.</summary>
public class COLOSSEUM_RANK_REWARD : NrTableData
{
	public override void SetData(TsDataReader.Row row)
	{
	}
}

/// <summary>Old colosseum grades and rank rewards.</summary>
public class NrTable_ColosseumRankReward_Manager
{
	/// <summary>
	/// Holds one entry per grade, keyed by i16Grade.
	/// </summary>
	private Dictionary<short, COLOSSEUM_GRADEINFO> m_kGradeInfo = new Dictionary<short, COLOSSEUM_GRADEINFO>();

	private List<COLOSSEUM_RANK_REWARD> m_kRewardInfo = new List<COLOSSEUM_RANK_REWARD>();

	/// <summary>
	/// The constructor is private, so no outside code can create an instance with new.
	/// </summary>
	private NrTable_ColosseumRankReward_Manager()
	{
	}

	public void AddGradeInfo(COLOSSEUM_GRADEINFO kInfo)
	{
		// The indexer is used instead of Add, so a later row with the same grade replaces the
		// earlier one instead of throwing.
		this.m_kGradeInfo[kInfo.i16Grade] = kInfo;
	}

	public void AddRewardInfo(COLOSSEUM_RANK_REWARD kInfo)
	{
		// Every reward row is appended in the order it arrives, duplicates included.
		this.m_kRewardInfo.Add(kInfo);
	}

	/// <summary>Texture of the grade; empty for an unknown grade.</summary>
	public string GetGradeTexture(short i16Grade)
	{
		COLOSSEUM_GRADEINFO kInfo;
		// TryGetValue is used instead of the indexer, so a missing grade falls through to the
		// empty string rather than throwing KeyNotFoundException.
		if (this.m_kGradeInfo.TryGetValue(i16Grade, out kInfo))
		{
			return kInfo.strTexture;
		}
		return string.Empty;
	}
}
