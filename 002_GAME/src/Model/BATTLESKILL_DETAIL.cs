using TsLibs;

/// <summary>
/// A battle skill at one level (table BattleSkill_Detail, keyed by unique and level): tooltip
/// text, anger points it needs, turns it lasts and its effect params. Columns: unique, level,
/// m_nSkillTooltip, m_nSkillNeedAngerlyPoint, m_nSkillDurationTurn, then type and value of each
/// param.
/// </summary>
public class BATTLESKILL_DETAIL : NrTableData
{
	public enum SKILL_DETAIL_VALUE
	{
		VALUE_1,
		VALUE_2,
		VALUE_3,
		VALUE_4,
		MAX
	}

	public int m_nSkillUnique;
	public int m_nSkillLevel;
	public string m_nSkillTooltip = string.Empty;
	public int m_nSkillNeedAngerlyPoint;
	public int m_nSkillDurationTurn;
	public int[] m_nSkillDetalParamType = new int[(int)SKILL_DETAIL_VALUE.MAX];
	public int[] m_nSkillDetalParamValue = new int[(int)SKILL_DETAIL_VALUE.MAX];


	public static string MakeKey(int nSkillUnique, int nSkillLevel)
	{
		return nSkillUnique + "_" + nSkillLevel;
	}

	public override string GetKeyValue()
	{
		return MakeKey(m_nSkillUnique, m_nSkillLevel);
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nSkillUnique);
		row.GetColumn(i++, out m_nSkillLevel);
		row.GetColumn(i++, out m_nSkillTooltip);
		row.GetColumn(i++, out m_nSkillNeedAngerlyPoint);
		row.GetColumn(i++, out m_nSkillDurationTurn);
		for (int j = 0; j < (int)SKILL_DETAIL_VALUE.MAX; j++)
		{
			row.GetColumn(i++, out m_nSkillDetalParamType[j]);
			row.GetColumn(i++, out m_nSkillDetalParamValue[j]);
		}
	}
}
