/*
 * Shows one VIP level on demand. After the layout is loaded and SetComponent has fetched the
 * controls, SetLevel fills the title, the experience line and the benefit list, and AddBenefit
 * adds one name-and-count row per benefit. Each call rebuilds the whole page, so it can be called
 * again for another level.
 */
using UnityForms;

/// <summary>
/// A VIP level's page: its title, the own VIP experience towards the next level, and what the
/// level grants (resets, refreshes and limits); a level reached just now plays the firework.
/// </summary>
public class VipInfoDlg : Form
{
	private DrawTexture m_dtEffect;

	private Label m_lbVipLevel;

	private Label m_lbVipExp;

	private NewListBox m_nlbBenefit;

	public override void InitializeComponent()
	{
		Form form = this;
		form.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_VIPinfo", G_ID.VIPINFO_DLG, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_dtEffect = base.GetControl("DT_Effect") as DrawTexture;
		this.m_lbVipLevel = base.GetControl("LB_VipLevel") as Label;
		this.m_lbVipExp = base.GetControl("LB_VipExp") as Label;
		this.m_nlbBenefit = base.GetControl("NLB_Benefit") as NewListBox;
	}

	/// <summary>
	/// Needs SetComponent to have run, because every control it touches is fetched there.
	/// </summary>
	public void SetLevel(byte vipLevel, bool bLevelUp)
	{
		if (bLevelUp)
		{
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("Effect/Instant/fx_firework_mobile", this.m_dtEffect, this.m_dtEffect.GetSize(), null);
		}
		// The table row is looked up by the level's decimal text. With no row the title falls back
		// to the bare number, so level 3 shows "3".
		VipSubInfo subInfo = NrTSingleton<NrBaseTableManager>.Instance.GetResource<VipSubInfo>(vipLevel.ToString());
		this.m_lbVipLevel.Text = (subInfo == null) ? vipLevel.ToString() : NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(subInfo.strTitle);
		long exp = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.eCHAR_SUBDATA_VIPEXP);
		// The current experience is shown against the next level's maximum, for example "1200 /
		// 2000".
		this.m_lbVipExp.Text = string.Format("{0} / {1}", exp, NrTSingleton<NrTableVipManager>.Instance.GetNextLevelMaxExp(vipLevel));
		NrTableVipManager vipManager = NrTSingleton<NrTableVipManager>.Instance;
		// Cleared first so that a repeated call does not append a second set of six rows.
		this.m_nlbBenefit.Clear();
		this.AddBenefit("BountyRefresh", vipManager.GetBountyRefeshCountByVipLevel(vipLevel));
		this.AddBenefit("AdventureHardReset", vipManager.GetAdventureHardResetCountByVipLevel(vipLevel));
		this.AddBenefit("AgitCollectReset", vipManager.GetAgitCollectResetCountByVipLevel(vipLevel));
		this.AddBenefit("DailyDungeonReset", vipManager.GetDailyDungeonResetByVipLevel(vipLevel));
		this.AddBenefit("LuckyBoxReceiveLimit", vipManager.GetLuckyBoxReceiveLimitByVipLevel(vipLevel));
		this.AddBenefit("TimeShopCount", vipManager.GetTimeShopCountByVipLevel(vipLevel));
		this.m_nlbBenefit.RepositionItems();
	}

	private void AddBenefit(string name, int count)
	{
		NewListItem item = new NewListItem(this.m_nlbBenefit.ColumnNum, true);
		// The benefit's key name is shown as it stands and is not looked up as text.
		item.SetListItemData(0, name);
		item.SetListItemData(1, count.ToString());
		this.m_nlbBenefit.Add(item);
	}
}
