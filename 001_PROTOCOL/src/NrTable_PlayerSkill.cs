/*
 * Two table loaders for player skills: one reads base skill rows and the other reads
 * detail-include rows, each row going to PlayerSkillManager.
 */
using TsLibs;
using UnityEngine;

public class NrTable_PlayerSkill_Base : NrTableBase
{
	public NrTable_PlayerSkill_Base()
		: base(CDefinePath.s_strPLAYERSKILL_BASE_URL) { }
	
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			PLAYER_SKILL_BASE PlayerskillBaseData = new PLAYER_SKILL_BASE();
			PlayerskillBaseData.SetData(row);
			// After SetData fills the text fields, NkATB_Manager converts the target weapon type
			// and battle room type strings into their numeric ATB fields; this must happen before
			// SetPlayerSkillBase so the manager receives the converted values.
			PlayerskillBaseData.m_nSkillTargetWeaponType				= NrTSingleton<NkATB_Manager>.Instance.ParseTargetWeaponTypeATB(PlayerskillBaseData.m_strSkillTargetWeaponType);
			PlayerskillBaseData.m_nUseBattleRoomTypeATB					= NrTSingleton<NkATB_Manager>.Instance.ParseBattleRoomTypeATB(PlayerskillBaseData.m_strUseBattleRoomTypeATB);

			NrTSingleton<PlayerSkillManager>.Instance.SetPlayerSkillBase(PlayerskillBaseData);
		}

		return true;
	}
}

public class NrTable_PlayerSkill_DetailInclude : NrTableBase
{
	public NrTable_PlayerSkill_DetailInclude()
		: base(CDefinePath.s_strPLAYERSKILL_DETAILINCLUDE_URL) { }
	
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			PLAYER_SKILL_DETAILINCLUDE PlayerSkillDetailIncludeData = new PLAYER_SKILL_DETAILINCLUDE();
			PlayerSkillDetailIncludeData.SetData(row);
			NrTSingleton<PlayerSkillManager>.Instance.SetPlayerSkillDetailInclude(PlayerSkillDetailIncludeData);
		}

		return true;
	}
}
