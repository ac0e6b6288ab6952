using TsLibs;

/// <summary>
/// The table entry of an item unique, common to every item table; each item table's row type
/// derives from it (SetItemData reads the common columns: unique, name, text key, tooltip key,
/// item type, quality level, use min level, star grade, icon). ItemManager finds the rows by unique.
/// </summary>
public class ITEMINFO : NrTableData
{
	public const int MAX_PARAM = 4;

	public int m_nItemUnique;
	public string m_strName = string.Empty;
	public string m_strTextKey = string.Empty;
	public string m_strToolTipTextKey = string.Empty;
	public int m_nItemType;
	public int m_nQualityLevel;
	public int m_nUseMinLevel;
	public int m_nStarGrade;
	public string m_strIconCode = string.Empty;

	// Kind-specific values; each item table fills those it has.
	public int m_nMinDamage;
	public int m_nMaxDamage;
	public int m_nDefense;
	public int m_nMagicDefense;
	public int m_nMaxSocketCount;
	public int m_nNeedOpenItemUnique;
	public int m_nNeedOpenItemNum;
	public int m_nCardType;
	public int m_nRecruitType;
	public int m_nFunctions;
	public long m_i64ATB;
	public int[] m_nParam = new int[MAX_PARAM];

	public string m_strEnglishName
	{
		get { return m_strName; }
	}

	public override string GetKeyValue()
	{
		return m_nItemUnique.ToString();
	}

	/// <summary>
	/// Reads the common columns; returns the index of the first column of the kind's own.
	/// </summary>
	protected int SetItemData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nItemUnique);
		row.GetColumn(i++, out m_strName);
		row.GetColumn(i++, out m_strTextKey);
		row.GetColumn(i++, out m_strToolTipTextKey);
		row.GetColumn(i++, out m_nItemType);
		row.GetColumn(i++, out m_nQualityLevel);
		row.GetColumn(i++, out m_nUseMinLevel);
		row.GetColumn(i++, out m_nStarGrade);
		row.GetColumn(i++, out m_strIconCode);
		return i;
	}

	/// <summary>
	/// A row with every value: the common columns, then min/max damage, defense, magic defense,
	/// sockets, open item and count, card type, recruit type, function, ATB and the four params.
	/// </summary>
	public override void SetData(TsDataReader.Row row)
	{
		int i = SetItemData(row);
		row.GetColumn(i++, out m_nMinDamage);
		row.GetColumn(i++, out m_nMaxDamage);
		row.GetColumn(i++, out m_nDefense);
		row.GetColumn(i++, out m_nMagicDefense);
		row.GetColumn(i++, out m_nMaxSocketCount);
		row.GetColumn(i++, out m_nNeedOpenItemUnique);
		row.GetColumn(i++, out m_nNeedOpenItemNum);
		row.GetColumn(i++, out m_nCardType);
		row.GetColumn(i++, out m_nRecruitType);
		row.GetColumn(i++, out m_nFunctions);
		row.GetColumn(i++, ref m_i64ATB);
		for (int j = 0; j < MAX_PARAM; j++)
			row.GetColumn(i++, out m_nParam[j]);
	}

	public bool IsItemATB(long i64ATB)
	{
		return (m_i64ATB & i64ATB) != 0L;
	}
}
