using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>The wings list of the wings room: one row per wings level, and the level picked.</summary>
public class FlyListProcessor
{
	private CharFlyDlg m_Owner;
	private CharFlyInfo_Data m_kSelectedFly = null;

	public FlyListProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	/// <summary>Lists every level and picks the hero's own.</summary>
	public void Init()
	{
		m_Owner.m_nlbWingListBox.Clear();
		foreach (CharFlyInfo_Data kData in NrTSingleton<NrCharFlyTableManager>.Instance.GetDataList())
		{
			NewListItem kItem = new NewListItem(m_Owner.m_nlbWingListBox.ColumnNum, true, string.Empty);
			kItem.SetListItemData(0, "Lv." + kData.m_iLevel, kData, OnClickFlyList, null);
			kItem.Data = kData;
			m_Owner.m_nlbWingListBox.Add(kItem);
		}
		m_Owner.m_nlbWingListBox.RepositionItems();
		SetSelectedFlyData(NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroFlyLevelData());
	}

	public void SetSelectedFlyData(CharFlyInfo_Data kData)
	{
		m_kSelectedFly = kData;
	}

	public CharFlyInfo_Data GetSelectedFlyData()
	{
		return m_kSelectedFly;
	}

	public void Refresh()
	{
		if (m_kSelectedFly == null)
		{
			m_kSelectedFly = NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroFlyLevelData();
		}
	}

	/// <summary>A row was clicked: its level becomes the one the room shows.</summary>
	public void OnClickFlyList(IUIObject obj)
	{
		NewListBox kList = obj as NewListBox;
		CharFlyInfo_Data kData = null;
		if (kList != null && kList.SelectedItem != null)
		{
			kData = kList.SelectedItem.Data as CharFlyInfo_Data;
		}
		if (kData == null)
		{
			return;
		}
		SetSelectedFlyData(kData);
		m_Owner.Refresh();
	}
}

/// <summary>The wings materials the player holds (powder for experience, dragon hearts for evolving).</summary>
public class FlyMoneyProcessor
{
	private CharFlyDlg m_Owner;

	public FlyMoneyProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	public void Init()
	{
		Refresh();
	}

	public void Refresh()
	{
		NrCharFlyTableManager kFly = NrTSingleton<NrCharFlyTableManager>.Instance;
		m_Owner.m_lbPowder.SetText(ANNUALIZED.Convert(NkUserInventory.GetInstance().GetItemCnt(kFly.GetExpMaterialUnique())));
		m_Owner.m_lbDragonHeart.SetText(ANNUALIZED.Convert(NkUserInventory.GetInstance().GetItemCnt(kFly.GetEvolutionMaterialUnique())));
	}

	/// <summary>Opens the item shop, where the materials are sold.</summary>
	public void OnClickShopLink(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG);
	}
}

/// <summary>
/// The hero shown with the wings: the hero model (wearing its wings) and its name, the level and
/// image of the wings picked in the list, visibility, and the level-up effect.
/// </summary>
public class FlyCharViewProcessor
{
	private CharFlyDlg m_Owner;
	private bool m_bVisibleChar = true;
	private GameObject m_goChar = null;
	private const float LEVELUP_EFFECT_TIME = 2f;

	private bool m_bLevelUpEffect = false;
	private float m_fLevelUpEffectEnd = 0f;

	public FlyCharViewProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	public void Init()
	{
		m_bLevelUpEffect = false;
		SetChar();
		Refresh();
	}

	public void Refresh()
	{
		NkSoldierInfo kHero = NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroSoldierInfo();
		m_Owner.m_lbCharName.SetText((kHero == null) ? string.Empty : kHero.GetName());
		CharFlyInfo_Data kData = m_Owner.m_flyListProcessor.GetSelectedFlyData();
		string strLevel = string.Empty;
		if (kData != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1142"), "count", kData.m_iLevel);
			m_Owner.m_dtWingImg.SetTextureFromBundle("ui/soldier/" + kData.m_strBundleName);
		}
		m_Owner.m_lbWingLevel.SetText(strLevel);
		SetVisibleChar(m_bVisibleChar);
	}

