/*
 * Checks a daily-change event reward. The result is ALREADY_GET when a claim record exists for the
 * index, and GET when the progress value stored under param type 0 has reached the reward row's
 * m_i32Param1 threshold. Otherwise, or when any needed data is missing, it is NONE. Moving to the
 * content requests the hot-time item mall info.
 */
using GAME;
using UnityEngine;

public class CPeriodEvent_DailyChange : CPeriodEvent
{
    public CPeriodEvent_DailyChange()
    {

    }

    public override ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
    {
        if (UserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        // The claim check runs before the table lookup, so a claimed reward reports ALREADY_GET
        // even when its reward row is missing.
        if (UserData.IsRewardGet(GetInitType(), GetEventType(), i32RewardIdx) == true)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.ALREADY_GET;

        PERIOD_EVENT_REWARD_DATA pRewardData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(GetEventType(), (byte)i32RewardIdx);
        if (pRewardData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        int iRewardArrive = pRewardData.m_i32Param1;

        PROTOCOL.PERIOD_EVENT_USER_DATA pUserData = UserData.GetUserData(GetInitType(), GetEventType(), 0);
        if (pUserData == null)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;

        int iCount = pUserData.i32ParamValue;

        // The comparison is inclusive: with a threshold of 3, a progress value of 3 gives GET
        // while 2 gives NONE.
        if (iCount >= iRewardArrive)
            return ePERIOD_EVENT_REWARD_CHECK_TYPE.GET;

        return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;
    }

    public override void CheckRewardContentMove(object _obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.HOT_TIME, true);
    }
}
