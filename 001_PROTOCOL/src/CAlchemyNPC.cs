/*
 * Builds the alchemy NPC's talk menu from content limits and, when an entry is picked, replaces
 * the NPC talk dialog with that entry's form, handing it the NPC's character kind and the selected
 * index.
 */
using UnityEngine;
using UnityForms;

using SoldierGuideInfo = PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ;

public class CAlchemyNPC : CNpcUI
{
	public CAlchemyNPC()
		: base()
	{
		// Slots are filled in order with no gaps: if alchemy is off, the demigod entry goes to
		// slot 0; if it is on, the demigod entry goes to slot 1.
		int index = 0;

		if(NrTSingleton<ContentsLimitManager>.Instance.IsAlchemy() == true)
		{
			m_kMenu[index] = new NPC_UI();
			m_kMenu[index].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1645");
			m_kMenu[index].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
			m_kMenu[index].strIconPath = "NPC_I_QuestI11";
			SetUIID(index, G_ID.DLG_ALCHEMY);

			++index;
		}

		if(!NrTSingleton<ContentsLimitManager>.Instance.IsDemigodAlchemyLimit())
		{
			m_kMenu[index] = new NPC_UI();
			m_kMenu[index].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4551");
			m_kMenu[index].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
			m_kMenu[index].strIconPath = "NPC_I_QuestI11";
			SetUIID(index, G_ID.DEMIGOD_ALCHEMY_DLG);
		}
	}

	public override void OpenUI(int nSelect)
	{
		// Only indices 0 to 5 are accepted, and an entry whose UI id is not above NONE opens
		// nothing.
		if (0 > nSelect || 6 <= nSelect)
			return;

		if (G_ID.NONE < m_nUI[nSelect])
		{
			NpcTalkUI_DLG dlgTalk = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);

			if (null != dlgTalk)
			{
				dlgTalk.Clear();
				dlgTalk.Close();
			}

			Form form = NrTSingleton<FormsManager>.Instance.LoadForm(m_nUI[nSelect]);

			form.p_nCharKind = m_i32CharKind;
			form.p_nSelectIndex = nSelect;
			form.Show();

			// Only for character kind 6138 is a soldier-guide info request also sent, with element
			// type 4 and character kind 0.
			if (m_i32CharKind == 6138)
			{
				SoldierGuideInfo info = new SoldierGuideInfo();
				info.i8ElementType = 4;
				info.i32CharKind = 0;

				PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, info);
			}
		}
	}
}
