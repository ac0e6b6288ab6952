/*
 * Loads a table of named integer settings into a fixed-size array and hands them back by enum key.
 * A single shared instance is built on the first GetInstance call. Its constructor fills a
 * name-to-enum map through SetConstantCode before any row is read, because ParseDataFromNDT needs
 * that map to turn each row's name text into an eCOMMON_CONSTANT value. Each parsed value goes
 * through SetData into the array, and game code reads it back with GetValue. GetValue returns 0
 * for any key that is out of range or was never set, and SetData drops rows whose resolved key
 * falls outside 0..258 without any notice.
 */
using TsLibs;

/// <summary>
/// Derives from NrTableBase, whose constructor receives the table path. ParseDataFromNDT is the
/// override through which table rows reach this class, so the parsing contract is set by that base
/// type.
/// </summary>
public class COMMON_CONSTANT_Manager : NrTableBase
{
    /// <summary>
    /// Maps the name strings found in table rows to eCOMMON_CONSTANT members. It is created and
    /// filled once in the constructor and read only through GetConstantCode. ParseDataFromNDT needs
    /// it fully populated before the first row arrives, otherwise names cannot be turned into array
    /// slots.
    /// </summary>
    private NkValueParse<GAME.eCOMMON_CONSTANT> m_kConstantCode;
    /// <summary>
    /// One int per eCOMMON_CONSTANT value, indexed by the enum's integer value. The length 259 is
    /// also written out in the checks in SetData and GetValue. Adding enum members at 259 or above
    /// needs all three places raised, or those members silently read 0. SetConstantCode registers
    /// 252 keys against these 259 slots.
    /// </summary>
    private int[] m_CommonConstant = new int[259];

    /// <summary>
    /// Private, so the only way to get an instance is GetInstance. The base constructor gets the
    /// path first, and then the body builds and fills the name map.
    /// </summary>
    private COMMON_CONSTANT_Manager( string strFilePath )
        : base(strFilePath)
    {
        // Must be created before SetConstantCode on the next line, which calls InsertCodeValue on
        // this field. Swapping the two lines would throw a NullReferenceException during
        // construction.
        m_kConstantCode = new NkValueParse<GAME.eCOMMON_CONSTANT>();
        // Runs inside the constructor, so every registered name already resolves by the time any
        // caller can reach the object through GetInstance.
        SetConstantCode();
    }

    /// <summary>
    /// The one shared manager. It stays null until the first GetInstance call and is never reset by
    /// the code here.
    /// </summary>
    private static COMMON_CONSTANT_Manager Instance = null;
    /// <summary>
    /// Creates the manager lazily on first call, pointing it at CDefinePath.COMMON_CONSTANT_URL,
    /// and returns that same object on every later call. The values array starts all zeros, so
    /// GetValue returns 0 for every key until rows have been parsed into it.
    /// </summary>
    public static COMMON_CONSTANT_Manager GetInstance()
    {
        if (Instance == null)
        {
            // Only this first call reaches the private constructor, so the name map is built once
            // for as long as the static field holds the instance. Later calls skip straight to the
            // return.
            Instance = new COMMON_CONSTANT_Manager(CDefinePath.COMMON_CONSTANT_URL);
        }
        return Instance;
    }

