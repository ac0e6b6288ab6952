/*
 * Runs the special item gacha dialog, which shows a gauge filled by the character's
 * ADVENTURE_ADWORD_POINT sub data, capped at a configured maximum, and enables recruiting only
 * when the gauge is full. InitializeComponent loads the layout, then SetComponent binds the
 * controls and calls initComponent, which fills the gauge and sets the flag that Update waits for.
 * While the gauge is full, a gauge effect is requested, and its particle child is captured when
 * the load callback fires. Each frame after that, Update refreshes the item count label and
 * toggles the particle. A recruit click checks the item count against the cost, then asks for
 * confirmation before sending the request and closing.
 */
using GAME;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityForms;

public class ItemSpecialGachaDlg : Form
{
	private DrawTexture m_dtBanner01;

	private DrawTexture m_dtBanner02;

	private DrawTexture m_dtGage;

	private DrawTexture m_dtGageBG;

	private UnityForms.Button m_btClose;

	private UnityForms.Button m_btRecruit;

	private UnityForms.Button m_btShopMove01;

	private UnityForms.Button m_btShopMove02;

	private Label m_lCount;

	private Label m_lGageCount;

	private Label m_lMythElixier;

	private Label m_LB_Cost;

	private Label m_LB_Timealert;

	/// <summary>
	/// Set at the end of initComponent. Update does nothing until it is true, so no frame touches
	/// controls before they are bound and filled.
	/// </summary>
	private bool m_bisInitComponent;

	private GameObject m_GOPowerRecruitEffect01;

	private GameObject m_GOPowerRecruitEffect02;

	/// <summary>
	/// Starts at -1, so the first Update compares it against a non-negative count, finds a
	/// difference and writes the label.
	/// </summary>
	private int m_nMythElxiresCount = -1;

