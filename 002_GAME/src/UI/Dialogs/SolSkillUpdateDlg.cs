/*
 * Shows one battle skill of a soldier, with its name and level, in the text filled by SetData,
 * which writes to the labels and so must come after SetComponent. The raise button starts off, and
 * SetSkillUpdateRefreshBtn decides whether to enable it. A click sends a level-up request for the
 * stored soldier and skill, then turns the button off until the next refresh.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// A soldier's skill with its level; a myth skill's button asks the server to raise it.
/// </summary>
public class SolSkillUpdateDlg : Form
{
	private Label m_lbSolName;

	private Label m_lbSkillName;

	private Button m_btSkillUpdate;

	private NkSoldierInfo m_SolInfo;

	private int m_SkillUnique;

	private bool m_bMythSkill;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolSkillUpdate", G_ID.SOLDIER_SKILLUPDATE_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbSolName = base.GetControl("LB_SolName") as Label;
		this.m_lbSkillName = base.GetControl("LB_SkillName") as Label;
		this.m_btSkillUpdate = base.GetControl("BT_SkillUpdate") as Button;
		this.m_btSkillUpdate.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSkillUpdate));
		// The button stays off until SetData has stored a soldier and a skill.
		this.m_btSkillUpdate.SetEnabled(false);
	}

	public void SetData(ref NkSoldierInfo solInfo, int skillUnique, bool bMythSkill)
	{
		this.m_SolInfo = solInfo;
		this.m_SkillUnique = skillUnique;
		this.m_bMythSkill = bMythSkill;
		this.m_lbSolName.Text = solInfo.GetName();
		BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(skillUnique);
		string text = string.Empty;
		if (skillBase != null)
		{
			// Interface text 1292 gets the skill's name and the soldier's level in that skill. For
			// an unknown skill unique, the label stays empty.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey), "skilllevel", solInfo.GetBattleSkillLevel(skillUnique));
		}
		this.m_lbSkillName.Text = text;
		this.SetSkillUpdateRefreshBtn();
	}

	/// <summary>
	/// The raise button is on again (after a reply) for a myth skill below the soldier's level.
	/// </summary>
	public void SetSkillUpdateRefreshBtn()
	{
		// Example: a myth skill at level 4 on a level 5 soldier enables the button, but at level 5
		// it stays off. A non-myth skill never enables it.
		this.m_btSkillUpdate.SetEnabled(this.m_SolInfo != null && this.m_bMythSkill && this.m_SolInfo.GetBattleSkillLevel(this.m_SkillUnique) < this.m_SolInfo.GetLevel());
	}

	private void OnClickSkillUpdate(IUIObject obj)
	{
		GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_REQ req = new GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_REQ();
		// m_SolInfo is non-null here, because the button is only enabled when it is set.
		req.nSolID = this.m_SolInfo.GetSolID();
		req.nBattleSkillUnique = this.m_SkillUnique;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_REQ, req);
		this.m_btSkillUpdate.SetEnabled(false);
	}
}
