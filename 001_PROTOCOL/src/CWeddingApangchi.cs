/*
 * Builds a two-entry wedding NPC menu and opens either the exchange form or a wedding dialog
 * chosen by the player's marriage state.
 */
using UnityEngine;
using UnityForms;

public class CWeddingApangchi : CNpcUI
{
	public CWeddingApangchi()
		: base()
	{
		m_kMenu[0] = new NPC_UI();
		m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110017");
		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strIconPath = "NPC_I_QuestI11";
		// Slot 0 has no form of its own, and OpenUI reads NONE as the cue to pick a wedding
		// dialog.
		SetUIID(0, G_ID.NONE);

		m_kMenu[1] = new NPC_UI();
		m_kMenu[1].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4437");
		m_kMenu[1].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[1].strIconPath = "NPC_I_QuestI11";
		SetUIID(1, G_ID.EXCHANGE_WEDDING_DLG);
	}

	public override void OpenUI(int nSelect)
	{
		if (0 > nSelect || 6 <= nSelect)
			return;

		// The base handling runs first, then the talk dialog is cleared and closed before the
		// chosen form is loaded.
		base.OpenUI(nSelect);

		NpcTalkUI_DLG dlgTalk = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);

		if (null != dlgTalk)
		{
			dlgTalk.Clear();
			dlgTalk.Close();
		}

		if (G_ID.NONE != m_nUI[nSelect])
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(m_nUI[nSelect]);
		}
		else
		{
			// Married players get the married main dialog and others get the wedding main dialog;
			// either one is shown only if the load returns that type.
			if (CWeddingSystem.Instance.IsMarried())
			{
				//이미 결혼 함
				WeddingMarriedMainDLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WEDDING_MARRIED_MAIN_DLG) as WeddingMarriedMainDLG;

				if (null != dlg)
					dlg.Show();
			}
			else
			{
				//결혼 하지 않음
				WeddingMainDLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WEDDING_MAIN_DLG) as WeddingMainDLG;

				if (null != dlg)
					dlg.Show();
			}
		}
	}
}
