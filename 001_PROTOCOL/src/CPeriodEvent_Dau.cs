/*
 * Decides whether a reward of a period event driven by one user counter can be claimed.
 * CheckRewardGet takes the user's counter for this event, finds reward rows by their stored index,
 * compares the counter with the row threshold and returns END or YET depending on the claim flag.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;

public class CPeriodEvent_Dau : CPeriodEvent
{
    public CPeriodEvent_Dau()
    {
    }

    public override GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
    {
        GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE result = GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CANT_REWARD;

        List<PROTOCOL.PERIOD_EVENT_USER_DATA> dataList = UserData.GetUserDataList(GetInitType(), GetEventType());
        if (dataList == null)
        {
            return result;
        }

        // The loop leaves userData as the last entry in the list; an empty list leaves it null and
        // yields CANT_REWARD.
        PROTOCOL.PERIOD_EVENT_USER_DATA userData = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            userData = dataList[i];
        }

        if (userData == null)
        {
            return result;
        }

        List<PERIOD_EVENT_REWARD_DATA> periodEventReward = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(GetEventType());
        if (periodEventReward == null)
        {
            return result;
        }

        // Rows are matched by m_i8index, but the claim flag is read with the row's position plus
        // one: a row at position 0 with index 3 checks the claim of reward 1.
        for (int i = 0; i < periodEventReward.Count; i++)
        {
            if (i32RewardIdx != periodEventReward[i].m_i8index)
                continue;

            // A matching row whose threshold is not met does not end the search; later rows with
            // the same index are still tried.
            if (userData.i32ParamValue >= periodEventReward[i].m_i32Param1)
            {
                if (UserData.IsRewardGet(GetInitType(), GetEventType(), i + 1))
                {
                    return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_END;
                }
                else
                {
                    return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_YET;
                }
            }
        }

        return result;
    }
}
