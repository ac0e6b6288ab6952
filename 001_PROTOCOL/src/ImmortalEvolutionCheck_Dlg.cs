/*
 * Shows a confirmation dialog for combining a base soldier with a material soldier. Set stores
 * both soldier IDs, fills the cost message, and shows an artifact warning chosen by which of the
 * two are artifacts. OK sends a request with the stored IDs unless the material has a friend
 * attached, and Exit or Cancel closes the dialog. Set relies on the labels that SetComponent
 * assigns.
 */
using System;
using System.Text;
using UnityEngine;

using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class ImmortalEvolutionCheck_Dlg : Form
{
	/// <summary>
	/// Set writes these IDs and Click_OK reads them; they stay zero until Set runs.
	/// </summary>
	private Int64 m_i64BaseSolID = 0;
	private Int64 m_i64MaterialSolID = 0;

	private UI ui = new UI();
	public class UI
	{
		public Label Label_EvolutionCheck;
		public Label Label_artifact_check;
	}

	public ImmortalEvolutionCheck_Dlg()
	{

	}

	public override void InitializeComponent()
	{
		Form form = this as Form;

		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "Soldier/Evolution/DLG_SolEvolutionCheckImmortal", (int)G_ID.SOL_EVOLUTION_CHECK_IMMORTAL_DLG, false );
		Draggable = false;
	}

	public override void SetComponent()
	{
		Button btn = GetControl("Button_Exit") as Button;
		// The Exit and Cancel buttons share one close handler.
		btn.AddValueChangedDelegate(Click_Cancel);
		btn = GetControl("BTN_OK") as Button;
		btn.AddValueChangedDelegate(Click_OK);
		btn = GetControl("BTN_Cancel") as Button;
		btn.AddValueChangedDelegate(Click_Cancel);

		ui.Label_EvolutionCheck = GetControl("Label_EvolutionCheck") as Label;
		ui.Label_artifact_check = GetControl("Label_artifact_check") as Label;

		Label label = GetControl("Label_EvolutionCheck") as Label;

		// Dims the background at half opacity and centres the dialog.
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	public void Set(Int64 baseSolID, Int64 materialSolID)
	{
		m_i64BaseSolID = baseSolID;
		m_i64MaterialSolID = materialSolID;

		string strMessage = string.Empty;

		// Fills the itemnum1 and itemnum2 placeholders in the interface text with two formatted
		// constant values.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5461"),
			"itemnum1", ANNUALIZED.Convert(NrTSingleton<ImmortalConstantManager>.Instance.GetConstValue(GAME.eIMMORTAL_CONSTANT.ADVENT_IMMORTAL_NEED_FREE_CASH)),
			"itemnum2", ANNUALIZED.Convert(NrTSingleton<ImmortalConstantManager>.Instance.GetConstValue(GAME.eIMMORTAL_CONSTANT.ADVENT_IMMORTAL_NEED_FREE_CASH2)));

		ui.Label_EvolutionCheck.SetText(strMessage);

		// Hidden by default, so no warning appears when the material is not an artifact.
		ui.Label_artifact_check.Visible = false;

		NkSoldierInfo kBaseSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(m_i64BaseSolID);
		NkSoldierInfo kMaterialSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(m_i64MaterialSolID);

		// If either ID is not found among the player's soldiers, the dialog closes at once.
		if (kBaseSoldierInfo == null || kMaterialSoldierInfo == null)
		{
			Close();
			return;
		}

		if (kBaseSoldierInfo.IsArtifact() == true && kMaterialSoldierInfo.IsArtifact() == true)
		{
			// Both branches require the material to be an artifact, so this always sets Visible to
			// true.
			ui.Label_artifact_check.Visible = kMaterialSoldierInfo.IsArtifact();
			ui.Label_artifact_check.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("535");
		}
		else if (kBaseSoldierInfo.IsArtifact() == false && kMaterialSoldierInfo.IsArtifact() == true)
		{
			ui.Label_artifact_check.Visible = kMaterialSoldierInfo.IsArtifact();
			ui.Label_artifact_check.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("534");
		}
	}



	void Click_OK(IUIObject obj)
	{
		//친구를 넣은 불멸 카드는 강화 재료로 사용할 수 없다.
		NkSoldierInfo materialSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(m_i64MaterialSolID);
		// A friend person ID above zero blocks the request: a message is shown, the dialog stays
		// open and no packet is sent.
		if (materialSoldierInfo != null && materialSoldierInfo.GetFriendPersonID() > 0)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5306"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}

		//불멸 승급 요청
		GS_ADVENT_IMMORTAL_REQ kCSPacket = new GS_ADVENT_IMMORTAL_REQ();
		kCSPacket.i64BaseSolID = m_i64BaseSolID;
		kCSPacket.i64MaterialSolID = m_i64MaterialSolID;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ADVENT_IMMORTAL_REQ, kCSPacket);
	}

	void Click_Cancel(IUIObject obj)
	{
		Close();
	}
}
