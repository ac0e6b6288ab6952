using TsLibs;

/// <summary>
/// A battle skill (table BattleSkill_Base, keyed by unique): name text, skill type, myth skill
/// type and icon. Columns: m_nSkillUnique, m_strTextKey, m_nSkillType, m_nMythSkillType,
/// m_nSkillIconIndex.
/// </summary>
public class BATTLESKILL_BASE : NrTableData
{
	public const int MYTH = 1;

	public int m_nSkillUnique;
	public string m_strTextKey = string.Empty;
	public int m_nSkillType;
	public int m_nMythSkillType;
	public int m_nSkillIconIndex;


	public override string GetKeyValue()
	{
		return m_nSkillUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nSkillUnique);
		row.GetColumn(i++, out m_strTextKey);
		row.GetColumn(i++, out m_nSkillType);
		row.GetColumn(i++, out m_nMythSkillType);
		row.GetColumn(i++, out m_nSkillIconIndex);
	}

	public bool IsMythSkillType()
	{
		return m_nMythSkillType == MYTH;
	}
}
