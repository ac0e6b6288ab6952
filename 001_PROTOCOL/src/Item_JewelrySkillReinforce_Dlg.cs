/*
 * Implements a dialog for reinforcing the skill of a legend jewel and for restoring a jewel after
 * a reinforce. The jewel comes either from the item inventory or from a socket of an item equipped
 * on a soldier. A toolbar tab picks the source: ShowJewelryList fills the left list, and a click
 * (plus, for soldiers, a confirm in sublayer 3) passes the choice to SetSelectJewelryInfo. That
 * method shows the jewel, its skill, the required materials and gold, and enables the confirm
 * button. Confirming loads an effect bundle; Update waits three seconds after the effect appears
 * and then sends either the reinforce request or the restore request. The selection fields, the
 * restore fields and m_IsPacketSend_TO_Receive are shared between the UI handlers and the public
 * methods that outside code calls after server replies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using TsBundle;

public class Item_JewelrySkillReinforce_Dlg : Form
{
	/// <summary>
	/// One row of the soldier sublayer list. It holds the equipped item carrying the jewel, the
	/// socket index (0 to 2) and the jewel's item unique. It is stored boxed in NewListItem.Data
	/// and unboxed by both sublayer handlers.
	/// </summary>
	private struct cSOLJEWELYINFO
	{
		public ITEM SolSelectItem;

		public eITEM_SOCKET eItemSocketIndex;

		public int JewelryUnique;
	}

	/// <summary>
	/// The values double as toolbar tab indices. OnClickTab casts panel.index straight to this
	/// enum, and SetJewelrySkillReinforceBaseData casts it back for SetSelectTabIndex, so INVEN
	/// must stay 0 and SOLDIER 1.
	/// </summary>
	private enum eSHOWTYPE
	{
		INVEN,
		SOLDIER,
		MAX
	}

	/// <summary>
	/// Number of material rows. SetComponent sizes the need-item arrays with the literal 2, which
	/// matches this value.
	/// </summary>
	private const int MAX_NEEDITEM_COUNT = 2;

	private Item_JewelrySkillReinforce_Dlg.eSHOWTYPE m_eShowType;

	/// <summary>
	/// Effect instance created in SetActionItemSkill and destroyed by Update once the three-second
	/// wait ends.
	/// </summary>
	private GameObject rootGameObject;

	private float m_TimeCheck;

	/// <summary>
	/// Time.time when the effect was instantiated; Update compares against it.
	/// </summary>
	private float fStartTime;

	/// <summary>
	/// Set to true only after the effect object has been instantiated. While it is false, Update
	/// sends nothing, so no request goes out without a loaded effect.
	/// </summary>
	private bool bLoadReinforceEffect;

	/// <summary>
	/// Set by SetRestoreJewelryItemData and cleared after the restore request is sent;
	/// GetRestoreJewelryItemInfo returns null while it is false.
	/// </summary>
	private bool m_IsRestoreData;

	/// <summary>
	/// Copied from m_SelectSolID when a reinforce request is sent, so a later restore targets the
	/// same soldier.
	/// </summary>
	private long m_RestoreSelectSolID;

	private ITEM m_RestoreJewelryItem;

	private int m_RestoreJewelryItemUnique;

	/// <summary>
	/// Jewel unique sent in the last reinforce request; it is sent again as i32RestoreItem_Unique
	/// in the restore request.
	/// </summary>
	private int m_RestoreBaseJewelryItemUnique;

	/// <summary>
	/// Chooses which request Update sends after the effect: true for restore, false for reinforce.
	/// Both send methods reset it to false.
	/// </summary>
	private bool m_IsSendRestoreJewelrySkillReinforce;

	/// <summary>
	/// Set to true when either request is sent. While it is true, the confirm button handler
	/// ignores clicks. Outside code clears it through SetReceivePacket.
	/// </summary>
	private bool m_IsPacketSend_TO_Receive;

	private DrawTexture m_DT_subbg;

	private Button m_Help_Button;

	private Button m_BT_confirm;

	private Button m_BT_ItemSelect;

	private ItemTexture m_IT_SelectItem;

	private Label m_LB_SelectItem;

	private Label m_LB_grade;

	private Label m_LB_skill;

	private Label m_LB_skillLevel;

	private Label m_LB_text;

	private DrawTexture m_DT_itembg;

	private ItemTexture[] m_IT_NeedItem;

	private Label[] m_LB_NeedItemName;

	private Label[] m_LB_NeedItem;

	/// <summary>
	/// Three frames: indices 0 and 1 back the two material rows, and index 2 backs the gold row.
	/// </summary>
	private DrawTexture[] m_DT_ITEMBG;

	private DrawTexture m_DT_NeedGold;

	private Label m_LB_NeedGoldName;

	private Label m_LB_NeedGold;

	private Toolbar m_TB_Bag_or_Hero;

	private DropDownList m_DDL_Sort;

	private NewListBox m_NLB_JewelList;

	private Label m_LB_Comment;

	private Label[] m_LB_UserHaveItem;

	private Label m_LB_UserHaveGold;

	/// <summary>
	/// List inside sublayer 3, filled with the legend jewels socketed in one soldier's equipment.
	/// </summary>
	private NewListBox m_NLB_EquipItemList;

	private Button m_Button_Exit;

	private Label m_Label_text;

	private Button m_Button_confirm;

	private Label m_Label_solname;

	private DrawTexture m_DT_FrameD;

	/// <summary>
	/// Soldier filter key taken from the sort drop-down: 100 means on-battle plus
	/// all-battle-join-lock, 1 means on-battle, 0 means all-battle-join-lock. The default 100
	/// matches the first drop-down item, which SetFirstItem selects.
	/// </summary>
	private byte m_nSearch_SolPosType = 100;

	/// <summary>
	/// Inventory stacks whose unique is a legend jewel; it is rebuilt on every SetInvenJewelryList
	/// call.
	/// </summary>
	private List<ITEM> m_InvenJewelrLIst = new List<ITEM>();

	private List<NkSoldierInfo> m_SolSortList = new List<NkSoldierInfo>();

	/// <summary>
	/// -1 marks an inventory jewel that has no socket. When cast to byte for the request in the
	/// default unchecked context, it becomes 255.
	/// </summary>
	private GAME.eITEM_SOCKET m_eItemSocketIndex = (GAME.eITEM_SOCKET)(-1);

	private GAME.eITEM_SOCKET m_eRestoreItemSocketIndex = (GAME.eITEM_SOCKET)(-1);

	/// <summary>
	/// For a soldier selection this is the clicked soldier's ID. For an inventory jewel it is the
	/// ID of the user's own soldier from character 1.
	/// </summary>
	private long m_SelectSolID;

	private ITEM m_SelectItem;

	/// <summary>
	/// The jewel's item unique. For an inventory jewel it equals m_SelectItem.m_nItemUnique; for a
	/// socket it is the socket value, while m_SelectItem is the equipped item.
	/// </summary>
	private int m_SelectItem_JewelrtUnique;

	/// <summary>
	/// Loads the layout that SetComponent later searches by control name, so it must run first.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Reforge/DLG_JewelSpell", G_ID.ITEM_JEWELRYSKILLREINFORCE_DLG, true);
	}

	/// <summary>
	/// Binds every control by name, attaches handlers, fills the sort drop-down and finishes with
	/// InitComponent, which needs all these fields set.
	/// </summary>
	public override void SetComponent()
	{
		this.m_Help_Button = (base.GetControl("Help_Button") as Button);
		this.m_Help_Button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickHelp));
		this.m_BT_confirm = (base.GetControl("BT_confirm") as Button);
		this.m_BT_confirm.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelrySkillReinforce));
		this.m_BT_ItemSelect = (base.GetControl("BT_ItemSelect") as Button);
		this.m_BT_ItemSelect.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSelectJewelryInfo_Tooltip));
		this.m_IT_SelectItem = (base.GetControl("IT_SelectItem") as ItemTexture);
		this.m_LB_SelectItem = (base.GetControl("LB_SelectItem") as Label);
		this.m_LB_grade = (base.GetControl("LB_grade") as Label);
		this.m_LB_skill = (base.GetControl("LB_skill") as Label);
		this.m_LB_skillLevel = (base.GetControl("LB_skillLevel") as Label);
		this.m_LB_text = (base.GetControl("LB_text") as Label);
		this.m_DT_itembg = (base.GetControl("DT_itembg1") as DrawTexture);
		this.m_IT_NeedItem = new ItemTexture[2];
		this.m_LB_NeedItemName = new Label[2];
		this.m_LB_NeedItem = new Label[2];
		// Names use two-digit numbers starting at 01: i = 0 looks up "IT_NeedItem01".
		for (int i = 0; i < 2; i++)
		{
			this.m_IT_NeedItem[i] = (base.GetControl(string.Format("IT_NeedItem{0:D2}", i + 1)) as ItemTexture);
			this.m_LB_NeedItemName[i] = (base.GetControl(string.Format("LB_NeedItemName{0:D2}", i + 1)) as Label);
			this.m_LB_NeedItem[i] = (base.GetControl(string.Format("LB_NeedItem{0:D2}", i + 1)) as Label);
		}
		this.m_DT_NeedGold = (base.GetControl("DT_NeedGold") as DrawTexture);
		this.m_LB_NeedGoldName = (base.GetControl("LB_NeedGoldName") as Label);
		this.m_LB_NeedGold = (base.GetControl("LB_NeedGold") as Label);
		this.m_DT_ITEMBG = new DrawTexture[3];
		// These names are not zero-padded: j = 0 gives "DT_ITEM1BG".
		for (int j = 0; j < 3; j++)
		{
			this.m_DT_ITEMBG[j] = (base.GetControl(string.Format("DT_ITEM{0}BG", j + 1)) as DrawTexture);
		}
		this.m_TB_Bag_or_Hero = (base.GetControl("TB_Bag_or_Hero") as Toolbar);
		this.m_TB_Bag_or_Hero.Control_Tab[0].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("204");
		this.m_TB_Bag_or_Hero.Control_Tab[1].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1490");
		UIPanelTab bagTab = this.m_TB_Bag_or_Hero.Control_Tab[0];
		// Delegate.Combine appends OnClickTab to any handler already on the tab instead of
		// replacing it.
		bagTab.ButtonClick = (EZValueChangedDelegate)Delegate.Combine(bagTab.ButtonClick, new EZValueChangedDelegate(this.OnClickTab));
		UIPanelTab heroTab = this.m_TB_Bag_or_Hero.Control_Tab[1];
		heroTab.ButtonClick = (EZValueChangedDelegate)Delegate.Combine(heroTab.ButtonClick, new EZValueChangedDelegate(this.OnClickTab));
		this.m_DDL_Sort = (base.GetControl("DDL_Sort") as DropDownList);
		this.m_DDL_Sort.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSortSolList));
		// The byte keys become m_nSearch_SolPosType in OnChangeSortSolList and select the soldier
		// position types in MakeSolListAndSort.
		this.m_DDL_Sort.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120"), (byte)100);
		this.m_DDL_Sort.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("121"), (byte)1);
		this.m_DDL_Sort.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("123"), (byte)0);
		// The view area equals the item count, so all three entries show without scrolling.
		this.m_DDL_Sort.SetViewArea((int)this.m_DDL_Sort.Count);
		this.m_DDL_Sort.SetFirstItem();
		this.m_DDL_Sort.RepositionItems();
		this.m_NLB_JewelList = (base.GetControl("NLB_JewelList") as NewListBox);
		this.m_LB_Comment = (base.GetControl("LB_Comment") as Label);
		this.m_LB_UserHaveItem = new Label[2];
		for (int k = 0; k < 2; k++)
		{
			this.m_LB_UserHaveItem[k] = (base.GetControl(string.Format("LB_UserHaveItem{0:D2}", k + 1)) as Label);
		}
		this.m_LB_UserHaveGold = (base.GetControl("LB_UserHaveGold") as Label);
		this.m_NLB_EquipItemList = (base.GetControl("NLB_EquipItemList") as NewListBox);
		this.m_NLB_EquipItemList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSubLayerSelectJewelry));
		this.m_Button_Exit = (base.GetControl("Button_Exit") as Button);
		this.m_Button_Exit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSubLayerExit));
		this.m_Label_text = (base.GetControl("Label_text") as Label);
		this.m_Button_confirm = (base.GetControl("Button_confirm") as Button);
		this.m_Button_confirm.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSubLayerConfirm));
		this.m_Label_solname = (base.GetControl("Label_solname") as Label);
		this.m_DT_subbg = (base.GetControl("DT_subbg") as DrawTexture);
		this.m_DT_FrameD = (base.GetControl("DT_FrameD") as DrawTexture);
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsItemReformLimit())
		{
			this.m_DT_FrameD.Visible = false;
		}
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		this.InitComponent();
	}

	/// <summary>
	/// Runs the delayed send. bLoadReinforceEffect is cleared first, so each effect triggers
	/// exactly one request. The audio mute state stored in SetActionItemSkill is restored, and
	/// input, which was disabled there, is turned back on.
	/// </summary>
	public override void Update()
	{
		if (this.bLoadReinforceEffect && Time.time - this.fStartTime > 3f)
		{
			UnityEngine.Object.DestroyImmediate(this.rootGameObject);
			this.bLoadReinforceEffect = false;
			if (this.m_IsSendRestoreJewelrySkillReinforce)
			{
				this.SendRestoreReinforceDataToServer();
			}
			else
			{
				this.SendReinforceDataToServer();
			}
			TsAudio.RestoreMuteAllAudio();
			TsAudio.RefreshAllMuteAudio();
			NkInputManager.IsInputMode = true;
		}
	}

	/// <summary>
	/// Turns input back on in case the dialog closes while the effect is playing with input
	/// disabled.
	/// </summary>
	public override void OnClose()
	{
		NkInputManager.IsInputMode = true;
		base.OnClose();
	}

	/// <summary>
	/// Opens on the inventory tab with the soldier sublayer hidden, then fills the jewel list and
	/// the owned-material labels.
	/// </summary>
	private void InitComponent()
	{
		this.m_DT_subbg.SetTextureFromBundle("UI/Etc/reforge_magic");
		this.m_eShowType = Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.INVEN;
		// Layer 3 holds the soldier sublayer: the equip jewel list with its exit and confirm
		// buttons. ShowSoldierEquipJewelryList turns it on.
		base.SetShowLayer(3, false);
		this.ShowJewelryList();
		this.SetUserHaveItemAndGold();
	}

	private void OnClickHelp(IUIObject obj)
	{
		GameHelpList_Dlg gameHelpList_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG) as GameHelpList_Dlg;
		if (gameHelpList_Dlg != null)
		{
			gameHelpList_Dlg.SetViewType(GAME.eHELP_LIST.ITEM_JEWELRYSKILLREINFORCE.ToString());
		}
	}

	/// <summary>
	/// Ignores a click on the tab that is already current. Otherwise the panel index (0 or 1)
	/// becomes the show type and the list is rebuilt.
	/// </summary>
	private void OnClickTab(IUIObject obj)
	{
		UIPanelTab uIPanelTab = obj as UIPanelTab;
		if (uIPanelTab.panel.index == uIPanelTab.panelManager.CurrentPanel.index)
		{
			return;
		}
		this.m_eShowType = (Item_JewelrySkillReinforce_Dlg.eSHOWTYPE)uIPanelTab.panel.index;
		this.ShowJewelryList();
	}

	/// <summary>
	/// Resets only the right-hand display through InitSelectJewelryInfo; the selection fields keep
	/// their values. SetJewelrySkillReinforceBaseData depends on this because it sets m_SelectSolID
	/// before calling here.
	/// </summary>
	private void ShowJewelryList()
	{
		this.InitSelectJewelryInfo();
		base.SetShowLayer(3, false);
		if (this.m_eShowType == Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.INVEN)
		{
			this.SetInvenJewelryList();
		}
		else if (this.m_eShowType == Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.SOLDIER)
		{
			this.SetSolList();
		}
	}

	/// <summary>
	/// Hides the sublayer first, so a stale soldier's jewels do not stay open. It has no further
	/// effect on the inventory tab.
	/// </summary>
	private void OnChangeSortSolList(IUIObject obj)
	{
		base.SetShowLayer(3, false);
		if (this.m_eShowType == Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.INVEN)
		{
			return;
		}
		if (this.m_DDL_Sort == null || 0 >= this.m_DDL_Sort.Count || this.m_DDL_Sort.SelectedItem == null)
		{
			return;
		}
		ListItem listItem = this.m_DDL_Sort.SelectedItem.Data as ListItem;
		if (listItem == null)
		{
			return;
		}
		this.m_nSearch_SolPosType = (byte)listItem.Key;
		this.SetSolList();
	}

	/// <summary>
	/// Shows how many of each required material the user holds and how much gold. If a material
	/// unique constant is not positive, the count stays 0. Without character info, the gold label
	/// shows the plain string "0".
	/// </summary>
	private void SetUserHaveItemAndGold()
	{
		string empty = string.Empty;
		int value = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM1_UNIQUE);
		int num = 0;
		if (value > 0)
		{
			num = NkUserInventory.GetInstance().Get_First_ItemCnt(value);
		}
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"),
			"Count",
			ANNUALIZED.Convert(num)
		});
		this.m_LB_UserHaveItem[0].SetText(empty);
		int value2 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM2_UNIQUE);
		int num2 = 0;
		if (value2 > 0)
		{
			num2 = NkUserInventory.GetInstance().Get_First_ItemCnt(value2);
		}
		empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"),
			"Count",
			ANNUALIZED.Convert(num2)
		});
		this.m_LB_UserHaveItem[1].SetText(empty);
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		string empty2 = string.Format("0", new object[0]);
		if (kMyCharInfo != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1721"),
				"gold",
				ANNUALIZED.Convert(kMyCharInfo.m_Money)
			});
		}
		this.m_LB_UserHaveGold.SetText(empty2);
	}

	/// <summary>
	/// Clears the selection. The socket goes back to -1 and the sol ID to 0, which makes the
	/// tooltip button do nothing until a new selection is made.
	/// </summary>
	private void InitSelectItemData()
	{
		this.m_SelectSolID = 0L;
		this.m_SelectItem = null;
		this.m_eItemSocketIndex = (GAME.eITEM_SOCKET)(-1);
		this.m_SelectItem_JewelrtUnique = 0;
	}

	/// <summary>
	/// For an inventory jewel, the clicked row's item copy itself is the selected item, with socket
	/// -1. The user's own soldier ID is filled in last, after SetSelectJewelryInfo has already
	/// checked whether confirm is possible.
	/// </summary>
	private void OnClickJewelryIList_Inven(IUIObject obj)
	{
		this.InitSelectJewelryInfo();
		if (this.m_eShowType != Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.INVEN)
		{
			return;
		}
		ITEM item = (ITEM)this.m_NLB_JewelList.SelectedItem.Data;
		if (item == null)
		{
			return;
		}
		this.InitSelectItemData();
		this.SetSelectJewelryInfo(item, item.m_nItemUnique, (GAME.eITEM_SOCKET)(-1));
		NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		NkSoldierInfo userSoldierInfo = nrCharUser.GetUserSoldierInfo();
		long solID = userSoldierInfo.GetSolID();
		this.m_SelectSolID = solID;
	}

	/// <summary>
	/// Only opens the sublayer for the clicked soldier. m_SelectItem stays null until
	/// OnClickSubLayerConfirm commits an entry.
	/// </summary>
	private void OnClickJewelryIList_Sol(IUIObject obj)
	{
		this.InitSelectJewelryInfo();
		if (this.m_eShowType != Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.SOLDIER)
		{
			return;
		}
		this.InitSelectItemData();
		NkSoldierInfo nkSoldierInfo = (NkSoldierInfo)this.m_NLB_JewelList.SelectedItem.Data;
		if (nkSoldierInfo == null)
		{
			return;
		}
		this.ShowSoldierEquipJewelryList(nkSoldierInfo);
		this.m_SelectSolID = nkSoldierInfo.GetSolID();
	}

	/// <summary>
	/// Scans equip slots 0 to 5 and, on items with any sockets, socket indices 0 to 2. Each socket
	/// holding a legend jewel becomes one entry. For example, an item with legend jewels in sockets
	/// 0 and 2 yields two entries, with socket indices 0 and 2.
	/// </summary>
	private void ShowSoldierEquipJewelryList(NkSoldierInfo SelectSolInfo)
	{
		if (SelectSolInfo == null)
		{
			return;
		}
		this.m_NLB_EquipItemList.Clear();
		List<Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO> list = new List<Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO>();
		for (int i = 0; i < 6; i++)
		{
			ITEM equipItem = SelectSolInfo.GetEquipItem(i);
			if (equipItem != null)
			{
				if (equipItem.IsValid())
				{
					if (0 < (int)equipItem.GetSocketCount())
					{
						for (int j = 0; j < 3; j++)
						{
							if (NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(equipItem.m_nSocketValue[j]))
							{
								Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO item = default(Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO);
								item.SolSelectItem = equipItem;
								item.eItemSocketIndex = (GAME.eITEM_SOCKET)j;
								item.JewelryUnique = equipItem.m_nSocketValue[j];
								list.Add(item);
							}
						}
					}
				}
			}
		}
		// The sublayer opens and its confirm is disabled even when the soldier has no legend
		// jewels. In that case Label_text stays as it was and the soldier name is not updated.
		base.SetShowLayer(3, true);
		this.m_Button_confirm.SetEnabled(false);
		if (0 >= list.Count)
		{
			return;
		}
		this.m_Label_text.Visible = false;
		this.m_Label_solname.SetText(SelectSolInfo.GetName());
		ITEM iTEM = null;
		for (int k = 0; k < list.Count; k++)
		{
			// Display-only item with count 1, used for the jewel icon in column 1.
			iTEM = new ITEM();
			iTEM.m_nItemUnique = list[k].JewelryUnique;
			iTEM.m_nItemNum = 1;
			NewListItem newListItem = new NewListItem((int)this.m_NLB_EquipItemList.ColumnNum, true, string.Empty);
			newListItem.SetListItemData(1, iTEM, true, null, null);
			newListItem.SetListItemData(2, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM.m_nItemUnique), null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(0, false);
			ITEM_JEWELRY jewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(iTEM.m_nItemUnique);
			// An entry whose jewelry info lookup fails is not added. If the skill base is missing,
			// the row is added with an empty skill text.
			if (jewelryInfo != null)
			{
				string text = string.Empty;
				BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(jewelryInfo.LegendSkillUnique);
				if (battleSkillBase != null)
				{
					text = string.Format("{0}{1} Lv.{2}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey), jewelryInfo.LegendSkillLevel);
				}
				newListItem.SetListItemData(3, text, null, null, null, true, SpriteText.Font_Effect.NONE);
				newListItem.Data = list[k];
				this.m_NLB_EquipItemList.Add(newListItem);
			}
		}
		this.m_NLB_EquipItemList.RepositionItems();
	}

	/// <summary>
	/// Enables the sublayer confirm only for an entry that has an item and a positive jewel unique.
	/// </summary>
	private void OnClickSubLayerSelectJewelry(IUIObject obj)
	{
		Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO cSOLJEWELYINFO = (Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO)this.m_NLB_EquipItemList.SelectedItem.Data;
		if (cSOLJEWELYINFO.SolSelectItem == null || 0 >= cSOLJEWELYINFO.JewelryUnique)
		{
			return;
		}
		this.m_Button_confirm.SetEnabled(true);
	}

	private void OnClickSubLayerExit(IUIObject obj)
	{
		base.SetShowLayer(3, false);
	}

	/// <summary>
	/// Commits the sublayer choice: the equipped item, the socket's jewel unique and the socket
	/// index. m_SelectSolID was already set in OnClickJewelryIList_Sol.
	/// </summary>
	private void OnClickSubLayerConfirm(IUIObject obj)
	{
		Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO cSOLJEWELYINFO = (Item_JewelrySkillReinforce_Dlg.cSOLJEWELYINFO)this.m_NLB_EquipItemList.SelectedItem.Data;
		if (cSOLJEWELYINFO.SolSelectItem == null || 0 >= cSOLJEWELYINFO.JewelryUnique)
		{
			return;
		}
		this.SetSelectJewelryInfo(cSOLJEWELYINFO.SolSelectItem, cSOLJEWELYINFO.JewelryUnique, cSOLJEWELYINFO.eItemSocketIndex);
		base.SetShowLayer(3, false);
	}

	/// <summary>
	/// Hides the whole selection panel, shows the LB_text prompt and disables confirm.
	/// </summary>
	private void InitSelectJewelryInfo()
	{
		this.m_BT_confirm.SetEnabled(false);
		this.m_IT_SelectItem.Visible = false;
		this.m_LB_SelectItem.Visible = false;
		this.m_LB_grade.Visible = false;
		this.m_LB_skill.Visible = false;
		this.m_LB_skillLevel.Visible = false;
		this.m_IT_NeedItem[0].Visible = false;
		this.m_IT_NeedItem[1].Visible = false;
		this.m_LB_NeedItemName[0].Visible = false;
		this.m_LB_NeedItemName[1].Visible = false;
		this.m_LB_NeedItem[0].Visible = false;
		this.m_LB_NeedItem[1].Visible = false;
		this.m_DT_NeedGold.Visible = false;
		this.m_LB_NeedGoldName.Visible = false;
		this.m_LB_NeedGold.Visible = false;
		this.m_LB_text.Visible = true;
		this.m_DT_itembg.Visible = false;
		this.m_DT_ITEMBG[0].Visible = false;
		this.m_DT_ITEMBG[1].Visible = false;
		this.m_DT_ITEMBG[2].Visible = false;
	}

	/// <summary>
	/// Stores the three selection values before the null check, so passing null clears the
	/// selection. Material rows appear only when both the unique and the count constants are
	/// positive, and the gold row appears only when the gold constant is positive. Confirm is
	/// enabled only if IsCheckJewelrySkillReinforceState passes.
	/// </summary>
	private void SetSelectJewelryInfo(ITEM SelectItemData, int SelectJewelrtUnique, GAME.eITEM_SOCKET eItemSocketIndex)
	{
		this.m_SelectItem = SelectItemData;
		this.m_SelectItem_JewelrtUnique = SelectJewelrtUnique;
		this.m_eItemSocketIndex = eItemSocketIndex;
		if (this.m_SelectItem == null)
		{
			return;
		}
		ITEM_JEWELRY jewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(this.m_SelectItem_JewelrtUnique);
		if (jewelryInfo == null)
		{
			return;
		}
		// The icon is built from the jewelry info's unique, so a socket selection shows the jewel
		// rather than the equipped item holding it.
		ITEM iTEM = new ITEM();
		iTEM.m_nItemUnique = jewelryInfo.JewelryUnique;
		iTEM.m_nItemNum = 1;
		this.m_LB_text.Visible = false;
		this.m_IT_SelectItem.Visible = true;
		this.m_IT_SelectItem.SetItemTexture(iTEM);
		this.m_DT_itembg.Visible = true;
		this.m_LB_SelectItem.Visible = true;
		this.m_LB_SelectItem.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iTEM.m_nItemUnique));
		this.m_LB_grade.Visible = true;
		this.m_LB_grade.SetText(ItemManager.RankText((int)jewelryInfo.JewelryGrade));
		// Filled by ReplaceParam from interface text "1031" with the skill level as "count"; it is
		// reused below as the target for the material and gold texts.
		string empty = string.Empty;
		BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(jewelryInfo.LegendSkillUnique);
		if (battleSkillBase != null)
		{
			this.m_LB_skill.Visible = true;
			this.m_LB_skill.SetText(string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey)));
			this.m_LB_skillLevel.Visible = true;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1031"),
				"count",
				jewelryInfo.LegendSkillLevel
			});
			this.m_LB_skillLevel.SetText(empty);
		}
		int value = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM1_UNIQUE);
		int value2 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM1_NUM);
		if (value > 0 && value2 > 0)
		{
			this.m_IT_NeedItem[0].Visible = true;
			this.m_IT_NeedItem[0].SetItemTexture(value);
			this.m_DT_ITEMBG[0].Visible = true;
			this.m_LB_NeedItemName[0].Visible = true;
			this.m_LB_NeedItemName[0].SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value));
			this.m_LB_NeedItem[0].Visible = true;
			empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"),
				"Count",
				ANNUALIZED.Convert(value2)
			});
			this.m_LB_NeedItem[0].SetText(empty);
		}
		int value3 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM2_UNIQUE);
		int value4 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM2_NUM);
		if (value3 > 0 && value4 > 0)
		{
			this.m_IT_NeedItem[1].Visible = true;
			this.m_IT_NeedItem[1].SetItemTexture(value3);
			this.m_DT_ITEMBG[1].Visible = true;
			this.m_LB_NeedItemName[1].Visible = true;
			this.m_LB_NeedItemName[1].SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(value3));
			this.m_LB_NeedItem[1].Visible = true;
			empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"),
				"Count",
				ANNUALIZED.Convert(value4)
			});
			this.m_LB_NeedItem[1].SetText(empty);
		}
		long value5 = (long)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDGOLD);
		if (value5 > 0L)
		{
			this.m_DT_NeedGold.Visible = true;
			this.m_LB_NeedGoldName.Visible = true;
			this.m_LB_NeedGold.Visible = true;
			this.m_DT_ITEMBG[2].Visible = true;
			empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1721"),
				"gold",
				ANNUALIZED.Convert(value5)
			});
			this.m_LB_NeedGold.SetText(empty);
		}
		if (!this.IsCheckJewelrySkillReinforceState())
		{
			return;
		}
		this.m_BT_confirm.SetEnabled(true);
	}

	/// <summary>
	/// Collects inventory stacks that are legend jewels. When none are found, the comment label is
	/// shown and the method returns before the list handler is rebound.
	/// </summary>
	private void SetInvenJewelryList()
	{
		ITEM item = null;
		this.m_InvenJewelrLIst.Clear();
		this.m_NLB_JewelList.Clear();
		int inventorySlotCount = NkUserInventory.GetInstance().GetInventorySlotCount(INVENTORY_TYPE.ITEM);
		for (int i = 0; i < inventorySlotCount; i++)
		{
			item = NkUserInventory.GetInstance().GetItem(INVENTORY_TYPE.ITEM, i);
			if (item != null)
			{
				if (NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(item.m_nItemUnique))
				{
					this.m_InvenJewelrLIst.Add(item);
				}
			}
		}
		this.m_LB_Comment.Visible = false;
		if (0 >= this.m_InvenJewelrLIst.Count)
		{
			this.m_LB_Comment.Visible = true;
			return;
		}
		for (int j = 0; j < this.m_InvenJewelrLIst.Count; j++)
		{
			if (this.m_InvenJewelrLIst[j] != null)
			{
				if (this.m_InvenJewelrLIst[j].IsValid())
				{
					this.SetInvenJewelryColum(this.m_InvenJewelrLIst[j]);
				}
			}
		}
		this.m_NLB_JewelList.RepositionItems();
		// Both handlers are removed and then one is added, so a single click handler matches the
		// current tab whichever tab was shown before. Fresh delegate instances compare equal to
		// earlier ones with the same target and method under .NET delegate equality.
		this.m_NLB_JewelList.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Inven));
		this.m_NLB_JewelList.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Sol));
		this.m_NLB_JewelList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Inven));
	}

	/// <summary>
	/// Adds one row per unit in a stack: a stack of 3 produces three rows, each a copy with
	/// m_nItemNum set to 1. A row is skipped when the jewelry info lookup fails.
	/// </summary>
	private void SetInvenJewelryColum(ITEM itemdata)
	{
		if (!itemdata.IsValid())
		{
			return;
		}
		ITEM iTEM = null;
		for (int i = 0; i < (int)itemdata.m_nItemNum; i++)
		{
			iTEM = new ITEM();
			iTEM.Set(itemdata);
			iTEM.m_nItemNum = 1;
			NewListItem newListItem = new NewListItem((int)this.m_NLB_JewelList.ColumnNum, true, string.Empty);
			newListItem.SetListItemData(2, iTEM, true, null, null);
			newListItem.SetListItemData(3, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(itemdata.m_nItemUnique), null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(4, string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("993")), null, null, null, true, SpriteText.Font_Effect.NONE);
			ITEM_JEWELRY jewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(itemdata.m_nItemUnique);
			if (jewelryInfo != null)
			{
				string text = string.Empty;
				BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(jewelryInfo.LegendSkillUnique);
				if (battleSkillBase != null)
				{
					text = string.Format("{0}{1} Lv.{2}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey), jewelryInfo.LegendSkillLevel);
				}
				newListItem.SetListItemData(0, text, null, null, null, true, SpriteText.Font_Effect.NONE);
				// This per-row copy, not the inventory stack, becomes m_SelectItem when the row is
				// clicked.
				newListItem.Data = iTEM;
				this.m_NLB_JewelList.Add(newListItem);
			}
		}
	}

	/// <summary>
	/// Rebuilds the list from MakeSolListAndSort and skips null or invalid soldiers. It then
	/// rebinds the click handler to the soldier version in the same way as SetInvenJewelryList.
	/// </summary>
	private void SetSolList()
	{
		this.m_NLB_JewelList.Clear();
		this.MakeSolListAndSort();
		for (int i = 0; i < this.m_SolSortList.Count; i++)
		{
			if (this.m_SolSortList[i] != null)
			{
				if (this.m_SolSortList[i].IsValid())
				{
					NewListItem item = new NewListItem((int)this.m_NLB_JewelList.ColumnNum, true, string.Empty);
					this.SetSolColum(i, ref item);
					this.m_NLB_JewelList.Add(item);
				}
			}
		}
		this.m_NLB_JewelList.RepositionItems();
		this.m_NLB_JewelList.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Inven));
		this.m_NLB_JewelList.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Sol));
		this.m_NLB_JewelList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelryIList_Sol));
	}

	/// <summary>
	/// Fills one soldier row: portrait in column 2, name in column 3, and interface text "167" with
	/// level and max level as count1 and count2 in column 4.
	/// </summary>
	private void SetSolColum(int pos, ref NewListItem item)
	{
		if (this.m_SolSortList.Count <= pos)
		{
			return;
		}
		if (this.m_SolSortList[pos] == null)
		{
			TsLog.Log("m_SolSortList[pos] == null", new object[0]);
			return;
		}
		item.SetListItemData(2, this.m_SolSortList[pos].GetListSolInfo(false), true, null, null);
		item.SetListItemData(3, this.m_SolSortList[pos].GetName(), null, null, null, true, SpriteText.Font_Effect.NONE);
		item.Data = this.m_SolSortList[pos];
		string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textFromInterface, new object[]
		{
			textFromInterface,
			"count1",
			this.m_SolSortList[pos].GetLevel(),
			"count2",
			this.m_SolSortList[pos].GetSolMaxLevel()
		});
		item.SetListItemData(4, textFromInterface, null, null, null, true, SpriteText.Font_Effect.NONE);
	}

	/// <summary>
	/// Maps the filter key to position types: 100 gives both, 1 gives ON_BATTLE, 0 gives
	/// ALL_BATTLE_JOIN_LOCK. Any other key leaves the list cleared and empty. The list is sorted by
	/// fighting power, and only with key 100 is the leader moved to the front.
	/// </summary>
	private void MakeSolListAndSort()
	{
		this.m_SolSortList.Clear();
		byte nSearch_SolPosType = this.m_nSearch_SolPosType;
		if (nSearch_SolPosType != 100)
		{
			if (nSearch_SolPosType != 1)
			{
				if (nSearch_SolPosType == 0)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList(out this.m_SolSortList, new GAME.eSOL_POSTYPE[]
					{
						GAME.eSOL_POSTYPE.ALL_BATTLE_JOIN_LOCK
					});
				}
			}
			else
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList(out this.m_SolSortList, new GAME.eSOL_POSTYPE[]
				{
					GAME.eSOL_POSTYPE.ON_BATTLE
				});
			}
		}
		else
		{
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList(out this.m_SolSortList, new GAME.eSOL_POSTYPE[]
			{
				GAME.eSOL_POSTYPE.ON_BATTLE,
				GAME.eSOL_POSTYPE.ALL_BATTLE_JOIN_LOCK
			});
		}
		SolListTool.Sort(ref this.m_SolSortList, eSOL_LIST_SORT.SOLSORT_FIGHTINGPOWER_UP);
		if (this.m_nSearch_SolPosType == 100)
		{
			SolListTool.SetLeaderSolFirst(ref this.m_SolSortList);
		}
	}

	/// <summary>
	/// Needs a selected item, a positive sol ID and soldier info for character 1. The tooltip shows
	/// m_SelectItem, which is the equipped item for a socket selection.
	/// </summary>
	private void OnClickSelectJewelryInfo_Tooltip(IUIObject obj)
	{
		if (this.m_SelectItem == null)
		{
			return;
		}
		if (0L >= this.m_SelectSolID)
		{
			return;
		}
		NkSoldierInfo charSoldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, this.m_SelectSolID);
		if (charSoldierInfo == null)
		{
			return;
		}
		ItemTooltipRenewalDlg itemTooltipRenewalDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg;
		itemTooltipRenewalDlg.Set_Tooltip((G_ID)base.WindowID, this.m_SelectItem, null, false);
		itemTooltipRenewalDlg.SolID = this.m_SelectSolID;
		itemTooltipRenewalDlg.SolInfo = charSoldierInfo;
		itemTooltipRenewalDlg.IsItemSocketUsed = false;
	}

	/// <summary>
	/// Refuses clicks while a request awaits a reply, then re-checks materials and gold, since they
	/// may have changed since selection. The request itself is sent later by Update, after the
	/// effect.
	/// </summary>
	private void OnClickJewelrySkillReinforce(IUIObject obj)
	{
		if (this.m_IsPacketSend_TO_Receive)
		{
			return;
		}
		if (this.m_SelectItem == null)
		{
			return;
		}
		if (!this.IsCheckJewelrySkillReinforceState())
		{
			return;
		}
		this.ReinforceEffect(null);
	}

	/// <summary>
	/// Returns true only if the selection is valid, the jewel has reinforce info, and each material
	/// count and the gold meet the constants. For example, NEEDITEM1_NUM 5 with 3 in the inventory
	/// fails. When a unique constant is not positive, the held count stays 0, so any positive
	/// required count fails and a required count of 0 passes.
	/// </summary>
	private bool IsCheckJewelrySkillReinforceState()
	{
		if (this.m_SelectItem == null || !this.m_SelectItem.IsValid())
		{
			return false;
		}
		if (!NrTSingleton<JewelryManager>.Instance.IsJewelrySkillReinforceInfo(this.m_SelectItem_JewelrtUnique))
		{
			return false;
		}
		int value = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM1_UNIQUE);
		int value2 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM1_NUM);
		int num = 0;
		if (value > 0)
		{
			num = NkUserInventory.GetInstance().Get_First_ItemCnt(value);
		}
		if (value2 > num)
		{
			return false;
		}
		int value3 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM2_UNIQUE);
		int value4 = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDITEM2_NUM);
		int num2 = 0;
		if (value3 > 0)
		{
			num2 = NkUserInventory.GetInstance().Get_First_ItemCnt(value3);
		}
		if (value4 > num2)
		{
			return false;
		}
		long value5 = (long)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.REFORGE_NEEDGOLD);
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			return false;
		}
		if (value5 > kMyCharInfo.m_Money)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sends the reinforce request and copies the soldier, jewel unique and socket into the restore
	/// fields. A later restore request then refers to the same jewel, and IsRestoreData needs
	/// m_RestoreBaseJewelryItemUnique to be positive.
	/// </summary>
	private void SendReinforceDataToServer()
	{
		this.m_IsPacketSend_TO_Receive = true;
		this.m_IsSendRestoreJewelrySkillReinforce = false;
		GS_JEWELRY_SKILLREINFORCE_REQ gS_JEWELRY_SKILLREINFORCE_REQ = new GS_JEWELRY_SKILLREINFORCE_REQ();
		gS_JEWELRY_SKILLREINFORCE_REQ.i64SelectSolID = this.m_SelectSolID;
		gS_JEWELRY_SKILLREINFORCE_REQ.i32SelectItemUnique = this.m_SelectItem.m_nItemUnique;
		gS_JEWELRY_SKILLREINFORCE_REQ.i32SelectItem_PosType = this.m_SelectItem.m_nPosType;
		gS_JEWELRY_SKILLREINFORCE_REQ.i32SelectItem_ItemPos = this.m_SelectItem.m_nItemPos;
		// An inventory jewel's socket of -1 goes out as 255 here.
		gS_JEWELRY_SKILLREINFORCE_REQ.i8SelectItem_SocketIndex = (byte)this.m_eItemSocketIndex;
		gS_JEWELRY_SKILLREINFORCE_REQ.i32SelectItem_JewelryUnique = this.m_SelectItem_JewelrtUnique;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_JEWELRY_SKILLREINFORCE_REQ, gS_JEWELRY_SKILLREINFORCE_REQ);
		this.m_RestoreSelectSolID = this.m_SelectSolID;
		this.m_RestoreBaseJewelryItemUnique = this.m_SelectItem_JewelrtUnique;
		this.m_eRestoreItemSocketIndex = this.m_eItemSocketIndex;
	}

	/// <summary>
	/// Disables confirm and asks the bundle service for the effect asset; SetActionItemSkill runs
	/// when it arrives. If the bundle has no usable main asset, bLoadReinforceEffect stays false
	/// and Update never sends a request.
	/// </summary>
	private void ReinforceEffect(object a_oObject)
	{
		this.m_BT_confirm.SetEnabled(false);
		string path = string.Format("{0}", "UI/Item/fx_reinforce_magic" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		WWWItem wWWItem = Holder.TryGetOrCreateBundle(path + Option.extAsset, NkBundleCallBack.UIBundleStackName);
		wWWItem.SetItemType(ItemType.NGUI_ASSET);
		wWWItem.SetCallback(new PostProcPerItem(this.SetActionItemSkill), null);
		TsImmortal.bundleService.RequestDownloadCoroutine(wWWItem, DownGroup.MAIN, true);
	}

	/// <summary>
	/// Places the effect at the screen centre, 300 units below the dialog's z. It saves the audio
	/// mute state and mutes all audio except UI audio, then disables input until Update undoes
	/// both. Starting the timer here makes the three-second wait count from when the effect
	/// appears, not from the click.
	/// </summary>
	private void SetActionItemSkill(WWWItem _item, object _param)
	{
		Main_UI_SystemMessage.CloseUI();
		if (null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset)
		{
			GameObject gameObject = _item.GetSafeBundle().mainAsset as GameObject;
			if (null != gameObject)
			{
				this.rootGameObject = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
				// Integer division happens before the float cast: 1280 by 720 gives (640, 360),
				// and an odd width of 1281 also gives 640.
				Vector2 screenPos = new Vector2((float)(Screen.width / 2), (float)(Screen.height / 2));
				Vector3 effectUIPos = this.GetEffectUIPos(screenPos);
				effectUIPos.z = base.GetLocation().z - 300f;
				this.rootGameObject.transform.position = effectUIPos;
				NkUtil.SetAllChildLayer(this.rootGameObject, GUICamera.UILayer);
				this.InteractivePanel.MakeChild(this.rootGameObject);
				this.fStartTime = Time.time;
				this.bLoadReinforceEffect = true;
				if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
				{
					NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref this.rootGameObject);
				}
			}
			TsAudio.StoreMuteAllAudio();
			TsAudio.SetExceptMuteAllAudio(EAudioType.UI, true);
			TsAudio.RefreshAllMuteAudio();
			this.rootGameObject.AddComponent<EventTrigger_EndEffect>();
			NkInputManager.IsInputMode = false;
		}
	}

	/// <summary>
	/// Builds the restore request from the item given to SetRestoreJewelryItemData and the fields
	/// saved by the last reinforce request, then clears the restore state.
	/// GetRestoreJewelryItemInfo returns null afterwards because m_IsRestoreData is false.
	/// </summary>
	private void SendRestoreReinforceDataToServer()
	{
		this.m_IsPacketSend_TO_Receive = true;
		this.m_IsSendRestoreJewelrySkillReinforce = false;
		GS_JEWELRY_SKILLREINFORCE_RESTORE_REQ gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ = new GS_JEWELRY_SKILLREINFORCE_RESTORE_REQ();
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i64SelectSolID = this.m_RestoreSelectSolID;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i32SelectItemUnique = this.m_RestoreJewelryItem.m_nItemUnique;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i32SelectItem_PosType = this.m_RestoreJewelryItem.m_nPosType;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i32SelectItem_ItemPos = this.m_RestoreJewelryItem.m_nItemPos;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i8SelectItem_SocketIndex = (byte)this.m_eRestoreItemSocketIndex;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i32SelectItem_JewelryUnique = this.m_RestoreJewelryItemUnique;
		gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ.i32RestoreItem_Unique = this.m_RestoreBaseJewelryItemUnique;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_JEWELRY_SKILLREINFORCE_RESTORE_REQ, gS_JEWELRY_SKILLREINFORCE_RESTORE_REQ);
		this.m_IsRestoreData = false;
		this.m_RestoreSelectSolID = 0L;
		this.m_RestoreJewelryItemUnique = 0;
		this.m_RestoreBaseJewelryItemUnique = 0;
		this.m_eRestoreItemSocketIndex = (GAME.eITEM_SOCKET)(-1);
	}

	/// <summary>
	/// Public hook that rebuilds the current tab's list and resets the selection display.
	/// </summary>
	public void UpdateJewelryList()
	{
		this.ShowJewelryList();
	}

	/// <summary>
	/// Public hook that refreshes the owned material and gold labels.
	/// </summary>
	public void UpdateUserHaveItem()
	{
		this.SetUserHaveItemAndGold();
	}

	/// <summary>
	/// Preselects a jewel from outside. A position type of 10 switches to the soldier tab, and
	/// anything else to the inventory tab. ShowJewelryList runs before SetSelectJewelryInfo because
	/// it hides the selection panel that SetSelectJewelryInfo then fills.
	/// </summary>
	public void SetJewelrySkillReinforceBaseData(long SelectSolID, ITEM BaseItem, int JewelryUnique, GAME.eITEM_SOCKET ItemSokcetIndex)
	{
		if (0L >= SelectSolID)
		{
			return;
		}
		if (BaseItem == null)
		{
			return;
		}
		this.m_SelectSolID = SelectSolID;
		if (BaseItem.m_nPosType == 10)
		{
			this.m_eShowType = Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.SOLDIER;
		}
		else
		{
			this.m_eShowType = Item_JewelrySkillReinforce_Dlg.eSHOWTYPE.INVEN;
		}
		this.m_TB_Bag_or_Hero.SetSelectTabIndex((int)this.m_eShowType);
		this.ShowJewelryList();
		this.SetSelectJewelryInfo(BaseItem, JewelryUnique, ItemSokcetIndex);
	}

	/// <summary>
	/// Reselects a jewel without checking its arguments and without rebuilding the left list; a
	/// null BaseItem clears the selection.
	/// </summary>
	public void SetContinueJewelrySkillReinforce(long SelectSolID, ITEM BaseItem, int JewelryUnique, GAME.eITEM_SOCKET ItemSokcetIndex)
	{
		this.m_SelectSolID = SelectSolID;
		this.SetSelectJewelryInfo(BaseItem, JewelryUnique, ItemSokcetIndex);
	}

	/// <summary>
	/// Stores the item the restore request will name; a null item leaves the current restore state
	/// unchanged.
	/// </summary>
	public void SetRestoreJewelryItemData(ITEM RestoreJewelryItem, int JewelryUnique)
	{
		if (RestoreJewelryItem == null)
		{
			return;
		}
		this.m_IsRestoreData = true;
		this.m_RestoreJewelryItem = RestoreJewelryItem;
		this.m_RestoreJewelryItemUnique = JewelryUnique;
	}

	/// <summary>
	/// True only when all restore data is present. It tests m_SelectSolID rather than
	/// m_RestoreSelectSolID. m_RestoreBaseJewelryItemUnique becomes positive only after a reinforce
	/// request has been sent.
	/// </summary>
	public bool IsRestoreData()
	{
		return this.m_IsRestoreData && 0L < this.m_SelectSolID && this.m_RestoreJewelryItem != null && 0 < this.m_RestoreJewelryItemUnique && 0 < this.m_RestoreBaseJewelryItemUnique;
	}

	public ITEM GetRestoreJewelryItemInfo()
	{
		if (!this.m_IsRestoreData)
		{
			return null;
		}
		return this.m_RestoreJewelryItem;
	}

	/// <summary>
	/// Plays the same effect as a reinforce and sets the flag that makes Update send the restore
	/// request afterwards. Unlike the confirm button path, it does not test
	/// m_IsPacketSend_TO_Receive first.
	/// </summary>
	public void SendRestoreJewelrySkillReinforce()
	{
		this.m_IsSendRestoreJewelrySkillReinforce = true;
		this.ReinforceEffect(null);
	}

	/// <summary>
	/// Passing false lets the confirm button send again.
	/// </summary>
	public void SetReceivePacket(bool IsReceive)
	{
		this.m_IsPacketSend_TO_Receive = IsReceive;
	}
}
