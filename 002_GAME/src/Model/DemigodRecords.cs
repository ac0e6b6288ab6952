/*
 * Holds two demigod table rows, each filled by SetData in a fixed column order. The first is a
 * grade's stats, keyed by char code, kind and grade. The second is an advent icon with its icon
 * unique and a nature update icon name.
 */
using TsLibs;

/// <summary>
/// A demigod grade's stats (table row): base values and values per level.
/// </summary>
public class DEMIGOD_GRADEINFO_DATA : NrTableData
{
	public string strCharCode = string.Empty;
	public int i32CharKind;
	public byte ui8Grade;
	public int i32BaseStr;
	public int i32BaseDex;
	public int i32BaseInt;
	public int i32BaseVit;
	public int i32BaseHpPer;
	public int i32BaseMinDamagePer;
	public int i32BaseMaxDamagePer;
	public int i32BasePhysicalDefensePer;
	public int i32BaseMagicDefensePer;
	public int i32BaseCriticalRatePer;
	public int i32BaseCriticalDamagePer;
	public int i32Str;
	public int i32Dex;
	public int i32Int;
	public int i32Vit;
	public int i32HpPer;
	public int i32MinDamagePer;
	public int i32MaxDamagePer;
	public int i32PhysicalDefensePer;
	public int i32MagicDefensePer;
	public int i32CriticalRatePer;
	public int i32CriticalDamagePer;

	public override void SetData(TsDataReader.Row row)
	{
		// Reads 25 columns: code, kind and grade, then eleven Base values, then eleven unprefixed
		// values in the same stat order (Str, Dex, Int, Vit, then the Per values). Keep both
		// blocks in the same order, because a read added or moved in one block shifts every column
		// after it.
		int i = 0;
		row.GetColumn(i++, out strCharCode);
		row.GetColumn(i++, out i32CharKind);
		// The grade is a byte and is read through the ref overload, unlike the int columns around
		// it.
		row.GetColumn(i++, ref ui8Grade);
		row.GetColumn(i++, out i32BaseStr);
		row.GetColumn(i++, out i32BaseDex);
		row.GetColumn(i++, out i32BaseInt);
		row.GetColumn(i++, out i32BaseVit);
		row.GetColumn(i++, out i32BaseHpPer);
		row.GetColumn(i++, out i32BaseMinDamagePer);
		row.GetColumn(i++, out i32BaseMaxDamagePer);
		row.GetColumn(i++, out i32BasePhysicalDefensePer);
		row.GetColumn(i++, out i32BaseMagicDefensePer);
		row.GetColumn(i++, out i32BaseCriticalRatePer);
		row.GetColumn(i++, out i32BaseCriticalDamagePer);
		row.GetColumn(i++, out i32Str);
		row.GetColumn(i++, out i32Dex);
		row.GetColumn(i++, out i32Int);
		row.GetColumn(i++, out i32Vit);
		row.GetColumn(i++, out i32HpPer);
		row.GetColumn(i++, out i32MinDamagePer);
		row.GetColumn(i++, out i32MaxDamagePer);
		row.GetColumn(i++, out i32PhysicalDefensePer);
		row.GetColumn(i++, out i32MagicDefensePer);
		row.GetColumn(i++, out i32CriticalRatePer);
		row.GetColumn(i++, out i32CriticalDamagePer);
	}
}

/// <summary>
/// The icon of a demigod's advent (table row).
/// </summary>
public class DEMIGOD_ADVENT_ICON_DATA : NrTableData
{
	public string strCharCode = string.Empty;
	public int i32CharKind;
	public int i32IconUnique;
	public string strNatureUpdateIcon = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Reads four columns from column 0: code, kind, icon unique, then the update icon name.
		int i = 0;
		row.GetColumn(i++, out strCharCode);
		row.GetColumn(i++, out i32CharKind);
		row.GetColumn(i++, out i32IconUnique);
		row.GetColumn(i++, out strNatureUpdateIcon);
	}
}
