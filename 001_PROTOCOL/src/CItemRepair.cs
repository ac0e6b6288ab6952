/*
 * NPC that offers one entry in slot 0 leading to ITEM_REMOVE_SOCKETING_DLG, and opens that form
 * itself when it is chosen.
 */
using UnityEngine;
using UnityForms;

/// <summary>
/// 아이템 무장해제 대장장이 로스
/// </summary>
public class CItemRepair : CNpcUI
{
	public CItemRepair()
	{
		string szMenuName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("421");		// 무장해제
		m_kMenu[0].strMenu = szMenuName;
		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strIconPath = "";

		SetUIID(0, G_ID.ITEM_REMOVE_SOCKETING_DLG);
	}

	public override void InitData()
	{
	}

	public void SetData()
	{
	}

	public override void OpenUI(int nSelect)
	{
		if (0 > nSelect || 6 <= nSelect)
			return;

		// A slot whose stored form id is 0 or less opens nothing and leaves the talk dialog open.
		if (0 < m_nUI[nSelect])
		{
			NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
			if (null != ownerForm)
			{
				ownerForm.Clear();
				ownerForm.Close();
			}

			UnityForms.Form dlg = NrTSingleton<FormsManager>.Instance.LoadForm((G_ID)m_nUI[nSelect]);
			dlg.p_nCharKind = this.m_i32CharKind;
			// Besides the character kind, the form gets the fixed select index 100.
			dlg.p_nSelectIndex = 100;
			dlg.Show();
		}
	}
}
