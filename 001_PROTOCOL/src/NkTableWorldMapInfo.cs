/// <summary>
/// Table loader whose rows are parsed by the shared generic helper as WORLDMAP_INFO records.
/// </summary>
public class NkTableWorldMapInfo : NrTableBase
{
	public NkTableWorldMapInfo()
		: base(CDefinePath.WORLDMAP_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<WORLDMAP_INFO>(dr);
	}
}