	/// <summary>Loads the hero's model; the worn wings are put on it once it is loaded.</summary>
	private void SetChar()
	{
		NkSoldierInfo kHero = NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroSoldierInfo();
		if (m_goChar != null || kHero == null || kHero.GetCharKindInfo() == null)
		{
			return;
		}
		NrTSingleton<NkBundleCallBack>.Instance.RequestBundleCallBackRunTime("Char/" + kHero.GetCharKindInfo().GetBundlePath(),
			NkBundleCallBack.BattlePreLoadingChar, new NkBundleParam.funcParamBundleCallBack(OnCharLoadComplete), kHero, false);
	}

	private void OnCharLoadComplete(ref TsBundle.IDownloadedItem bundle, object paramobj)
	{
		NkSoldierInfo kHero = paramobj as NkSoldierInfo;
		if (bundle == null || bundle.isCanceled || bundle.GetSafeBundle() == null || !(bundle.GetSafeBundle().mainAsset is GameObject) || kHero == null)
		{
			return;
		}
		m_goChar = (GameObject)UnityEngine.Object.Instantiate(bundle.GetSafeBundle().mainAsset);
		m_goChar.transform.parent = m_Owner.InteractivePanel.transform;
		m_goChar.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		CharFlyDlg.SetCharFly(m_goChar, kHero.GetFlyLevelByEquip(), kHero.GetCharCode());
		m_goChar.SetActive(m_bVisibleChar);
	}

	/// <summary>The level-up effect lasts LEVELUP_EFFECT_TIME seconds.</summary>
	public void Update()
	{
		if (m_bLevelUpEffect && m_fLevelUpEffectEnd <= Time.realtimeSinceStartup)
		{
			m_bLevelUpEffect = false;
		}
	}

	public void SetVisibleChar(bool bVisible)
	{
		m_bVisibleChar = bVisible;
		m_Owner.m_dtCharBG.Visible = bVisible;
		if (m_goChar != null)
		{
			m_goChar.SetActive(bVisible);
		}
	}

	/// <summary>The wings rose a level: the next refresh shows the effect.</summary>
	public void ShowLevelUpEffect()
	{
		m_bLevelUpEffect = true;
		m_fLevelUpEffectEnd = Time.realtimeSinceStartup + LEVELUP_EFFECT_TIME;
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("992"));
	}

	/// <summary>Touching the background turns the hero around, a half turn per touch.</summary>
	public void OnCharTouch(IUIObject obj)
	{
		if (m_goChar != null)
		{
			m_goChar.transform.localRotation = m_goChar.transform.localRotation * Quaternion.AngleAxis(180f, Vector3.up);
		}
	}

	public void OnClose()
	{
		m_bLevelUpEffect = false;
		m_bVisibleChar = true;
		if (m_goChar != null)
		{
			UnityEngine.Object.Destroy(m_goChar);
			m_goChar = null;
		}
	}
}

/// <summary>The hero's stats with the wings on.</summary>
public class FlyStatProcessor
{
	private CharFlyDlg m_Owner;

	public FlyStatProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	public void Init()
	{
		Refresh();
	}

	public void Refresh()
	{
		NkSoldierInfo kHero = NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroSoldierInfo();
		if (kHero == null)
		{
			return;
		}
		m_Owner.m_lbAtk.SetText(ANNUALIZED.Convert(kHero.GetMinDamage()) + " ~ " + ANNUALIZED.Convert(kHero.GetMaxDamage()));
		m_Owner.m_lbDef.SetText(ANNUALIZED.Convert(kHero.GetPhysicalDefense()));
		m_Owner.m_lbHP.SetText(ANNUALIZED.Convert(kHero.GetHP()));
		m_Owner.m_lbSolPower.SetText(NkUtil.GetFightPowerToString(kHero.GetTotalFightPower(), kHero.OnDemiGodFightPower()));
	}
}

/// <summary>
/// Raising the wings: the experience bar, level up (dragon hearts), experience up (powder),
/// putting the chosen wings on or taking them off.
/// </summary>
public class FlyEvolutionProcessor
{
	private CharFlyDlg m_Owner;

	public FlyEvolutionProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	public void Init()
	{
		Refresh();
	}

