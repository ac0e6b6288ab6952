/*
 * Shows a challenge-quest version of the costume guide dialog that does not move: it loads the
 * costume book layout, dims the screen behind it and centers it. The season, set-order and arrow
 * handlers do nothing, so paging and re-sorting are off. InitDummyUI disables both dropdowns and
 * fills the slots from one hard-coded id. Clicking a slot opens the challenge-quest costume room
 * for that slot and closes this dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class CostumeGuide_Dlg_ChallengeQuest : CostumeGuide_Dlg
{
	public CostumeGuide_Dlg_ChallengeQuest() { }

	public override void InitializeComponent()
	{
		Form p = this;
		base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref p, "SolGuide/DLG_CostumeBook", G_ID.CHALLENGEQUEST_COSTUMEGUIDE_DLG, false, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		base.Draggable = false;
		this.Init();
	}

	protected override void Change_Season(IUIObject obj)
	{
	}

	protected override void Change_Setorder(IUIObject obj)
	{
	}

	protected override void On_ClickLeftArr(IUIObject a_cObject)
	{
	}

	protected override void On_ClickRightArr(IUIObject a_cObject)
	{
	}

	protected override void OnSelectSolSlot(IUIObject obj)
	{
		if (m_UIGuideProcessor != null)
		{
			m_UIGuideProcessor.HideUIGuide();
		}
		if (null == obj || null == obj.Data)
		{
			return;
		}
		int num = (int)obj.Data;
		// A slot whose data is -1 opens nothing.
		if (num == -1)
		{
			return;
		}
		CostumeRoom_Dlg_ChallengeQuest costumeRoom_Dlg_ChallengeQuest = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COSTUMEROOM_DLG_CHALLENGEQUEST) as CostumeRoom_Dlg_ChallengeQuest;
		if (null == costumeRoom_Dlg_ChallengeQuest)
		{
			return;
		}
		costumeRoom_Dlg_ChallengeQuest.InitDummyUI(num);
		// The guide closes only once the room has loaded and been set up; if loading fails, the
		// guide stays open.
		this.Close();
	}

	public void InitDummyUI()
	{
		this._DDL_Season.controlIsEnabled = false;
		this._DDL_Setorder.controlIsEnabled = false;
		this.SetDummyCostumeGuide();
	}

	private void SetDummyCostumeGuide()
	{
		List<int> list = new List<int>();
		list.Add(1053);
		this._initProcessor.InitCostumeSlotData(this, ref this._slotDataDic, list);
		// The sort is fixed here, so the disabled set-order dropdown cannot change it later.
		this._currentSort = COSTUME_SORT.SLOTTYPE_GRADE_ASCENDING;
		List<SolSlotData> solSlotData;
		if (this._isHeroSeasonUniteLimit)
		{
			solSlotData = this._slotDataProcessor.GetSolSlotData(ref this._slotDataDic, this._currentSeason, this._currentSort);
		}
		else
		{
			solSlotData = this._slotDataProcessor.GetSolSlotData_ByLegendType(ref this._slotDataDic, this._currentSeason, this._currentSort);
		}
		this._initProcessor.InitViewCostumeGuide(this, this._slotList, solSlotData, this._currentPage);
	}
}
