/*
 * Ties the adventure info table to its configured path and passes NDT parsing to the base helper,
 * typed as TableData_AdventureInfo.
 */
using TsLibs;

public class NrTable_AdventureInfo : NrTableBase
{
	public NrTable_AdventureInfo()
		: base(CDefinePath.ADVENTURE_INFO_URL)
	{
	}

	/// <summary>
	/// NDTデータ解析.
	/// </summary>
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<TableData_AdventureInfo>(dr);
	}
}
