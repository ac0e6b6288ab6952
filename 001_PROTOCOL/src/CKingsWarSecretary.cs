/*
 * Two NPC menus for the king's war content, each with one entry in slot 0 bound to G_ID.NONE and
 * its own OpenUI action. Picking a valid slot on the first closes the talk dialog and shows the
 * KINGSWAR_CONTROL form. On the second it closes the talk dialog and sends the server a respect
 * reward request of the status type. Both then defer to CNpcUI.OpenUI.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

//왕위계승일 때만 나오는 기사단장
public class CKingsWarSecretary : CNpcUI
{
	public CKingsWarSecretary()
	{
		m_kMenu[0] = new NPC_UI();
		m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3886");
		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strIconPath = "NPC_I_QuestI11";
		SetUIID(0, G_ID.NONE);
	}

	public override void OpenUI(int nSelect)
	{
		if (0 > nSelect || 6 <= nSelect)
			return;

		NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
		ownerForm.Clear();
		ownerForm.Close();

		// The control form is loaded by its fixed id, not from the slot's stored id, which is
		// NONE.
		Kingswar_Control_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_CONTROL) as Kingswar_Control_DLG;
		dlg.Show();

		base.OpenUI(nSelect);
	}
};

public class CKingsWarStatue : CNpcUI
{
	public CKingsWarStatue()
	{
		m_kMenu[0] = new NPC_UI();
		m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3887");
		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strIconPath = "NPC_I_QuestI11";
		SetUIID(0, G_ID.NONE);
	}

	public override void OpenUI(int nSelect)
	{
		if (0 > nSelect || 6 <= nSelect)
			return;

		NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
		ownerForm.Clear();
		ownerForm.Close();

		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_REWARD_RESPECT_GET_REQ(GAME.eKINGSWAR_REWARD_RESPECT_TYPE.eKINGSWAR_REWARD_RESPECT_TYPE_STATUS);

		base.OpenUI(nSelect);
	}
};
