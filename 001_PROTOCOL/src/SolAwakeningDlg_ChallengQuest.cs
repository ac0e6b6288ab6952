/*
 * Runs the soldier awakening dialog on a locally built dummy soldier, with on-screen guide windows
 * pointing at its buttons. BaseSolSet must run first: it fills the selection dialog, creates the
 * dummy soldier and adds a try-info entry. The two result methods then build acknowledgement
 * packets locally and pass them to the base class handlers. ShowUIGuideFix pushes guide window IDs
 * onto a stack, HideUIGuide pops one, and CloseUIGuide (called from OnClose) pops and closes them
 * all.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using System.Collections;
using System.Xml.XPath;
using UnityForms;

public class SolAwakeningDlg_ChallengQuest : SolAwakeningDlg
{
	/// <summary>
	/// Stays null until BaseSolSet runs, and SolAwakeningResult dereferences it, so BaseSolSet has
	/// to come first.
	/// </summary>
	NkSoldierInfo	m_DummySoldier = null;

	/// <summary>
	/// The same kind goes to the selection dialog and to CreateDummySoldier, so both show the same
	/// soldier.
	/// </summary>
	int m_iDummyCharKind = 1004;
	public NkSoldierInfo DummySoldier{ get { return m_DummySoldier; }}

	#region UIFunction
	UIButton _GuideItem = null;
	/// <summary>
	/// Holds guide window IDs in the order they were shown, so HideUIGuide(0) closes the newest one
	/// first.
	/// </summary>
	Stack<int> guideWindowStack = new Stack<int>();
	int m_nWinID;
	#endregion

	#region BaseFunc
	/// <summary>
	/// Both layouts load under the same G_ID. Which layout loads depends on the
	/// ContentsLimitManager check.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager LoadUIMgr = NrTSingleton< UIBaseFileManager>.Instance;
		UnityForms.Form formTmp = this;

		// 2019.3.21 연마슬롯개방시스템 슬롯 표시 여부에 따른 UI분리 
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitRingSlotOpenLimit())
		{
			LoadUIMgr.LoadFileAll(ref formTmp, "Soldier/DLG_SolAwakening", G_ID.SOL_AWAKENING_DLG);
		}
		else
		{
			LoadUIMgr.LoadFileAll(ref formTmp, "Soldier/DLG_NewSolAwakening", G_ID.SOL_AWAKENING_DLG);
		}
	}
	#endregion

	/// <summary>
	/// Uses the same check as InitializeComponent, so the ring slot widgets are hidden exactly when
	/// DLG_SolAwakening was loaded.
	/// </summary>
	public override void SetComponent()
	{
		base.SetComponent();

		// 2019.3.21 연마슬롯개방시스템 슬롯 표시 여부에 따른 UI분리 
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitRingSlotOpenLimit())
		{
			m_dtInvenSlotBG.Visible = false;
			m_dtRingSlot.Visible = false;
			m_lbCurRingSlot.Visible = false;
			m_lbStatRingSlot.Visible = false;
		}
	}

	public override void OnClose()
	{
		// Guide windows are closed before the base close, so none stay open after the dialog.
		CloseUIGuide();

		base.OnClose();
	}

	public void BaseSolSet()
	{
		SolMilitarySelectDlg_challengequest SelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARYSELECT_DLG_CHAGQUEST) as SolMilitarySelectDlg_challengequest;
		if (null == SelectDlg)
			return;

		HideUIGuide(0);		
		SelectDlg.SetDummySoldierList(m_iDummyCharKind);
		m_DummySoldier = CreateDummySoldier(m_iDummyCharKind);
		SetAwakeingTryInfo();
	}

	public void SolAwakeningResult()
	{
		// Builds the stat acknowledgement locally: stat index 1 goes down by 1000 and index 3 goes
		// up by 1000. It is then handled as if the server had sent it.
		GS_SOLAWAKENING_STAT_ACK ack = new GS_SOLAWAKENING_STAT_ACK();

		ack.i64SolID = DummySoldier.GetSolID();

		DummySoldier.SetSolSubData(11, 1);
		DummySoldier.SetSolSubData(13,4);
        DummySoldier.SetSolSubData(11, 1);

        ack.i32AwakeningStat[1] = -1000;
		ack.i32AwakeningStat[3] = 1000;

		SetAwakeningStat(ack);
	}

	public void SolAwakenungResetResult()
	{
		GS_SOLAWAKENING_RESET_ACK ack = new GS_SOLAWAKENING_RESET_ACK();

		ack.i32SolSubDataType = 11;
		ack.i64SolSubDataValue = 0;

		m_DummySoldier.SetSolSubData(11, 0);

		SetAwakeningReset(ack);
	}

	/// <summary>
	/// Each call appends one more entry, so calling BaseSolSet twice leaves two entries.
	/// </summary>
	void SetAwakeingTryInfo()
	{
		AWAKENING_TRY_INFO tryinfo = new AWAKENING_TRY_INFO();
		tryinfo.i16TryCount = 1;
		tryinfo.i32RingSlotRate = 100;
		tryinfo.i32ResetItemUnique = 7000;
		tryinfo.i32ResetItemNum = 30;

		m_AwakeningTryList.Add(tryinfo);
	}
	
	NkSoldierInfo CreateDummySoldier(int charkind)
	{
		NkSoldierInfo solinfo = new NkSoldierInfo();

		solinfo.SetCharKind(charkind);
		solinfo.SetGrade(5);
		solinfo.SetLevel(50);
		solinfo.SetSolID(123456);
		solinfo.SetSolSubData(3, 0);
		// Exp is set to the base exp of the current level, so the dummy starts at the bottom of
		// level 50.
		solinfo.SetExp(solinfo.GetCurBaseExp());

		return solinfo;
	}
	

	#region UI

	/// <summary>
	/// Enables only whichever of the five buttons equals pButton. If pButton is none of them, all
	/// five are disabled.
	/// </summary>
	void ButtonUnable(UIButton pButton)
	{
		if (m_btStatSelect == pButton)
			m_btStatSelect.controlIsEnabled = true;
		else
			m_btStatSelect.controlIsEnabled = false;

		if (m_btStatCalc == pButton)
			m_btStatCalc.controlIsEnabled = true;
		else
			m_btStatCalc.controlIsEnabled = false;

		if (m_btAwakeningReset == pButton)
			m_btAwakeningReset.controlIsEnabled = true;
		else
			m_btAwakeningReset.controlIsEnabled = false;

		if (m_btSol_1 == pButton)
			m_btSol_1.controlIsEnabled = true;
		else
			m_btSol_1.controlIsEnabled = false;

		if (m_btSol_2 == pButton)
			m_btSol_2.controlIsEnabled = true;
		else
			m_btSol_2.controlIsEnabled = false;
	}

	/// <summary>
	/// Only disable requests reach the base class, so the enabled state set by ButtonUnable is not
	/// overwritten.
	/// </summary>
	public override void SetControlEnable(bool bEnable)
	{
		if (bEnable == false)
			base.SetControlEnable(bEnable);
	}

	public void ShowUIGuide(string param1, string param2, int winID)
	{
		ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		string[] paramCheck = null;
		_GuideItem = GetControl(param1) as UIButton;

		if (_GuideItem == null)
		{
			// A control name that isn't found must have the form "name,anchor,v1,v2" with exactly
			// four parts. Otherwise the method returns without pushing anything.
			paramCheck = param1.Split(',');
			if (paramCheck == null || paramCheck.Length != 4)
				return;

			_GuideItem = GetControl(paramCheck[0]) as UIButton;
		}

		// The ID is pushed even when the guide form itself is not found.
		guideWindowStack.Push(winID);
		m_nWinID = winID;

		if (null != _GuideItem)
		{
			ButtonUnable(_GuideItem);
            UI_UIGuide ui = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
			if (ui != null)
			{
				_GuideItem.EffectAni = false;

				// paramCheck is set only on the split path, so the anchor and rotation are applied
				// only when the name had four parts.
				if (paramCheck != null && paramCheck.Length > 0)
				{
					int Anchor = int.Parse(paramCheck[1]);
					float fRotateY = 0f;
					float fRotateZ = 0f;

					if (!string.IsNullOrEmpty(param3))
					{
						string[] fRotate = param3.Split(',');
						fRotateY = float.Parse(fRotate[0]);
						fRotateZ = float.Parse(fRotate[1]);
					}

					// Example: dialog X 100, button X 50 and param3 "20,5" give X = 100+50+280-20
					// = 410. Y is reduced by 10 and then by 5.
					Vector2 t_position = new Vector2(GetLocationX() + _GuideItem.GetLocationX() + 280f - fRotateY,
													 GetLocationY() + _GuideItem.GetLocationY() - 10f - fRotateZ);
					ui.Move(t_position, t_position);

					float v1 = float.Parse(paramCheck[2]);
					float v2 = float.Parse(paramCheck[3]);

					ui.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)Anchor, v1, v2);
				}
				else
				{
					Vector2 t_position = new Vector2(GetLocationX() + _GuideItem.GetLocationX() + 80f,
													 GetLocationY() + _GuideItem.GetLocationY() - 10f);

					ui.Move(t_position, t_position);
				}
			}
		}
		else
			Debug.LogError("_GuideItem == NULL");
	}

	public void HideUIGuide(int GuideWindowID = 0)
	{
		if (null != guideWindowStack)
		{
			if (guideWindowStack.Count > 0)
			{
				// A nonzero ID closes that window but leaves its entry on the stack.
				if (GuideWindowID == 0)
					GuideWindowID = guideWindowStack.Pop();

				UI_UIGuide ui = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;
				if (ui != null)
				{
					ui.CloseUI = true;
					ui.Close();
				}
			}
		}
	}

	public void CloseUIGuide()
	{
		if (null != guideWindowStack)
		{
			if (guideWindowStack.Count > 0)
			{
				while (guideWindowStack.Count > 0)
				{
					int temp_id = guideWindowStack.Pop();
					UI_UIGuide ui = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)temp_id) as UI_UIGuide;
					if (ui != null)
					{
						ui.CloseUI = true;
						ui.Close();
					}
				}
				
			}
		}

		// Clears the target button, so a later guide starts without one.
		_GuideItem = null;
	}
	#endregion
}
