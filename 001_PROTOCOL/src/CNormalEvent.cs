/*
 * Job change event NPC with one entry. Selecting it either shows a refusal line in the talk
 * dialog, or closes the dialog and asks the server for the event reward. The first refusal applies
 * when a character detail value is 1 or more, the second when IsNormalEvent returns false. Only
 * when both checks pass is the empty reward packet sent.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class CNormalEvent : CNpcUI
{
    public CNormalEvent()
    {
        m_kMenu[0] = new NPC_UI();

        string szMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3610");  // 전직하기
        m_kMenu[0].strMenu = szMenu;
        m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
        m_kMenu[0].strIconPath = "NPC_I_QuestI11";
        SetUIID(0, G_ID.NONE);
    }

    public override void OpenUI(int nSelect)
    {
        if (0 > nSelect || 6 <= nSelect)
            return;

        // The cast keeps only the low 8 bits, so a detail of 256 reads as 0.
        byte byJobChange = (byte)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(31);

        NpcTalkUI_DLG ownerForm = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);

        if (byJobChange >= 1)
        {
            ownerForm.SetTalkText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3611")); // 이미 무료 전직완료 알림..
        }
        else if (!NrTSingleton<ContentsLimitManager>.Instance.IsNormalEvent())
        {
            ownerForm.SetTalkText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3622")); // 이벤트기간 종료..
        }
        else
        {
            ownerForm.Clear();
            ownerForm.Close();
            GS_NORMALEVENTREWARD_REQ kPacket = new GS_NORMALEVENTREWARD_REQ();
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NORMALEVENTREWARD_REQ, kPacket);
        }

        base.OpenUI(nSelect);
    }
};
