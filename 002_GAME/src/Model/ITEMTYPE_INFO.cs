using TsLibs;

/// <summary>
/// What an item type is (table ITEMTYPE_INFO, keyed by the type number): its kind, part, inventory
/// position type, equip slot (-1 when not worn), weapon type and the soldier classes that can wear
/// it. Columns: ITEMTYPE, ITEMKIND, ITEMPART, POSTYPE, EQUIPPOS, WEAPONTYPE, EQUIPCLASSCODE, TEXTKEY.
/// </summary>
public class ITEMTYPE_INFO : NrTableData
{
	public int ITEMTYPE;
	public int ITEMKIND;
	public int ITEMPART;
	public int POSTYPE;
	public int EQUIPPOS = -1;
	public int WEAPONTYPE;
	public string EQUIPCLASSCODE = string.Empty;
	public string TEXTKEY = string.Empty;


	public override string GetKeyValue()
	{
		return ITEMTYPE.ToString();
	}

	/// <summary>
	/// The class bits of the wearer classes, from the class codes registered by the char kind
	/// tables.
	/// </summary>
	public long EQUIPCLASSTYPE
	{
		get { return NrTSingleton<NrCharKindInfoManager>.Instance.GetClassTypeCodeInfo(EQUIPCLASSCODE); }
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out ITEMTYPE);
		row.GetColumn(i++, out ITEMKIND);
		row.GetColumn(i++, out ITEMPART);
		row.GetColumn(i++, out POSTYPE);
		row.GetColumn(i++, out EQUIPPOS);
		row.GetColumn(i++, out WEAPONTYPE);
		row.GetColumn(i++, out EQUIPCLASSCODE);
		row.GetColumn(i++, out TEXTKEY);
	}
}
