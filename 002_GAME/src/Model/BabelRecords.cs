/*
 * Holds three kinds of babel tower table rows, each filled by its own SetData that reads the row's
 * columns into fields in a fixed order. The first is a stage with its floor position, activity
 * cost and first-clear and repeat rewards. The second is a hidden boss, and the third is a guild
 * boss floor with two base rewards.
 */
using TsLibs;

/// <summary>
/// A babel tower stage (table row): where it is, the activity it costs and its rewards.
/// </summary>
public class BABELTOWER_DATA : NrTableData
{
	public short m_nFloorType;
	public short m_nFloor;
	public short m_nSubFloor;
	public int m_nWillSpend;
	public int m_nFirstReward_ItemUniq;
	public int m_nFirstReward_ItemNum;
	public int m_nReward_ItemUniq;
	public int m_nReward_ItemNum;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nFloorType);
		row.GetColumn(i++, out m_nFloor);
		row.GetColumn(i++, out m_nSubFloor);
		row.GetColumn(i++, out m_nWillSpend);
		row.GetColumn(i++, out m_nFirstReward_ItemUniq);
		row.GetColumn(i++, out m_nFirstReward_ItemNum);
		row.GetColumn(i++, out m_nReward_ItemUniq);
		row.GetColumn(i++, out m_nReward_ItemNum);
	}
}

/// <summary>
/// The hidden boss of a babel floor (table row).
/// </summary>
public class BABEL_HIDDENBOSS : NrTableData
{
	public short i16HiddenStage;
	public int i32HiddenBossCharKind;
	public long i64BossHP;
	public short i16HiddenEnterPoint;
	public short i16HiddenPartyEnterPoint;
	public int i32TextExplain;

	public override void SetData(TsDataReader.Row row)
	{
		// Reading starts at column 1, so this row's column 0 is skipped and the stage comes from
		// the second column.
		int i = 1;
		row.GetColumn(i++, out i16HiddenStage);
		row.GetColumn(i++, out i32HiddenBossCharKind);
		// The long HP goes through the ref overload of GetColumn, as the byte and long columns in
		// these tables do; the int and string columns use out.
		row.GetColumn(i++, ref i64BossHP);
		row.GetColumn(i++, out i16HiddenEnterPoint);
		row.GetColumn(i++, out i16HiddenPartyEnterPoint);
		row.GetColumn(i++, out i32TextExplain);
	}
}

/// <summary>
/// A guild boss floor of the babel tower (table row).
/// </summary>
public class BABEL_GUILDBOSS : NrTableData
{
	public short m_nFloor;
	public int m_nBossKind;
	public long m_nBossMaxHP;
	public string m_strTextExplain = string.Empty;
	public int m_nBaseReward_ItemUnique;
	public int m_nBaseReward_ItemNum;
	public int m_nBaseReward_ItemUnique2;
	public int m_nBaseReward_ItemNum2;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nFloor);
		row.GetColumn(i++, out m_nBossKind);
		// The long HP is read with ref here too, but this class reads from column 0, unlike the
		// hidden boss.
		row.GetColumn(i++, ref m_nBossMaxHP);
		row.GetColumn(i++, out m_strTextExplain);
		row.GetColumn(i++, out m_nBaseReward_ItemUnique);
		row.GetColumn(i++, out m_nBaseReward_ItemNum);
		row.GetColumn(i++, out m_nBaseReward_ItemUnique2);
		row.GetColumn(i++, out m_nBaseReward_ItemNum2);
	}
}
