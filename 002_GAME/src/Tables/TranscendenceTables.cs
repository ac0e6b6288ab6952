using System.Collections.Generic;
using TsLibs;

/// <summary>Transcendence rows are keyed by hero grade.</summary>
public abstract class TRANSCENDENCE_BASE : NrTableData
{
	public int i32Grade;

	public override string GetKeyValue()
	{
		return this.i32Grade.ToString();
	}
}

/// <summary>Material and gold transcending a grade costs.</summary>
public class TRANSCENDENCE_COST : TRANSCENDENCE_BASE
{
	public long i64NeedGold;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Grade);
		row.GetColumn(3, ref this.i64NeedGold);
	}
}

/// <summary>Stat increase (in 1/100 %) of a transcended grade.</summary>
public class TRANSCENDENCE_RATE : TRANSCENDENCE_BASE
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Grade);
	}
}

/// <summary>Heroes a transcendence of a grade uses up and their level.</summary>
public class TRANSCENDENCE_SOL : TRANSCENDENCE_BASE
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Grade);
	}
}

/// <summary>What a failed transcendence of a grade gives back.</summary>
public class TRANSCENDENCE_FAILREWARD : TRANSCENDENCE_BASE
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Grade);
	}
}

/// <summary>The transcendence rows by grade.</summary>
public class NrTableTranscendenceManager
{
	private Dictionary<int, TRANSCENDENCE_COST> m_kCost = new Dictionary<int, TRANSCENDENCE_COST>();

	private Dictionary<int, TRANSCENDENCE_RATE> m_kRate = new Dictionary<int, TRANSCENDENCE_RATE>();

	private Dictionary<int, TRANSCENDENCE_SOL> m_kSol = new Dictionary<int, TRANSCENDENCE_SOL>();

	private Dictionary<int, TRANSCENDENCE_FAILREWARD> m_kFailReward = new Dictionary<int, TRANSCENDENCE_FAILREWARD>();

	private NrTableTranscendenceManager()
	{
	}

	public void AddTranscendenceCost(TRANSCENDENCE_COST kData)
	{
		this.m_kCost[kData.i32Grade] = kData;
	}

	public void AddTranscendenceRate(TRANSCENDENCE_RATE kData)
	{
		this.m_kRate[kData.i32Grade] = kData;
	}

	public void AddTranscendenceSol(TRANSCENDENCE_SOL kData)
	{
		this.m_kSol[kData.i32Grade] = kData;
	}

	public void AddTranscendenceFailReward(TRANSCENDENCE_FAILREWARD kData)
	{
		this.m_kFailReward[kData.i32Grade] = kData;
	}
}
