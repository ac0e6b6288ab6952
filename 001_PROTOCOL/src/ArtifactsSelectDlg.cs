/*
 * Lists the inventory items of one artifact kind and passes the one the player picks back to the
 * dialog that is waiting for it. Init stores the artifact and skill uniques and an attach flag,
 * then SetInvenList hides the main artifact dialog's weapon effect and rebuilds the rows; OnClose
 * shows the effect again. Clicking a row's button rejects a locked item with a notice. Otherwise
 * the item goes to the main artifact dialog, or to the military group renew dialog when the main
 * one is not open, and the list closes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;

public class ArtifactsSelectDlg : Form
{
	private int                 m_i32ArtifactUnique = 0;
	private int                 m_i32ArtifactSkillUnique= 0;

	/// <summary>
	/// Chooses both the title text in Init and which notice a locked item triggers.
	/// </summary>
	bool bAttach = false;

	private NewListBox			m_NewListBox;
	private Button              m_Button_Exit;
	private DropDownList        m_DDL_Sort01;
	private DropDownList        m_DDL_Sort02;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_ArtifactsSelect", G_ID.ARTIFACTSSELECT_DLG, false);
	}
	public override void SetComponent()
	{
		m_NewListBox = GetControl("NewListBox_Artifacts") as NewListBox;
		
		m_Button_Exit = GetControl("Button_Exit") as Button;
        m_Button_Exit.AddValueChangedDelegate(OnClick_Close);

		SetScreenCenter();
		ShowBlackBG(0.5f);
	}

	public override void Update()
	{

	}

	/// <summary>
	/// The title label is optional; a missing label is skipped and the list is still filled.
	/// </summary>
	public void			Init( int artifactUnique , int i32ArtifactSkillUnique, bool attach = false)
	{
		bAttach			= attach;

		Label lblTitle	= base.GetControl("label_title") as Label;
		if( lblTitle != null)
		{
			if(attach)
				lblTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5255"));
			else
				lblTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5254"));
		}


		m_i32ArtifactUnique = artifactUnique;
		m_i32ArtifactSkillUnique = i32ArtifactSkillUnique;

		SetInvenList();
	}

	public override void OnClose()
	{
		ArtifactsDlg theDlg = (ArtifactsDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG);
		if (theDlg != null)
			theDlg.ShowSolWeaponEffect();

		base.OnClose();
	}

	private void		SetInvenList()
	{
		{
			ArtifactsDlg theDlg = (ArtifactsDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG);
			if (theDlg != null)
				theDlg.HideSolWeaponEffect();
		}

		m_NewListBox.Clear();

		// Each matching item produces one row, except for the ones with a zero or negative count.
		List<GAME.ITEM> list = NkUserInventory.instance.GetItems(this.m_i32ArtifactUnique);
		foreach(GAME.ITEM item in list)
		{
			// Items with a count of zero or less are skipped.
			if ( item.m_nItemNum <= 0 )
				continue ;

			NewListItem newItem = new NewListItem(m_NewListBox.ColumnNum, true);

			newItem.SetListItemData(1, item);

			// Columns 2 and 11 both attach the item as button data with OnClickArtifactAttach,
			// which reads it back from the button's Data.
			newItem.SetListItemData(2, string.Empty, item, new EZValueChangedDelegate(OnClickArtifactAttach));
			
			newItem.SetListItemData(5, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item.m_nItemUnique));

			newItem.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5248"));
			
			// The skill lookup is the same for every row; an unknown skill leaves column 9 blank.
			BATTLESKILL_BASE kSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_i32ArtifactSkillUnique);

			string strTextCode = string.Empty;
			if (kSkillBase == null)
				strTextCode = string.Empty;
			else
				strTextCode = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kSkillBase.m_strTextKey);

			newItem.SetListItemData(9, strTextCode, null);
			
			// The rank is turned into a string, then used to find the grade frame image for column
			// 10.
			string strGrade = NrTSingleton<UIDataManager>.Instance.GetString("Win_I_WorrGrade", ItemManager.ChangeRankToString((int)item.GetRank()));
			UIBaseInfoLoader uiImageInfo = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(strGrade);
			
			newItem.SetListItemData(10, uiImageInfo);
			newItem.SetListItemData(11, string.Empty, item, new EZValueChangedDelegate(OnClickArtifactAttach));
			newItem.SetListItemData(12, item.IsLock());
		
			newItem.Data = item;
			m_NewListBox.Add(newItem);
		}
		
		// Positions are recomputed once, after all rows have been added.
		m_NewListBox.RepositionItems();
	}
    void				OnClickArtifactAttach( IUIObject obj )
	{
		UIButton tBtn = (UIButton)obj;
		// Buttons without item data are ignored.
		if (null == tBtn || tBtn.Data == null) return;
		GAME.ITEM item = (GAME.ITEM)tBtn.Data;
		if (null == item) return;

		if( item.IsLock() == true )
		{
			if(bAttach)
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1209"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			else
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1211"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

			Main_UI_SystemMessage.Dopth();
			return;
		}

		// The main artifact dialog takes priority; the renew dialog gets the item only when the
		// main dialog is not open, and if neither is open the item is dropped and the list still
		// closes.
		ArtifactsDlg theArtifactDlg = (ArtifactsDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG);
		if (null != theArtifactDlg)
		{
			theArtifactDlg.SetUPGradeAddPercent(item);
		}
		else
		{
			SolMilitaryGroupRenew_DLG DlgRenew = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
			if ( DlgRenew != null)
			{
				DlgRenew.SetArtifactAttach(item);
			}
		}

		Close();
	}
	private void		OnClick_Close( IUIObject obj )
	{
		Close();
	}
}
