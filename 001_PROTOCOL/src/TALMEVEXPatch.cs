
/// <summary>
/// Declares eMsgMox_Type kinds for friend and alliance adds, and the eBABEL_MACRO_STATUS stages
/// from init through battle end.
/// </summary>
public enum eMsgMox_Type
{
    eNull,
    eCommunity_Friend_Add,
    eCommunity_Alliance_Add
}

public enum eBABEL_MACRO_STATUS
{
    eBABEL_MACRO_STATUS_NONE,
    eBABEL_MACRO_STATUS_INIT,
    eBABEL_MACRO_STATUS_CHECK_BATTLEPOS,
    eBABEL_MACRO_STATUS_CHECK_INJURY,
    eBABEL_MACRO_STATUS_WAIT_CURE,
    eBABEL_MACRO_STATUS_BATTLE_START,
    eBABEL_MACRO_STATUS_BATTLE_ING,
    eBABEL_MACRO_STATUS_BATTLE_SELECT_SPECIAL_RESULT,
    eBABEL_MACRO_STATUS_BATTLE_SELECT_SPECIAL_COMPLETE,
    eBABEL_MACRO_STATUS_BATTLE_END,
    /// <summary>
    /// MAX equals the number of preceding stages, ten.
    /// </summary>
    eBABEL_MACRO_STATUS_MAX
}
