using System.Collections;
using TsLibs;

/// <summary>An arena grade: 1 is the highest. POINT is the point the grade starts at; START_POINT what a player starts it with.</summary>
public class ARENA_RANK_DATA : NrTableData
{
	public int GRADE;

	public int POINT;

	public int START_POINT;

	public string TEXTKEY = string.Empty;

	public string RESOURCE = string.Empty;

	public override string GetKeyValue()
	{
		return this.GRADE.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.GRADE);
		row.GetColumn(1, out this.POINT);
		row.GetColumn(2, out this.START_POINT);
		row.GetColumn(3, out this.TEXTKEY);
		row.GetColumn(4, out this.RESOURCE);
	}
}

/// <summary>Points a number of arena wins in a row adds.</summary>
public class TABLE_ARENA_POINT_DATA : NrTableData
{
	public int WINCOUNT;

	public int ADDPOINT;

	public override string GetKeyValue()
	{
		return this.WINCOUNT.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.WINCOUNT);
		row.GetColumn(1, out this.ADDPOINT);
	}
}

public class NrTable_ARENARANK : NrTableBase
{
	public NrTable_ARENARANK() : base(CDefinePath.ARENA_RANK_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ARENA_RANK_DATA>(dr);
	}
}

public class NrTable_ARENA_POINT : NrTableBase
{
	public NrTable_ARENA_POINT() : base(CDefinePath.ARENA_POINT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<TABLE_ARENA_POINT_DATA>(dr);
	}
}

/// <summary>Lookups over the arena grades.</summary>
public class NrTable_ARENARANK_Helper
{
	private NrTable_ARENARANK_Helper()
	{
	}

	private ICollection GetRankCol()
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ARENA_RANK_DATA>();
	}

	/// <summary>The grade's data, or null for an unknown grade.</summary>
	public ARENA_RANK_DATA GetDataByGrade(int i32Grade)
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetArenaRankInfo(i32Grade.ToString());
	}

	/// <summary>The point shown to the player; the server may send a negative one, shown as 0.</summary>
	public int GetUserArenaPoint(int i32Point)
	{
		return (i32Point < 0) ? 0 : i32Point;
	}

	/// <summary>
	/// The grade a point reaches: the grade with the highest start POINT not above it. The top grade (1)
	/// is only held, never reached by points, so bTopGrade gives grade 1 itself.
	/// </summary>
	public ARENA_RANK_DATA GetDataByPoint(bool bTopGrade, int i32Point)
	{
		if (bTopGrade)
		{
			return this.GetDataByGrade(1);
		}
		ARENA_RANK_DATA kResult = null;
		ICollection kCol = this.GetRankCol();
		if (kCol == null)
		{
			return null;
		}
		foreach (ARENA_RANK_DATA kData in kCol)
		{
			if (kData.GRADE == 1 || kData.POINT > i32Point)
			{
				continue;
			}
			if (kResult == null || kData.POINT > kResult.POINT)
			{
				kResult = kData;
			}
		}
		return kResult;
	}

	/// <summary>The grade a new player starts in: the one starting at the lowest point; 0 when there is no table.</summary>
	public int BaseGrade()
	{
		ARENA_RANK_DATA kResult = null;
		ICollection kCol = this.GetRankCol();
		if (kCol == null)
		{
			return 0;
		}
		foreach (ARENA_RANK_DATA kData in kCol)
		{
			if (kResult == null || kData.POINT < kResult.POINT)
			{
				kResult = kData;
			}
		}
		return (kResult == null) ? 0 : kResult.GRADE;
	}
}
