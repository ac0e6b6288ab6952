using TsLibs;

/// <summary>
/// A skill a char kind can learn by training (table BattleSkill_Training), in learning order.
/// Columns: m_strCharCode, m_nSkillUnique, m_nNeedLevel.
/// </summary>
public class BATTLESKILL_TRAINING : NrTableData
{
	public string m_strCharCode = string.Empty;
	public int m_nSkillUnique;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out m_strCharCode);
		row.GetColumn(1, out m_nSkillUnique);
	}
}
