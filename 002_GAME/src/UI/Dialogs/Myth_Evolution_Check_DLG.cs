using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Asks the player to confirm a myth evolution: the cost text and an OK / cancel pair. OK asks the
/// server to evolve the soldier (GS_MYTH_EVOLUTION_SOL_ACK answers with the new grade).
/// </summary>
public class Myth_Evolution_Check_DLG : Form
{
	protected Label m_Label_EvolutionCheck;

	protected Label m_Label_KnightEvolutionCheck;

	protected Label m_Label_KnightEvolutionCheck2;

	protected Button m_btOK;

	protected Button m_btCancel;

	private NkSoldierInfo m_SolInfo;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_SolEvolutionCheck", G_ID.MYTH_EVOLUTION_CHECK_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_Label_EvolutionCheck = base.GetControl("LB_EvolutionCheck") as Label;
		this.m_Label_KnightEvolutionCheck = base.GetControl("LB_KnightEvolutionCheck") as Label;
		this.m_Label_KnightEvolutionCheck2 = base.GetControl("LB_KnightEvolutionCheck2") as Label;
		this.m_btOK = base.GetControl("BT_OK") as Button;
		this.m_btCancel = base.GetControl("BT_Cancel") as Button;
		this.m_btOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMythEvolution_OK));
		this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The soldier to evolve and the items its next season spends (the cost row of that season).
	/// </summary>
	public void SetMythEvolutionCheck(NkSoldierInfo solInfo)
	{
		this.m_SolInfo = solInfo;
		this.m_Label_KnightEvolutionCheck.Visible = false;
		this.m_Label_KnightEvolutionCheck2.Visible = false;
		MYTH_EVOLUTION kSpend = NrTSingleton<NrTableMyth_EvolutionManager>.Instance.GetMyth_EvolutionSeason((byte)(solInfo.GetSeason() + 1));
		if (kSpend != null)
		{
			string strText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3452"), "itemnum1", kSpend.m_i32SpendItemNum1, "itemnum2", kSpend.m_i32SpendItemNum2);
			this.m_Label_EvolutionCheck.SetText(strText);
		}
	}

	protected virtual void OnClickMythEvolution_OK(IUIObject obj)
	{
		GS_MYTH_EVOLUTION_SOL_REQ kReq = new GS_MYTH_EVOLUTION_SOL_REQ();
		kReq.i64SolID = this.m_SolInfo.GetSolID();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTH_EVOLUTION_SOL_REQ, kReq);
		this.Close();
	}
}
