/*
 * Shows a list of production recipes from the agit production table and, when one is picked,
 * checks the player's gold and materials against it before allowing a production request.
 * SetComponent wires the controls and calls ShowUI, which fills the list once through SetData and
 * SetListItemData. Clicking a row stores its AGITPRODUCTION_INFO and row position in m_SelectData
 * and m_SelectIndex. ShowHaveItem then uses them to fill the detail panel and enable or disable
 * the confirm button. OnConfirm sends the request for the stored recipe, and ReflashData redraws
 * the panel and rebuilds only the stored row.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class Agit_ProductionDlg : Form
{
	private ItemTexture m_itItemEquip;

	private ItemTexture[] m_itHaveItem;

	private Label[] m_lbHaveItemName;

	private Label[] m_lbHaveItemCount;

	private DrawTexture[] m_dtHaveItemBG;

	private Label m_lbGuideText;

	private NewListBox m_ListBox;

	private Button m_btnClick;

	private Label m_lbHaveGold;

	private ItemTexture m_itGold;

	private DrawTexture m_dtGold;

	/// <summary>
	/// Recipe of the clicked row; null until the first click, which is why ShowHaveItem and
	/// OnConfirm check it first.
	/// </summary>
	private AGITPRODUCTION_INFO m_SelectData;

	/// <summary>
	/// List position of that row, used by ReflashData to replace it in place.
	/// </summary>
	private int m_SelectIndex;

	public override void InitializeComponent()
	{
		this.m_FormPath = "NewGuild/Agit/DLG_AGIT_PRODUCTION";
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(this, this.m_FormPath, G_ID.AGIT_PRODUCTION_DLG, true);
		this.SetScreenCenter();
		this.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		this.m_itItemEquip = (base.GetControl("ImageView_equip") as ItemTexture);
		this.m_itItemEquip.AddValueChangedDelegate(new EZValueChangedDelegate(this.ShowToolTip));
		this.m_lbGuideText = (base.GetControl("LB_TextBG") as Label);
		// Two material slots, index-matched to m_nNeedItemUnique and m_nNeedItemCount; control
		// names use a 1-based suffix, so slot 0 reads IT_ITEMICON1, LB_Item1, LB_ItemHave1 and
		// DT_ITEM1BG.
		this.m_itHaveItem = new ItemTexture[2];
		this.m_lbHaveItemName = new Label[2];
		this.m_lbHaveItemCount = new Label[2];
		this.m_dtHaveItemBG = new DrawTexture[2];
		for (int i = 0; i < 2; i++)
		{
			this.m_itHaveItem[i] = (base.GetControl(string.Format("IT_ITEMICON{0}", (i + 1).ToString())) as ItemTexture);
			this.m_itHaveItem[i].AddValueChangedDelegate(new EZValueChangedDelegate(this.ShowToolTip));
			this.m_lbHaveItemName[i] = (base.GetControl(string.Format("LB_Item{0}", (i + 1).ToString())) as Label);
			this.m_lbHaveItemName[i].SetText(string.Empty);
			this.m_lbHaveItemCount[i] = (base.GetControl(string.Format("LB_ItemHave{0}", (i + 1).ToString())) as Label);
			this.m_lbHaveItemCount[i].SetText(string.Empty);
			this.m_dtHaveItemBG[i] = (base.GetControl(string.Format("DT_ITEM{0}BG", (i + 1).ToString())) as DrawTexture);
			this.m_dtHaveItemBG[i].Visible = false;
		}
		// The gold row stays hidden until a recipe is selected and ShowHaveItem shows it.
		this.m_dtGold = (base.GetControl("DT_GOLDBG") as DrawTexture);
		this.m_dtGold.Visible = false;
		this.m_lbHaveGold = (base.GetControl("LB_HAVEGOLD") as Label);
		this.m_lbHaveGold.Visible = false;
		this.m_itGold = (base.GetControl("IT_GOLDICON1") as ItemTexture);
		this.m_itGold.SetTexture("Com_I_MoneyIcon");
		this.m_itGold.Visible = false;
		this.m_ListBox = (base.GetControl("NLB_productionlist") as NewListBox);
		this.m_ListBox.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnItemClick));
		this.m_btnClick = (base.GetControl("BT_Confirm") as Button);
		this.m_btnClick.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnConfirm));
		// Filling the list here means the rows exist as soon as the controls are wired.
		this.ShowUI();
	}

	public void ShowUI()
	{
		this.SetData();
		this.Show();
	}

	/// <summary>
	/// The tooltip source depends on what Data holds. An int is an item unique, as stored by
	/// ShowHaveItem for the reward and material icons, and an ITEM gives a full item tooltip.
	/// Anything else closes the tooltip form that was just loaded.
	/// </summary>
	private void ShowToolTip(IUIObject pObj)
	{
		ItemTexture itemTexture = (ItemTexture)pObj;
		if (itemTexture == null)
		{
			return;
		}
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg != null)
		{
			if (itemTexture.Data is int)
			{
				itemTooltipDlg.Set_Tooltip(base.Orignal_ID, (int)itemTexture.Data);
			}
			else if (itemTexture.Data is ITEM)
			{
				itemTooltipDlg.Set_Tooltip(base.Orignal_ID, itemTexture.Data as ITEM, null, false);
			}
			else
			{
				itemTooltipDlg.Close();
			}
		}
	}

	/// <summary>
	/// Fills the detail panel for m_SelectData and decides the confirm button through flag. Flag
	/// starts true and turns false if the agit NPC level is below the recipe's m_nCharLevel, the
	/// player's money is below m_nNeedGold, or any material count is short. For example, with 300
	/// gold against a 500 requirement, the gold text gets the color prefix and the button is
	/// disabled even if the materials suffice.
	/// </summary>
	private void ShowHaveItem()
	{
		if (this.m_SelectData == null)
		{
			return;
		}
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			return;
		}
		ITEM texureInfo = new ITEM();
		texureInfo.m_nItemUnique = this.m_SelectData.m_nReward_ItemUnique;
		this.m_itItemEquip.SetItemTexture(texureInfo, false, false, 1f);
		this.m_itItemEquip.Data = this.m_SelectData.m_nReward_ItemUnique;
		string empty = string.Empty;
		string empty2 = string.Empty;
		string empty3 = string.Empty;
		int num = 0;
		bool flag = true;
		ITEM iTEM = null;
		// Missing data for NPC type 6 closes the whole dialog, since the level check cannot be
		// made without it.
		AGIT_NPC_SUB_DATA agitNPCSubDataFromNPCType = NrTSingleton<NewGuildManager>.Instance.GetAgitNPCSubDataFromNPCType(6);
		if (agitNPCSubDataFromNPCType == null)
		{
			this.OnClose();
			return;
		}
		short i16NPCLevel = agitNPCSubDataFromNPCType.i16NPCLevel;
		if ((int)i16NPCLevel < this.m_SelectData.m_nCharLevel)
		{
			flag = false;
		}
		empty2 = ANNUALIZED.Convert(kMyCharInfo.m_Money);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1119"),
			"count",
			empty2
		});
		// A shortfall prefixes the gold text with the color from GetTextColor; both branches make
		// the gold row visible.
		if (this.m_SelectData.m_nNeedGold > kMyCharInfo.m_Money)
		{
			empty3 = NrTSingleton<CTextParser>.Instance.GetTextColor("1305");
			this.m_lbHaveGold.SetText(string.Format("{0}{1}", empty3, empty2));
			this.m_lbHaveGold.Visible = true;
			this.m_dtGold.Visible = true;
			this.m_itGold.Visible = true;
			flag = false;
		}
		else
		{
			this.m_lbHaveGold.SetText(empty2);
			this.m_lbHaveGold.Visible = true;
			this.m_dtGold.Visible = true;
			this.m_itGold.Visible = true;
		}
		this.m_lbHaveItemCount[0].Visible = false;
		for (int i = 0; i < 2; i++)
		{
			// A unique of zero or less marks an unused slot, whose four controls are hidden
			// through MateralDataShow.
			if (this.m_SelectData.m_nNeedItemUnique[i] > 0)
			{
				this.MateralDataShow(i, true);
				num = NkUserInventory.instance.Get_First_ItemCnt(this.m_SelectData.m_nNeedItemUnique[i]);
				iTEM = new ITEM();
				iTEM.m_nItemUnique = this.m_SelectData.m_nNeedItemUnique[i];
				this.m_itHaveItem[i].SetItemTexture(iTEM, false, false, 1f);
				this.m_itHaveItem[i].Data = this.m_SelectData.m_nNeedItemUnique[i];
				// The name and count texts are built into the same string in turn, so the name is
				// set on its label before empty is reused for the count.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3468"),
					"itemname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_SelectData.m_nNeedItemUnique[i])
				});
				this.m_lbHaveItemName[i].SetText(empty);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2158"),
					"count",
					num
				});
				// An owned count below m_nNeedItemCount colors the count text and clears flag;
				// with 2 owned of 5 needed, the count label is colored and the button ends
				// disabled.
				if (num < this.m_SelectData.m_nNeedItemCount[i])
				{
					empty = NrTSingleton<CTextParser>.Instance.GetTextColor("1305") + empty;
					if (flag)
					{
						flag = false;
					}
				}
				this.m_lbHaveItemCount[i].SetText(empty);
			}
			else
			{
				this.MateralDataShow(i, false);
			}
		}
		// The guide text names the reward item and its count, reusing empty once more.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3944"),
			"itemname",
			NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_SelectData.m_nReward_ItemUnique),
			"count",
			this.m_SelectData.m_nReward_ItemCount
		});
		this.m_lbGuideText.Text = empty;
		if (!flag)
		{
			this.m_btnClick.controlIsEnabled = false;
		}
		else
		{
			this.m_btnClick.controlIsEnabled = true;
		}
	}

	private void MateralDataShow(int index, bool bShow)
	{
		this.m_itHaveItem[index].Visible = bShow;
		this.m_lbHaveItemName[index].Visible = bShow;
		this.m_lbHaveItemCount[index].Visible = bShow;
		this.m_dtHaveItemBG[index].Visible = bShow;
	}

	private void SetData()
	{
		Dictionary<int, AGITPRODUCTION_INFO> totalEventExchangeTable = NrTSingleton<NrTable_AgitProduction_Manager>.Instance.GetTotalEventExchangeTable();
		foreach (AGITPRODUCTION_INFO current in totalEventExchangeTable.Values)
		{
			NewListItem item = this.SetListItemData(current);
			this.m_ListBox.Add(item);
		}
		this.m_ListBox.RepositionItems();
	}

	/// <summary>
	/// Builds one list row for a recipe. Columns 2 and 3 hold the reward icon and name. Columns 10
	/// and 11 show the required level only when the NPC level is below m_nCharLevel, and columns 4
	/// and 7 show the gold cost only when it is above zero. Material slot i goes to columns 5+i and
	/// 8+i, so slot 1 uses 6 and 9. The recipe is kept in Data for OnItemClick, and the method
	/// returns null after closing the dialog when the NPC data is missing.
	/// </summary>
	private NewListItem SetListItemData(AGITPRODUCTION_INFO pData)
	{
		string empty = string.Empty;
		string empty2 = string.Empty;
		int num = 0;
		NewListItem newListItem = new NewListItem(this.m_ListBox.ColumnNum, true, string.Empty);
		AGIT_NPC_SUB_DATA agitNPCSubDataFromNPCType = NrTSingleton<NewGuildManager>.Instance.GetAgitNPCSubDataFromNPCType(6);
		if (agitNPCSubDataFromNPCType == null)
		{
			this.OnClose();
			return null;
		}
		short i16NPCLevel = agitNPCSubDataFromNPCType.i16NPCLevel;
		ITEM iTEM = new ITEM();
		iTEM.m_nItemUnique = pData.m_nReward_ItemUnique;
		iTEM.m_nItemNum = pData.m_nReward_ItemCount;
		newListItem.SetListItemData(2, iTEM, null, null, null);
		newListItem.SetListItemData(3, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pData.m_nReward_ItemUnique), null, null, null, true, SpriteText.Font_Effect.NONE);
		if ((int)i16NPCLevel >= pData.m_nCharLevel)
		{
			newListItem.SetListItemData(10, false);
			newListItem.SetListItemData(11, false);
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4080"),
				"count",
				pData.m_nCharLevel
			});
			newListItem.SetListItemData(10, true);
			newListItem.SetListItemData(11, empty, null, null, null, true, SpriteText.Font_Effect.NONE);
		}
		if (pData.m_nNeedGold > 0L)
		{
			empty2 = ANNUALIZED.Convert(pData.m_nNeedGold);
			newListItem.SetListItemData(4, "Com_I_MoneyIcon", null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(7, empty2, null, null, null, true, SpriteText.Font_Effect.NONE);
		}
		else
		{
			newListItem.SetListItemData(4, false);
			newListItem.SetListItemData(7, false);
		}
		num = 0;
		for (int i = 0; i < 2; i++)
		{
			if (pData.m_nNeedItemUnique[i] > 0)
			{
				ITEM iTEM2 = new ITEM();
				iTEM2.m_nItemUnique = pData.m_nNeedItemUnique[i];
				iTEM2.m_nItemNum = pData.m_nNeedItemCount[i];
				newListItem.SetListItemData(5 + num, iTEM2, null, null, null);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3468"),
					"itemname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM2.m_nItemUnique)
				});
				newListItem.SetListItemData(8 + num, empty, null, null, null, true, SpriteText.Font_Effect.NONE);
			}
			else
			{
				newListItem.SetListItemData(5 + num, false);
				newListItem.SetListItemData(8 + num, false);
			}
			// num advances with i, so the column offset always equals the slot index.
			num++;
		}
		newListItem.Data = pData;
		return newListItem;
	}

	/// <summary>
	/// Stores the selected row's recipe and position, which OnConfirm and ReflashData later use,
	/// then redraws the detail panel.
	/// </summary>
	private void OnItemClick(IUIObject pObj)
	{
		this.m_SelectData = (AGITPRODUCTION_INFO)this.m_ListBox.SelectedItem.Data;
		this.m_SelectIndex = this.m_ListBox.SelectedItem.index;
		this.ShowHaveItem();
	}

	/// <summary>
	/// Sends one production request for the stored recipe's m_nProductionIndex with i32ItemNum
	/// fixed at 1, then requests the success sound right after sending. With no row chosen, it only
	/// posts a system message.
	/// </summary>
	private void OnConfirm(IUIObject pObj)
	{
		if (this.m_SelectData != null)
		{
			GS_EXCHANGE_AGIT_PRODUCTION_REQ gS_EXCHANGE_AGIT_PRODUCTION_REQ = new GS_EXCHANGE_AGIT_PRODUCTION_REQ();
			gS_EXCHANGE_AGIT_PRODUCTION_REQ.i8Type = 2;
			gS_EXCHANGE_AGIT_PRODUCTION_REQ.i32ProductionIndex = this.m_SelectData.m_nProductionIndex;
			gS_EXCHANGE_AGIT_PRODUCTION_REQ.i32ItemNum = 1;
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_EXCHANGE_AGIT_PRODUCTION_REQ, gS_EXCHANGE_AGIT_PRODUCTION_REQ);
			TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2591"));
		}
	}

	/// <summary>
	/// Redraws the detail panel for the stored recipe and swaps its list row for a freshly built
	/// one at m_SelectIndex, so the level and cost columns match current data.
	/// </summary>
	public void ReflashData(int i32NpcUnique, int i32ItemUnique, int i32ItemNum)
	{
		this.ShowHaveItem();
		this.m_ListBox.RemoveAddNew(this.m_SelectIndex, this.SetListItemData(this.m_SelectData));
		this.m_ListBox.RepositionItems();
	}
}
