/*
 * Treasure event NPC with three entries whose labels come from the talk1 to talk3 text keys in
 * NrTableTreasureManager's talk data, all bound to G_ID.NONE. Choosing a valid slot first sets the
 * global isSpecialEvent flag. It then sends a treasure box click request naming the NPC and the
 * chosen slot, and finally calls CNpcUI.OpenUI. The talk dialog is not closed here.
 */
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class CSpecialEvent : CNpcUI
{
    public CSpecialEvent()
    {
        m_kMenu[0] = new NPC_UI();
        m_kMenu[1] = new NPC_UI();
        m_kMenu[2] = new NPC_UI();

        // Only slots 0 to 2 are assigned here; slots 3 to 5 are not touched.
        string szMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(NrTSingleton<NrTableTreasureManager>.Instance.getTalkData().talk1);
        m_kMenu[0].strMenu = szMenu;
        m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
        m_kMenu[0].strIconPath = "NPC_I_QuestI11";
        SetUIID(0, G_ID.NONE);

        szMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(NrTSingleton<NrTableTreasureManager>.Instance.getTalkData().talk2);
        m_kMenu[1].strMenu = szMenu;
        m_kMenu[1].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
        m_kMenu[1].strIconPath = "NPC_I_QuestI11";
        SetUIID(1, G_ID.NONE);

        szMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(NrTSingleton<NrTableTreasureManager>.Instance.getTalkData().talk3);
        m_kMenu[2].strMenu = szMenu;
        m_kMenu[2].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
        m_kMenu[2].strIconPath = "NPC_I_QuestI11";
        SetUIID(2, G_ID.NONE);
    }

    public override void OpenUI(int nSelect)
    {
        if (0 > nSelect || 6 <= nSelect)
            return;

        // 특별한 행사
        NrTSingleton<NrGlobalReference>.Instance.isSpecialEvent = true;

        NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
        GS_TREASUREBOX_CLICK_REQ kPacket = new GS_TREASUREBOX_CLICK_REQ();
        // The NPC is identified through the NPCCharUnique of the open talk dialog.
        kPacket.i32CharUnique = ownerForm.NPCCharUnique;
        kPacket.i32SelectNum = nSelect;
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TREASUREBOX_CLICK_REQ, kPacket);

        base.OpenUI(nSelect);
    }
};
