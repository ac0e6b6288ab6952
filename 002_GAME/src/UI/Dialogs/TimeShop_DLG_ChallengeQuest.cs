using UnityForms;

/// <summary>
/// The time shop as a challenge quest walks through it: the same list, with the buttons that
/// lead to other shops off; confirming a purchase only closes the shop.
/// </summary>
public class TimeShop_DLG_ChallengeQuest : TimeShopExChange_DLG
{
	public short ChallengeQuestUnique;

	public override void InitializeComponent()
	{
		Form form = this;
		form.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/dlg_timeshop_exchange", G_ID.TIMESHOP_CHALLENGEQUEST_DLG, true);
		base.ShowBlackBG(1f);
		base.SetScreenCenter();
	}

	public void InitDummyUI()
	{
		this.m_btnHeartStateBG.controlIsEnabled = false;
		this.m_btnSoulGemState.controlIsEnabled = false;
		this.m_btnSoulGem.controlIsEnabled = false;
		this.m_btnMythElixir.controlIsEnabled = false;
		this.m_btnMythElixirState.controlIsEnabled = false;
	}

	protected override void Request_Buy(object _obj)
	{
		this.Close();
	}
}
