/*
 * Enumerations for battle skill kinds numbered 1 to 3, mine status list views, mine troop outcome
 * messages, and troop types.
 */
using UnityEngine;

namespace GAME
{
	public enum eBATTLE_BATTLESKILL_TYPE
	{
		eBATTLE_BATTLESKILL_TYPE_ACTIVE = 1,
		eBATTLE_BATTLESKILL_TYPE_PASSIVE = 2,
		eBATTLE_BATTLESKILL_TYPE_AURA = 3
	}
	public enum eMINE_CURRENTSTATUS_TYPE
	{
		eMINE_CURRENTSTATUS_OCCUPYGUILD,
		eMINE_CURRENTSTATUS_ATTACKGUILD,
		eMINE_CURRENTSTATUS_MYMILITARY,
		/// <summary>
		/// Counts the three views before it, so it equals 3.
		/// </summary>
		eMINE_CURRENTSTATUS_MAX
	}
	public enum eMINE_MESSAGE
	{
		eMINE_MESSAGE_DEFAULT,
		eMINE_MESSAGE_GO_MILITARY_SUCCESS,
		eMINE_MESSAGE_GO_MILITARY_FAIL01,
		eMINE_MESSAGE_GO_MILITARY_FAIL02,
		eMINE_MESSAGE_GO_MILITARY_FAIL03,
		eMINE_MESSAGE_GO_MILITARY_FAIL04,
		eMINE_MESSAGE_BACKMOVE_MILITARY_SUCCESS,
		eMINE_MESSAGE_BACKMOVE_MILITARY_COMPLETE,
		eMINE_MESSAGE_BACKMOVE_MILITARY_FAIL01
	}
	public enum eMilitaryType
	{
		MILITARYTYPE_MINE,
		MILITARYTYPE_MAX
	}
}
