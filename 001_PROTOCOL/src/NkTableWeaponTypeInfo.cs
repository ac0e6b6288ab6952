/// <summary>
/// Table loader whose rows are parsed by the shared generic helper as WEAPONTYPE_INFO records.
/// </summary>
public class NkTableWeaponTypeInfo : NrTableBase
{
	public NkTableWeaponTypeInfo()
		: base(CDefinePath.WEAPONTYPE_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<WEAPONTYPE_INFO>(dr);
	}
}
