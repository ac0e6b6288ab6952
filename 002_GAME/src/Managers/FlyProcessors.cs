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

/// <summary>The hero shown with the wings: name, visibility, and the level-up effect.</summary>
public class FlyCharViewProcessor
{
	private CharFlyDlg m_Owner;
	private bool m_bVisibleChar = true;
	private const float LEVELUP_EFFECT_TIME = 2f;

	private bool m_bLevelUpEffect = false;
	private float m_fLevelUpEffectEnd = 0f;
	private int m_iTouchCount = 0;

	public FlyCharViewProcessor(CharFlyDlg kOwner)
	{
		m_Owner = kOwner;
	}

	public void Init()
	{
		m_bLevelUpEffect = false;
		Refresh();
	}

	public void Refresh()
	{
		NkSoldierInfo kHero = NrTSingleton<NrCharFlyTableManager>.Instance.GetHeroSoldierInfo();
		m_Owner.m_lbCharName.SetText((kHero == null) ? string.Empty : kHero.GetName());
		m_Owner.m_dtCharBG.Visible = m_bVisibleChar;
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
		m_iTouchCount++;
	}

	public void OnClose()
	{
		m_bLevelUpEffect = false;
		m_bVisibleChar = true;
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

	public void OnClickExpUP(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAR_FLY_EXP_UP_DLG);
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
