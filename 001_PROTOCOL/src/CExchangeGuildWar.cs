/*
 * Sets up a guild war exchange NPC menu in the constructor only, leaving selection to the
 * inherited OpenUI. Slot 0 becomes the exchange entry, bound to GUILD_WAR_EXCHANGE_DLG, only when
 * IsGuildWarExchangeLimit returns true. Otherwise slot 0 is blank with type NONE and gets no
 * SetUIID call. Slots 1 to 5 are always blank, and every slot gets limit level 0.
 */
using UnityEngine;

public class CExchangeGuildWar : CNpcUI
{
    public CExchangeGuildWar()
    {
        // All six entries are created first because both branches and the later assignments write
        // into every slot.
        for (int i = 0; i < 6; ++i)
            m_kMenu[i] = new NPC_UI();

        if (NrTSingleton<ContentsLimitManager>.Instance.IsGuildWarExchangeLimit() == true)
        {
            m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3065"); // "길드전 교환하기"
			m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
            m_kMenu[0].strIconPath = "NPC_I_QuestI11";

            SetUIID(0, G_ID.GUILD_WAR_EXCHANGE_DLG);
        }
        else
        {
            m_kMenu[0].strMenu = "";
            m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
            m_kMenu[0].strIconPath = "";
        }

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
};
