/*
 * Shows one battle skill in a popup. ShowSkill fills the icon and the name-with-level label from
 * the skill's base data, and ShowExplain fills the tooltip from a detail entry at the given level.
 * SetSkillData shows the myth and leader marks as flagged; SetArtifactSkill takes its tooltip key
 * from the caller and hides both marks. SetComponent must run before either setter, since they
 * write to the labels it looks up.
 */
using UnityForms;

/// <summary>
/// A skill's popup: its icon, name with level, tooltip text, and whether it is a myth or leader
/// skill.
/// </summary>
public class SolDetail_Skill_Dlg : Form
{
	private DrawTexture m_dtSkillIcon;

	private Label m_lbSkillName;

	private Label m_lbSkillExplain;

	private Label m_lbMythSkill;

	private Label m_lbLeaderSkill;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolGuide/DLG_SolDetailSkill", G_ID.SOLDETAIL_SKILL_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_dtSkillIcon = base.GetControl("DT_SkillIcon") as DrawTexture;
		this.m_lbSkillName = base.GetControl("LB_SkillName") as Label;
		this.m_lbSkillExplain = base.GetControl("LB_SkillExplain") as Label;
		this.m_lbMythSkill = base.GetControl("LB_MythSkill") as Label;
		this.m_lbLeaderSkill = base.GetControl("LB_LeaderSkill") as Label;
	}

	/// <summary>
	/// Name and icon come from the first skill, the tooltip from the detail skill at the level.
	/// </summary>
	public void SetSkillData(int skillUnique, int detailSkillUnique, bool bMythSkill, bool bLeader, int skillLevel)
	{
		this.ShowSkill(skillUnique, skillLevel);
		BATTLESKILL_DETAIL detail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(detailSkillUnique, skillLevel);
		// With no detail for that unique and level, the key passed is empty, but ShowExplain still
		// leaves the tooltip empty because it only fills text when a detail exists.
		this.ShowExplain((detail == null) ? string.Empty : detail.m_nSkillTooltip, detail);
		this.m_lbMythSkill.Visible = bMythSkill;
		this.m_lbLeaderSkill.Visible = bLeader;
	}

	/// <summary>
	/// An artifact's skill: its tooltip key is the artifact's own.
	/// </summary>
	public void SetArtifactSkill(int skillUnique, string tooltipKey, int skillLevel)
	{
		this.ShowSkill(skillUnique, skillLevel);
		// The detail is looked up by the skill's own unique, not by a separate detail unique.
		this.ShowExplain(tooltipKey, NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(skillUnique, skillLevel));
		this.m_lbMythSkill.Visible = false;
		this.m_lbLeaderSkill.Visible = false;
	}

	private void ShowSkill(int skillUnique, int skillLevel)
	{
		BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(skillUnique);
		// An unknown skill clears only the name; the return comes before SetTexture, so the icon
		// keeps whatever it showed before.
		if (skillBase == null)
		{
			this.m_lbSkillName.Text = string.Empty;
			return;
		}
		this.m_dtSkillIcon.SetTexture(NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(skillUnique));
		string text = string.Empty;
		// Interface text 1292 is a template whose skillname and skilllevel placeholders get the
		// skill's localized name and the level.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey), "skilllevel", skillLevel);
		this.m_lbSkillName.Text = text;
	}

	private void ShowExplain(string tooltipKey, BATTLESKILL_DETAIL detail)
	{
		string text = string.Empty;
		if (detail != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceBattleSkillParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(tooltipKey), detail, null, -1);
		}
		this.m_lbSkillExplain.Text = text;
	}
}
