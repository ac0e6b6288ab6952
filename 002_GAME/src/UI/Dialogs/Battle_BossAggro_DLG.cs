/*
 * Holds the boss's immune count in a field and shows it only when UpdateBossInfo runs, so
 * SetBossImmuneCount must be followed by UpdateBossInfo for the label to change. The advent and
 * aggro labels are written directly when their calls come.
 */
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The boss battle's aggro panel: the rounds the boss stays immune, the soldier it targets and
/// the demigod that came down.
/// </summary>
public class Battle_BossAggro_DLG : Form
{
	private Label m_lbImmuneCount;

	private Label m_lbAggroSol;

	private Label m_lbAdventSol;

	private int m_nBossImmuneCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_BossAggro", G_ID.BATTLE_BOSS_AGGRO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbImmuneCount = base.GetControl("LB_ImmuneCount") as Label;
		this.m_lbAggroSol = base.GetControl("LB_AggroSol") as Label;
		this.m_lbAdventSol = base.GetControl("LB_AdventSol") as Label;
	}

	public void SetBossImmuneCount(int nImmuneCount)
	{
		this.m_nBossImmuneCount = nImmuneCount;
	}

	public void UpdateBossInfo()
	{
		this.m_lbImmuneCount.SetText(this.m_nBossImmuneCount.ToString());
	}

	public void SetAdventSoldier(long i64BUID, short i16CharKind)
	{
		NrCharKindInfo kKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i16CharKind);
		// With no kind info, the raw kind number is shown, for example kind 305 shows as "305".
		this.m_lbAdventSol.SetText((kKindInfo != null) ? kKindInfo.GetName() : i16CharKind.ToString());
	}

	public void UpdateAggroSolInfo(GS_BATTLE_BOSS_AGGRO_NFY kAggro)
	{
		// The targeted character is found by the BUID in the notice; when either the character or
		// its kind info is missing, the label shows that BUID.
		NkBattleChar kChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(kAggro.i16BUID);
		NrCharKindInfo kKindInfo = (kChar != null) ? kChar.GetCharKindInfo() : null;
		this.m_lbAggroSol.SetText((kKindInfo != null) ? kKindInfo.GetName() : kAggro.i16BUID.ToString());
	}
}
