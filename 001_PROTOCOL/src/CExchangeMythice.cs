/*
 * Sets up an NPC menu with two possible entries and no OpenUI override, so selection goes through
 * the inherited CNpcUI.OpenUI. Slot 0 leads to EXCHANGE_MYTHIC_SOL_DLG only when
 * IsExchangeMythicSol returns true, and is otherwise blank with type NONE. Slot 1 always leads to
 * RAID_EXCHANGE_NORMAL_DLG. Slots 2 to 5 are blank, and all six carry limit level 0.
 */
using UnityEngine;


public class CExchangeMythice : CNpcUI
{
    public CExchangeMythice()
    {
        for (int i = 0; i < 6; ++i)
            m_kMenu[i]  = new NPC_UI();

        if (NrTSingleton<ContentsLimitManager>.Instance.IsExchangeMythicSol() == true)
        {
            m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2848");
            m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
            m_kMenu[0].strIconPath = "NPC_I_QuestI11";

            SetUIID(0, G_ID.EXCHANGE_MYTHIC_SOL_DLG);

        }
        else
        {
            m_kMenu[0].strMenu = "";
            m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
            m_kMenu[0].strIconPath = "";
        }

        // Slot 1 is filled regardless of the content check, so when the check is false the menu
        // shows only this entry while slot 0 stays a NONE placeholder.
        m_kMenu[1].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2596");
        m_kMenu[1].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
        m_kMenu[1].strIconPath = "NPC_I_QuestI11";

        SetUIID(1, G_ID.RAID_EXCHANGE_NORMAL_DLG);

        m_kMenu[2].strMenu = "";
        m_kMenu[3].strMenu = "";
        m_kMenu[4].strMenu = "";
        m_kMenu[5].strMenu = "";

        m_kMenu[2].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
        m_kMenu[3].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
        m_kMenu[4].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
        m_kMenu[5].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;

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
};
