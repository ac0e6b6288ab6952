/*
 * Shows the two colosseum players' names and the acting side's turn count on a topmost dialog
 * built from a layout file. InitializeComponent loads that layout, and SetComponent then binds the
 * labels by control name, so it depends on the layout being loaded first. The Receive methods
 * update the labels as battle events arrive. GetWaitSolDlgPos gives a point just below the name
 * background, where the waiting-soldier list can be placed.
 */
using System;
using UnityEngine;


using PROTOCOL;
using PROTOCOL.GAME;

using GAME;

using UnityForms;

public class BattleNewColosseumCharInfoDlg : UnityForms.Form
{
	#region UI Control Variables
	private DrawTexture m_dtUserBG = null;
	/// <summary>
	/// Both label arrays are indexed by the integer value of eBATTLE_ALLY, one label per side.
	/// </summary>
	private Label[] m_lbUserName = new Label[2];
	private Label[] m_lbUserTurn = new Label[2];
	#endregion

	#region Functions
	public override void InitializeComponent()
	{
		Scale = true;
		TopMost = true;

		UnityForms.Form kFormInstance = this as UnityForms.Form;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(
		                                                     ref kFormInstance,
		                                                     "Battle/DLG_Newcolosseum_charinfo",
		                                                     (int)G_ID.BATTLE_NEWCOLOSSEUM_CHARINFO_DLG,
		                                                     false, true);

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
	}

	public override void SetComponent()
	{
		m_dtUserBG = GetControl("DrawTexture_BG1") as DrawTexture;

		m_lbUserName[(int)eBATTLE_ALLY.LEFT] = GetControl("LB_Ally0name") as Label;
		m_lbUserName[(int)eBATTLE_ALLY.RIGHT] = GetControl("LB_Ally1Name") as Label;

		m_lbUserTurn[(int)eBATTLE_ALLY.LEFT] = GetControl("LB_TurnCount1") as Label;
		m_lbUserTurn[(int)eBATTLE_ALLY.RIGHT] = GetControl("LB_TurnCount2") as Label;
		// The turn labels start blank, and ReceiveTurnChange fills only one of them at a time.
		m_lbUserTurn[(int)eBATTLE_ALLY.LEFT].Text = string.Empty;
		m_lbUserTurn[(int)eBATTLE_ALLY.RIGHT].Text = string.Empty;
	}

	public Vector3 GetWaitSolDlgPos()
	{
		Vector3 vWaitSolDlgPos = Vector3.zero;

		// Adds the background's local position to the panel's local position, then raises y by the
		// background height plus a 6-unit margin. For example, panel y 100, background y -20 and
		// height 50 give 80 + 56 = 136.
		vWaitSolDlgPos.x = m_dtUserBG.transform.localPosition.x + InteractivePanel.transform.localPosition.x;
		vWaitSolDlgPos.y = m_dtUserBG.transform.localPosition.y + InteractivePanel.transform.localPosition.y;
		vWaitSolDlgPos.z = m_dtUserBG.transform.localPosition.z + InteractivePanel.transform.localPosition.z;

		int i32Margin = 6;
		vWaitSolDlgPos.y += m_dtUserBG.GetSize().y + i32Margin;

		return vWaitSolDlgPos;
	}

	public string GetUserName(eBATTLE_ALLY eBattleAlly)
	{
		if (eBattleAlly != eBATTLE_ALLY.LEFT &&
			eBattleAlly != eBATTLE_ALLY.RIGHT)
		{
			return string.Empty;
		}

		return m_lbUserName[(int)eBattleAlly].Text;
	}

	private bool isCanActoin(float fEndTime)
	{
		float fActionLeftTime = fEndTime - Time.realtimeSinceStartup;
		if (0 >= fActionLeftTime)
			return false;

		return true;
	}

	public void ReceiveUserName(string strLeftUserName, string strRightUserName)
	{
		if (AvaliableManager.IsNullptr(Battle.BATTLE))
			return;

		// 누군가 미참여시 대신 랜덤한 유저 이름을 출력한다.
		if (string.Empty == strRightUserName)
		{
			// Only an exactly empty right-hand name is replaced; a null one is passed through.
			// Next's upper bound is exclusive, so the suffix is a five-digit number from 10000 to
			// 99998, giving a name such as "A.I.48213".
			System.Random kNpcNameRnd = new System.Random();
			strRightUserName = "A.I." + (kNpcNameRnd.Next(10000, 99999)).ToString();
		}

		m_lbUserName[(int)eBATTLE_ALLY.LEFT].SetText(strLeftUserName);
		m_lbUserName[(int)eBATTLE_ALLY.RIGHT].SetText(strRightUserName);
	}

	public void ReceiveTurnChange(eBATTLE_ALLY eBattleAlly, int i32TurnCount)
	{
		if (eBattleAlly != eBATTLE_ALLY.LEFT &&
			eBattleAlly != eBATTLE_ALLY.RIGHT)
		{
			return;
		}

		if (AvaliableManager.IsNullptr(Battle.BATTLE))
			return;

		// Both labels are cleared first so that only the acting side shows a count.
		m_lbUserTurn[(int)eBATTLE_ALLY.LEFT].Text = string.Empty;
		m_lbUserTurn[(int)eBATTLE_ALLY.RIGHT].Text = string.Empty;

		// The colour depends on whether the current turn belongs to the local player, not on the
		// eBattleAlly argument. Its code is prefixed to the count text.
		string strColorCode = (Battle.BATTLE.CurrentTurnAlly == Battle.BATTLE.MyAlly) ? "2002" : "1401";
		m_lbUserTurn[(int)eBattleAlly].Text = string.Format("{0}{1}",
		                                                    NrTSingleton<CTextParser>.Instance.GetTextColor(strColorCode),
		                                                    i32TurnCount.ToString());
	}
	#endregion
}
