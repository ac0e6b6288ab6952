/*
 * Shows an artifact item's tooltip dialog and sends its two buttons to using, breaking or viewing
 * the artifact. InitializeComponent loads the layout, then one of two fillers runs. SetToolTip
 * takes an owned GAME.ITEM, keeps it in m_cItem and wires the use and break buttons.
 * SetToolTip_FromGuide takes a bare ITEMINFO, stores the artifact unique in artifactUnique, hides
 * the break button and makes the first button open the artifacts view. The click handlers read
 * m_cItem or artifactUnique, so they rely on a filler having run first, while the static
 * ConfirmItemBreak needs no dialog instance.
 */
using GameMessage;
using System.Text;
using UnityEngine;
using UnityForms;

public class ArtifactsToolTip : Form
{
	/// <summary>
	/// Set only by SetToolTip_FromGuide and read only by ClickItemArtifactView; it stays 0 when the
	/// dialog was filled by SetToolTip.
	/// </summary>
	private int artifactUnique;

	/// <summary>
	/// The item the use, break and message-box handlers act on; SetToolTip replaces this initial
	/// empty instance, and SetToolTip_FromGuide leaves it in place.
	/// </summary>
	protected GAME.ITEM m_cItem = new GAME.ITEM();

	/// <summary>
	/// Loads the named layout into this form by ref, then dims the background at half opacity,
	/// centers the dialog and fixes it in place; the fillers find their controls by name in this
	/// layout.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_Artifactstooltip_Renewal", G_ID.ARTIFACTS_INFO, false, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		base.Draggable = false;
	}

	public override void SetComponent()
	{
	}

	public void SetToolTip(GAME.ITEM pkItem)
	{
		this.m_cItem = pkItem;
		// Every shown value comes from the level-1 base data; if the item has none, the dialog
		// closes before any control is touched.
		ARTIFACT_BASE artifactBaseData = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(this.m_cItem.m_nItemUnique, 1);
		ARTIFACT_BASE artifactBaseData2 = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(this.m_cItem.m_nItemUnique, NrTSingleton<ArtifactsManager>.Instance.GetMaxArtifactLevel());
		if (artifactBaseData == null)
		{
			base.Close();
			return;
		}
		string text = string.Empty;
		ITEMINFO iTEMINFO = NrTSingleton<ItemManager>.Instance.GetItemInfo(pkItem.m_nItemUnique);
		Label label = base.GetControl("Label_title") as Label;
		label.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_cItem.m_nItemUnique);
		// Option slot 2 of the owned item is passed as the rank to the rank color and text, while
		// the guide path uses the item info quality level instead.
		int num = pkItem.m_nOption[2];
		label = (base.GetControl("Label_name") as Label);
		label.Text = string.Format("{0}{1} {2}", ItemManager.RankTextColor(num), ItemManager.RankText(num), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5166"));
		ItemTexture itemTexture = base.GetControl("ItemTexture_Item") as ItemTexture;
		itemTexture.SetItemTexture(this.m_cItem.m_nItemUnique);
		StringBuilder stringBuilder = new StringBuilder();
		FlashLabel flashLabel = base.GetControl("Label_02") as FlashLabel;
		// Three caption lines go into Label_02, matched line by line with the three bonus lines
		// built next into FlashLabel_02.
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("242"));
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("252"));
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1196"));
		flashLabel.SetFlashLabel(stringBuilder.ToString());
		StringBuilder stringBuilder2 = new StringBuilder();
		flashLabel = (base.GetControl("FlashLabel_02") as FlashLabel);
		string text2 = MsgHandler.HandleReturn<string>("GetTextColor", new object[]
		{
			"2002"
		});
		// Bonuses are scaled by 0.01 before display, so a stored 1500 shows as the color prefix
		// followed by +15%; format argument {1} is the color string, which is why it comes first.
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactATKBonus * 0.01f, text2));
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactDEFBonus * 0.01f, text2));
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactHPBonus * 0.01f, text2));
		flashLabel.SetFlashLabel(stringBuilder2.ToString());
		BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(artifactBaseData.i32ArtifactSkillUnique);
		BATTLESKILL_DETAIL battleSkillDetail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(artifactBaseData.i32ArtifactSkillUnique, (int)artifactBaseData.i8ArtifactSkillLevel);
		Label label2 = base.GetControl("Label_Artifacts_Level") as Label;
		// Missing skill data stops filling here, so the level, kind, skill, effect and character
		// controls keep their loaded content and neither button gets a handler.
		if (battleSkillDetail == null || battleSkillBase == null)
		{
			return;
		}
		// ReplaceParam writes into text through ref, starting from the template and substituting
		// the skillname and skilllevel placeholders.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"),
			"skillname",
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey),
			"skilllevel",
			artifactBaseData.i8ArtifactSkillLevel
		});
		label2.Text = text;
		label2 = (base.GetControl("Label_kind") as Label);
		GAME.eITEM_PART itemPartByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(pkItem.m_nItemUnique);
		// Label_kind is only rewritten for equipment, and other item parts keep the layout's text;
		// weapon, armour and accessory positions get their own interface text, and any other
		// position falls back to the generic part name.
		if (itemPartByItemUnique == GAME.eITEM_PART.eITEM_PART_EQIP)
		{
			GAME.eITEM_POSTYPE posTypeByItemType = NrTSingleton<ItemManager>.Instance.GetPosTypeByItemType(iTEMINFO.m_nItemUnique);
			if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_WEAPON)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1378");
			}
			else if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_ARMOUR)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1390");
			}
			else if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_ACCESSORY)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1391");
			}
			else
			{
				label2.Text = Protocol_Item.GetItemPartText(itemPartByItemUnique);
			}
		}
		flashLabel = (base.GetControl("Label_Artifacts_Info") as FlashLabel);
		string text3 = string.Empty;
		// The skill tooltip template is expanded with the detail for the artifact's skill level;
		// text3 starts empty and is filled through ref.
		NrTSingleton<CTextParser>.Instance.ReplaceBattleSkillParam(ref text3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(artifactBaseData.strSkillToolTip), battleSkillDetail, null, -1);
		flashLabel.SetFlashLabel(text3);
		flashLabel = (base.GetControl("Label_Artifacts_Effect_Info") as FlashLabel);
		string textFromItemHelper = NrTSingleton<NrTextMgr>.Instance.GetTextFromItemHelper(iTEMINFO.m_strToolTipTextKey);
		flashLabel.SetFlashLabel(textFromItemHelper);
		label2 = (base.GetControl("Label_Artifacts_Sol") as Label);
		label2.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(artifactBaseData.i32ArtifactCharKind);
		itemTexture = (base.GetControl("IT_SOL") as ItemTexture);
		// The portrait and the grade frame use the same argument 10, and the frame is only set
		// when GetLegendFrame returns a loader, otherwise the layout's texture stays.
		itemTexture.SetSolImageTexure(eCharImageType.SMALLIMAGE, artifactBaseData.i32ArtifactCharKind, 10);
		DrawTexture drawTexture = base.GetControl("DT_Solgrade") as DrawTexture;
		UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(artifactBaseData.i32ArtifactCharKind, 10);
		if (legendFrame != null)
		{
			drawTexture.SetTexture(legendFrame);
		}
		// Button_Button01 uses or equips m_cItem, and Button_Button02 starts the break
		// confirmation.
		base.GetControl("Button_Button01").AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickItemUseEquip));
		base.GetControl("Button_Button02").AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickItemBreak));
	}

	public void SetToolTip_FromGuide(ITEMINFO l_cInfo)
	{
		// Same level-1 lookup as SetToolTip, but here the data also supplies artifactUnique for
		// the view button.
		ARTIFACT_BASE artifactBaseData = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(l_cInfo.m_nItemUnique, 1);
		if (artifactBaseData == null)
		{
			base.Close();
			return;
		}
		string text = string.Empty;
		this.artifactUnique = artifactBaseData.i32ArtifactUnique;
		Label label = base.GetControl("Label_title") as Label;
		label.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(l_cInfo.m_nItemUnique);
		// The guide path has no option slots, so the rank comes from the item info quality level.
		int qualityLevel = (int)l_cInfo.m_nQualityLevel;
		label = (base.GetControl("Label_name") as Label);
		label.Text = string.Format("{0}{1} {2}", ItemManager.RankTextColor(qualityLevel), ItemManager.RankText(qualityLevel), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5166"));
		ItemTexture itemTexture = base.GetControl("ItemTexture_Item") as ItemTexture;
		itemTexture.SetItemTexture(l_cInfo.m_nItemUnique);
		StringBuilder stringBuilder = new StringBuilder();
		FlashLabel flashLabel = base.GetControl("Label_02") as FlashLabel;
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("242"));
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("252"));
		stringBuilder.AppendLine(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1196"));
		flashLabel.SetFlashLabel(stringBuilder.ToString());
		StringBuilder stringBuilder2 = new StringBuilder();
		flashLabel = (base.GetControl("FlashLabel_02") as FlashLabel);
		string text2 = MsgHandler.HandleReturn<string>("GetTextColor", new object[]
		{
			"2002"
		});
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactATKBonus * 0.01f, text2));
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactDEFBonus * 0.01f, text2));
		stringBuilder2.AppendLine(string.Format("{1}+{0}%", (float)artifactBaseData.i32ArtifactHPBonus * 0.01f, text2));
		flashLabel.SetFlashLabel(stringBuilder2.ToString());
		BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(artifactBaseData.i32ArtifactSkillUnique);
		BATTLESKILL_DETAIL battleSkillDetail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(artifactBaseData.i32ArtifactSkillUnique, artifactBaseData.i8ArtifactSkillLevel);
		Label label2 = base.GetControl("Label_Artifacts_Level") as Label;
		if (battleSkillDetail == null || battleSkillBase == null)
		{
			return;
		}
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"),
			"skillname",
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey),
			"skilllevel",
			artifactBaseData.i8ArtifactSkillLevel
		});
		label2.Text = text;
		label2 = (base.GetControl("Label_kind") as Label);
		GAME.eITEM_PART itemPartByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(l_cInfo.m_nItemUnique);
		if (itemPartByItemUnique == GAME.eITEM_PART.eITEM_PART_EQIP)
		{
			GAME.eITEM_POSTYPE posTypeByItemType = NrTSingleton<ItemManager>.Instance.GetPosTypeByItemType(l_cInfo.m_nItemUnique);
			if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_WEAPON)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1378");
			}
			else if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_ARMOUR)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1390");
			}
			else if (posTypeByItemType == GAME.eITEM_POSTYPE.eITEMPOSTYPE_ACCESSORY)
			{
				label2.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1391");
			}
			else
			{
				label2.Text = Protocol_Item.GetItemPartText(itemPartByItemUnique);
			}
		}
		flashLabel = (base.GetControl("Label_Artifacts_Info") as FlashLabel);
		string text3 = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceBattleSkillParam(ref text3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(artifactBaseData.strSkillToolTip), battleSkillDetail, null, -1);
		flashLabel.SetFlashLabel(text3);
		flashLabel = (base.GetControl("Label_Artifacts_Effect_Info") as FlashLabel);
		string textFromItemHelper = NrTSingleton<NrTextMgr>.Instance.GetTextFromItemHelper(l_cInfo.m_strToolTipTextKey);
		flashLabel.SetFlashLabel(textFromItemHelper);
		label2 = (base.GetControl("Label_Artifacts_Sol") as Label);
		label2.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(artifactBaseData.i32ArtifactCharKind);
		itemTexture = (base.GetControl("IT_SOL") as ItemTexture);
		itemTexture.SetSolImageTexure(eCharImageType.SMALLIMAGE, artifactBaseData.i32ArtifactCharKind, 10);
		DrawTexture drawTexture = base.GetControl("DT_Solgrade") as DrawTexture;
		UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(artifactBaseData.i32ArtifactCharKind, 10);
		if (legendFrame != null)
		{
			drawTexture.SetTexture(legendFrame);
		}
		// With no owned item, the break button is hidden and the first button is relabelled to
		// open the artifacts view instead of using an item.
		base.GetControl("Button_Button02").Visible = false;
		UnityForms.Button button = base.GetControl("Button_Button01") as UnityForms.Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickItemArtifactView));
		button.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("201"));
	}

	public void ClickItemBreak(IUIObject data)
	{
		TsLog.LogWarning("ClickItemBreak", new object[0]);
		// With m_cItem set, the click is first reported to EventConditionHandler under this
		// window's G_ID name and the button's object name, then ConfirmItemBreak decides: false
		// keeps the tooltip open and true closes it. A null m_cItem closes at once.
		if (this.m_cItem != null)
		{
			UnityForms.Button button = data as UnityForms.Button;
			if (button != null)
			{
				NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)this.WindowID).ToString(), button.gameObject.name);
				NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
			}
			if (!ArtifactsToolTip.ConfirmItemBreak(this.m_cItem))
			{
				return;
			}
		}
		base.Close();
	}

	/// <summary>
	/// Gives an owned item to the break confirmation (ItemSellDlg) and picks it in the inventory; also
	/// the item tooltip's and the inventory's break. False when the item is refused (the tooltip stays
	/// open), true when the break started or its data is missing (the tooltip closes).
	/// </summary>
	public static bool ConfirmItemBreak(GAME.ITEM item)
	{
		bool flag = false;
		if (item == null)
		{
			return false;
		}
		if (item.IsLock())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1210"), SYSTEM_MESSAGE_TYPE.HELP_MESSAGE);
			return false;
		}
		GAME.eITEM_PART itemPartByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(item.m_nItemUnique);
		// Only equipment, scroll and use items can be broken, and any other part returns false
		// without a message.
		switch (itemPartByItemUnique)
		{
		case GAME.eITEM_PART.eITEM_PART_EQIP:
		case GAME.eITEM_PART.eITEM_PART_SCROLL:
		case GAME.eITEM_PART.eITEM_PART_USE:
			flag = true;
			break;
		}
		if (!flag)
		{
			return false;
		}
		// Items whose quality level is 1000 are refused silently.
		if (NrTSingleton<ItemManager>.Instance.GetItemQuailtyLevel(item.m_nItemUnique) == 1000)
		{
			return false;
		}
		// Items reported as socket-equipped get a notice and are refused.
		if (NrTSingleton<ItemSocketManager>.Instance.IsItemSocketEquip(item))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("826"), SYSTEM_MESSAGE_TYPE.HELP_MESSAGE);
			return false;
		}
		ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(item.m_nItemUnique);
		if (itemInfo == null)
		{
			return false;
		}
		// Two attribute bits are checked: the first refuses the break, and the second sends the
		// item down the artifact path, keyed by option slot 2, the same slot SetToolTip shows as
		// rank.
		if (itemInfo.IsItemATB(68719476736L))
		{
			return false;
		}
		if (itemInfo.IsItemATB(137438953472L))
		{
			ARTIFACT_BREAK artifactBreakData = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBreakData((byte)item.m_nOption[2]);
			if (artifactBreakData == null)
			{
				// Missing break data returns true, so the caller closes its dialog with no
				// confirmation opened and no inventory item marked.
				return true;
			}
			int i32MinNum = artifactBreakData.i32MinNum;
			int i32MaxNum = artifactBreakData.i32MaxNum;
			ItemSellDlg itemSellDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MESSETERIDL) as ItemSellDlg;
			if (itemSellDlg != null)
			{
				itemSellDlg.SetArtifactBreak(item, artifactBreakData.i32GetItemUnique, i32MinNum, i32MaxNum);
			}
		}
		else
		{
			// Non-artifacts look up break data by the item info quality level, with the fixed
			// second argument 6.
			ITEM_BREAK item_BREAK = NrTSingleton<Item_Break_Manager>.Instance.Get_RankData((int)itemInfo.m_nQualityLevel, 6);
			if (item_BREAK == null)
			{
				return true;
			}
			int num = 0;
			// Option slots 5 and 9 are summed, and each point adds i32Skill_increase_itemnum to
			// both bounds: slots of 2 and 1 give num 3, so a base range of 10 to 20 with an
			// increase of 2 becomes 16 to 26.
			num = (int)item.m_nOption[5];
			num += (int)item.m_nOption[9];
			int itemNum_Min = item_BREAK.i32ItemNum_Min + num * item_BREAK.i32Skill_increase_itemnum;
			int itemNum_Max = item_BREAK.i32ItemNum_Max + num * item_BREAK.i32Skill_increase_itemnum;
			ItemSellDlg itemSellDlg2 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MESSETERIDL) as ItemSellDlg;
			if (itemSellDlg2 != null)
			{
				itemSellDlg2.SetItemBreak(item, item_BREAK.i32ItemUnique, itemNum_Min, itemNum_Max);
			}
			// Only this path passes the maximum count to the challenge-quest inventory, and only
			// when that form is open.
			Inventory_Dlg_ChallengeQuest inventory_Dlg_ChallengeQuest = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_DLG) as Inventory_Dlg_ChallengeQuest;
			if (inventory_Dlg_ChallengeQuest != null)
			{
				inventory_Dlg_ChallengeQuest.SetBreakItem(item_BREAK.i32ItemUnique, itemNum_Max);
			}
		}
		// Both paths that reach the confirmation mark the item in the inventory when it is open,
		// then return true even if the sell dialog did not load.
		Inventory_Dlg inventory_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;
		if (inventory_Dlg != null)
		{
			inventory_Dlg.AddBreakItem(item);
		}
		return true;
	}

	public void ClickItemUseEquip(IUIObject obj)
	{
		if (this.m_cItem != null)
		{
			ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(this.m_cItem.m_nItemUnique);
			// An item that needs another item to open, unless attribute bit 16384 is set, is not
			// used directly: CheckBoxNeedItem must pass, then a question box names the required
			// item, its count and this item, and OK calls MsgBoxOKEvent. The tooltip stays open
			// meanwhile.
			if (itemInfo != null && itemInfo.m_nNeedOpenItemUnique > 0 && itemInfo.m_nNeedOpenItemNum > 0 && !itemInfo.IsItemATB(16384L))
			{
				bool flag = NrTSingleton<ItemManager>.Instance.CheckBoxNeedItem(itemInfo.m_nItemUnique, true, true);
				if (!flag)
				{
					return;
				}
				ITEMINFO itemInfo2 = NrTSingleton<ItemManager>.Instance.GetItemInfo(itemInfo.m_nNeedOpenItemUnique);
				// If the required item has no info, the click does nothing further and no box
				// appears.
				if (itemInfo2 != null)
				{
					string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94");
					string empty = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("171"),
						"targetname",
						NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(itemInfo.m_nNeedOpenItemUnique),
						"count",
						itemInfo.m_nNeedOpenItemNum.ToString(),
						"targetname1",
						NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_cItem.m_nItemUnique)
					});
					MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
					if (msgBoxUI != null)
					{
						msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxOKEvent), null, null, null, text, empty, eMsgType.QUESTION_OKCANCLE);
					}
				}
				return;
			}
			// A locked item shows a notice and leaves the tooltip open.
			if (this.m_cItem.IsLock())
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1209"), SYSTEM_MESSAGE_TYPE.HELP_MESSAGE);
				return;
			}
			// A direct use sends the item and closes the common artifact info form before this
			// tooltip closes.
			Protocol_Item.Item_Use(this.m_cItem);
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COMMON_ARTIFACT_INFO);
		}
		// With a null m_cItem the tooltip just closes.
		base.Close();
	}

	public void ClickItemArtifactView(IUIObject obj)
	{
		// Opens the artifacts view on artifactUnique, set by SetToolTip_FromGuide; if the form
		// fails to load nothing happens. The unique is set on the view before Init(true) runs, and
		// the tooltip itself stays open.
		ArtifactsView_Dlg artifactsView_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTSVIEW_DLG) as ArtifactsView_Dlg;
		if (artifactsView_Dlg == null)
		{
			return;
		}
		artifactsView_Dlg.SetSol(this.artifactUnique);
		artifactsView_Dlg.Init(true);
	}

	private void MsgBoxOKEvent(object obj)
	{
		// Runs on OK of the box from ClickItemUseEquip and repeats the direct-use steps without
		// checking the lock or the required item again.
		if (this.m_cItem == null)
		{
			return;
		}
		Protocol_Item.Item_Use(this.m_cItem);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COMMON_ARTIFACT_INFO);
		base.Close();
	}
}
