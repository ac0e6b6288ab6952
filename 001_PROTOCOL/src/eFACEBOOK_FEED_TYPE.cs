/*
 * Defines eFACEBOOK_FEED_TYPE, eight feed kinds such as quest, boss and enchant events.
 */
using UnityEngine;

public enum eFACEBOOK_FEED_TYPE
{
    GET_SOL,
    QUEST_PART,
    QUEST_SECTION,
    ENCHANT_SOL,
    BOSS,
    ENCHANT_ITEM,
    PLUNDER_WIN,
    DKALCHE_SOL
}
