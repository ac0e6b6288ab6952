public enum CHARACTER_STATE
{
	CHARACTER_STATE_COLLECTING
}
/// <summary>
/// Character detail types (GetCharDetail), on GAME.eCHAR_DETAIL's scale.
/// </summary>
public enum CharDetailFlag
{
	CDF_TOTAL_PLAYTIME = 12
}
public enum eACTIVESKILL_REINFORCE_ERROR
{
	SUCCESS = 0
}
/// <summary>
/// Character detail types (GetCharDetail), on GAME.eCHAR_DETAIL's scale. The bounty reset dialog the new
/// bounty opens counts the same resets as detail 39.
/// </summary>
public enum eCHAR_DETAIL_COLUMN
{
	eCDC_NEWBOUNTYHUNT_REPEAT_COUNT = 39
}
/// <summary>
/// Character detail types (GetCharDetail), on GAME.eCHAR_DETAIL's scale.
/// </summary>
public enum eCHAR_DETAIL_TYPE
{
	SOLDIER_COMMANDER_COUNT = 11
}
/// <summary>
/// Char slots passed to NkCharManager.GetCharPersonInfo; the user's own char is slot 1 (eCharInfoPosType.INFOPOS_USER).
/// </summary>
public enum eCHAR_TYPE
{
	ME = 1
}
/// <summary>
/// Char slots passed to NkCharManager.GetChar(long); the user's own char is slot 1.
/// </summary>
public static class eCharInfoPosType
{
	public const int INFOPOS_USER = 1;
}
public enum eSLOT_POS
{
	PARTY_SOLDIER,
	SOLDIER_LIST
}
public enum eSOL_LIST_SORT
{
	NONE,
	SOLSORT_BATTLE,
	SOLSORT_FIGHTINGPOWER_DOWN,
	SOLSORT_FIGHTINGPOWER_UP,
	SOLSORT_GRADE_DOWN,
	SOLSORT_GRADE_UP,
	SOLSORT_LEVEL_DOWN,
	SOLSORT_LEVEL_UP,
	SOLSORT_MILITARY,
	SOLSORT_NAME
}
/// <summary>
/// Sub-data values per soldier (twenty).
/// </summary>
public enum eSOL_SUB_DATATYPE
{
	SOL_SUB_MAX = 20
}
public enum eSOLDIER_ATB_COMMON_MASK
{
	FAVOR_LOCK,
	OPT_GET_IMAGE_PORTRAIT_OFF,
	OPT_START_SOL
}
public enum eSOLDIER_NATUREUPDATE_LOCKSTATE
{
	eSOLDIER_NATUREUPDATE_LOCKSTATE_IMPOSSIBLE,
	eSOLDIER_NATUREUPDATE_LOCKSTATE_MAXLEVEL,
	eSOLDIER_NATUREUPDATE_LOCKSTATE_STEPFAIL,
	eSOLDIER_NATUREUPDATE_LOCKSTATE_UNLOCK
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum eSOLDIER_POS
{
	TYPE_READY = 0,
	TYPE_EXPEDITION = 6
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum eSOLDIER_POSITIONTYPE
{
	SOLDIER_POS_INVEN = 0,
	SOLDIER_POS_WAREHOUSE = 5,
	SOLDIER_POS_DEFENSE = 12
}
/// <summary>
/// Index of a soldier's sub-data, as GAME.eSOL_SUBDATA: the costume unique.
/// </summary>
public enum eSolSubData0
{
	SSDCUT_INVEN_COSTUME_UNIQUE = GAME.eSOL_SUBDATA.COSTUME_CURRENT_UNIQUE
}
/// <summary>
/// Char slots passed to NkCharManager.GetCharPersonInfo; the user's own char is slot 1.
/// </summary>
public enum PERSON_TYPE
{
	MY_TYPE = 1
}
/// <summary>
/// Recruit kinds of GS_RECRUIT_ACK; 0 (gold) and 1 (hearts) are read as plain numbers.
/// </summary>
public enum RECRUIT_TYPE
{
	SPECIAL_RECRUIT = 2
}
public enum SKILLUNIQUE_CATEGORY
{
	SKILL_INDEX_ATTACK_PRECOCITY
}
public enum SOLCOMPOSE_TYPE
{
	COMPOSE,
	LIMIT_BREAK,
	TRANSCENDENCE
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum SOLDIER_POS_TYPE
{
	POS_READY = 0,
	POS_HAVE = 1,
	POS_KNIGHTS = 3
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum SOLDIER_POSITION_TYPE
{
	VALUE_SOLDIER_POSTYPE_NONE = 0,
	VALUE_SOLDIER_POSTYPE_FORMATON = 1,
	VALUE_SOLDIER_POSTYPE_KNIGHTS = 3
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum SoldierPosType
{
	PosType_ReadySol = 0
}
public enum SolGuideSlot
{
	SLOTTYPE_GRADE_ASCENDING,
	SLOTTYPE_GRADE_DESCENDING,
	SLOTTYPE_NAME
}
/// <summary>
/// Soldier position types compared with the byte GetSolPosType() and SOLINFO.SolPosType
/// (0 ready, as GS_SOLDIERS_NFY reads them; 9 a demigod's room).
/// </summary>
public static class SolPosType
{
	public const byte READY = 0;
	public const byte ROOM = 9;
}
/// <summary>
/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
/// </summary>
public enum UnitPositionType
{
	UPT_SELLER = 10,
	UPT_TRADER = 11
}
