using UnityForms;

/// <summary>
/// Asks the player to confirm a myth evolution: the cost text and an OK / cancel pair.
/// </summary>
public class Myth_Evolution_Check_DLG : Form
{
	protected Label m_Label_EvolutionCheck;

	protected Label m_Label_KnightEvolutionCheck;

	protected Label m_Label_KnightEvolutionCheck2;

	protected Button m_btOK;

	protected Button m_btCancel;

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

	protected virtual void OnClickMythEvolution_OK(IUIObject obj)
	{
		this.Close();
	}
}
