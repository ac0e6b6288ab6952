/*
 * Shows an explanation of one battle skill for a given soldier. InitializeComponent loads the
 * layout, dims the background at 0.5 and centers the dialog. SetComponent binds the labels, icon
 * and close button. Set_SkillExplain fills them from BattleSkill_Manager, using the soldier's
 * current level in that skill.
 */
using UnityEngine;
using UnityForms;

public class DemigodSkillExplain_DLG : Form 
{
	Label				m_lbSkillName = null;		// 스킬 이름
	DrawTexture			m_dtSkillIcon = null;		// 스킬 아이콘
	ScrollLabel			m_slbSkillExplain = null;
	Label				m_lbAngryPoint = null;		// 분노포인트
	Button				m_btnClose = null;			// 닫기

	public override void	InitializeComponent ()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll (ref form, "Soldier/DLG_DemigodSkillUpdate", G_ID.DLG_SOLDIER_DEMIGODSKILLUPDATE, true);
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	public override void	SetComponent ()
	{
		m_lbSkillName = GetControl ("LB_skillname") as Label;
		m_dtSkillIcon = GetControl ("DT_skillicon") as DrawTexture;
		m_slbSkillExplain = GetControl ("ScrollLabel_Explanation01") as ScrollLabel;
		m_lbAngryPoint = GetControl ("LB_skill_angerlypoint") as Label;
		m_btnClose = GetControl ("Button_Exit") as Button;

		m_btnClose.AddValueChangedDelegate( new EZValueChangedDelegate(this.CloseForm));
	}

	/// <summary>
	/// Must run after SetComponent because it writes to the bound controls. A null soldier or an
	/// unknown skill unique returns early and leaves the previous contents showing.
	/// </summary>
	public void Set_SkillExplain(NkSoldierInfo kSolInfo, int nSkillUnique)
	{
		if( kSolInfo == null )
		{
			return;
		}

		BATTLESKILL_BASE pkSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase( nSkillUnique );
		if( pkSkillBase == null )
		{
			return;
		}

		UIBaseInfoLoader kBaseInfo = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(pkSkillBase.m_nSkillUnique);

		// 스킬 아이콘
		m_dtSkillIcon.SetTexture(kBaseInfo);

		// 스킬 이름
		string strText = string.Empty;
		// strText is the ref output of each ReplaceParam call and is reused, so each label reads
		// it right after its own replacement.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1293") /* LV.{[skillname]} */ , "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pkSkillBase.m_strTextKey));
		m_lbSkillName.SetText(strText);

		// 스킬 설명
		BATTLESKILL_DETAIL pkSkillDetail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(pkSkillBase.m_nSkillUnique, kSolInfo.GetBattleSkillLevel(pkSkillBase.m_nSkillUnique));
		
		// The detail row depends on the soldier's own level in this skill. When no row exists,
		// both the explanation and the anger point labels are cleared.
		if( pkSkillDetail != null )
		{
			// 용병 망토 스텟 붙히기.
			NrTSingleton<CTextParser>.Instance.ReplaceBattleSkillParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pkSkillDetail.m_nSkillTooltip), pkSkillDetail, kSolInfo, -1);
			m_slbSkillExplain.SetScrollLabel(strText);
		}
		else
		{
			m_slbSkillExplain.SetScrollLabel(string.Empty);
		}

		// 스킬 소모 분노포인트
		if( pkSkillDetail != null )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2153"), "count", pkSkillDetail.m_nSkillNeedAngerlyPoint.ToString());
			m_lbAngryPoint.SetText(strText);
		}
		else
		{
			m_lbAngryPoint.SetText(string.Empty);
		}
	}
}
