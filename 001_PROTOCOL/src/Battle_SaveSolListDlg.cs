/*
 * A modal battle dialog lists the saved soldier-placement slots of the smart military batch that
 * are not empty, lets the player pick one, and starts deployment from it. Show resets the
 * selection and rebuilds the list. Selecting a row stores the slot index carried in that row's
 * Data. The OK button reads the stored index, and the batch button forwards its click to the mine
 * search detail dialog when that form is found.
 */
using System;
using UnityEngine;
using UnityForms;

public class Battle_SaveSolListDlg : Form
{
	/// <summary>
	/// Marks that no slot is chosen; OK refuses to proceed while the selection holds this value.
	/// </summary>
	private const int SELECTED_SLOTID_INVALID = -1;

	private Button m_BatchButton;

	private Button m_OkButton;

	private Button m_ExitButton;

	private Label m_TitleLabel;

	private Label m_lbEmptyListComment;

	private NewListBox m_SolNewListBox;

	/// <summary>
	/// Index of the chosen saved slot, copied from the selected row's Data and reset to -1 on each
	/// Show.
	/// </summary>
	private int m_iSelectedSolSlotID = -1;

	public Battle_SaveSolListDlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/dlg_battle_SaveSolList", G_ID.BATTLE_SAVESOLLIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_BatchButton = (base.GetControl("BT_CANCEL") as Button);
		this.m_OkButton = (base.GetControl("BT_OK") as Button);
		this.m_ExitButton = (base.GetControl("Button_Exit") as Button);
		this.m_TitleLabel = (base.GetControl("Label_title") as Label);
		this.m_SolNewListBox = (base.GetControl("NLB_battle_SolList") as NewListBox);
		this.m_lbEmptyListComment = (base.GetControl("Label7") as Label);
		Button mBatchButton = this.m_BatchButton;
		// The control looked up as BT_CANCEL gets OnClickBatchStart rather than a close action.
		mBatchButton.Click = (EZValueChangedDelegate)Delegate.Combine(mBatchButton.Click, new EZValueChangedDelegate(this.OnClickBatchStart));
		Button mExitButton = this.m_ExitButton;
		mExitButton.Click = (EZValueChangedDelegate)Delegate.Combine(mExitButton.Click, new EZValueChangedDelegate(this.OnClickClose));
		Button mOkButton = this.m_OkButton;
		mOkButton.Click = (EZValueChangedDelegate)Delegate.Combine(mOkButton.Click, new EZValueChangedDelegate(this.OnClickSmartGoMilitary));
		this.m_TitleLabel.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3956"));
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
	}

	public override void Show()
	{
		base.Show();
		// Clearing the selection before the rebuild stops a slot chosen in an earlier showing from
		// carrying over to rows that may now differ.
		this.Initialize();
		this.UpdateSlotNewListBox();
	}

	private void Initialize()
	{
		this.m_iSelectedSolSlotID = -1;
	}

	private void UpdateSlotNewListBox()
	{
		this.m_SolNewListBox.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSlotSelect));
		this.m_SolNewListBox.Clear();
		NewListItem newListItem = null;
		string textFromInterface = string.Empty;
		string empty = string.Empty;
		for (int i = 0; i < SoldierBatch.GetSlotMax(); i++)
		{
			// Only occupied slots get a row, so row positions need not match slot indices; the
			// real index is kept in the row's Data.
			if (!SoldierBatch.SMART_MILITARY_BATCH.IsSlotEmpty(SoldierBatch.SOLDIER_BATCH_MODE, i))
			{
				newListItem = new NewListItem((int)this.m_SolNewListBox.ColumnNum, true, string.Empty);
				textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3959");
				// The slot label is 1-based: slot index 0 is shown with count 1.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					textFromInterface,
					"count",
					i + 1
				});
				newListItem.SetListItemData(0, empty, null, null, null, true, SpriteText.Font_Effect.NONE);
				newListItem.SetListItemData(2, this.GetListSolInfoBySlotID(i), null, null, null);
				textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3804");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					textFromInterface,
					"count",
					SoldierBatch.SMART_MILITARY_BATCH.GetTotalFightingPower(i).ToString("n0")
				});
				newListItem.SetListItemData(3, empty, null, null, null, true, SpriteText.Font_Effect.NONE);
				newListItem.Data = i;
				this.m_SolNewListBox.Add(newListItem);
			}
		}
		this.m_SolNewListBox.RepositionItems();
		// The empty-list note is hidden whenever at least one row was added, so it only shows when
		// no slot holds a saved placement.
		this.m_lbEmptyListComment.Hide(this.m_SolNewListBox.Count > 0);
	}

	private NkListSolInfo GetListSolInfoBySlotID(int iSlotID)
	{
		// The portrait comes from the slot's strongest soldier; if there is none, the info object
		// is returned with its default fields.
		NkSoldierInfo topFightingPowerBySlotID = SoldierBatch.SMART_MILITARY_BATCH.GetTopFightingPowerBySlotID(iSlotID);
		NkListSolInfo nkListSolInfo = new NkListSolInfo();
		if (topFightingPowerBySlotID != null)
		{
			nkListSolInfo.SolCharKind = topFightingPowerBySlotID.GetCharKind();
			nkListSolInfo.SolGrade = -1;
			nkListSolInfo.SolInjuryStatus = false;
			nkListSolInfo.ShowCombat = false;
			nkListSolInfo.ShowGrade = false;
			nkListSolInfo.ShowLevel = false;
			nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(topFightingPowerBySlotID);
		}
		return nkListSolInfo;
	}

	private void OnClickClose(IUIObject obj)
	{
		base.Close();
	}

	private void OnClickSmartGoMilitary(IUIObject obj)
	{
		if (this.m_iSelectedSolSlotID == -1)
		{
			// With nothing selected, a notice is posted and deployment does not start.
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1004"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
			return;
		}
		SoldierBatch.SMART_MILITARY_BATCH.StartGoMilitary(this.m_iSelectedSolSlotID);
	}

	private void OnClickSlotSelect(IUIObject obj)
	{
		UIListItemContainer selectItem = this.m_SolNewListBox.GetSelectItem();
		// A click that yields no row or a row without Data leaves the previous selection in place.
		if (selectItem != null && selectItem.Data != null)
		{
			this.m_iSelectedSolSlotID = (int)selectItem.Data;
		}
	}

	private void OnClickBatchStart(IUIObject obj)
	{
		MineSearchDetailInfoDlg mineSearchDetailInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG) as MineSearchDetailInfoDlg;
		// The start action only runs when that dialog form is found; otherwise the click does
		// nothing.
		if (mineSearchDetailInfoDlg != null)
		{
			mineSearchDetailInfoDlg.OnBtnClickStart(obj);
		}
	}
}
