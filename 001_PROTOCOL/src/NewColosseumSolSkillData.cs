/*
 * Fills four labels owned by the caller with one soldier's colosseum details: name with level,
 * attack-type text, one battle skill with level, and a myth skill. SetData runs the four setters
 * in order. Each setter stops on null or invalid info before touching its label, and otherwise
 * clears the label and then refills it. The caller must assign all four label fields before
 * calling SetVisible or SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewColosseumSolSkillData
{
	public UnityForms.Label m_lbCharName;
	public UnityForms.Label m_lbCharType;
	public UnityForms.Label m_lbCharSkill;
	public UnityForms.Label m_lbCharMythSkill;

	//////////////////////////////////////////////////////////////////////////

	public void SetVisible(bool isVisible)
	{
		m_lbCharName.Visible = isVisible;
		m_lbCharType.Visible = isVisible;
		m_lbCharSkill.Visible = isVisible;
		m_lbCharMythSkill.Visible = isVisible;
	}
		
	public void SetData( NewColosseumSoldierInfo NewColoSolInfo )
	{
		// Null or invalid info returns before any label changes, so the previous soldier's text
		// stays shown.
		if( NewColoSolInfo == null )
			return;
		if (NewColoSolInfo.IsValid()==false)
			return;

		SetName( NewColoSolInfo );
		SetType( NewColoSolInfo );
		SetSkill( NewColoSolInfo );
		SetMythSkill( NewColoSolInfo );
	}
	
	private void SetName(NewColosseumSoldierInfo NewColoSolInfo)
	{
		if (NewColoSolInfo == null)
			return;
		if (NewColoSolInfo.IsValid() == false)
			return;

		m_lbCharName.SetText(string.Empty);

		string strName = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("567"), 
			"targetname", NewColoSolInfo.SoldierInfo.GetName(),
			"count", NewColoSolInfo.SoldierInfo.GetLevel() );

		m_lbCharName.SetText(strName);
	}
	
	private void SetType(NewColosseumSoldierInfo NewColoSolInfo)
	{		
		if( NewColoSolInfo==null)
			return;
		if (NewColoSolInfo.IsValid()==false)
			return;

		m_lbCharType.SetText(string.Empty);
		string strType = string.Empty;

		NrCharKindInfo CharKindInfo = NewColoSolInfo.SoldierInfo.GetCharKindInfo();
		if (CharKindInfo == null)
			return;

		// Uses SoldierSpec1 when the soldier's attack type equals its kind's default attack type,
		// and SoldierSpec2 otherwise. That text is then substituted as the "type" parameter, and
		// strType is reused for the result.
		if (CharKindInfo.GetCHARKIND_ATTACKINFO().ATTACKTYPE == NewColoSolInfo.SoldierInfo.GetAttackInfo().ATTACKTYPE)
		{
			strType = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(CharKindInfo.GetCHARKIND_INFO().SoldierSpec1);
		}
		else
		{
			strType = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(CharKindInfo.GetCHARKIND_INFO().SoldierSpec2);
		}

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strType,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("992"), 
			"type", strType);

		m_lbCharType.SetText(strType);
	}
	
	private void SetSkill( NewColosseumSoldierInfo NewColoSolInfo )
	{
		if (NewColoSolInfo == null)
			return;
		if (NewColoSolInfo.IsValid() == false)
			return;

		m_lbCharSkill.SetText(string.Empty);

		List<BATTLESKILL_TRAINING> listSkill
			= NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillTrainingGroup(NewColoSolInfo.SoldierInfo);
		// If there is no skill group, the label stays empty.
		if (listSkill == null)
			return;

		/// 꼼수)
		/// 스킬은 나오는 순서대로 뿌리기때문에 코스튬의스킬만나옴
		/// 리스트 알고리듬을 만진다는건 위험부담이커보임
		int i32Level = 0;
		string strText = string.Empty;
		string strSkillName = string.Empty;
			
		// Only the first skill that has base data is used. When a costume is equipped, only the
		// costume's own skill qualifies. If nothing qualifies, the template is still filled with
		// an empty name and level 0.
		for(int i=0; i<listSkill.Count; i++)
		{
			BATTLESKILL_BASE BattleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(listSkill[i].m_nSkillUnique);
			if (null == BattleSkillBase)
				continue;
			
			//코스튬 관련된 예외처리
			if (NewColoSolInfo.SoldierInfo.IsCostumeEquip() && !IsCostumeSkill(NewColoSolInfo.SoldierInfo, listSkill[i].m_nSkillUnique))
				continue;

			// 스킬 레벨 설정
			i32Level = NewColoSolInfo.SoldierInfo.GetBattleSkillLevel(listSkill[i].m_nSkillUnique);
			strSkillName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(BattleSkillBase.m_strTextKey);
			break;
		}

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"), 
			"skillname", strSkillName, 
			"skilllevel", i32Level);

		m_lbCharSkill.SetText(strText);
	}

	private void SetMythSkill( NewColosseumSoldierInfo NewColoSolInfo )
	{		
		if (NewColoSolInfo == null)
			return;
		if (NewColoSolInfo.IsValid() == false)
			return;

		m_lbCharMythSkill.SetText(string.Empty);

		// Grand & Myth 등급이 아니면 문자열을 채우지 않는다.
		int i32MythUnique = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindbyMythSkillUnique(NewColoSolInfo.SoldierInfo.GetCharKind(), 0);
		// A zero unique means the kind has no myth skill. A grade under 10 also leaves the label
		// empty.
		if (i32MythUnique == 0)
			return;

		if (10 > NewColoSolInfo.SoldierInfo.GetGrade())
			return;

		// 스킬 레벨 설정
		int i32Level = 0;
		string strText = string.Empty;
		string strSkillName = string.Empty;

		BATTLESKILL_BASE MythSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase( i32MythUnique );
		if (null == MythSkillBase)
			return;

		// The level comes from the soldier's own skill level for that unique.
		i32Level = NewColoSolInfo.SoldierInfo.GetBattleSkillLevel( i32MythUnique );
		strSkillName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(MythSkillBase.m_strTextKey);

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4341"),
			"mythskillname", strSkillName,
			"mythskilllevel", i32Level);

		m_lbCharMythSkill.SetText(strText);
	}

	private bool IsCostumeSkill(NkSoldierInfo SolInfo ,int i32SkillUnique)
	{
		if (null == SolInfo)
			return false;

		// A unique of 0 or below means no costume is worn, so no skill counts as a costume skill.
		int i32CostumeUnique = (int)SolInfo.GetSolSubData(GAME.eSOL_SUBDATA.COSTUME_UNIQUE);
		if (0 >= i32CostumeUnique)
			return false;

		CharCostumeInfo_Data pData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(i32CostumeUnique);
		if (null == pData)
			return false;

		// True only when the costume table entry names exactly this skill unique.
		if (pData.m_SkillUnique != i32SkillUnique)
			return false;

		return true;
	}

}
