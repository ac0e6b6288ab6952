/*
 * Binds both event-dungeon buttons to the single handler OnClickEventDungeon. It then calls
 * SetEventDungeon so that these controls start with the visibility the time-dungeon limit calls
 * for.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public partial class LobbyMain_DLG : Form
{
    void SetComponents_EventDungeon()
    {
        m_LB_EventDungeon = GetControl("LB_EventDungeon") as Label;        
        m_DT_Event_Label = GetControl("DT_Event_Label") as DrawTexture; 
        m_Btn_Event01 = GetControl("Btn_Event01") as Button;
        m_Btn_Event01.AddValueChangedDelegate(OnClickEventDungeon);

        m_LB_EventDungeon2 = GetControl("LB_EventDungeon02") as Label;
        m_Btn_Event02 = GetControl("Btn_Event02") as Button;
        m_Btn_Event02.AddValueChangedDelegate(OnClickEventDungeon);

        //이벤트 여기서
        SetEventDungeon();
    }
}