	public void Refresh()
	{
		NrCharFlyTableManager kFly = NrTSingleton<NrCharFlyTableManager>.Instance;
		int iPercent = kFly.GetFlyCurrentExpPercent();
		m_Owner.m_prbEXP.Value = Mathf.Clamp01(iPercent / 100f);
		m_Owner.m_lbExpPoint.SetText(iPercent + "%");
		m_Owner.m_lbEvolution.SetText(ANNUALIZED.Convert(kFly.GetNeedLevelUpMaterialCount()));
		bool bMaxLevel = kFly.GetHeroFlyLevel() >= kFly.GetFlyMaxLevel();
		m_Owner.m_btnEvolution.controlIsEnabled = kFly.IsFlyExpFull() && !bMaxLevel;
		m_Owner.m_btnExpUP.controlIsEnabled = !kFly.IsFlyExpFull();
		string strText = string.Empty;
		if (!bMaxLevel)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1142"), "count", kFly.GetHeroFlyLevel() + 1);
		}
		m_Owner.m_lbNextLevelExplain.SetText(strText);
		strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3697"),
			"count", kFly.GetNeedExpUpMaterialCount(), "count1", string.Format("{0:##,##0}", kFly.GetNeedExpOnePercent()));
		m_Owner.m_lbExpUPExplain.SetText(strText);
		CharFlyInfo_Data kData = m_Owner.m_flyListProcessor.GetSelectedFlyData();
		NkSoldierInfo kHero = kFly.GetHeroSoldierInfo();
		bool bEquip = kData != null && kHero != null && kData.m_iLevel == kHero.GetFlyLevelByEquip();
		m_Owner.m_lbChangeExplain.SetText(bEquip ? NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("993") : string.Empty);
		SetEvolutionVisible(true);
	}

	/// <summary>The wings just evolved: the evolution controls stay hidden until the next refresh.</summary>
	public void Hide()
	{
		SetEvolutionVisible(false);
	}

	private void SetEvolutionVisible(bool bVisible)
	{
		m_Owner.m_lbNextLevelExplain.Visible = bVisible;
		m_Owner.m_lbEvolution.Visible = bVisible;
		m_Owner.m_btnEvolution.Visible = bVisible;
		m_Owner.m_dtDragonHeart.Visible = bVisible;
	}

	public void OnClickLevelUP(IUIObject obj)
	{
		NrCharFlyTableManager kFly = NrTSingleton<NrCharFlyTableManager>.Instance;
		if (NkUserInventory.GetInstance().GetItemCnt(kFly.GetEvolutionMaterialUnique()) < kFly.GetNeedLevelUpMaterialCount())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("994"));
			return;
		}
		GS_FLY_LEVEL_UP_REQ kReq = new GS_FLY_LEVEL_UP_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FLY_LEVEL_UP_REQ, kReq);
	}

	/// <summary>The experience window covers the hero, who shows again when it closes.</summary>
	public void OnClickExpUP(IUIObject obj)
	{
		CharFlyExpUPDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAR_FLY_EXP_UP_DLG) as CharFlyExpUPDlg;
		if (kDlg != null)
		{
			m_Owner.m_charViewProcessor.SetVisibleChar(false);
			kDlg.Init();
		}
	}

	/// <summary>Puts on the wings of the level picked in the list.</summary>
	public void OnClickChangeFly(IUIObject obj)
	{
		CharFlyInfo_Data kData = m_Owner.m_flyListProcessor.GetSelectedFlyData();
		if (kData == null)
		{
			return;
		}
		SendEquip(NrTSingleton<NrCharFlyTableManager>.Instance.GetEquipSubData(kData.m_iLevel));
	}

	/// <summary>Takes the wings off.</summary>
	public void OnClickReleaseFly(IUIObject obj)
	{
		SendEquip(0);
	}

	private void SendEquip(long i64Value)
	{
		if (i64Value < 0)
		{
			return;
		}
		GS_CHARACTER_SUBDATA_REQ kReq = new GS_CHARACTER_SUBDATA_REQ();
		kReq.kCharSubData.nSubDataType = (int)GAME.eCHAR_SUBDATA.FLY_EQUIP;
		kReq.kCharSubData.nSubDataValue = i64Value;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_REQ, kReq);
	}
}
