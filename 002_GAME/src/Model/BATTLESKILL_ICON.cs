using TsLibs;

/// <summary>
/// A skill icon (table BattleSkill_Icon, keyed by index): its atlas file. Columns:
/// m_nSkillIconIndex, m_strSkillIconFile.
/// </summary>
public class BATTLESKILL_ICON : NrTableData
{
	public int m_nSkillIconIndex;
	public string m_strSkillIconFile = string.Empty;


	public override string GetKeyValue()
	{
		return m_nSkillIconIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out m_nSkillIconIndex);
		row.GetColumn(1, out m_strSkillIconFile);
	}
}
