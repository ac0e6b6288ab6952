using System.Globalization;

/// <summary>Skill tooltips: parameters filled from the skill's detail row.</summary>
public partial class CTextParser
{
	/// <summary>Fills "{skillvalue1}".. with the detail's parameter values and "{skillturn}" with its duration.</summary>
	public void ReplaceBattleSkillParam(ref string strOut, string strText, BATTLESKILL_DETAIL kDetail, NkSoldierInfo kSolInfo, int iLevel)
	{
		strOut = (strText == null) ? string.Empty : strText;
		if (kDetail == null)
		{
			return;
		}
		for (int i = 0; i < kDetail.m_nSkillDetalParamValue.Length; i++)
		{
			strOut = strOut.Replace("{skillvalue" + (i + 1) + "}", kDetail.m_nSkillDetalParamValue[i].ToString(CultureInfo.InvariantCulture));
		}
		strOut = strOut.Replace("{skillturn}", kDetail.m_nSkillDurationTurn.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Fills "{skillvalue1}".. with the player skill detail's parameter values.</summary>
	public void ReplacePlayerSkillParam(ref string strOut, string strText, PLAYER_SKILL_DETAIL kDetail)
	{
		strOut = (strText == null) ? string.Empty : strText;
		if (kDetail == null)
		{
			return;
		}
		for (int i = 0; i < kDetail.m_nSkillDetailParamValue.Length; i++)
		{
			strOut = strOut.Replace("{skillvalue" + (i + 1) + "}", kDetail.m_nSkillDetailParamValue[i].ToString(CultureInfo.InvariantCulture));
		}
	}
}
