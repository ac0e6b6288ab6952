namespace GAME
{
	/// <summary>
	/// Character detail types, on the scale of GetCharDetail/SetCharDetail: 9 is the count the friend help
	/// packets carry as i64CharDetailCount_HelpSolGiveItem, 8 the mine join count.
	/// </summary>
	public enum E_CHAR_DETAIL
	{
		CharDetailC_HelpExpToMe = 9,
		CharDetailC_MineDayJoin = 8
	}
	/// <summary>
	/// Character detail types. The callers read 5 (daily quest group), 8, 9, 31 (free job change), 39, 45
	/// (wedding attendance) and 47 as plain numbers, and the other detail enums hold 11..13, 30 and 39;
	/// CHARACTER_BOXGACHA_PAY_CNT is the 47 the box gacha dialog shows.
	/// </summary>
	public enum eCHAR_DETAIL
	{
		AC_COLLECTION,
		CHARACTER_ACTIVITY_UPDATE_TIME,
		CHARACTER_BOXGACHA_PAY_CNT = 47,
		CHARACTER_SERVER_TIME = 2,
		CHARACTER_VIP_LEVEL,
		DAILY_ATTEND,
		eDETAIL_NEWCOLOSSEUM = 6,
		EVENT_GACHA_FOREVER,
		EXPLORATION_EVENT_ENTRANCE_LIMIT = 10,
		// new exploration resets used today (a day's detail: the new day clears it)
		NEWEXPLORATION_RESET_COUNT = 14
	}
	/// <summary>
	/// Character sub-data types (GS_CHAR_SUBDATA nSubDataType). The callers pass 0 (the face soldier), 8..10 (the
	/// hero guide's unlock flag sets), 34 and 0x41 as plain numbers; the names the callers read the VIP exp by
	/// are one type.
	/// </summary>
	public enum eCHAR_SUBDATA
	{
		VIP_EXP = 1,
		ADVENTURE_ADWORD_POINT,
		ADVENTURE_VIP,
		ARENA,
		ARENA_BATCHINDEX,
		BABEL_BOSS_MAIN_POINT,
		BABELTOWER_HIDDENSTATE_ID,
		BATTLE_SPEED_COUNT = 11,
		CHAR_SUBDATA_MINE_FIRST,
		CHARACTER_SUBDATA,
		COL_SUB_CARDARENA_SELECT,
		DAILY_ATTEND,
		eCS_ADVENTURE_SWEEP_ITEM_COUNT,
		EventAttendDay,
		FLY_EQUIP,
		FREE_HEARTSRECRUIT,
		FREE_ITEM_GACHA,
		FREE_SOLRECRUIT,
		INITHIRE_TIMELIMIT,
		LEADER_SOLID,
		MANA_POINT,
		MAX_POWERSOLRECRUIT,
		MAX_SPECIAL_ITEMGACHA,
		MILEAGE_POINT,
		MILEAGE_POINT_TOTAL,
		MILEAGE_REWARD_MAX,
		MILEAGE_REWARDFLAG,
		MINE_TUTORIAL,
		MONTH_PARTY_POINT,
		MORALE_USE_CNT,
		// the floor the new exploration run has cleared (0: not started)
		NEWEXPLORATION_PLAY_FLOOR = 43,
		NOW_KNIGHT_SOLID = 35,
		PLUNDER_BEGIN,
		PROTBUILTIME,
		RECRUITMILAGE,
		RESERVE_05,
		S_MAIN_SOLJER,
		SPECIAL_ITEMGACHA_TIME,
		USE_CHATCHANGE,
		eCHARSUBDATA_LIMIT_SPAM_POST = 0x41,
		eCS_VIP = VIP_EXP,
		CDC_VIPSUBDATA_EXP = VIP_EXP,
		eCHAR_SUBDATA_VIPEXP = VIP_EXP,
		// The bounty, adventure-reset and time-shop screens read the VIP exp under these names too.
		TAKE_BOUNTY_HUNT_INC = VIP_EXP,
		CHAR_SUBDATA_ADVENTURE_RETRY_COUNT = VIP_EXP,
		BLADE_POINT = VIP_EXP
	}
	public enum eCHAR_WEEKDATA
	{
		WEEKDATA_JOIN_SERVER_GROUP,
		// the floor up to which this week's new exploration treasure boxes were opened
		NEWEXPLORATION_TREASURE_FLOOR = 3
	}
	public enum eCharAnimationType
	{
		CHAR_ANI_NONE,
		STAND_BATTLE
	}
	/// <summary>
	/// Indexes DemigodManager's constant array; DC_DAMAGE..DC_END-1 are valid.
	/// </summary>
	public enum eDEMIGOD_CONSTANT
	{
		DC_DAMAGE = 0,
		DC_COMPOSE_COST,
		DC_ELEMENT_CHARKIND,
		DC_STONE_CHARKIND,
		DC_STONE_EXP,
		DC_TRANSCEDENCE_COST,
		DC_TRANSCEDENCE_RATE,
		DC_TRANSCEDENCE_STAT_BONUS_RATE,
		DEMIGOD_CONSTANT_INCREASENATURE_TOP,
		DS_COMPOSE_A,
		DS_COMPOSE_B,
		DS_COMPOSE_C,
		DS_COMPOSE_OTHER,
		DS_COMPOSE_S,
		DS_COMPOSE_SS,
		DS_COMPOSE_SSA,
		DS_COMPOSE_SSAA,
		DS_COMPOSE_SSS,
		eDEMIGOD_CONSTANT_ALCHEMY_ELEMENT_COUNT,
		DC_END
	}
	/// <summary>
	/// Only values strictly between IMMORTAL_EXPGRADE_NULL and IMMORTAL_CONSTANT_END are stored.
	/// </summary>
	public enum eIMMORTAL_CONSTANT
	{
		IMMORTAL_EXPGRADE_NULL = 0,
		IMMORTAL_EXPGRADE_LEGEND_A,
		IMMORTAL_EXPGRADE_LEGEND_S,
		IMMORTAL_EXPGRADE_LEGEND_SS,
		IMMORTAL_EXPGRADE_LEGEND_EX,
		IMMORTAL_EXPGRADE_MYTH_A,
		IMMORTAL_EXPGRADE_MYTH_S,
		IMMORTAL_EXPGRADE_MYTH_SS,
		IMMORTAL_EXPGRADE_MYTH_EX,
		IMMORTAL_EXPGRADE_NEED_GOLD,
		IMMORTAL_EXPGRADE_KIND,
		IMMORTAL_EXPGRADE_KINDEXP,
		IMMORTAL_EVOLUTION_NEED_ITEM,
		IMMORTAL_EVOLUTION_NEED_NUM,
		IMMORTAL_EVOLUTION_RATE,
		IMMORTAL_ALCHEMY_MONEY,
		IMMORTAL_ALCHEMY_ITEM,
		IMMORTAL_ALCHEMY_ITEM_NUM,
		IMMORTAL_EXTRACT_ITEMUNIQUE,
		ADVENT_IMMORTAL_NEED_FREE_CASH,
		ADVENT_IMMORTAL_NEED_FREE_CASH2,
		IMMORTAL_CONSTANT_END
	}
	public enum eLEGENDTYPE
	{
		DEAL_GOD,
		DIVINE_GOD1,
		DIVINE_GOD6,
		DIVINE_GOD14
	}
	public enum eNATUREUPDATE_TYPE
	{

	}
	/// <summary>
	/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
	/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
	/// </summary>
	public enum eSOL_POSTYPE
	{
		POSTYPE_READY = 0,
		POSTYPE_BATTLE = 1,
		POSTYPE_WAREHOUSE = 5,
		SOLPOS_TYPE_GACHA = POSTYPE_READY,
		BATTLE = POSTYPE_BATTLE,
		SOLPOS_TYPE_BATTLE = POSTYPE_BATTLE,
		ON_BATTLE = POSTYPE_BATTLE,
		ALL_BATTLE_JOIN_LOCK = 14,
		EQUIP_SUPPORT = 20,
		EQUIP_HEAVY_HELPER,
		EQUIP_GUARD_SUPPORT,
		EQUIP_RANGE_HELPER
	}
	/// <summary>
	/// Index of a soldier's sub-data (the SOL_SUB_MAX values the server sends per soldier). The callers pass 0
	/// (injury), 6 (fight power), 9 (costume unique), 13 (common flags), 16 (fly evolution, level in the low
	/// five digits), 17 (limit break) and 18 (ex plus) as plain numbers, and also 2 and 3 (eSOLDIER_SUBDATA's)
	/// and 11, 14 and 19, which no name holds. The face costume is common flag 32, so its change comes as
	/// the flags.
	/// </summary>
	public enum eSOL_SUBDATA
	{
		INJURY = 0,
		COMBATRECORDS_PLUSCOUNT,
		IB_MAXSTRAIGHTWIN = 4,
		ITEM_UNIQUE,
		COMBAT,
		RUNE_TIMESTAMP,
		DONTIllIKETESTS_WEAPON,
		COSTUME_CURRENT_UNIQUE,
		SOL_SUBDATA_COMMONFLAG = 13,
		EVOLUTION_EXP = 16,
		LIMIT_BREAK,
		EXPLUS,
		COSTUME_UNIQUE = COSTUME_CURRENT_UNIQUE,
		COSTUME = COSTUME_CURRENT_UNIQUE,
		costume = COSTUME_CURRENT_UNIQUE,
		eSS_COSTUME = COSTUME_CURRENT_UNIQUE,
		COSTUME_S1 = COSTUME_CURRENT_UNIQUE,
		SOL_COMBAT = COMBAT,
		FACE_COSTUME_ON = SOL_SUBDATA_COMMONFLAG
	}
	/// <summary>
	/// A serviceable soldier combination: complete, or complete and this week's bonus one.
	/// </summary>
	public enum eSOLCOMBINATION_STATE
	{
		COMPLETE = 0,
		WEEK_COMPLETE
	}
	public enum eSOLDEROPEN_STATE
	{
		ACTIVE_STATUS,
		INACTIVE_STATUS,
		INIT
	}
	public enum eSOLDIER_DEMIGOD_TYPE
	{

	}
	public enum eSOLDIER_NATUREUPDATE_NATUREID
	{
		ALLSTAT,
		ATK,
		ATT00,
		CRITICAL_DAMAGE,
		CRITICAL_RATE,
		DECREASE_MON_MAG_DAMAGE,
		DECREASE_MON_PHY_DAMAGE,
		DECREASE_PVP_JOB_LONG_DAMAGE,
		DECREASE_PVP_JOB_MAG_DAMAGE,
		DECREASE_PVP_JOB_PHY_DAMAGE,
		DEF00,
		DEX,
		HP,
		INCREASE_PVP_JOB_LONG_ATTACK,
		INCREASE_PVP_JOB_MAG_ATTACK,
		INCREASE_PVP_JOB_PHY_ATTACK,
		INT,
		MAX_DAMAGE,
		MIN_DAMAGE,
		NATURE_ACIDITY_DEBUFF_DURATION,
		NATURE_BUFF_INCREASE,
		NATURE_CRT_INCREASE,
		NATURE_CRTDMG_INCREASE,
		NATURE_CRTDMGRATIO_DECREASE,
		NATURE_CRTDMGRATIO_INCREASE,
		NATURE_CRTRATIO_DECREASE,
		NATURE_CRTRATIO_INCREASE,
		NATURE_DARK_DEBUFF_DURATION,
		NATURE_DARKNESS_DEBUFF_DECREASE,
		NATURE_ELECTRIC_DEBUFF_DURATION,
		NATURE_FLAME_INCREASE,
		NATURE_FREEZE_DEBUFF_DECREASE,
		NATURE_FROZEN_DEBUFF_DURATION,
		NATURE_HP_INCREASE,
		NATURE_POISON_DEBUFF_DURATION,
		NATURE_POISON_INCREASE,
		NATURE_SKILLRANGE_INCREASE,
		NATURE_STUN_DEBUFF_DECREASE,
		NATURE_STUN_DEBUFF_DURATION,
		NRECOVERY,
		PHYSICAL_DEF,
		SKILLATT,
		SP,
		STARTGAUGE,
		STR,
		SUPECOVERY,
		VIT
	}
	/// <summary>
	/// Index of a soldier's sub-data, as eSOL_SUBDATA. T_EVERLUTION is set beside the exp, like the 3 the exp
	/// update sets.
	/// </summary>
	public enum eSOLDIER_SUBDATA
	{
		T_EVERLUTION = 3,
		TRADE_COUNT = 2
	}
	/// <summary>
	/// Index of a soldier's sub-data, as eSOL_SUBDATA: the ex plus value and the fight power.
	/// </summary>
	public enum eSOLDIERSUBDATA
	{
		EXGRADE = eSOL_SUBDATA.EXPLUS,
		FIGHTPOWERVALUE = eSOL_SUBDATA.COMBAT
	}
	/// <summary>
	/// Soldier grades in rising order (NrKnightsManager compares them with <= and >=).
	/// </summary>
	public enum eSOLGRADE
	{
		SG_C,
		SG_C_RESERVE,
		SG_B,
		SG_B_RESERVE,
		SG_A,
		SG_A_RESERVE,
		SG_S,
		SG_S_RESERVE,
		SOLGRADE_LEGEND_A,
		SOLGRADE_LEGEND_S,
		SOLGRADE_LEGEND_SS,
		SOLGRADE_LEGEND_EX,
		SOLGRADE_MYTH_A,
		SOLGRADE_MYTH_S,
		SOLGRADE_MYTH_SS,
		SOLGRADE_MYTH_EX,
		SOLGRADE_KNIGHTS_TRAINEE_T2,
		SOLGRADE_KNIGHTS_VETERAN_T2,
		SOLGRADE_KNIGHTS_ELITE_T2,
		SOLGRADE_KNIGHTS_MASTER_T2,
		SOLGRADE_LEGENDARY,
		SOLGRADE_ADVANCE_LEGENDARY,
		SOLGRADE_TOP_LEGENDARY,
		SOLGRADE_ULTIMATE_LEGENDARY,
		MAX_GRADE
	}
	/// <summary>
	/// Soldier position types (the byte SolPosType), on the scale GS_SOLDIERS_NFY reads: 0 ready, 1 battle,
	/// 2 mine, 5 warehouse, 6 expedition, 8 kings war; the rest are the other places a soldier can be.
	/// </summary>
	public enum eSOLPOS_TYPE
	{
		SPT_RESERVE = 0,
		KNIGHT = 3,
		GUILD = 4,
		WAREHOUSE = 5,
		RESERVE_KNIGHT = 7
	}
	/// <summary>
	/// HEROPIECE and PREMIUM20 are the button data 10 and 11; GetSolCount also takes the plain numbers 2..5, 15..19 and 27,
	/// so no member uses them.
	/// </summary>
	public enum eSolRecruitType
	{
		HEARTS1 = 1,
		TICKET = 6,
		STORYSOULHERO,
		HEARTS5,
		STORY10_GACHA,
		HEROPIECE = 10,
		PREMIUM20 = 11,
		HEROPIECE1,
		SRT_TEN,
		SRT_ELEVEN = 11,
		SRT_MYTH_RECRUIT_ELEVEN = 20,
		SRT_LEGENDSOCIETY,
		SRT_MAX = 28
	}
	public enum eSOLSORT_TYPE
	{
		SOLSORT_TYPE_LEADER,
		SOLSORT_TYPE_MYOWNER,
		SOLSORT_TYPE_RESERVE
	}
	/// <summary>
	/// Weapon types, on the scale of ITEMTYPE_INFO's WEAPONTYPE (sword 1) and of the item texts 1..6 the batch buffs
	/// name the weapons by (sword, spear, axe, bow, gun, cannon), in the order the abyss table registers them.
	/// </summary>
	public enum eWEAPON_TYPE
	{
		WT_SWORD = 1,
		WT_SPEAR,
		WT_AXE,
		WT_BOW,
		WT_GUN,
		WT_CANNON,
		WT_STAFF,
		WT_BIBLE,
		WT_DEMIGOD
	}
}
