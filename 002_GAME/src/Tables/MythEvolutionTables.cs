/*
 * Season-keyed evolution costs: each row reads its season and two spend counts, and the manager
 * files rows by season, so a later row replaces an earlier one of the same season.
 */
using System.Collections.Generic;
using TsLibs;

/// <summary>What evolving a myth hero costs in a season: two spend items.</summary>
public class MYTH_EVOLUTION : NrTableData
{
	public byte m_bSeason;

	public int m_i32SpendItemNum1;

	public int m_i32SpendItemNum2;

	public override string GetKeyValue()
	{
		return this.m_bSeason.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Columns 1 and 3 are skipped; the two counts come from columns 2 and 4.
		row.GetColumn(0, ref this.m_bSeason);
		row.GetColumn(2, out this.m_i32SpendItemNum1);
		row.GetColumn(4, out this.m_i32SpendItemNum2);
	}
}

/// <summary>Myth evolution costs by season.</summary>
public class NrTableMyth_EvolutionManager
{
	private Dictionary<byte, MYTH_EVOLUTION> m_kMythEvolution = new Dictionary<byte, MYTH_EVOLUTION>();

	private NrTableMyth_EvolutionManager()
	{
	}

	public void AddMyth_Evolution(MYTH_EVOLUTION kData)
	{
		this.m_kMythEvolution[kData.m_bSeason] = kData;
	}

	public MYTH_EVOLUTION GetMyth_EvolutionSeason(byte bSeason)
	{
		MYTH_EVOLUTION kData;
		// An unknown season leaves kData null, so callers get null.
		this.m_kMythEvolution.TryGetValue(bSeason, out kData);
		return kData;
	}
}
