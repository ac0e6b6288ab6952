/*
 * Shows the player's VIP status in a modal dialog: current level mark, experience gauge, a list of
 * VIP levels, the benefits of a chosen level and a purchasable package for it. Set_Level is the
 * entry point; it sets the player's level, fills the gauge through Set_VipExp, then Set_VipData
 * rebuilds the level list and calls Set_VipInfo for the detail panel. Clicking a list row calls
 * Set_VipInfo again for that row's level. The package button opens a confirmation box whose OK
 * handler sends a trade-check request. Purchases are gated by comparing m_i8CurMyVipLevel with
 * m_i8SelectedVipLevel, and Update removes the level-up firework after a delay.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class China_VipInfo_DLG : Form
{
	private const int MIN_SLOT_COUNT = 0;

	/// <summary>
	/// Starts at 5 but is replaced in SetComponent by the size of NrVipSubInfoManager; Set_Level
	/// uses it as the highest level it accepts.
	/// </summary>
	private int MAX_SLOT_COUNT = 5;

	private const string EMPTY_SLOT_TEXTUREKEY = "Com_I_Transparen";

	/// <summary>
	/// Refetched from NrTableVipManager on every Set_VipInfo call.
	/// </summary>
	private List<CHINA_VIP_INFODATA> m_lstChinaVipInfo = new List<CHINA_VIP_INFODATA>();

	/// <summary>
	/// Entry of m_lstChinaVipInfo whose level matched the last Set_VipInfo request; if no entry
	/// matches, the previous value is kept.
	/// </summary>
	private CHINA_VIP_INFODATA m_pCurVipInfo;

	/// <summary>
	/// Set by Set_Level when the firework effect is attached, and cleared by Update once the effect
	/// is destroyed.
	/// </summary>
	public bool m_bVipLevelUp;

	/// <summary>
	/// Zero means the firework timer has not started yet; Update stamps it on the first frame after
	/// m_bVipLevelUp is set.
	/// </summary>
	private long m_lVipLevelUpdateTime;

	/// <summary>
	/// The player's own level, or 0 when Set_Level got a level outside 1..MAX_SLOT_COUNT.
	/// </summary>
	private byte m_i8CurMyVipLevel;

	/// <summary>
	/// Level whose details are on screen; the package button is enabled only when m_i8CurMyVipLevel
	/// is at least this value.
	/// </summary>
	private byte m_i8SelectedVipLevel;

	/// <summary>
	/// List row whose column-1 element is currently visible as the selection mark; starts at row 0.
	/// </summary>
	private int m_nCurSelectIndex;

	private DrawTexture m_dtEffect;

	private Button m_btnCancel;

	private DrawTexture m_dtMyVipMark;

	private DrawTexture m_dtVipBG1;

	private DrawTexture m_dtVipBG2;

	private Label m_lbMyVipExp;

	private Label m_lbVipLevel;

	private Label m_lbVipNote;

	private Label m_lbVipState;

	private Label m_lbVipTitle;

	private Label m_lbVipRemain;

	private Button m_btnShop;

	private NewListBox m_nlbVip;

	private DrawTexture m_dtVipMark;

	private DrawTexture m_dtVipMark2;

	private Label m_lbFriendHearts;

	private Label m_lbFastBattle;

	private Label m_lbBabelTowerRepeat;

	private Button m_btnVipPackgeGet;

	private DrawTexture m_dtVipPackageCashType;

	private Label m_lbVipPackageGet;

	/// <summary>
	/// Three reward slots of the package, paired by index with m_lbVipPackage.
	/// </summary>
	private DrawTexture[] m_dtVipPackage = new DrawTexture[3];

	private Label[] m_lbVipPackage = new Label[3];

	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		form.TopMost = true;
		instance.LoadFileAll(ref form, "Message/DLG_China_VIPinfo", G_ID.CHINA_VIPINFO_DLG, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		// Anchor control the level-up firework effect is attached to in Set_Level.
		this.m_dtEffect = (base.GetControl("DrawTexture_popup_BG") as DrawTexture);
		this.m_btnCancel = (base.GetControl("Button_cancel") as Button);
		this.m_btnCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_Cancel));
		this.m_dtMyVipMark = (base.GetControl("DT_MyVIP_Mark") as DrawTexture);
		this.m_dtVipBG1 = (base.GetControl("DT_VIPgage") as DrawTexture);
		this.m_dtVipBG2 = (base.GetControl("DT_VIPgagein") as DrawTexture);
		this.m_lbMyVipExp = (base.GetControl("LB_VIPexp") as Label);
		this.m_lbVipLevel = (base.GetControl("LB_VIPlv_01") as Label);
		this.m_lbVipNote = (base.GetControl("LB_VIP") as Label);
		this.m_lbVipState = (base.GetControl("Label_VIPState") as Label);
		this.m_lbVipTitle = (base.GetControl("Label_VIPTitle") as Label);
		this.m_lbVipRemain = (base.GetControl("LB_VIPlv_02") as Label);
		this.m_btnShop = (base.GetControl("BT_Shop") as Button);
		this.m_btnShop.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_Shop));
		this.m_nlbVip = (base.GetControl("NLB_VIPBtn") as NewListBox);
		this.m_nlbVip.Clear();
		// Looks up the same control name as m_dtMyVipMark, so the level-0 mark in Set_VipInfo
		// draws into that control.
		this.m_dtVipMark = (base.GetControl("DT_MyVIP_Mark") as DrawTexture);
		this.m_dtVipMark2 = (base.GetControl("DT_VIP_Rank_Mark2") as DrawTexture);
		this.m_lbFriendHearts = (base.GetControl("LB_Heart") as Label);
		this.m_lbFastBattle = (base.GetControl("LB_SpeedUP") as Label);
		this.m_lbBabelTowerRepeat = (base.GetControl("LB_BabelTower") as Label);
		// Control names are 1-based, so slot 0 binds DT_VipPacReward1 and LB_VP1.
		for (int i = 0; i < 3; i++)
		{
			this.m_dtVipPackage[i] = (base.GetControl(string.Format("DT_VipPacReward{0}", i + 1)) as DrawTexture);
			// Clicking a reward picture shows a tooltip for the item id that Set_VipInfo stores in
			// the control's Data.
			this.m_dtVipPackage[i].AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_PackageItem));
			this.m_lbVipPackage[i] = (base.GetControl(string.Format("LB_VP{0}", i + 1)) as Label);
		}
		this.m_btnVipPackgeGet = (base.GetControl("BT_VPGet") as Button);
		this.m_btnVipPackgeGet.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_VipPackageGet));
		this.m_dtVipPackageCashType = (base.GetControl("DT_VPSoulGem") as DrawTexture);
		this.m_lbVipPackageGet = (base.GetControl("LB_VPGet") as Label);
		this.MAX_SLOT_COUNT = NrTSingleton<NrVipSubInfoManager>.Instance.GetSize();
		base.SetScreenCenter();
	}

	public override void Update()
	{
		if (this.m_bVipLevelUp)
		{
			// The first frame after a level-up only records the start time.
			if (this.m_lVipLevelUpdateTime == 0L)
			{
				this.m_lVipLevelUpdateTime = PublicMethod.GetCurTime();
			}
			else if (PublicMethod.GetCurTime() > this.m_lVipLevelUpdateTime + 5L)
			{
				GameObject gameObject = GameObject.Find("fx_firework");
				UnityEngine.Object.Destroy(gameObject);
				this.m_lVipLevelUpdateTime = 0L;
				this.m_bVipLevelUp = false;
				return;
			}
		}
	}

	public void Set_Level(byte _i8Level, bool _bVipLevelUPCheck)
	{
		if (_bVipLevelUPCheck)
		{
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("Effect/Instant/fx_firework_mobile", this.m_dtEffect, this.m_dtEffect.GetSize(), null);
			this.m_bVipLevelUp = true;
		}
		// Levels outside 1..MAX_SLOT_COUNT are stored as 0 and show layer 3; e.g. with
		// MAX_SLOT_COUNT 10, level 12 stores 0. The lookups below still use the level as given.
		if (_i8Level <= 0 || (int)_i8Level > this.MAX_SLOT_COUNT)
		{
			this.m_i8CurMyVipLevel = 0;
			base.ShowLayer(1, 3);
		}
		else
		{
			this.m_i8CurMyVipLevel = _i8Level;
			base.ShowLayer(1, 4);
		}
		VipSubInfo vipSubInfo = NrTSingleton<NrChinaVipSubInfoManager>.Instance.Get_VipSubInfo(_i8Level);
		// An unknown level stops here after the layer change, so the gauge and list are left as
		// they were.
		if (vipSubInfo == null)
		{
			return;
		}
		this.m_dtMyVipMark.SetTextureFromBundle(string.Format("UI/etc/{0}", vipSubInfo.strIconPath));
		this.m_lbVipLevel.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(vipSubInfo.strTitle);
		this.Set_VipExp(_i8Level);
		this.Set_VipData(_i8Level);
	}

	private void Set_VipExp(byte _i8Level)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			// Total accumulated VIP experience; the thresholds below are absolute values on the
			// same scale.
			long charSubData = myCharInfo.GetCharSubData(eCHAR_SUBDATA.eCHAR_SUBDATA_VIPEXP);
			long num = NrTSingleton<NrTableVipManager>.Instance.GetLevelMaxExp(_i8Level);
			long nextLevelMaxExp = NrTSingleton<NrTableVipManager>.Instance.GetNextLevelMaxExp(_i8Level);
			long num2 = 0L;
			string empty = string.Empty;
			// A next threshold of 0 is treated as the top level: the text shows the previous
			// threshold twice, the fill spans the full background width, and the remaining count
			// stays 0.
			if (nextLevelMaxExp == 0L)
			{
				num = NrTSingleton<NrTableVipManager>.Instance.GetBeforLevelMaxExp(_i8Level);
				empty = num + " / " + num;
				this.m_dtVipBG2.SetSize(this.m_dtVipBG1.width, this.m_dtVipBG2.GetSize().y);
			}
			else
			{
				// Progress is measured inside the current level; e.g. exp 1500, level threshold
				// 1000, next 3000 gives "500 / 2000", 1500 remaining, and a fill of 0.25 of the
				// background width minus 2.
				long num3 = charSubData - num;
				long num4 = nextLevelMaxExp - num;
				num2 = num4 - num3;
				empty = num3 + " / " + num4;
				float num5 = (float)num3 / (float)num4;
				this.m_dtVipBG2.SetSize((this.m_dtVipBG1.GetSize().x - 2f) * num5, this.m_dtVipBG2.GetSize().y);
			}
			// The fill is pinned to the background's origin so it grows from the left edge.
			this.m_dtVipBG2.SetLocation(this.m_dtVipBG1.GetLocationX(), this.m_dtVipBG1.GetLocationY());
			this.m_lbMyVipExp.SetText(empty);
			string empty2 = string.Empty;
			// Text 4416 gets the remaining experience as its count parameter.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4416"),
				"count",
				num2
			});
			this.m_lbVipRemain.SetText(empty2);
		}
		else
		{
			// Without character info only the fill bar is hidden; the labels keep their old text.
			this.m_dtVipBG2.Visible = false;
		}
	}

	public void Set_VipData(byte _i8Level)
	{
		// The list is rebuilt from scratch on every call, so rows never accumulate.
		this.m_nlbVip.Clear();
		// Always builds 11 rows, for levels 0 through 10, independent of MAX_SLOT_COUNT.
		for (int i = 0; i < 11; i++)
		{
			VipSubInfo vipSubInfo = NrTSingleton<NrChinaVipSubInfoManager>.Instance.Get_VipSubInfo((byte)i);
			NewListItem newListItem = new NewListItem(this.m_nlbVip.ColumnNum, true, string.Empty);
			// Column 0 carries byVipLevel as its Data; Click_Vip unboxes it as a byte.
			newListItem.SetListItemData(0, string.Empty, vipSubInfo.byVipLevel, new EZValueChangedDelegate(this.Click_Vip), null, true, 0);
			// Column 1 is the selection mark, hidden here and shown by Click_Vip.
			newListItem.SetListItemData(1, false);
			newListItem.SetListItemData(2, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(vipSubInfo.strTitle.ToString()), null, null, null, true, 0);
			// Column 3 flags the row matching the player's own stored level.
			if ((int)this.m_i8CurMyVipLevel == i)
			{
				newListItem.SetListItemData(3, true);
			}
			else
			{
				newListItem.SetListItemData(3, false);
			}
			this.m_nlbVip.Add(newListItem);
		}
		this.m_nlbVip.RepositionItems();
		// Details are shown for the level passed in, not for the value stored in
		// m_i8CurMyVipLevel.
		this.Set_VipInfo(_i8Level);
	}

	public void Set_VipInfo(byte _i8Level)
	{
		VipSubInfo vipSubInfo = NrTSingleton<NrChinaVipSubInfoManager>.Instance.Get_VipSubInfo(_i8Level);
		// An unknown level returns before m_i8SelectedVipLevel changes, so the purchase gate keeps
		// its previous selection.
		if (vipSubInfo == null)
		{
			return;
		}
		this.m_i8SelectedVipLevel = _i8Level;
		string empty = string.Empty;
		string empty2 = string.Empty;
		string empty3 = string.Empty;
		this.m_lstChinaVipInfo = NrTSingleton<NrTableVipManager>.Instance.GetChinaVipList();
		// Linear search; if several entries share the level, the last one wins.
		for (int i = 0; i < this.m_lstChinaVipInfo.Count; i++)
		{
			if ((int)this.m_lstChinaVipInfo[i].i8VipLevel == (int)_i8Level)
			{
				this.m_pCurVipInfo = this.m_lstChinaVipInfo[i];
			}
		}
		// Level 0 only updates the top mark; the benefit labels keep their previous text.
		if (_i8Level == 0)
		{
			this.m_dtVipMark.SetTextureFromBundle(string.Format("UI/etc/{0}", vipSubInfo.strIconPath));
		}
		else
		{
			COMMON_CONSTANT_Manager instance = COMMON_CONSTANT_Manager.GetInstance();
			// Battle repeats are the common base plus the level's bonus; e.g. base 3 and bonus 2
			// give 5.
			int num = instance.GetValue(eCOMMON_CONSTANT.eCOMMON_CONSTANT_BATTLE_REPEAT_NUM) + (int)this.m_pCurVipInfo.i8Battle_Repeat_Add;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3345"),
				"count",
				this.m_pCurVipInfo.i8FriendSupportNum
			});
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3345"),
				"count",
				this.m_pCurVipInfo.i16FastBattle
			});
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty3, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3346"),
				"count",
				num
			});
			this.m_dtVipMark2.SetTextureFromBundle(string.Format("UI/etc/{0}", vipSubInfo.strIconPath));
			this.m_lbFriendHearts.SetText(empty);
			this.m_lbFastBattle.SetText(empty2);
			this.m_lbBabelTowerRepeat.SetText(empty3);
		}
		this.m_lbVipNote.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(vipSubInfo.strNote));
		this.m_lbVipState.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(vipSubInfo.strState));
		this.m_lbVipTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(vipSubInfo.strTitle));
		long chinaPackageIDX = NrTSingleton<NrTableVipManager>.Instance.GetChinaPackageIDX(_i8Level);
		ITEM_MALL_ITEM item = NrTSingleton<ItemMallItemManager>.Instance.GetItem(chinaPackageIDX);
		// No mall item for this level hides the buy button and price and blanks all three reward
		// slots.
		if (item == null)
		{
			this.m_btnVipPackgeGet.Visible = false;
			this.m_lbVipPackageGet.Visible = false;
			this.m_dtVipPackageCashType.SetTexture("Com_I_Transparen");
			for (int j = 0; j < 3; j++)
			{
				this.m_dtVipPackage[j].SetTexture("Com_I_Transparen");
				this.m_lbVipPackage[j].SetText(string.Empty);
			}
		}
		else
		{
			this.m_btnVipPackgeGet.Visible = true;
			this.m_lbVipPackageGet.Visible = true;
			string empty4 = string.Empty;
			// Text 2158 gets the item's cash price as its count.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty4, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2158"),
				"count",
				ItemMallItemManager.GetCashPrice(item)
			});
			this.m_lbVipPackageGet.SetText(empty4);
			this.m_dtVipPackageCashType.SetTexture(ItemMallItemManager.GetCashTextureName((eITEMMALL_MONEY_TYPE)item.m_nMoneyType));
			// The button's Data holds the item so Click_VipPackageGet can read it back.
			this.m_btnVipPackgeGet.Data = item;
			string empty5 = string.Empty;
			for (int k = 0; k < 3; k++)
			{
				int num2 = this.m_pCurVipInfo.i32ChinaVipPackageItemUnique[k];
				int num3 = this.m_pCurVipInfo.i32ChinaVipPackageItemNum[k];
				// A slot with a zero item id or a zero count is shown as empty.
				if (num2 == 0 || num3 == 0)
				{
					this.m_dtVipPackage[k].SetTexture("Com_I_Transparen");
					// The text is reset because empty5 is reused across slots and would otherwise
					// carry the previous slot's count.
					empty5 = string.Empty;
				}
				else
				{
					this.m_dtVipPackage[k].SetTexture(NrTSingleton<ItemManager>.Instance.GetItemTexture(num2));
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty5, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("411"),
						"count",
						num3
					});
				}
				// Stores the item id, 0 for empty slots, which Click_PackageItem rejects.
				this.m_dtVipPackage[k].Data = num2;
				this.m_lbVipPackage[k].SetText(empty5);
			}
		}
		// Runs even when the button was hidden above; enabled only if the player's level is at
		// least the shown level.
		this.m_btnVipPackgeGet.SetEnabled((int)this.m_i8CurMyVipLevel >= (int)this.m_i8SelectedVipLevel);
	}

	private void Click_Cancel(IUIObject obj)
	{
		base.Close();
	}

	private void Click_Shop(IUIObject obj)
	{
		NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.CASH_TYPE, true, 0);
	}

	private void Click_VipPackageGet(IUIObject obj)
	{
		// Repeats the level gate from Set_VipInfo, so a click does nothing when the shown level is
		// above the player's.
		if (this.m_i8CurMyVipLevel < this.m_i8SelectedVipLevel)
		{
			return;
		}
		if (obj == null || obj.Data == null)
		{
			return;
		}
		ITEM_MALL_ITEM iTEM_MALL_ITEM = obj.Data as ITEM_MALL_ITEM;
		if (iTEM_MALL_ITEM == null)
		{
			return;
		}
		string empty = string.Empty;
		// The name stays empty when character 1 or its user info is unavailable.
		NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (nrCharUser != null)
		{
			NrPersonInfoUser nrPersonInfoUser = nrCharUser.GetPersonInfo() as NrPersonInfoUser;
			if (nrPersonInfoUser != null)
			{
				empty = nrPersonInfoUser.GetCharName();
			}
		}
		string empty2 = string.Empty;
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
				"charname",
				empty,
				"targetname",
				NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(iTEM_MALL_ITEM.m_strTextKey)
			});
			// Group 8 items use a target name that also includes the item count from m_nItemNum.
			if (iTEM_MALL_ITEM.m_nGroup == 8)
			{
				string empty3 = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty3, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(iTEM_MALL_ITEM.m_strTextKey),
					"count",
					iTEM_MALL_ITEM.m_nItemNum
				});
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
					"charname",
					empty,
					"targetname",
					empty3
				});
			}
			// The box stays open after OK and is registered with the item-mall manager as its
			// check box.
			msgBoxUI.OkEventImmediatelyClose = false;
			NrTSingleton<ItemMallItemManager>.Instance.CheckMsgBox = msgBoxUI;
			msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxOKEvent), iTEM_MALL_ITEM, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("845"), empty2, eMsgType.MB_OK_CANCEL);
			msgBoxUI.SetLocation(msgBoxUI.GetLocationX(), msgBoxUI.GetLocationY(), -900f);
		}
	}

	private void Click_Vip(IUIObject obj)
	{
		if (obj == null || obj.Data == null)
		{
			return;
		}
		// Data was stored as byVipLevel, so it must unbox as a byte.
		byte b = (byte)obj.Data;
		UIListItemContainer selectItem = this.m_nlbVip.GetSelectItem();
		if (selectItem == null)
		{
			return;
		}
		// Hides the mark on the previously selected row before recording the new index.
		if (this.m_nCurSelectIndex != selectItem.index)
		{
			UIListItemContainer item = this.m_nlbVip.GetItem(this.m_nCurSelectIndex);
			UIButton uIButton = item.GetElement(1) as UIButton;
			uIButton.Visible = false;
			this.m_nCurSelectIndex = selectItem.index;
		}
		UIButton uIButton2 = selectItem.GetElement(1) as UIButton;
		if (uIButton2 != null)
		{
			uIButton2.Visible = true;
		}
		// Level 0 uses layer 3 and other levels use layer 4, as in Set_Level; m_i8CurMyVipLevel is
		// not changed here.
		if (b == 0)
		{
			base.ShowLayer(1, 3);
		}
		else
		{
			base.ShowLayer(1, 4);
		}
		this.Set_VipInfo(b);
	}

	private void MsgBoxOKEvent(object obj)
	{
		ITEM_MALL_ITEM iTEM_MALL_ITEM = (ITEM_MALL_ITEM)obj;
		if (iTEM_MALL_ITEM == null)
		{
			return;
		}
		// Evaluated left to right, so BuyItem is called only when the product is allowed and the
		// socket is connected; any failure shows notice 658.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(iTEM_MALL_ITEM.m_Idx) || !BaseNet_Game.GetInstance().IsSocketConnected() || !NrTSingleton<ItemMallItemManager>.Instance.BuyItem(iTEM_MALL_ITEM.m_Idx))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("658"));
			return;
		}
		// The trade item and money type are recorded before the trade-check request is sent.
		NrTSingleton<ItemMallItemManager>.Instance.SetTradeItem(iTEM_MALL_ITEM, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		NrTSingleton<ItemMallItemManager>.Instance.SetLastItemMallType((eITEMMALL_MONEY_TYPE)iTEM_MALL_ITEM.m_nMoneyType);
		GS_ITEMMALL_CHECK_CAN_TRADE_REQ gS_ITEMMALL_CHECK_CAN_TRADE_REQ = new GS_ITEMMALL_CHECK_CAN_TRADE_REQ();
		gS_ITEMMALL_CHECK_CAN_TRADE_REQ.MallIndex = iTEM_MALL_ITEM.m_Idx;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_REQ, gS_ITEMMALL_CHECK_CAN_TRADE_REQ);
	}

	private void Click_PackageItem(IUIObject obj)
	{
		if (obj == null || obj.Data == null)
		{
			return;
		}
		// Data was set as an int item id in Set_VipInfo; empty slots carry 0 and are ignored.
		int num = (int)obj.Data;
		if (num <= 0)
		{
			return;
		}
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg != null)
		{
			// Passes this window's id together with the item id to the tooltip.
			itemTooltipDlg.Set_Tooltip((G_ID)base.WindowID, num);
		}
	}
}