    /// <summary>
    /// Registers each table name string against its enum member through InsertCodeValue. The
    /// constructor already calls it. Although it is public, the map only needs filling once, before
    /// ParseDataFromNDT runs. A table row whose name has no line here cannot be mapped to a slot,
    /// so adding a constant to the table also needs a line here and a matching enum member.
    /// </summary>
    public void SetConstantCode()
    {
        // Each key string is the text compared with a row's strConstant. Most keys are the enum
        // member name without its eCC_ prefix, so LEVEL_FORSOLINDEX1 maps to
        // eCC_LEVEL_FORSOLINDEX1.
        m_kConstantCode.InsertCodeValue( "LEVEL_FORSOLINDEX1"     , GAME.eCOMMON_CONSTANT.eCC_LEVEL_FORSOLINDEX1);
        m_kConstantCode.InsertCodeValue( "LEVEL_FORSOLINDEX2"     , GAME.eCOMMON_CONSTANT.eCC_LEVEL_FORSOLINDEX2 );
        m_kConstantCode.InsertCodeValue( "LEVEL_FORSOLINDEX3"     , GAME.eCOMMON_CONSTANT.eCC_LEVEL_FORSOLINDEX3 );
        m_kConstantCode.InsertCodeValue( "LEVEL_FORSOLINDEX4"     , GAME.eCOMMON_CONSTANT.eCC_LEVEL_FORSOLINDEX4 );
        m_kConstantCode.InsertCodeValue( "LEVEL_FORSOLINDEX5"     , GAME.eCOMMON_CONSTANT.eCC_LEVEL_FORSOLINDEX5 );
        m_kConstantCode.InsertCodeValue( "SOLCOMPOSE"             , GAME.eCOMMON_CONSTANT.eCC_SOLCOMPOSE );
        m_kConstantCode.InsertCodeValue( "BASE_ACTIVITY"          , GAME.eCOMMON_CONSTANT.eCC_BASE_ACTIVITY );
        m_kConstantCode.InsertCodeValue( "LEVEL_ACTIVITY"         , GAME.eCOMMON_CONSTANT.eCC_LEVEL_ACTIVITY );
        m_kConstantCode.InsertCodeValue( "USE_BATTLE_ACTIVITY"    , GAME.eCOMMON_CONSTANT.eCC_USE_BATTLE_ACTIVITY );
        m_kConstantCode.InsertCodeValue( "USE_MILITARY_ACTIVITY"  , GAME.eCOMMON_CONSTANT.eCC_USE_MILITARY_ACTIVITY );
        m_kConstantCode.InsertCodeValue( "UPDATE_ACTIVITY_MINUTE" , GAME.eCOMMON_CONSTANT.eCC_UPDATE_ACTIVITY_MINUTE );
        m_kConstantCode.InsertCodeValue( "CASH_ITEMUNIQUE"        , GAME.eCOMMON_CONSTANT.eCC_CASH_ITEMUNIQUE );
        m_kConstantCode.InsertCodeValue( "CASHCOUNT_FORONE"       , GAME.eCOMMON_CONSTANT.eCC_CASHCOUNT_FORONE );
        m_kConstantCode.InsertCodeValue( "CASHCOUNT_FORTEN"       , GAME.eCOMMON_CONSTANT.eCC_CASHCOUNT_FORTEN );
        m_kConstantCode.InsertCodeValue( "SOLCOUNT_FORTEN"        , GAME.eCOMMON_CONSTANT.eCC_SOLCOUNT_FORTEN );
        m_kConstantCode.InsertCodeValue( "HEARTPOINT_MAX"         , GAME.eCOMMON_CONSTANT.eCC_HEARTPOINT_MAX );
        m_kConstantCode.InsertCodeValue( "HEARTPOINT_UPDATETIME"  , GAME.eCOMMON_CONSTANT.eCC_HEARTPOINT_UPDATETIME );
        m_kConstantCode.InsertCodeValue( "ONEDAY_DELFRIENDCOUNT"  , GAME.eCOMMON_CONSTANT.eCC_ONEDAY_DELFRIENDCOUNT );
        m_kConstantCode.InsertCodeValue( "SOL_INJURYRATE"         , GAME.eCOMMON_CONSTANT.eCC_SOL_INJURYRATE );
        m_kConstantCode.InsertCodeValue( "SOL_INJURYBASETIME"     , GAME.eCOMMON_CONSTANT.eCC_SOL_INJURYBASETIME );
        m_kConstantCode.InsertCodeValue( "SOL_INJURYLEVELTIME"    , GAME.eCOMMON_CONSTANT.eCC_SOL_INJURYLEVELTIME );
        m_kConstantCode.InsertCodeValue( "SOL_INJURYGOLD"         , GAME.eCOMMON_CONSTANT.eCC_SOL_INJURYGOLD);
        m_kConstantCode.InsertCodeValue( "SOL_INJURYLEVEL"        , GAME.eCOMMON_CONSTANT.eCC_SOL_INJURYLEVEL );
        m_kConstantCode.InsertCodeValue( "SOLTRADE1"              , GAME.eCOMMON_CONSTANT.eCC_SOLTRADE1 );
        m_kConstantCode.InsertCodeValue( "SOLTRADE2"              , GAME.eCOMMON_CONSTANT.eCC_SOLTRADE2 );
        m_kConstantCode.InsertCodeValue( "SELLPLUNDER"            , GAME.eCOMMON_CONSTANT.eCC_SELLPLUNDER );
        m_kConstantCode.InsertCodeValue( "OURPLUNDER"             , GAME.eCOMMON_CONSTANT.eCC_OURPLUNDER );
        m_kConstantCode.InsertCodeValue( "PROTECTTIME"            , GAME.eCOMMON_CONSTANT.eCC_PROTECTTIME );
        m_kConstantCode.InsertCodeValue( "PLUNDERGOLD"            , GAME.eCOMMON_CONSTANT.eCC_PLUNDERGOLD );
        m_kConstantCode.InsertCodeValue( "PLUNDERGOLD2"           , GAME.eCOMMON_CONSTANT.eCC_PLUNDERGOLD2 );
        m_kConstantCode.InsertCodeValue( "MATCHGOLD"              , GAME.eCOMMON_CONSTANT.eCC_MATCHGOLD );
        m_kConstantCode.InsertCodeValue( "SUPPORTPLUNDER"         , GAME.eCOMMON_CONSTANT.eCC_SUPPORTPLUNDER );
        m_kConstantCode.InsertCodeValue( "SUPPORTTIME"            , GAME.eCOMMON_CONSTANT.eCC_SUPPORTTIME );
        m_kConstantCode.InsertCodeValue( "PLUNDERDELAYTIME"       , GAME.eCOMMON_CONSTANT.eCC_PLUNDERDELAYTIME );
        // Numbered families such as WILL_CHARGE_MONEY1/2 here and WILL_CHARGE_LIMIT1 through 6
        // further down are separate keys with separate members. Nothing in this class links them
        // to one another.
        m_kConstantCode.InsertCodeValue( "WILL_CHARGE_MONEY1"     , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_MONEY1);
        m_kConstantCode.InsertCodeValue( "WILL_CHARGE_MONEY2"     , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_MONEY2 );
        m_kConstantCode.InsertCodeValue( "PLUNDER_AGREE_ITEM_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_PLUNDER_AGREE_ITEM_UNIQUE);
        m_kConstantCode.InsertCodeValue( "PLUNDER_AGREE_ITEM_NUM"   , GAME.eCOMMON_CONSTANT.eCC_PLUNDER_AGREE_ITEM_NUM);
        m_kConstantCode.InsertCodeValue( "PLUNDER_AGREE_GOLD"      , GAME.eCOMMON_CONSTANT.eCC_PLUNDER_AGREE_GOLD);
        m_kConstantCode.InsertCodeValue( "AUTO_BATTLE_LV"            , GAME.eCOMMON_CONSTANT.eCC_AUTO_BATTLE_LV );
        m_kConstantCode.InsertCodeValue( "KEEP_SKILL_LV_RATE"        , GAME.eCOMMON_CONSTANT.eCC_KEEP_SKILL_LV_RATE );
        m_kConstantCode.InsertCodeValue( "BABELTOWER_LV"            , GAME.eCOMMON_CONSTANT.eCC_BABELTOWER_LV );
        m_kConstantCode.InsertCodeValue( "BABEL_EXP"                , GAME.eCOMMON_CONSTANT.eCC_BABEL_EXP );
        m_kConstantCode.InsertCodeValue( "BABEL_EXPLIMIT"            , GAME.eCOMMON_CONSTANT.eCC_BABEL_EXPLIMIT );
        m_kConstantCode.InsertCodeValue( "EVOLUTION_EXP_RATE"        , GAME.eCOMMON_CONSTANT.eCC_EVOLUTION_EXP_RATE );
        m_kConstantCode.InsertCodeValue( "EXPLORATION_LV"           , GAME.eCOMMON_CONSTANT.eCC_EXPLORATION_LV);
        m_kConstantCode.InsertCodeValue( "EXPLORATION_EXP"           , GAME.eCOMMON_CONSTANT.eCC_EXPLORATION_EXP);
        m_kConstantCode.InsertCodeValue( "RECOMMEND_MAX"            , GAME.eCOMMON_CONSTANT.eCC_RECOMMEND_MAX );
        m_kConstantCode.InsertCodeValue( "RECOMMEND_MAX_ACCEPT"     , GAME.eCOMMON_CONSTANT.eCC_RECOMMEND_MAX_ACCEPT );
        m_kConstantCode.InsertCodeValue( "ITEMREDUCE_MAX"            , GAME.eCOMMON_CONSTANT.eCC_ITEMREDUCE_MAX );
        m_kConstantCode.InsertCodeValue("EXP_BOOSTER1"           , GAME.eCOMMON_CONSTANT.eCC_EXP_BOOSTER1 );
        m_kConstantCode.InsertCodeValue("SOL_TRADE_GRADE"        , GAME.eCOMMON_CONSTANT.eCC_SOL_TRADE_GRADE);
        m_kConstantCode.InsertCodeValue("PLUNDER_SHIELD_TIME"   , GAME.eCOMMON_CONSTANT.eCC_PLUNDER_SHIELD_TIME);
        m_kConstantCode.InsertCodeValue("NPCHELP_LEVEL_MAX"   , GAME.eCOMMON_CONSTANT.eCC_NPCHELP_LEVEL_MAX );
        m_kConstantCode.InsertCodeValue("NPCHELP_LEVEL_MIN"     , GAME.eCOMMON_CONSTANT.eCC_NPCHELP_LEVEL_MIN );
        m_kConstantCode.InsertCodeValue("NPCHELP_NUM"            , GAME.eCOMMON_CONSTANT.eCC_NPCHELP_NUM );
        m_kConstantCode.InsertCodeValue("MAX_HERO_WAREHOUSE"    , GAME.eCOMMON_CONSTANT.eCC_MAX_HERO_WAREHOUSE);
        m_kConstantCode.InsertCodeValue("FREE_HERO_WAREHOUSE"   , GAME.eCOMMON_CONSTANT.eCC_FREE_HERO_WAREHOUSE);
        m_kConstantCode.InsertCodeValue("JOIN_COUNT"            , GAME.eCOMMON_CONSTANT.eCC_JOIN_COUNT);
        m_kConstantCode.InsertCodeValue("SEASON_EVOLUTION_EXP_PENALTY", GAME.eCOMMON_CONSTANT.eCC_SEASON_EVOLUTION_EXP_PENALTY);
        m_kConstantCode.InsertCodeValue("RECOMMEND_LV"            , GAME.eCOMMON_CONSTANT.eCC_RECOMMEND_LV );
        m_kConstantCode.InsertCodeValue("RECOMMEND_LV_ACCEPT"     , GAME.eCOMMON_CONSTANT.eCC_RECOMMEND_LV_ACCEPT);
        m_kConstantCode.InsertCodeValue("ITEM_TRADE_LIMIT"        , GAME.eCOMMON_CONSTANT.eCC_ITEM_TRADE_LIMIT);
        m_kConstantCode.InsertCodeValue("SUPPORT_MAX"             , GAME.eCOMMON_CONSTANT.eCC_SUPPORT_MAX);
        m_kConstantCode.InsertCodeValue("FRIENDHELP_LIMIT"        , GAME.eCOMMON_CONSTANT.eCC_FRIENDHELP_LIMIT);
        m_kConstantCode.InsertCodeValue("REPLAY_MINE_AP"          , GAME.eCOMMON_CONSTANT.eCC_REPLAY_MINE_AP);
        m_kConstantCode.InsertCodeValue("REPLAY_PLUNDER_AP"       , GAME.eCOMMON_CONSTANT.eCC_REPLAY_PLUNDER_AP);
        m_kConstantCode.InsertCodeValue("FRIEND_SUPPORT_ITEM_1"   , GAME.eCOMMON_CONSTANT.eCC_FRIEND_SUPPORT_ITEM_1);
        m_kConstantCode.InsertCodeValue("FRIEND_SUPPORT_ITEM_2"   , GAME.eCOMMON_CONSTANT.eCC_FRIEND_SUPPORT_ITEM_2);
        m_kConstantCode.InsertCodeValue("BATTLE_REPEAT"           , GAME.eCOMMON_CONSTANT.eCC_BATTLE_REPEAT);
        m_kConstantCode.InsertCodeValue("BATTLE_REPEAT_LIMIT"     , GAME.eCOMMON_CONSTANT.eCC_BATTLE_REPEAT_LIMIT);
        m_kConstantCode.InsertCodeValue("TRADECOUNT"              , GAME.eCOMMON_CONSTANT.eCC_TRADECOUNT);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT1"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT1);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT2"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT2);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT3"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT3);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT4"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT4);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT5"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT5);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT6"      , GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT6);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_RANKLIMIT"   , GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_RANKLIMIT);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_DAILYLIMIT"  , GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_DAILYLIMIT);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_DELAYTIME"   , GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_DELAYTIME);
        m_kConstantCode.InsertCodeValue("PROTECT_TIME_BUY1"      , GAME.eCOMMON_CONSTANT.eCC_PROTECT_TIME_BUY1);
        m_kConstantCode.InsertCodeValue("PROTECT_TIME_BUY2"      , GAME.eCOMMON_CONSTANT.eCC_PROTECT_TIME_BUY2);
        m_kConstantCode.InsertCodeValue("PROTECT_TIME_PRICE1"    , GAME.eCOMMON_CONSTANT.eCC_PROTECT_TIME_PRICE1);
        m_kConstantCode.InsertCodeValue("PROTECT_TIME_PRICE2"    , GAME.eCOMMON_CONSTANT.eCC_PROTECT_TIME_PRICE2);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_LEVEL"       , GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_LEVEL);
        m_kConstantCode.InsertCodeValue("POINT_EXCHANGE_LIMIT"   , GAME.eCOMMON_CONSTANT.eCC_POINT_EXCHANGE_LIMIT);
        m_kConstantCode.InsertCodeValue("GET_ITEMPOINT_VALUE"    , GAME.eCOMMON_CONSTANT.eCC_GET_ITEMPOINT_VALUE);
        m_kConstantCode.InsertCodeValue("WINNING_STREAK1"        , GAME.eCOMMON_CONSTANT.eCC_WINNING_STREAK1);
        m_kConstantCode.InsertCodeValue("WINNING_STREAK2"        , GAME.eCOMMON_CONSTANT.eCC_WINNING_STREAK2);
        m_kConstantCode.InsertCodeValue("WILL_CHARGE_LIMIT_COUNT", GAME.eCOMMON_CONSTANT.eCC_WILL_CHARGE_LIMIT_COUNT);
        // Keys need not follow any grouping or alphabetical order. Their position in this list has
        // no effect on the slot a value lands in, since the slot comes from the member's integer
        // value.
        m_kConstantCode.InsertCodeValue("AWAKENING_ITEM_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_AWAKENING_ITEM_UNIQUE);
        m_kConstantCode.InsertCodeValue("BOUNTY_REQUIRE", GAME.eCOMMON_CONSTANT.eCC_BOUNTY_REQUIRE);
        m_kConstantCode.InsertCodeValue("BOUNTY_REQUIRE_RANK", GAME.eCOMMON_CONSTANT.eCC_BOUNTY_REQUIRE_RANK);
        m_kConstantCode.InsertCodeValue("AWAKENING_LIMIT_LEVEL", GAME.eCOMMON_CONSTANT.eCC_AWAKENING_LIMIT_LEVEL);
        m_kConstantCode.InsertCodeValue("CHATLIMIT_WARNNING", GAME.eCOMMON_CONSTANT.eCC_CHATLIMIT_WARNNING);
        m_kConstantCode.InsertCodeValue("CHATLIMIT_REACH", GAME.eCOMMON_CONSTANT.eCC_CHATLIMIT_REACH);
        m_kConstantCode.InsertCodeValue("CHATLIMIT_LEVEL", GAME.eCOMMON_CONSTANT.eCC_CHATLIMIT_LEVEL);
        m_kConstantCode.InsertCodeValue("CHATLIMIT_NUM", GAME.eCOMMON_CONSTANT.eCC_CHATLIMIT_NUM);
        m_kConstantCode.InsertCodeValue("CHATLIMIT_TIME", GAME.eCOMMON_CONSTANT.eCC_CHATLIMIT_TIME);
        m_kConstantCode.InsertCodeValue("BOUNTY_INVITE_LEVEL", GAME.eCOMMON_CONSTANT.eCC_BOUNTY_INVITE_LEVEL);
        m_kConstantCode.InsertCodeValue("COLOSSEUM_ENTRY", GAME.eCOMMON_CONSTANT.eCC_COLOSSEUM_ENTRY);
        m_kConstantCode.InsertCodeValue("VOUCHER_REFILL_TIME", GAME.eCOMMON_CONSTANT.eCC_VOUCHER_REFILL_TIME);
        m_kConstantCode.InsertCodeValue("FRIEND_MAIL_LIMIT", GAME.eCOMMON_CONSTANT.eCC_FRIEND_MAIL_LIMIT);
        m_kConstantCode.InsertCodeValue("DAILYGIFT_GROUPUNIQUE_WEEK", GAME.eCOMMON_CONSTANT.eCC_DAILYGIFT_GROUPUNIQUE_WEEK);
        m_kConstantCode.InsertCodeValue("DAILYGIFT_GROUPUNIQUE_HOUR", GAME.eCOMMON_CONSTANT.eCC_DAILYGIFT_GROUPUNIQUE_HOUR);
        m_kConstantCode.InsertCodeValue("VIP_EXP", GAME.eCOMMON_CONSTANT.eCC_VIP_EXP);
        m_kConstantCode.InsertCodeValue("BABEL_HARD_LEVEL", GAME.eCOMMON_CONSTANT.eCC_BABEL_HARD_LEVEL);
        m_kConstantCode.InsertCodeValue("CHARGE_ACTIVITY_MAX", GAME.eCOMMON_CONSTANT.eCC_CHARGE_ACTIVITY_MAX);
        m_kConstantCode.InsertCodeValue("EXTRACT_HEARTSCOUNT", GAME.eCOMMON_CONSTANT.eCC_EXTRACT_HEARTSCOUNT);
        m_kConstantCode.InsertCodeValue("EXTRACT_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_EXTRACT_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("ESSENCE_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_ESSENCE_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("ESSENCECOUNT_FORONE", GAME.eCOMMON_CONSTANT.eCC_ESSENCECOUNT_FORONE);
        m_kConstantCode.InsertCodeValue("ESSENCECOUNT_FORTEN", GAME.eCOMMON_CONSTANT.eCC_ESSENCECOUNT_FORTEN);
        m_kConstantCode.InsertCodeValue("BABEL_REPEAT", GAME.eCOMMON_CONSTANT.eCC_BABEL_REPEAT);
        m_kConstantCode.InsertCodeValue("LEGEND_TIME", GAME.eCOMMON_CONSTANT.eCC_LEGEND_TIME);
        m_kConstantCode.InsertCodeValue("CARD_MULTIPLE_OPEN", GAME.eCOMMON_CONSTANT.eCC_CARD_MULTIPLE_OPEN);
        m_kConstantCode.InsertCodeValue("TRANSCENDENCE_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_TRANSCENDENCE_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("FASTBATTLE_MAX", GAME.eCOMMON_CONSTANT.eCC_FASTBATTLE_MAX);
        m_kConstantCode.InsertCodeValue("MYTHRAID_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_MYTHRAID_UNIQUE);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_CHARGEMAX", GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_CHARGEMAX);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_CHARGETIME", GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_CHARGETIME);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_REALTIMERANK", GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_REALTIMERANK);
        m_kConstantCode.InsertCodeValue("LEGEND_ADVENT_HERO", GAME.eCOMMON_CONSTANT.eCC_LEGEND_ADVENT_HERO);
        m_kConstantCode.InsertCodeValue("ITEMSKILLREINFORCE_DOWN", GAME.eCOMMON_CONSTANT.eCC_ITEMSKILLREINFORCE_DOWN);
        // Keys are kept exactly as written, for example ITEMSKILLREINFORCE_DESTORY. Changing the
        // spelling of a key string means a table row carrying the old text no longer resolves to
        // this member, so the key and the table text must change together.
        m_kConstantCode.InsertCodeValue("ITEMSKILLREINFORCE_DESTORY", GAME.eCOMMON_CONSTANT.eCC_ITEMSKILLREINFORCE_DESTORY);
        m_kConstantCode.InsertCodeValue("ITEMSKILLREINFORCE_MAXLEVEL", GAME.eCOMMON_CONSTANT.eCC_ITEMSKILLREINFORCE_MAXLEVEL);
        m_kConstantCode.InsertCodeValue("ITEMREPAIR_LIMIT", GAME.eCOMMON_CONSTANT.eCC_ITEMREPAIR_LIMIT);
        m_kConstantCode.InsertCodeValue("MYTHRAID_LIMIT", GAME.eCOMMON_CONSTANT.eCC_MYTHRAID_LIMIT);
        m_kConstantCode.InsertCodeValue("TRANSCENDENCE_PLUSRATE", GAME.eCOMMON_CONSTANT.eCC_TRANSCENDENCE_PLUSRATE);
        m_kConstantCode.InsertCodeValue("INFIBATTLE_BLIND_MATCH_TIME", GAME.eCOMMON_CONSTANT.eCC_INFIBATTLE_BLIND_MATCH_TIME);
        m_kConstantCode.InsertCodeValue("COSTUME_PRICE_ITEM_UNIQUE_1", GAME.eCOMMON_CONSTANT.eCC_COSTUME_PRICE_ITEM_UNIQUE_1);
        m_kConstantCode.InsertCodeValue("COSTUME_PRICE_ITEM_UNIQUE_2", GAME.eCOMMON_CONSTANT.eCC_COSTUME_PRICE_ITEM_UNIQUE_2);
        m_kConstantCode.InsertCodeValue("TIMESHOP_REFRESH_TIME", GAME.eCOMMON_CONSTANT.eCC_TIMESHOP_REFRESH_TIME);
        m_kConstantCode.InsertCodeValue("TIMESHOP_REFRESH_FORBIDDEN_TIME", GAME.eCOMMON_CONSTANT.eCC_TIMESHOP_REFRESH_FORBIDDEN_TIME);
        m_kConstantCode.InsertCodeValue("TIMESHOP_MIN_SLOTCOUNT", GAME.eCOMMON_CONSTANT.eCC_TIMESHOP_MIN_SLOTCOUNT);
        m_kConstantCode.InsertCodeValue("FREE_TICKET_PREMINUM_TIME", GAME.eCOMMON_CONSTANT.eCC_FREE_TICKET_PREMINUM_TIME);
        m_kConstantCode.InsertCodeValue("FREE_TICKET_HEARTS_TIME", GAME.eCOMMON_CONSTANT.eCC_FREE_TICKET_HEARTS_TIME);
        m_kConstantCode.InsertCodeValue("ATTEND_RETURN_USER", GAME.eCOMMON_CONSTANT.eCC_ATTEND_RETURN_USER);
        m_kConstantCode.InsertCodeValue("DD_REPEAT_LIMIT", GAME.eCOMMON_CONSTANT.eCC_DD_REPEAT_LIMIT);
        m_kConstantCode.InsertCodeValue("DD_REPEAT_COST_PLUS", GAME.eCOMMON_CONSTANT.eCC_DD_REPEAT_COST_PLUS);
        m_kConstantCode.InsertCodeValue("DD_COUNT_BASE", GAME.eCOMMON_CONSTANT.eCC_DD_COUNT_BASE);
        m_kConstantCode.InsertCodeValue("TIMESHOP_TYPE_SLOTNUM", GAME.eCOMMON_CONSTANT.eCC_TIMESHOP_TYPE_SLOTNUM);
        m_kConstantCode.InsertCodeValue("HUNT_LIMITLEVEL", GAME.eCOMMON_CONSTANT.eCC_HUNT_LIMITLEVEL);
        m_kConstantCode.InsertCodeValue("DAILYDUNGEON_LIMITLEVEL", GAME.eCOMMON_CONSTANT.eCC_DAILYDUNGEON_LIMITLEVEL);
        m_kConstantCode.InsertCodeValue("NORMAL_ITEMSKILLREINFORCE_DOWN", GAME.eCOMMON_CONSTANT.eCC_NORMAL_ITEMSKILLREINFORCE_DOWN);
        m_kConstantCode.InsertCodeValue("NORMAL_ITEMSKILLREINFORCE_DESTORY", GAME.eCOMMON_CONSTANT.eCC_NORMAL_ITEMSKILLREINFORCE_DESTORY);
        m_kConstantCode.InsertCodeValue("NORMAL_ITEMSKILLREINFORCE_MAXLEVEL", GAME.eCOMMON_CONSTANT.eCC_NORMAL_ITEMSKILLREINFORCE_MAXLEVEL);
        m_kConstantCode.InsertCodeValue("MYTHSKILUP_REQUIRE_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_MYTHSKILUP_REQUIRE_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("MYTHEVOLUTION_TIME", GAME.eCOMMON_CONSTANT.eCC_MYTHEVOLUTION_TIME);
        m_kConstantCode.InsertCodeValue("MYTHSEASONTEXT", GAME.eCOMMON_CONSTANT.eCC_MYTHSEASONTEXT);
        m_kConstantCode.InsertCodeValue("LUCKYBOX_OPEN_COOLTIME", GAME.eCOMMON_CONSTANT.eCC_LUCKYBOX_OPEN_COOLTIME);
        m_kConstantCode.InsertCodeValue("LUCKYBOX_SHOW_TIME", GAME.eCOMMON_CONSTANT.eCC_LUCKYBOX_SHOW_TIME);
        m_kConstantCode.InsertCodeValue("EVENT_CHALLENGE_ITEM", GAME.eCOMMON_CONSTANT.eCC_EVENT_CHALLENGE_ITEM);
        m_kConstantCode.InsertCodeValue("MYTHEXTRACT_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_MYTHEXTRACT_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("CHAR_KNIGHTS_RELEASE_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_CHAR_KNIGHTS_RELEASE_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("CHAR_KNIGHTS_RELEASE_ITEMNUM", GAME.eCOMMON_CONSTANT.eCC_CHAR_KNIGHTS_RELEASE_ITEMNUM);
        m_kConstantCode.InsertCodeValue("ACHIEVEMENT_SKILLCLEAR_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_ACHIEVEMENT_SKILLCLEAR_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("ACHIEVEMENT_SKILLCLEAR_ITEMNUM", GAME.eCOMMON_CONSTANT.eCC_ACHIEVEMENT_SKILLCLEAR_ITEMNUM);
        m_kConstantCode.InsertCodeValue("ACHIEVEMENT_MAXLEVEL", GAME.eCOMMON_CONSTANT.eCC_ACHIEVEMENT_MAXLEVEL);
        m_kConstantCode.InsertCodeValue("BOUNTY_REPEAT_COST", GAME.eCOMMON_CONSTANT.eCC_BOUNTY_REPEAT_COST);
        m_kConstantCode.InsertCodeValue("BOUNTY_REPEAT", GAME.eCOMMON_CONSTANT.eCC_BOUNTY_REPEAT);
        m_kConstantCode.InsertCodeValue("SWEEPBATTLE_MAX", GAME.eCOMMON_CONSTANT.eCC_SWEEPBATTLE_MAX);
        m_kConstantCode.InsertCodeValue("SWEEPBATTLE_REPEAT_LIMIT", GAME.eCOMMON_CONSTANT.eCC_SWEEPBATTLE_REPEAT_LIMIT);
        m_kConstantCode.InsertCodeValue("SOLIDER_LIMITBREAK_MAX", GAME.eCOMMON_CONSTANT.eCC_SOLIDER_LIMITBREAK_MAX );
        m_kConstantCode.InsertCodeValue("SOLIDER_LIMITBREAK_SOLKIND", GAME.eCOMMON_CONSTANT.eCC_SOLIDER_LIMITBREAK_SOLKIND );
        m_kConstantCode.InsertCodeValue("ACTIVESKILL_UPGRADE_MAXLEVEL", GAME.eCOMMON_CONSTANT.eCC_ACTIVESKILL_UPGRADE_MAXLEVEL);
        m_kConstantCode.InsertCodeValue("ACTIVESKILL_UPGRADE_PASSIVE_MINLV", GAME.eCOMMON_CONSTANT.eCC_ACTIVESKILL_UPGRADE_PASSIVE_MINLV);
        m_kConstantCode.InsertCodeValue("PERIOD_ITEM_TIME", GAME.eCOMMON_CONSTANT.eCC_PERIOD_ITEM_TIME);
        m_kConstantCode.InsertCodeValue("LONG_PERIOD_ITEM_TIME", GAME.eCOMMON_CONSTANT.eCC_LONG_PERIOD_ITEM_TIME);
        m_kConstantCode.InsertCodeValue("SPECIALRECRUIT_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_SPECIALRECRUIT_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("SPECIALRECRUIT_COST", GAME.eCOMMON_CONSTANT.eCC_SPECIALRECRUIT_COST);
        m_kConstantCode.InsertCodeValue("SPECIALRECRUIT_TIME", GAME.eCOMMON_CONSTANT.eCC_SPECIALRECRUIT_TIME);
        m_kConstantCode.InsertCodeValue("SPECIALRECRUIT_NEEDCOUNT", GAME.eCOMMON_CONSTANT.eCC_SPECIALRECRUIT_NEEDCOUNT);
        m_kConstantCode.InsertCodeValue("PERIOD_ITEM_COUNT", GAME.eCOMMON_CONSTANT.eCC_PERIOD_ITEM_COUNT);
        m_kConstantCode.InsertCodeValue("ACTIEVE_REINFORCE_ONLY", GAME.eCOMMON_CONSTANT.eCC_ACTIEVE_REINFORCE_ONLY);
        m_kConstantCode.InsertCodeValue("CANNOTUSE_MYTHEVOLUTION_HERO1", GAME.eCOMMON_CONSTANT.eCC_CANNOTUSE_MYTHEVOLUTION_HERO1);
        m_kConstantCode.InsertCodeValue("CANNOTUSE_MYTHEVOLUTION_HERO2", GAME.eCOMMON_CONSTANT.eCC_CANNOTUSE_MYTHEVOLUTION_HERO2);
        m_kConstantCode.InsertCodeValue("CANNOTUSE_MYTHEVOLUTION_HERO3", GAME.eCOMMON_CONSTANT.eCC_CANNOTUSE_MYTHEVOLUTION_HERO3);
        m_kConstantCode.InsertCodeValue("CANNOTUSE_MYTHEVOLUTION_HERO4", GAME.eCOMMON_CONSTANT.eCC_CANNOTUSE_MYTHEVOLUTION_HERO4);
        m_kConstantCode.InsertCodeValue("CANNOTUSE_MYTHEVOLUTION_HERO5", GAME.eCOMMON_CONSTANT.eCC_CANNOTUSE_MYTHEVOLUTION_HERO5);
        m_kConstantCode.InsertCodeValue("JUMPING_CHARKIND", GAME.eCOMMON_CONSTANT.eCC_JUMPING_CHARKIND);
        m_kConstantCode.InsertCodeValue("GUESTID_LINK_REQUEST_LEVEL", GAME.eCOMMON_CONSTANT.eCC_GUESTID_LINK_REQUEST_LEVEL);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMUNIQUE_1", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMUNIQUE_1);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMNUM_DEFAULT_1", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMNUM_DEFAULT_1);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMNUM_ADDNUM_1", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMNUM_ADDNUM_1);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMUNIQUE_2", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMUNIQUE_2);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMNUM_DEFAULT_2", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMNUM_DEFAULT_2);
        m_kConstantCode.InsertCodeValue("ITEMSOCKET_NEEDITEMNUM_ADDNUM_2", GAME.eCOMMON_CONSTANT.eCC_ITEMSOCKET_NEEDITEMNUM_ADDNUM_2);
        m_kConstantCode.InsertCodeValue("BABEL_HIDDEN_POINT_ADD", GAME.eCOMMON_CONSTANT.eCC_BABEL_HIDDEN_POINT_ADD);
        m_kConstantCode.InsertCodeValue("BABEL_HIDDEN_POINT_MAX", GAME.eCOMMON_CONSTANT.eCC_BABEL_HIDDEN_POINT_MAX);
        m_kConstantCode.InsertCodeValue("DEMIGOD_KNIGHTS_STAT_RATE", GAME.eCOMMON_CONSTANT.eCC_DEMIGOD_KNIGHTS_STAT_RATE);
        m_kConstantCode.InsertCodeValue("BOXGACHA_DAILY_LIMIT", GAME.eCOMMON_CONSTANT.eCC_BOXGACHA_DAILY_LIMIT);
        m_kConstantCode.InsertCodeValue("LIMITBREAK_SOL", GAME.eCOMMON_CONSTANT.eCC_LIMITBREAK_SOL);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_ITEM_UNIQUE_1", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_ITEM_UNIQUE_1);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_ITEM_NUM_1", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_ITEM_NUM_1);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_ITEM_UNIQUE_2", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_ITEM_UNIQUE_2);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_ITEM_NUM_2", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_ITEM_NUM_2);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_ITEM_GOLD", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_ITEM_GOLD);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_PROTECT_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_PROTECT_UNIQUE);
        m_kConstantCode.InsertCodeValue("JEWELRY_SKILL_PROTECT_NUM", GAME.eCOMMON_CONSTANT.eCC_JEWELRY_SKILL_PROTECT_NUM);
        m_kConstantCode.InsertCodeValue("LEGEND_ADVENT_HERO_B", GAME.eCOMMON_CONSTANT.eCC_LEGEND_ADVENT_HERO_B);
        // Mixed-case keys such as Adventure_Repeat_Point_Recov sit beside upper-case ones like
        // ADVENTURE_REPEAT_HARD_STAR1 further down. Each is a distinct string registered exactly
        // as written.
        m_kConstantCode.InsertCodeValue("Adventure_Repeat_Point_Recov", GAME.eCOMMON_CONSTANT.eCC_Adventure_Repeat_Point_Recov);
        m_kConstantCode.InsertCodeValue("Adventure_Repeat_Point_RecovTime", GAME.eCOMMON_CONSTANT.eCC_Adventure_Repeat_Point_RecovTime);
        m_kConstantCode.InsertCodeValue("Adventure_Repeat_Star1", GAME.eCOMMON_CONSTANT.eCC_Adventure_Repeat_Star1);
        m_kConstantCode.InsertCodeValue("Adventure_Repeat_Star2", GAME.eCOMMON_CONSTANT.eCC_Adventure_Repeat_Star2);
        m_kConstantCode.InsertCodeValue("Adventure_Repeat_PointMAX", GAME.eCOMMON_CONSTANT.eCC_Adventure_Repeat_PointMAX);
        m_kConstantCode.InsertCodeValue("RINGSLOT_OPEN", GAME.eCOMMON_CONSTANT.eCC_RINGSLOT_OPEN);
        m_kConstantCode.InsertCodeValue("BATTLE_DROP_GOLD", GAME.eCOMMON_CONSTANT.eCC_BATTLE_DROP_GOLD);
        m_kConstantCode.InsertCodeValue("BATTLE_DROP_GOLD_UNIT", GAME.eCOMMON_CONSTANT.eCC_BATTLE_DROP_GOLD_UNIT);
        m_kConstantCode.InsertCodeValue("RINGSLOT_OPEN_NEC", GAME.eCOMMON_CONSTANT.eCC_RINGSLOT_OPEN_NEC);
        m_kConstantCode.InsertCodeValue("ADVENTURE_FRIEND", GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_FRIEND);
        // ITEMGACHA_1_ and ITEMGACHA_11_ keys differ only by the digit. Each UNIQUE and NUM key is
        // registered to its own member, so the four values are stored and read independently.
        m_kConstantCode.InsertCodeValue("ITEMGACHA_1_NEEDITEM_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_ITEMGACHA_1_NEEDITEM_UNIQUE);
        m_kConstantCode.InsertCodeValue("ITEMGACHA_1_NEEDITEM_NUM", GAME.eCOMMON_CONSTANT.eCC_ITEMGACHA_1_NEEDITEM_NUM);
        m_kConstantCode.InsertCodeValue("ITEMGACHA_11_NEEDITEM_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_ITEMGACHA_11_NEEDITEM_UNIQUE);
        m_kConstantCode.InsertCodeValue("ITEMGACHA_11_NEEDITEM_NUM", GAME.eCOMMON_CONSTANT.eCC_ITEMGACHA_11_NEEDITEM_NUM);
        m_kConstantCode.InsertCodeValue("ADVENTURE_HARD_PLAY", GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_HARD_PLAY);
        m_kConstantCode.InsertCodeValue("MISSION_GROUP_1", GAME.eCOMMON_CONSTANT.eCC_MISSION_GROUP_1);
        m_kConstantCode.InsertCodeValue("MISSION_GROUP_2", GAME.eCOMMON_CONSTANT.eCC_MISSION_GROUP_2);
        m_kConstantCode.InsertCodeValue("ADVENTURE_REPEAT_HARD_STAR1", GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_REPEAT_HARD_STAR1);
        m_kConstantCode.InsertCodeValue("ADVENTURE_REPEAT_HARD_STAR2", GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_REPEAT_HARD_STAR2);
        m_kConstantCode.InsertCodeValue("WEEKLY_MISSION_OPEN_UNIQUE", GAME.eCOMMON_CONSTANT.eCC_WEEKLY_MISSION_OPEN_UNIQUE);
        m_kConstantCode.InsertCodeValue("ARTIFACT_BONUS_RATE_1", GAME.eCOMMON_CONSTANT.eCC_ARTIFACT_BONUS_RATE_1);
        m_kConstantCode.InsertCodeValue("ARTIFACT_BONUS_RATE_2", GAME.eCOMMON_CONSTANT.eCC_ARTIFACT_BONUS_RATE_2);
        m_kConstantCode.InsertCodeValue("FREETICKET_ITEMGACHA_TIME", GAME.eCOMMON_CONSTANT.eCC_FREETICKET_ITEMGACHA_TIME);
        m_kConstantCode.InsertCodeValue("ITEM_SPECIALITEMGACHA_ITEMUNIQUE", GAME.eCOMMON_CONSTANT.eCC_ITEM_SPECIALITEMGACHA_ITEMUNIQUE);
        m_kConstantCode.InsertCodeValue("ITEM_SPECIALITEMGACHA_COST", GAME.eCOMMON_CONSTANT.eCC_ITEM_SPECIALITEMGACHA_COST);
        m_kConstantCode.InsertCodeValue("ITEM_SPECIALITEMGACHA_TIME", GAME.eCOMMON_CONSTANT.eCC_ITEM_SPECIALITEMGACHA_TIME);
        m_kConstantCode.InsertCodeValue("ITEM_SPECIALITEMGACHA_NEEDCOUNT", GAME.eCOMMON_CONSTANT.eCC_ITEM_SPECIALITEMGACHA_NEEDCOUNT);
        m_kConstantCode.InsertCodeValue("ADVENTURE_HIDDEN_POINT_ADD", GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_HIDDEN_POINT_ADD);
        m_kConstantCode.InsertCodeValue("IMMORTAL_ADVENT_HERO", GAME.eCOMMON_CONSTANT.eCC_IMMORTAL_ADVENT_HERO);
        // From here to the end the enum members carry no eCC_ prefix, so the key and the member
        // name are the same text, as with ARTIFACT_EVOLUTION_PROB.
        m_kConstantCode.InsertCodeValue("ARTIFACT_EVOLUTION_PROB", GAME.eCOMMON_CONSTANT.ARTIFACT_EVOLUTION_PROB);
        m_kConstantCode.InsertCodeValue("ARTIFACT_EVOLUTION_PROB_ADD", GAME.eCOMMON_CONSTANT.ARTIFACT_EVOLUTION_PROB_ADD);
        m_kConstantCode.InsertCodeValue("BABEL_BOUNTYHUNT_TUTORIAL_STAGE", GAME.eCOMMON_CONSTANT.BABEL_BOUNTYHUNT_TUTORIAL_STAGE);
        m_kConstantCode.InsertCodeValue("BABEL_BOUNTYHUNT_TUTORIAL_SUBSTAGE", GAME.eCOMMON_CONSTANT.BABEL_BOUNTYHUNT_TUTORIAL_SUBSTAGE);
        m_kConstantCode.InsertCodeValue("BABELABYSS_STARTLEVEL", GAME.eCOMMON_CONSTANT.BABELABYSS_STARTLEVEL);
        m_kConstantCode.InsertCodeValue("BATCH_LIMIT_SOL_KIND", GAME.eCOMMON_CONSTANT.BATCH_LIMIT_SOL_KIND);
        m_kConstantCode.InsertCodeValue("BATTLE_REWARD_MILEAGE", GAME.eCOMMON_CONSTANT.BATTLE_REWARD_MILEAGE);
        m_kConstantCode.InsertCodeValue("COMMON_CONSTANT_ITEM_MAX_COUNT", GAME.eCOMMON_CONSTANT.COMMON_CONSTANT_ITEM_MAX_COUNT);
        m_kConstantCode.InsertCodeValue("COMMON_CONSTANT_STORE_POINT_RATE_MAX", GAME.eCOMMON_CONSTANT.COMMON_CONSTANT_STORE_POINT_RATE_MAX);
        // This key and the next keep the eCOMMON_ prefix, matching the member names
        // eCOMMON_ITEM_MINLEVEL and eCOMMON_LEVELSET exactly. Table rows must carry that same
        // prefixed text to resolve.
        m_kConstantCode.InsertCodeValue("eCOMMON_ITEM_MINLEVEL", GAME.eCOMMON_CONSTANT.eCOMMON_ITEM_MINLEVEL);
        m_kConstantCode.InsertCodeValue("eCOMMON_LEVELSET", GAME.eCOMMON_CONSTANT.eCOMMON_LEVELSET);
        m_kConstantCode.InsertCodeValue("EXCHANGE_LIST_ROW", GAME.eCOMMON_CONSTANT.EXCHANGE_LIST_ROW);
        m_kConstantCode.InsertCodeValue("INFIMIN_CALCUL_POW", GAME.eCOMMON_CONSTANT.INFIMIN_CALCUL_POW);
        m_kConstantCode.InsertCodeValue("LIGHTNING_ASSAULT_USER_CHAR", GAME.eCOMMON_CONSTANT.LIGHTNING_ASSAULT_USER_CHAR);
        m_kConstantCode.InsertCodeValue("MAX_BABELSETTINGS_LEVEL", GAME.eCOMMON_CONSTANT.MAX_BABELSETTINGS_LEVEL);
        m_kConstantCode.InsertCodeValue("MILEAGE_UNIT_PRISESILVER", GAME.eCOMMON_CONSTANT.MILEAGE_UNIT_PRISESILVER);
        m_kConstantCode.InsertCodeValue("MIN_BATTLETOM_LEVEL", GAME.eCOMMON_CONSTANT.MIN_BATTLETOM_LEVEL);
        m_kConstantCode.InsertCodeValue("RECRUIT_SOL_GOLD", GAME.eCOMMON_CONSTANT.RECRUIT_SOL_GOLD);
        m_kConstantCode.InsertCodeValue("RECRUIT_SOL_HEART", GAME.eCOMMON_CONSTANT.RECRUIT_SOL_HEART);
        m_kConstantCode.InsertCodeValue("SPECIAL_SOLDIER_CLASS", GAME.eCOMMON_CONSTANT.SPECIAL_SOLDIER_CLASS);
        // Last registration in the list. A key added after it resolves by name, but its value is
        // only stored if the member's integer value also passes the range check in SetData.
        m_kConstantCode.InsertCodeValue("DIRECTION_TOOL_BABEL", GAME.eCOMMON_CONSTANT.DIRECTION_TOOL_BABEL);
    }
    /// <summary>
    /// Returns whatever NkValueParse.GetValue gives for the name. The result for a name that was
    /// never registered is decided by NkValueParse. ParseDataFromNDT passes this result straight to
    /// SetData, whose range check is the only filter this class applies.
    /// </summary>
    public GAME.eCOMMON_CONSTANT GetConstantCode( string strConstantConde )
    {
        // A thin pass-through kept public, so other code can resolve the same name strings the
        // table uses without touching the map directly.
        return m_kConstantCode.GetValue(strConstantConde);
    }

    /// <summary>
    /// Stores one value in the slot indexed by the enum's integer value. A later call with the same
    /// key overwrites the earlier value, so the last write wins.
    /// </summary>
    public void SetData( GAME.eCOMMON_CONSTANT eConst, int value )
    {
        // Accepts 0 through 258, the valid indices of the array. For example,
        // (eCOMMON_CONSTANT)259 or (eCOMMON_CONSTANT)(-1) fails this check and nothing is written.
        if((int)eConst < 0 || (int)eConst >= 259)
        {
            // Ignores the value without any error or log, and the slot keeps whatever it held
            // before.
            return;
        }
        // The int cast is the array index, so the enum's numeric values decide which slot a key
        // uses. The order of lines in SetConstantCode plays no part.
        m_CommonConstant[(int)eConst] = value;
    }

    /// <summary>
    /// Reads back a value stored by SetData, using the same integer-cast indexing.
    /// </summary>
    public int GetValue( GAME.eCOMMON_CONSTANT Const )
    {
        // Uses the same bounds as SetData, so any key that SetData would have dropped reads as 0
        // here.
        if((int)Const < 0 || (int)Const >= 259)
        {
            // 0 is also the answer for an out-of-range key, so callers cannot tell this case apart
            // from a stored 0.
            return 0;
        }
        // In-range slots that were never written still hold the array default of 0. This covers
        // every slot before the table is parsed, and any slot no parsed row resolved to.
        return m_CommonConstant[(int)Const];
    }

    /// <summary>
    /// Walks every row of the reader, turns the row's name into an enum key and writes the row's
    /// integer into the array. It returns true in every case, even for an empty reader or dropped
    /// rows, so the result carries no error signal. An empty reader leaves all slots at 0.
    /// </summary>
    public override bool ParseDataFromNDT( TsDataReader dr )
    {
        // Rows are handled in the reader's order, which matters only when the same name appears
        // more than once.
        foreach(TsDataReader.Row dataRow in dr)
        {
            // A new COMMON_CONSTANT is made for each row to hold that row's fields. Only its name
            // and value are carried into the array by the lines below.
            COMMON_CONSTANT StrategiaGameData = new COMMON_CONSTANT();
            // Must run before the two reads below, which use strConstant and m_nConstant of this
            // same object.
            StrategiaGameData.SetData(dataRow);
            // Resolves the row's name through the map built in the constructor and also records
            // the resulting key on the row object.
            StrategiaGameData.m_eConstant = GetConstantCode( StrategiaGameData.strConstant );

            // Two rows with the same name resolve to the same key, so the later row's value
            // replaces the earlier one. For example, rows (PROTECTTIME, 30) then (PROTECTTIME, 60)
            // leave GetValue(eCC_PROTECTTIME) at 60.
            SetData( StrategiaGameData.m_eConstant, StrategiaGameData.m_nConstant );

         }

        return true;
    }
}
