/*
 * A challenge-quest variant of the myth evolution confirmation dialog. SetMythEvolutionCheck
 * stores the soldier and fills the cost label from the evolution table by season. The OK handler
 * then opens the success dialog for that stored soldier and closes this one. ShowUIGuideFix places
 * a tutorial touch marker on one of this form's controls and records the guide window ID, which
 * HideUIGuide, also run on close, uses to close that guide.
 */
using System;
using UnityEngine;
using UnityForms;

public class Myth_Evolution_Check_DLG_ChallengeQuest : Myth_Evolution_Check_DLG
{
	/// <summary>
	/// Set by SetMythEvolutionCheck and read by the OK handler, which calls GetGrade on it, so it
	/// must be non-null before OK is clicked.
	/// </summary>
	private NkSoldierInfo m_dummySolInfo;

	/// <summary>
	/// Guide window ID; it stays zero until ShowUIGuideFix gets past its field-count check.
	/// </summary>
	private int m_nTouchWinID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_SolEvolutionCheck", G_ID.DLG_MYTH_EVOLVE_CHECK, false);
	}

	protected override void OnClickMythEvolution_OK(IUIObject obj)
	{
		Myth_Evolution_Success_Dlg_ChallengeQuest myth_Evolution_Success_Dlg_ChallengeQuest = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_MYTH_EVOLVE_SUCCESS) as Myth_Evolution_Success_Dlg_ChallengeQuest;
		if (myth_Evolution_Success_Dlg_ChallengeQuest != null)
		{
			// Both grade arguments are the current grade plus one, so grade 3 passes 4 and 4.
			myth_Evolution_Success_Dlg_ChallengeQuest.LoadMyth_Evolurion(this.m_dummySolInfo, (byte)(this.m_dummySolInfo.GetGrade() + 1), (byte)(this.m_dummySolInfo.GetGrade() + 1));
		}
		this.Close();
	}

	public override void OnClose()
	{
		this.HideUIGuide(0);
		base.OnClose();
	}

	public void ShowUIGuide(string param1, string param2, int winID)
	{
		this.ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		if (null != this.InteractivePanel)
		{
			this.InteractivePanel.depthChangeable = false;
		}
		if (string.IsNullOrEmpty(param1))
		{
			return;
		}
		// param1 holds the control name, an anchor method number and the X and Y euler angles for
		// the guide panel; any field count other than four aborts.
		string[] array = param1.Split(new char[]
		{
			','
		});
		if (array == null || array.Length != 4)
		{
			return;
		}
		this.m_nTouchWinID = winID;
		IUIObject control = this.GetControl(array[0]);
		UI_UIGuide uI_UIGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)this.m_nTouchWinID) as UI_UIGuide;
		if (uI_UIGuide == null)
		{
			return;
		}
		int num = int.Parse(array[1]);
		uI_UIGuide.m_Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)num);
		float x = 0f;
		float y = 0f;
		// Optional "x,y" offset in param3, subtracted from the control's position.
		if (!string.IsNullOrEmpty(param3))
		{
			string[] array2 = param3.Split(new char[]
			{
				','
			});
			x = float.Parse(array2[0]);
			y = float.Parse(array2[1]);
		}
		// The z is the guide's depth minus this form's depth, minus one more unit.
		Vector3 position = new Vector3(control.transform.position.x - x, control.transform.position.y - y, uI_UIGuide.GetLocation().z - base.GetLocation().z - 1f);
		uI_UIGuide.m_Touch.transform.position = position;
		uI_UIGuide.m_Touch.renderer.enabled = true;
		float x2 = float.Parse(array[2]);
		float y2 = float.Parse(array[3]);
		uI_UIGuide.InteractivePanel.transform.eulerAngles = new Vector3(x2, y2, uI_UIGuide.InteractivePanel.transform.eulerAngles.z);
		uI_UIGuide.m_Touch.AlphaAni(1f, 0.8f, -0.5f);
	}

	public void HideUIGuide(int GuideWindowID = 0)
	{
		UI_UIGuide uI_UIGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)this.m_nTouchWinID) as UI_UIGuide;
		if (uI_UIGuide == null)
		{
			return;
		}
		uI_UIGuide.CloseUI = true;
	}

	public void SetMythEvolutionCheck(NkSoldierInfo solInfo)
	{
		this.m_dummySolInfo = solInfo;
		if (solInfo == null)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
			return;
		}
		// The table is keyed by the season plus one, so season 2 looks up entry 3.
		int num = (int)solInfo.GetSeason() + 1;
		if (num < 0)
		{
			return;
		}
		this.m_Label_KnightEvolutionCheck.Visible = false;
		this.m_Label_KnightEvolutionCheck2.Visible = false;
		MYTH_EVOLUTION myth_Evolution = NrTSingleton<NrTableMyth_EvolutionManager>.Instance.GetMyth_EvolutionSeason((byte)num);
		if (myth_Evolution != null)
		{
			string empty = string.Empty;
			// Fills interface text 3452, replacing itemnum1 and itemnum2 with the two spend-item
			// counts.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3452"),
				"itemnum1",
				myth_Evolution.m_i32SpendItemNum1,
				"itemnum2",
				myth_Evolution.m_i32SpendItemNum2
			});
			this.m_Label_EvolutionCheck.SetText(empty);
		}
	}
}
