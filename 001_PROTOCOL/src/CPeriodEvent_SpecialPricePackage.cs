/*
 * Reports reward status for special price package entries and sends the user to the item mall's
 * special package list. A package counts as earned as soon as a personal entry for it exists.
 */
using GAME;
using PROTOCOL;

public class CPeriodEvent_SpecialPricePackage : CPeriodEvent
{
    public CPeriodEvent_SpecialPricePackage()
    {
    }

    public override GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
    {
        GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE result = GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CANT_REWARD;

        // The entry is fetched directly by personal init type, the special package event type and
        // the reward index; none means CANT_REWARD.
        PROTOCOL.PERIOD_EVENT_USER_DATA userData = UserData.GetUserData(ePERIOD_EVENT_INIT_TYPE.INIT_PERSONAL, (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKGE, i32RewardIdx);
        if (userData == null)
        {
            return result;
        }

        // A stored entry with the package event type meets the condition; the claim flag for the
        // same index decides END or YET.
        if (userData.i32EventType == (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKGE)
        {
            if (UserData.IsRewardGet(ePERIOD_EVENT_INIT_TYPE.INIT_PERSONAL, (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKGE, i32RewardIdx))
            {
                return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_END;
            }
            else
            {
                return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_YET;
            }
        }

        return result;
    }

    /// <summary>
    /// The argument is ignored; the special package item mall info is always requested, with true
    /// and 0 as the remaining arguments.
    /// </summary>
    public override void CheckRewardContentMove(object _obj)
    {
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.SPECIAL_PACKAGE, true, 0);
    }
}
