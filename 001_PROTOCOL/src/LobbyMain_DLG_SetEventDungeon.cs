/*
 * Hides every event-dungeon control, then shows the first label, its background and the first
 * button when time dungeons are not limited. The second label and button stay hidden in both
 * cases. Called at setup and on each event-dungeon click.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public partial class LobbyMain_DLG : Form
{

    public void SetEventDungeon()
    {
        m_LB_EventDungeon.Visible = false;
        m_DT_Event_Label.Visible = false;
        m_Btn_Event01.Visible = false;

        m_LB_EventDungeon2.Visible = false;
        m_Btn_Event02.Visible = false;


        if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitTimeDungeon() == false)
        {
            m_LB_EventDungeon.Visible = true;
            m_DT_Event_Label.Visible = true;
            m_Btn_Event01.Visible = true;

            m_LB_EventDungeon2.Visible = false;
            m_Btn_Event02.Visible = false;           
        }

    }
}
