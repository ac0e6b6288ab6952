/*
 * Builds dungeon entries from the event dungeon table for the NPC's character kind, and on
 * selection sends a dungeon request. OpenUI closes the talk dialog, then CheckSoldierCount either
 * hands SendRequest to NkQuestManager as a YesDelegate or calls it directly. SendRequest sends the
 * slot and character kind and shows the wait dialog.
 */
using UnityEngine;
using UnityForms;

/// <summary>
/// 이니그마 던전
/// </summary>
public class CNPCDungeon : CNpcUI
{
	public CNPCDungeon(int charKind)
	{
		// 캐릭터 종류 받아오기
		m_i32CharKind = charKind;

		for (int i = 0; i < 6; i++)
		{
			EVENTDUNGEON_DATA ED_data = NrTSingleton<NrBaseTableManager>.Instance.GetEventDungeonData(charKind, i);

			// A missing row or scenario 0 leaves that slot without a new NPC_UI.
			if (null == ED_data)
				continue;
			if (ED_data.nScenario == 0)
				continue;

			m_kMenu[i] = new NPC_UI();
			m_kMenu[i].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(ED_data.nTextKey.ToString());
			m_kMenu[i].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
			m_kMenu[i].strIconPath = "NPC_I_QuestI11";
		}
	}

	public override void OpenUI(int nSelect)
	{
		if (0 > nSelect || 6 <= nSelect)
			return;

		NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
		ownerForm.Clear();
		ownerForm.Close();

		// 던전 들어가는 조건 체크
		CheckSoldierCount((byte)nSelect);

		base.OpenUI(nSelect);
	}

	// 사냥터 가능한지 체크하는 부분
	private void CheckSoldierCount(byte nSelect)
	{
		// When the check returns true, the request is not sent here; it rests on the delegate
		// given to the quest manager.
		if (true == NrTSingleton<NkQuestManager>.Instance.CheckSoldierCount(new YesDelegate(SendRequest), (object)nSelect))
			return;

		SendRequest((object)nSelect);
	}

	public void SendRequest(object objSelect)
	{
		if (objSelect is byte)
		{
			byte bySelect = (byte)objSelect;

			PROTOCOL.GAME.GS_EVENTDUNGEON_REQUEST_REQ kPacket = new PROTOCOL.GAME.GS_EVENTDUNGEON_REQUEST_REQ();
			kPacket.i8Index = bySelect;
			kPacket.i32CharKind = m_i32CharKind;
			PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EVENTDUNGEON_REQUEST_REQ, kPacket);

			Wait_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WAIT_DLG) as Wait_Dlg;
			if (null != dlg)
				dlg.Show();
		}
	}
}
