/*
 * A state condition that holds only when the sol compose main dialog is open and has at least one
 * sol set for extraction.
 */
using UnityEngine;
using UnityForms;


public class StateCondition_SOLCOMPOSE_IsExtractSolSetted : EventTriggerItem_StateCondition
{
	public StateCondition_SOLCOMPOSE_IsExtractSolSetted()
		: base()
	{
	}

	public override bool IsVaildValue()
	{
		return true;
	}

	public override bool Verify()
	{
		// 추출할 영웅이 셋팅 되어있는가?
		SolComposeMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLCOMPOSEMAIN_DLG) as SolComposeMainDlg;
		// If the dialog is closed or missing, the condition fails.
		if (dlg == null)
			return false;

		if (dlg.GetExtractSolCount() <= 0)
			return false;

		return true;
	}

	public override string GetComment()
	{
		return "영웅 합성/추출 UI 에서 추출 영웅이 셋팅되어 있는가?";
	}
}
