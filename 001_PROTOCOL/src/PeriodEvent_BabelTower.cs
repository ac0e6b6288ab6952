/*
 * Handles the babel tower event. Reward availability compares the player's progress value against
 * the reward row's m_i32Param1 threshold, then looks at the claim records. CheckRewardContentMove
 * shows a system message and stops when the achievement gate or the minimum level check fails.
 * Otherwise it closes the event dialogs and the system menu, then opens either a direction guide
 * or the start dialog, depending on a second level constant.
 */
using GAME;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class PeriodEvent_BabelTower : CPeriodEvent
{
    public PeriodEvent_BabelTower()
    {

    }

    public override ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int _i32RewardIdx, CPeriodEventUserData _UserData)
    {
        // Returns NONE when this object was configured with another event type's info.
        if (GetEventType() != (int)PERIOD_EVENT_TYPE.BABEL_TOWER)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        if (_UserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        List<PROTOCOL.PERIOD_EVENT_USER_DATA> _UserDataList = _UserData.GetUserDataList(GetInitType(), GetEventType());
        if (_UserDataList == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        PROTOCOL.PERIOD_EVENT_USER_DATA pUserData = null;

        // Leaves pUserData as the last entry in the list, whatever its param type; an empty list
        // leaves it null, which gives NONE.
        for (int i = 0; i < _UserDataList.Count; ++i)
                pUserData = _UserDataList[i];

        if (pUserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        List<PERIOD_EVENT_REWARD_DATA> listRewardData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(GetEventType());
        if (listRewardData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        // Unlike the other event classes, the threshold is tested before the claim record, so a
        // claimed reward whose threshold is not reached reports NONE; for example, progress 7
        // against a threshold of 10 gives NONE, while progress 10 gives GET or ALREADY_GET.
        for (int i = 0; i < listRewardData.Count; ++i)
        {
            if (_i32RewardIdx != listRewardData[i].m_i8index)
                continue;

            if (pUserData.i32ParamValue >= listRewardData[i].m_i32Param1)
            {
                if (_UserData.IsRewardGet(GetInitType(), GetEventType(), i + 1))//보상 인덱스(m_i8index)이 1,2,3.....으로 되어있어서 루프인덱스를 1를더해줌.
                    return ePERIOD_EVENT_REWARD_CHECK_TYPE.ALREADY_GET;
                else
                    return ePERIOD_EVENT_REWARD_CHECK_TYPE.GET;
            }
        }

        return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;
    }

    public override void CheckRewardContentMove(object _obj) 
    {
        NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (pMyCharInfo == null)
            return;


        if (NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.BABEL) == false)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE );
            return;
        }

        // A player level below the TUTORIAL_9 constant blocks the move and shows notify text 129
        // with its level parameter filled in.
        int _babelLevelush = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.TUTORIAL_9);
        if (pMyCharInfo.GetLevel() < _babelLevelush)
        {
            string strTextNeedLevel = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTextNeedLevel, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129"), "level", _babelLevelush.ToString());
            Main_UI_SystemMessage.ADDMessage(strTextNeedLevel, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
            return;
        }

        // Dialogs are closed only after both checks pass, so a failed check leaves the current
        // screen open.
        Event_Dlg pEventDlg = (Event_Dlg)FormsManager.Instance.GetForm(G_ID.EVENT_DLG);

        if (null != pEventDlg)
        {
            pEventDlg.Close();
        }


        NewEventMain_DLG pNewEventDlg = (NewEventMain_DLG)FormsManager.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG);

        if (null != pNewEventDlg)
        {
            pNewEventDlg.Close();
        }

        if (FormsManager.Instance.GetForm(G_ID.SYSTEMMENU_DLG) != null)
        {
            FormsManager.Instance.CloseForm(G_ID.SYSTEMMENU_DLG);
        }

        int _babelLevelOpen = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.TUTORIAL_6);
        // Players below the TUTORIAL_6 level see the babel direction guide; all others open the
        // start dialog directly.
        if (pMyCharInfo.GetLevel() < _babelLevelOpen)
        {
            DirectionDLG pdirection = (DirectionDLG)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG);

            if (null != pdirection)
            {
                pdirection.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, 1);
            }
        }
        else
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABEL_START_DLG);
        }
    }
}
