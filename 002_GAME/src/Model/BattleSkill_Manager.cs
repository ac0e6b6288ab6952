/*
 * A skill's icon texture is found in steps: skill unique to its base row, base row to its icon
 * index, icon index to its icon row, and the row's atlas file name to a UI image entry. Each step
 * returns null when its row is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// Lookups over the battle skill tables: a skill, its detail at a level, its icon and the skills a
/// soldier's kind can train.
/// </summary>
public class BattleSkill_Manager
{
	private BattleSkill_Manager()
	{
	}

	public BATTLESKILL_BASE GetBattleSkillBase(int nSkillUnique)
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<BATTLESKILL_BASE>(nSkillUnique.ToString());
	}

	public BATTLESKILL_DETAIL GetBattleSkillDetail(int nSkillUnique, int nSkillLevel)
	{
		// Detail rows are keyed by unique and level joined with an underscore, e.g. skill 1001 at
		// level 3 is looked up as "1001_3".
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<BATTLESKILL_DETAIL>(BATTLESKILL_DETAIL.MakeKey(nSkillUnique, nSkillLevel));
	}

	public BATTLESKILL_ICON GetBattleSkillIcon(int nIconIndex)
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<BATTLESKILL_ICON>(nIconIndex.ToString());
	}

	private UIBaseInfoLoader GetIconTexture(int nIconIndex)
	{
		BATTLESKILL_ICON kIcon = GetBattleSkillIcon(nIconIndex);
		if (kIcon == null)
			return null;
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(kIcon.m_strSkillIconFile);
	}

	public UIBaseInfoLoader GetBattleSkillIconTexture(int nSkillUnique)
	{
		BATTLESKILL_BASE kBase = GetBattleSkillBase(nSkillUnique);
		// The skill's own icon index is used, so an unknown skill unique gives null.
		return (kBase == null) ? null : GetIconTexture(kBase.m_nSkillIconIndex);
	}

	public UIBaseInfoLoader GetBattleSkillBuffIconTexture(int nIconIndex)
	{
		return GetIconTexture(nIconIndex);
	}

	/// <summary>
	/// The skills the soldier's kind can train, in table order.
	/// </summary>
	public List<BATTLESKILL_TRAINING> GetBattleSkillTrainingGroup(NkSoldierInfo kSolInfo)
	{
		List<BATTLESKILL_TRAINING> kList = new List<BATTLESKILL_TRAINING>();
		// A null soldier, a missing table or no matching code all give an empty list rather than
		// null.
		if (kSolInfo == null)
			return kList;
		string strCode = kSolInfo.GetCharCode();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BATTLESKILL_TRAINING>();
		if (kRows == null)
			return kList;
		// Every training row is scanned on each call; matches keep the table's row order.
		foreach (BATTLESKILL_TRAINING kRow in kRows)
		{
			if (kRow.m_strCharCode == strCode)
				kList.Add(kRow);
		}
		return kList;
	}
}
