using System.Collections.Generic;
using UnityForms;

namespace CostumeRoomDlg
{
	/// <summary>The controls of the costume room, taken from its layout by name.</summary>
	public class ComponentVariables
	{
		public NewListBox _costumeListBox;
		public NewListBox _mySolKindListBox;
		public Button _skillInfoBtn;
		public Button _btnWalk;
		public Button _btnStay;
		public Button _btnAttack;
		public Button _btnImmediatelyBuy;
		public CheckBox _uiHideCheckBox;
		public CheckBox _sameKindSolCheckBox;
		public CheckBox _cbOnOffCheckBox;
		public Button _btMyCharListLeftArrow;
		public Button _btMyCharListRightArrow;
		public Button _btnSoulGemLink;
		public Button _btnSoulGemLink_2;
		public Button _btnMythElixirLink;
		public Button _btnMythElixirLink_2;
		public Button _bthHelp;
		public Button _btnCostumeHideHelp;
		public Label _lbSoulGem;
		public Label _lbMythElixir;

		public ComponentVariables(CostumeRoom_Dlg owner)
		{
			_costumeListBox = owner.GetControl("NLB_CostumeList") as NewListBox;
			_mySolKindListBox = owner.GetControl("NLB_MySolList") as NewListBox;
			_skillInfoBtn = owner.GetControl("BT_SkillInfo") as Button;
			_btnWalk = owner.GetControl("BT_Walk") as Button;
			_btnStay = owner.GetControl("BT_Stay") as Button;
			_btnAttack = owner.GetControl("BT_Attack") as Button;
			_btnImmediatelyBuy = owner.GetControl("BT_ImmediatelyBuy") as Button;
			_uiHideCheckBox = owner.GetControl("CB_UIHide") as CheckBox;
			_sameKindSolCheckBox = owner.GetControl("CB_SameKindSol") as CheckBox;
			_cbOnOffCheckBox = owner.GetControl("CB_CostumeOnOff") as CheckBox;
			_btMyCharListLeftArrow = owner.GetControl("BT_MySolLeft") as Button;
			_btMyCharListRightArrow = owner.GetControl("BT_MySolRight") as Button;
			_btnSoulGemLink = owner.GetControl("BT_SoulGemLink") as Button;
			_btnSoulGemLink_2 = owner.GetControl("BT_SoulGemLink2") as Button;
			_btnMythElixirLink = owner.GetControl("BT_MythElixirLink") as Button;
			_btnMythElixirLink_2 = owner.GetControl("BT_MythElixirLink2") as Button;
			_bthHelp = owner.GetControl("BT_Help") as Button;
			_btnCostumeHideHelp = owner.GetControl("BT_CostumeHideHelp") as Button;
			_lbSoulGem = owner.GetControl("LB_SoulGem") as Label;
			_lbMythElixir = owner.GetControl("LB_MythElixir") as Label;
		}
	}

	/// <summary>Fills the list of the player's characters that can wear the kind's costumes.</summary>
	public class MySolListItemSetter
	{
		public void SetMySolList(ref NewListBox listBox, ref List<NkSoldierInfo> solList)
		{
			if (listBox == null)
			{
				return;
			}
			listBox.Clear();
			foreach (NkSoldierInfo solInfo in solList)
			{
				NewListItem item = new NewListItem(listBox.ColumnNum, true, string.Empty);
				item.SetListItemData(0, solInfo.GetName());
				item.Data = solInfo;
				listBox.Add(item);
			}
			listBox.RepositionItems();
		}
	}

	/// <summary>The player's characters of the room's kind and the one picked.</summary>
	public class MyCharListSetter
	{
		public NkSoldierInfo _SelectedSolInfo;
		public MySolListItemSetter _listItemSetter = new MySolListItemSetter();

		public MyCharListSetter(CostumeRoom_Dlg owner)
		{
		}
	}