	/// <summary>
	/// Written by SetSpecialItemGachaData when the gauge is full and read each frame by
	/// Update_SpecialItemGachaEffect.
	/// </summary>
	private bool m_isPowerRecruit;

	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		form.TopMost = true;
		instance.LoadFileAll(ref form, "Item/DLG_Item_SpecialGacha", G_ID.ITEM_SPECIAL_GACHA_DLG, true);
	}

	public override void SetComponent()
	{
		this.m_dtBanner01 = (base.GetControl("DT_Banner01") as DrawTexture);
		this.m_dtBanner02 = (base.GetControl("DT_Banner02") as DrawTexture);
		this.m_dtGage = (base.GetControl("DT_Gage") as DrawTexture);
		this.m_dtGageBG = (base.GetControl("DT_GageBG") as DrawTexture);
		// The gauge effect requested in SetSpecialItemGachaData is delivered here after it loads.
		this.m_dtGageBG.AddEffectLoadDelegate(new EZEffectLoadDelegate(this.OnSpecialItemGachaEffect));
		this.m_btRecruit = (base.GetControl("Btn_Summon") as UnityForms.Button);
		this.m_btRecruit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSpecialItemGacha));
		// Stays disabled until SetSpecialItemGachaData finds the gauge full.
		this.m_btRecruit.SetEnabled(false);
		this.m_btClose = (base.GetControl("Button_cancel") as UnityForms.Button);
		this.m_btClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
		this.m_btShopMove01 = (base.GetControl("Btn_Shop01") as UnityForms.Button);
		this.m_btShopMove02 = (base.GetControl("Btn_Shop02") as UnityForms.Button);
		// Both shop buttons share one handler, which opens the item mall on its special tab.
		this.m_btShopMove01.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSoulGemState));
		this.m_btShopMove02.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSoulGemState));
		this.m_lCount = (base.GetControl("LB_Count") as Label);
		this.m_lGageCount = (base.GetControl("LB_GagePer") as Label);
		this.m_lMythElixier = (base.GetControl("LB_MythElixier") as Label);
		this.m_LB_Cost = (base.GetControl("LB_Cost") as Label);
		this.m_LB_Timealert = (base.GetControl("LB_Timealert") as Label);
		this.m_LB_Timealert.Visible = false;
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		// Must come after the lookups above, because initComponent uses the bound controls.
		this.initComponent();
	}

	public override void Update()
	{
		if (!this.m_bisInitComponent)
		{
			return;
		}
		this.UpdateUserGoodsData();
		this.Update_SpecialItemGachaEffect();
	}

	public void initComponent()
	{
		this.m_dtBanner02.SetTextureFromBundle("UI/itemshop/item_specialsummon00");
		this.SetSpecialItemGachaData();
		if (NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit_TimeLimit())
		{
			this.m_LB_Timealert.Visible = true;
		}
		this.m_bisInitComponent = true;
	}

	private void UpdateUserGoodsData()
	{
		COMMON_CONSTANT_Manager instance = COMMON_CONSTANT_Manager.GetInstance();
		if (instance == null)
		{
			return;
		}
		// This constant is used as the item unique to look up in the inventory.
		int value = instance.GetValue(eCOMMON_CONSTANT.MYTHELIXIR_USE_FOR_SPECIALGACHA);
		int num = NkUserInventory.GetInstance().Get_First_ItemCnt(value);
		// The label is rewritten only when the count changes, not on every frame.
		if (this.m_nMythElxiresCount != num)
		{
			this.m_nMythElxiresCount = num;
			this.m_lMythElixier.SetText(ANNUALIZED.Convert(this.m_nMythElxiresCount));
		}
	}

	private void SetSpecialItemGachaData()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (myCharInfo == null)
		{
			return;
		}
		long charSubData = myCharInfo.GetCharSubData(eCHAR_SUBDATA.ADVENTURE_ADWORD_POINT);
		string empty = string.Empty;
		COMMON_CONSTANT_Manager instance = COMMON_CONSTANT_Manager.GetInstance();
		if (instance == null)
		{
			return;
		}
		int value = instance.GetValue(eCOMMON_CONSTANT.GAUGE_MAX_FOR_SPECIALGACHA);
		// Caps the point value, so 150 points against a maximum of 100 count as 100 and the gauge
		// shows full.
		if (charSubData >= (long)value)
		{
			charSubData = (long)value;
		}
		// The single string is reused: ReplaceParam fills it from the text template, once for the
		// gauge label and again for the remaining-count label.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"),
			"count1",
			charSubData,
			"count2",
			value
		});
		this.m_lGageCount.SetText(empty);
		// The remaining count is max minus current, e.g. 100 - 30 = 70. It is 0 once the value is
		// capped.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4185"),
			"count",
			(long)value - charSubData
		});
		this.m_lCount.SetText(empty);
		if (charSubData == (long)value)
		{
			this.m_isPowerRecruit = true;
			// A full gauge takes the whole background width. The partial branch below subtracts 2
			// from it.
			this.m_dtGage.SetSize(this.m_dtGageBG.width, this.m_dtGage.GetSize().y);
			this.m_btRecruit.SetEnabled(true);
			// The effect holder is created and the effect requested only once. Later refreshes
			// just reactivate the holder.
			if (this.m_GOPowerRecruitEffect01 == null)
			{
				this.m_GOPowerRecruitEffect01 = new GameObject("P_PowerRecruitGaugeEffecet");
				this.m_GOPowerRecruitEffect01.transform.parent = base.InteractivePanel.transform;
				NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_premium_employ_gauge" + NrTSingleton<UIDataManager>.Instance.AddFilePath, this.m_dtGageBG, this.m_dtGageBG.GetSize(), null);
			}
			else
			{
				this.m_GOPowerRecruitEffect01.SetActive(true);
			}
		}
		else
		{
			this.m_isPowerRecruit = false;
			// With 30 of 100 points the ratio is 0.3, so a 202-wide background gives a gauge of
			// (202 - 2) * 0.3 = 60.
			float num = (float)charSubData / (float)value;
			this.m_dtGage.SetSize((this.m_dtGageBG.GetSize().x - 2f) * num, this.m_dtGageBG.GetSize().y);
			this.m_btRecruit.SetEnabled(false);
			if (this.m_GOPowerRecruitEffect01 != null)
			{
				this.m_GOPowerRecruitEffect01.SetActive(false);
			}
		}
		int value2 = instance.GetValue(eCOMMON_CONSTANT.SPECIALGACHA_COST);
		this.m_LB_Cost.SetText(ANNUALIZED.Convert(value2));
	}

	private void OnClickSpecialItemGacha(IUIObject obj)
	{
		COMMON_CONSTANT_Manager instance = COMMON_CONSTANT_Manager.GetInstance();
		if (instance == null)
		{
			return;
		}
		int value = instance.GetValue(eCOMMON_CONSTANT.MYTHELIXIR_USE_FOR_SPECIALGACHA);
		int num = NkUserInventory.GetInstance().Get_First_ItemCnt(value);
		int value2 = instance.GetValue(eCOMMON_CONSTANT.SPECIALGACHA_COST);
		// Recruiting needs at least SPECIALGACHA_COST of the item. With less, a system message
		// names the item and no dialog opens.
		if (value2 > num)
		{
			string empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("198"),
				"targetname",
				NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value)
			});
			Main_UI_SystemMessage.ADDMessage(empty);
			return;
		}
		string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4177");
		string textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("459");
		// Choosing OK in this box calls MsgBoxOKPowerRecruit, which sends the request.
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI != null)
		{
			msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxOKPowerRecruit), null, null, null, textFromInterface, textFromMessageBox, eMsgType.MB_OK_CANCEL);
		}
	}

	private void MsgBoxOKPowerRecruit(object obj)
	{
		this.SendToServerPowerRecruit();
	}

	private void OnClickSoulGemState(IUIObject obj)
	{
		ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		if (itemMallDlg != null)
		{
			itemMallDlg.SetShowType(eITEMMALL_TYPE.ITEMMALL_SPECIAL);
		}
	}

	public void OnClickClose(IUIObject obj)
	{
		this.Close();
	}

	/// <summary>
	/// Public entry point that recomputes the gauge, button state and cost from current data.
	/// </summary>
	public void RefreshSpecialItemGachaData()
	{
		this.SetSpecialItemGachaData();
	}

	public void UpdateBannerInfo(string adPath)
	{
		this.m_dtBanner01.SetTextureFromBundle(adPath);
	}

	private void Update_SpecialItemGachaEffect()
	{
		if (!this.m_isPowerRecruit)
		{
			return;
		}
		// The particle exists only after OnSpecialItemGachaEffect has run, so until then nothing
		// is toggled.
		if (this.m_GOPowerRecruitEffect02 != null)
		{
			// The particle is hidden while any of these forms is showing and shown again when none
			// is.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DEV_POPUPLC_HELP_DLG) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.COMMON_CARD_REISSUE) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.LUXURYCASH_SHOP) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARTIFACT_UPGRADE_DLG) || NrTSingleton<FormsManager>.Instance.IsShow(G_ID.GLOBALWAR_AUCTION_MAIN))
			{
				this.m_GOPowerRecruitEffect02.SetActive(false);
				return;
			}
			this.m_GOPowerRecruitEffect02.SetActive(true);
		}
	}

	private void SendToServerPowerRecruit()
	{
		// The dialog closes right after sending, without waiting for a server reply.
		NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_REQ_Special();
		this.Close();
	}

	private void OnSpecialItemGachaEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		// Only the gauge effect is handled, and other effect loads are ignored.
		if (effectKey.Contains("fx_premium_employ_gauge"))
		{
			effect.transform.parent = this.m_GOPowerRecruitEffect01.transform;
			// The effect's z is zeroed under the holder, and the holder itself is placed at z 2.7.
			effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
			this.m_GOPowerRecruitEffect01.transform.localPosition = new Vector3(this.m_GOPowerRecruitEffect01.transform.localPosition.x, this.m_GOPowerRecruitEffect01.transform.localPosition.y, 2.7f);
			GameObject gameObject = null;
			gameObject = effect.transform.GetChild(0).gameObject;
			if (gameObject == null)
			{
				return;
			}
			GameObject gameObject2 = null;
			// This particle child is the object that Update_SpecialItemGachaEffect toggles each
			// frame.
			gameObject2 = gameObject.transform.FindChild("Particle System").gameObject;
			if (gameObject2 == null)
			{
				return;
			}
			this.m_GOPowerRecruitEffect02 = gameObject2;
		}
	}
}
