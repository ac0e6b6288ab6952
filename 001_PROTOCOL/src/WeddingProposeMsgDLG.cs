/*
 * Dialog where the player types a character name to propose to. OK sends a propose request by that
 * name and closes, and cancel only closes. The cost label and icons are set from the wedding
 * constants.
 */
using UnityEngine;
using UnityForms;

public class WeddingProposeMsgDLG : Form
{
	private TextField	m_NameTextField;

    public WeddingProposeMsgDLG()
    {
    }
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "wedding/DLG_ProposeMsg" , G_ID.WEDDING_PROPOSEMSG_DLG, false );
    }

    public override void SetComponent()
    {
        base.SetComponent();

		Button OKBtn		= GetControl("Button_add") as Button;
		OKBtn.Click			+= new EZValueChangedDelegate(OnClickOK);

		Button CancelBtn		= GetControl("Button_cancel") as Button;
		CancelBtn.Click		+= new EZValueChangedDelegate(OnClickCancel);

		m_NameTextField		= GetControl("TextField_charname") as TextField;

		Label ProposeMaster		= GetControl("Label_ProposeMoney") as Label;

		int ProposeMoney = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_GOLD);

		// If both costs are positive, the soul amount replaces the gold amount in the label.
		if(ProposeMoney > 0)
			ProposeMaster.SetText(ProposeMoney.ToString("n0"));

		int ProposeSoul = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_SOUL);
		if(ProposeSoul > 0)
			ProposeMaster.SetText(ProposeSoul.ToString("n0"));

		DrawTexture GoldDraw	= GetControl("DT_GOLD") as DrawTexture;
		GoldDraw.Visible	= (ProposeMoney > 0);
		DrawTexture SoulGemDraw	= GetControl("DT_SoulGem") as DrawTexture;
		SoulGemDraw.Visible	= (ProposeSoul > 0);

        SetScreenCenter();
    }

	void OnClickOK(IUIObject obj)
	{
		// An empty name does nothing and leaves the dialog open.
		if(string.IsNullOrEmpty(m_NameTextField.Text))
			return;

		CWeddingSystem.Instance.GetProposeSystem().RequestByName(m_NameTextField.Text);

        Close();
	}

	void OnClickCancel(IUIObject obj)
	{
		Close();
	}
}