	/// <summary>
	/// The costume list of the room: one row per costume of the kind, marked when owned and worn;
	/// a row click picks the costume for the viewer, the buttons buy, gift, link to the shop or wear.
	/// </summary>
	public class CostumeListSetter
	{
		protected CostumeRoom_Dlg _owner;
		protected CharCostumeInfo_Data _selectedCostumeData;

		public CostumeListSetter(CostumeRoom_Dlg owner)
		{
			_owner = owner;
		}

		public void InitCostumeListBox(NewListBox listBox, int costumeKind)
		{
			if (listBox == null)
			{
				return;
			}
			listBox.Clear();
			NrCharKindInfo kindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(costumeKind);
			List<CharCostumeInfo_Data> costumeList = (kindInfo == null) ? null : NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(kindInfo.GetCode());
			if (costumeList != null)
			{
				foreach (CharCostumeInfo_Data costumeData in costumeList)
				{
					NewListItem item = new NewListItem(listBox.ColumnNum, true, string.Empty);
					item.SetListItemData(0, costumeData.m_PortraitPath);
					SetWearButton(ref item, costumeData);
					item.Data = costumeData;
					listBox.Add(item);
				}
			}
			listBox.AddValueChangedDelegate(OnCostumeListClick);
			listBox.RepositionItems();
		}

		public virtual void OnCostumeListClick(IUIObject obj)
		{
			NewListBox listBox = obj as NewListBox;
			if (listBox == null || listBox.SelectedItem == null)
			{
				return;
			}
			CharCostumeInfo_Data costumeData = listBox.SelectedItem.Data as CharCostumeInfo_Data;
			if (costumeData == null)
			{
				return;
			}
			_selectedCostumeData = costumeData;
			_owner._costumeViewerSetter.InitCostumeView(costumeData);
		}

		/// <summary>Column 16 shows "owned" (wear button), column 17 marks the costume picked.</summary>
		protected virtual void SetWearButton(ref NewListItem item, CharCostumeInfo_Data costumeData)
		{
			bool bOwned = costumeData.IsNormalCostume() || NrTSingleton<NrCharCostumeTableManager>.Instance.IsBuyCostume(costumeData.m_costumeUnique);
			item.SetListItemData(16, bOwned);
			item.SetListItemData(17, _selectedCostumeData != null && _selectedCostumeData.m_costumeUnique == costumeData.m_costumeUnique);
		}

		/// <summary>Buying goes through the item shop.</summary>
		public virtual void OnCostumeBuyBtn(IUIObject obj)
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG);
		}

		public virtual void OnCostumeLinkItemMall(IUIObject obj)
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG);
		}

		/// <summary>Gifts are bought in the item shop as well.</summary>
		public virtual void OnCostumePresentBtn(IUIObject obj)
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG);
		}

		/// <summary>The picked character shows the costume (shown on, saved when the room closes).</summary>
		public virtual void OnCostumeWearBtn(IUIObject obj)
		{
			CharCostumeInfo_Data costumeData = (obj == null) ? null : obj.Data as CharCostumeInfo_Data;
			if (costumeData == null)
			{
				return;
			}
			_selectedCostumeData = costumeData;
			_owner._OnOffProcessor.SaveCostumeOnOff(costumeData.m_costumeUnique, 1);
			_owner._costumeViewerSetter.InitCostumeView(costumeData);
		}
	}

	/// <summary>The dressed character of the viewer (drawn only).</summary>
	public class CostumeCharSetter
	{
		public void VisibleChar(bool visible)
		{
		}
	}

	/// <summary>The viewer of the costume room: the costume shown on the character.</summary>
	public class CostumeViewerSetter
	{
		public CostumeCharSetter _costumeCharSetter = new CostumeCharSetter();

		public CostumeViewerSetter(CostumeRoom_Dlg owner)
		{
		}

		public void InitCostumeView(CharCostumeInfo_Data costumeData)
		{
			_costumeCharSetter.VisibleChar(costumeData != null);
		}
	}
}
