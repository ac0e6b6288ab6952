/*
 * Checks a period-change event reward in three steps. A stored claim record gives ALREADY_GET.
 * Otherwise the reward row's m_i32Param1 threshold is compared with the progress value stored
 * under param type 0, giving GET once the threshold is reached. Every missing piece yields NONE.
 * Moving to the content sends a hot-time item mall info request.
 */
using GAME;
using UnityEngine;

public class CPeriodEvent_PeriodChange : CPeriodEvent
{
    public CPeriodEvent_PeriodChange()
    {

    }

    public override ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
    {
        if (UserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        if (UserData.IsRewardGet(GetInitType(), GetEventType(), i32RewardIdx) == true)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.ALREADY_GET;

        // The reward index is cast to byte to match the table's byte key; for example, index 2
        // looks up the row whose m_i8index is 2.
        PERIOD_EVENT_REWARD_DATA pRewardData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(GetEventType(), (byte)i32RewardIdx);
        if (pRewardData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        int iRewardArrive = pRewardData.m_i32Param1;

        PROTOCOL.PERIOD_EVENT_USER_DATA pUserData = UserData.GetUserData(GetInitType(), GetEventType(), 0);
        if (pUserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        int iCount = pUserData.i32ParamValue;

        // Inclusive test: progress 5 against a threshold of 5 is already enough for GET.
        if (iCount >= iRewardArrive)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.GET;

        return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;
    }

    public override void CheckRewardContentMove(object _obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.HOT_TIME, true);
    }
}
