/*
 * Places a column of saved-formation slot buttons beside the plunder soldier dialogs and relays
 * slot clicks to the shared SoldierBatch slot state. SetComponent positions the form from the
 * other two dialogs and binds up to ten buttons. Each frame, Update repaints the highlight from
 * m_iCurrentIndex, which is changed through SetActiveButton. The Save button stores the current
 * batch and, in mine or kings-war makeup modes, records it as the recent combination.
 */
using GAME;
using System;
using UnityForms;
using UnityEngine;

public class SlotBatchDlg : Form
{
	private const int INVALID_INDEX = -1;

	private Button m_bSave;

	private Button[] m_bSaveSlot = new Button[10];

	/// <summary>
	/// Zero-based slot index, -1 meaning no slot is selected. Reset to -1 on every SetComponent.
	/// </summary>
	private int m_iCurrentIndex = -1;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "dlg_savesoldata", G_ID.SLOT_BATCH_DLG, false, true);
		base.Scale = true;
		base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
	}

	public override void SetComponent()
	{
		this.m_iCurrentIndex = -1;
		float x = 0f;
		float middleHeight = 0f;
		PlunderSolListDlg plunderSolListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
		if (plunderSolListDlg != null)
		{
			x = plunderSolListDlg.GetLocationX() + plunderSolListDlg.GetSizeX();
		}
		PlunderSolNumDlg plunderSolNumDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
		if (plunderSolNumDlg != null)
		{
			middleHeight = -plunderSolNumDlg.GetMiddleHeight();
		}
		// Anchors the left edge to the right edge of the soldier list and the top to the num
		// dialog's middle height, because the value is negated twice. A missing dialog leaves that
		// axis at 0.
		base.SetLocation(x, -middleHeight, base.GetLocation().z);
		for (int i = 0; i < this.m_bSaveSlot.Length; i++)
		{
			this.m_bSaveSlot[i] = (base.GetControl("Btn_SolSave" + (i + 1)) as Button);
			if (this.m_bSaveSlot[i] != null)
			{
				// The zero-based index is stored on the button so ClickBatch can recover it, since
				// Btn_SolSave1 maps to slot 0.
				this.m_bSaveSlot[i].Data = i;
				this.m_bSaveSlot[i].Click = new EZValueChangedDelegate(this.ClickBatch);
				// Buttons past the allowed slot count are still bound but hidden.
				if (i >= SoldierBatch.GetSlotMax())
				{
					this.m_bSaveSlot[i].gameObject.SetActive(false);
				}
			}
		}
		this.m_bSave = (base.GetControl("Btn_Save") as Button);
		this.m_bSave.Visible = SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE);
		this.m_bSave.Click = new EZValueChangedDelegate(this.ClickSave);
	}

	private void ClickSave(IUIObject obj)
	{
		// Saving is skipped when no slot holds a soldier.
		if (SoldierBatch.SOLDIERBATCH.SLOTBATCH.IsAllSlotSolNotExist())
		{
			return;
		}
		SoldierBatch.SOLDIERBATCH.SLOTBATCH.SaveCurrentBatch();
		PlunderSolNumDlg plunderSolNumDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
		if (plunderSolNumDlg != null)
		{
			if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP)
			{
				NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.SetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MINEPVP, plunderSolNumDlg.GetSelectedSolCombinationUniqueKey(), SoldierBatch.SOLDIERBATCH.SLOTBATCH.CurrentIndex);
			}
			else if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
			{
				NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.SetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_SIEGE, plunderSolNumDlg.GetSelectedSolCombinationUniqueKey(), SoldierBatch.SOLDIERBATCH.SLOTBATCH.CurrentIndex);
			}
		}
	}

	public override void Update()
	{
		this.AniButtonActivateColor();
	}

	private void AniButtonActivateColor()
	{
		// Nothing is painted until a slot has been chosen through SetActiveButton.
		if (this.m_iCurrentIndex <= -1)
		{
			return;
		}
		int num = this.m_iCurrentIndex;
		if (SoldierBatch.SOLDIERBATCH.SLOTBATCH.IsAllSlotSolNotExist())
		{
			num = -1;
		}
		for (int i = 0; i < this.m_bSaveSlot.Length; i++)
		{
			if (!(this.m_bSaveSlot[i] == null))
			{
				if (i == num)
				{
					(this.m_bSaveSlot[i] as UIButton).SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				}
				else if ((this.m_bSaveSlot[i] as UIButton).GetEnableD())
				{
					(this.m_bSaveSlot[i] as UIButton).SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
	}

	public void SetActiveButton(int index)
	{
		if (this.m_iCurrentIndex > -1)
		{
			// If the previously active slot has no button, the call returns here and the index
			// stays unchanged.
			if (this.m_bSaveSlot[this.m_iCurrentIndex] == null)
			{
				return;
			}
			(this.m_bSaveSlot[this.m_iCurrentIndex] as UIButton).SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		this.m_iCurrentIndex = index;
		SoldierGridSave_CurrentInfo.SetCurrentSlotID(this.m_iCurrentIndex);
	}

	public void SetDeActiveSlotButton(int index)
	{
		// The index must lie in 0..9 and refer to a bound button, otherwise this throws.
		this.m_bSaveSlot[index].SetEnabled(false);
	}

	public void SetDeActiveSaveButton()
	{
		if (this.m_bSave.Visible)
		{
			this.m_bSave.SetEnabled(false);
		}
	}

	private void ClickBatch(IUIObject obj)
	{
		int num = Convert.ToInt32(obj.Data);
		// Clicking the already active slot does nothing, so the batch isn't reloaded.
		if (num == this.m_iCurrentIndex)
		{
			return;
		}
		SoldierBatch.SOLDIERBATCH.SLOTBATCH.ClickSlotBatch(num);
	}
}
