/*
 * Builds player skill detail data per level. Only level-1 rows whose skill unique already has base
 * data are stored; from them, details for levels 2 up to the base's max level are generated from
 * the detail-include entries, so base and include data must already be loaded before this table.
 */
using UnityEngine;
using TsLibs;
using TsBundle;

//------------------------------------------
// class NrTable_PlayerSkill_Detail

//------------------------------------------
public class NrTable_PlayerSkill_Detail: NrTableBase
{
	public NrTable_PlayerSkill_Detail() : base( CDefinePath.s_strPLAYERSKILL_DETAIL_URL )
	{
	}

	// 파일을 읽으면 세부 정보의 틀(Base) 파일에 값을 넣어준다
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			PLAYER_SKILL_DETAIL newData = new PLAYER_SKILL_DETAIL();
			newData.SetData(dataRow);
			
			PLAYER_SKILL_BASE playerSkillBase = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillBaseData(newData.m_nSkillUnique);
			// Rows for a skill with no base data are dropped.
			if (playerSkillBase == null)
			{
				continue;
			}
			else
			{				
				// Rows with any other level are read but not stored; higher levels come only from
				// the generation loop below.
				if (newData.m_nSkillLevel == 1)
				{										
					newData.SetSkillDetailATB();
					NrTSingleton<PlayerSkillManager>.Instance.SetPlayerSkillDetail(newData);

					// 커맨드 스킬의 경우, 2레벨 부터는, 하나의 테이블 정보만을 가지고, 레벨별 데이타 (상당히 많은 양)을 만들어낸다.
					PLAYER_SKILL_DETAILINCLUDE playerSkillDetailInclude = null;
					PLAYER_SKILL_DETAILINCLUDE playerSkillDetailInclude_After = null;
					// i runs from 1 through m_nSkillMaxLevel inclusive, and a level without its
					// own include entry reuses the most recent one found. With max level 4 and
					// entries at levels 1 and 3, level 2 uses the level-1 entry and levels 3 and 4
					// use the level-3 entry; level 1 itself is skipped because the row already
					// covers it.
					for (int i = 1; i < playerSkillBase.m_nSkillMaxLevel + 1; i++)
					{
						playerSkillDetailInclude_After = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailIncludeData(newData.m_nSkillUnique, i);
						if (playerSkillDetailInclude_After != null)
							playerSkillDetailInclude = playerSkillDetailInclude_After;

						if (playerSkillDetailInclude != null)
						{
							if (i == 1)
								continue;
							
							PLAYER_SKILL_DETAIL makePlayerSkillDetail = new PLAYER_SKILL_DETAIL();
							if (true == NrTSingleton<PlayerSkillManager>.Instance.AddMakePlayerSkillDetail(i, playerSkillDetailInclude, makePlayerSkillDetail))
							{
								
							}
						}
					}

				}
			}
			
		}
		return true;
	}
};
