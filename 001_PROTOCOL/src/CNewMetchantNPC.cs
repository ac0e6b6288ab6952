/*
 * Sets up an agit merchant NPC. The constructor fills six slots, of which only slot 0 can be
 * active. OpenUI asks NewGuildManager for the agit merchant info before handing the slot to
 * CNpcUI.OpenUI. Slots 1 to 5 are always blank with type NONE, and every slot carries limit level
 * 0.
 */
using UnityEngine;

/// <summary>
/// Agit merchant NPC; slot 0 opens the merchant (AGIT_MERCHANT_DLG) only when IsAgitNewMerchant is true.
/// </summary>
public class CNewMetchantNPC : CNpcUI
{
    public CNewMetchantNPC()
    {
        for (int i = 0; i < 6; ++i)
            m_kMenu[i] = new NPC_UI();

        if (NrTSingleton<ContentsLimitManager>.Instance.IsAgitNewMerchant() == true)
        {
            m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2723");
            m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
            m_kMenu[0].strIconPath = "NPC_I_QuestI11";

            SetUIID(0, G_ID.AGIT_MERCHANT_DLG);
        }
        else
        {
            // When the content check is false, slot 0 is a blank NONE entry and gets no SetUIID
            // call, so no slot is bound to a form.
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

    public override void OpenUI(int nSelect)
    {
        if (0 > nSelect || 6 <= nSelect)
            return;

		// The info request goes out for any valid slot, blank ones included, and is sent before
		// the base call runs.
		NrTSingleton<NewGuildManager>.Instance.Send_GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ();

        base.OpenUI(nSelect);
    }
};
