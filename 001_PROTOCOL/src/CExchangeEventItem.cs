/*
 * Builds an NPC menu whose only active entry, slot 0, is the event item exchange; slots 1 to 5 are
 * blank with type NONE, and all six get limit level 0. Choosing a valid slot closes the NPC talk
 * dialog and opens the form whose id OpenUI reads from m_nUI for that slot.
 */
using UnityEngine;
using UnityForms;

public class CExchangeEventItem : CNpcUI
{
	public CExchangeEventItem()
	{
		for (int i = 0; i < 6; ++i)
			m_kMenu[i] = new NPC_UI();

		m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3479"); // 교환 하기
		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strIconPath = "NPC_I_QuestI11";

		SetUIID(0, G_ID.EVENTITEM_EXCHANGE_DLG);

		m_kMenu[1].strMenu = "";
		m_kMenu[2].strMenu = "";
		m_kMenu[3].strMenu = "";
		m_kMenu[4].strMenu = "";
		m_kMenu[5].strMenu = "";

		m_kMenu[1].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
		m_kMenu[2].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
		m_kMenu[3].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
		m_kMenu[4].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
		m_kMenu[5].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
		m_kMenu[1].strIconPath = "";
		m_kMenu[2].strIconPath = "";
		m_kMenu[3].strIconPath = "";
		m_kMenu[4].strIconPath = "";
		m_kMenu[5].strIconPath = "";

		int nLimitLv = 0;

		m_kMenu[0].nLimintLevel = (short)nLimitLv;
		m_kMenu[1].nLimintLevel = (short)nLimitLv;
		m_kMenu[2].nLimintLevel = (short)nLimitLv;
		m_kMenu[3].nLimintLevel = (short)nLimitLv;
		m_kMenu[4].nLimintLevel = (short)nLimitLv;
		m_kMenu[5].nLimintLevel = (short)nLimitLv;
	}

	public override void OpenUI(int nSelect)
	{
		// Only slots 0 to 5 are accepted; for example 6 or -1 returns without closing anything.
		if (0 > nSelect || 6 <= nSelect)
			return;

		NpcTalkUI_DLG talkDlg = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
		if (null != talkDlg)
		{
			talkDlg.Clear();
			talkDlg.Close();
		}

		UnityForms.Form dlg = NrTSingleton<FormsManager>.Instance.LoadForm((G_ID)m_nUI[nSelect]);
		// The NPC's character kind is handed to the new form through p_nSelectIndex.
		dlg.p_nSelectIndex = this.m_i32CharKind;
		dlg.Show();
	}
};
