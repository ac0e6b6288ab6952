/*
 * Maps table name strings to E_BASETABLE_TYPE values, builds the NrTableBase object for a given
 * type, and keeps per-type lists of SEPERATE_NDT_LOAD entries. The singleton's constructor fills
 * the name map once. Callers then turn a name into a type with GetBaseTableType, or list every
 * name with GetBaseTableNames, and hand that type to Create_TableBase, which returns null when it
 * has no case for the type. The list half does not touch the name map: Add_SeperateNDTFileList
 * groups load entries by E_SEPERATE_NDT_TYPE, Sort_SepserateNDTFileList orders one group by each
 * entry's table type, and Get_SeperateNDTFileList returns the stored list itself. The two
 * Clear_SeperateNDTFileList overloads behave differently: one drops every group, the other empties
 * a single group but keeps its key.
 */
using System;
using System.Collections.Generic;
using static GameDefine;

/// <summary>
/// Runs as one shared instance reached through NrTSingleton&lt;BaseTableDefineManager&gt;, the same
/// pattern Create_TableBase uses for NrTextMgr. The private constructor stops code outside the
/// class from calling new on it. Both fields are instance state, so every caller of the singleton
/// sees the same name registrations and the same grouped load lists.
/// </summary>
public class BaseTableDefineManager : NrTSingleton<BaseTableDefineManager>
{
	/// <summary>
	/// Name-to-type lookup. Only Set_BaseTableCode fills it, during construction, and only
	/// GetBaseTableType and GetBaseTableNames read it. Nothing in this class removes or changes
	/// entries afterwards, so the set of known names stays fixed for the lifetime of the singleton.
	/// </summary>
	private NkValueParse<E_BASETABLE_TYPE> m_kBaseTableCode;

	/// <summary>
	/// Groups SEPERATE_NDT_LOAD entries by E_SEPERATE_NDT_TYPE. A key appears only after its first
	/// Add_SeperateNDTFileList call and disappears only through the parameterless
	/// Clear_SeperateNDTFileList; the per-type Clear empties the list but leaves the key.
	/// Get_SeperateNDTFileList hands out these list objects directly. A caller holding one
	/// therefore sees later Adds, Sorts and per-type Clears on that key. After the parameterless
	/// Clear, though, the held list keeps its old contents and later Adds go to a new list.
	/// </summary>
	private Dictionary<E_SEPERATE_NDT_TYPE, List<SEPERATE_NDT_LOAD>> m_dicSeperateNDTFile;

	/// <summary>
	/// The order of steps matters here. Both containers are created before Set_BaseTableCode runs,
	/// because that call inserts into m_kBaseTableCode and would throw a NullReferenceException if
	/// the field were still null. When the constructor returns, the name map is complete and the
	/// NDT dictionary is empty.
	/// </summary>
	private BaseTableDefineManager()
	{
		// Starts empty; Add_SeperateNDTFileList creates each group the first time its type is
		// used.
		this.m_dicSeperateNDTFile = new Dictionary<E_SEPERATE_NDT_TYPE, List<SEPERATE_NDT_LOAD>>();
		this.m_kBaseTableCode = new NkValueParse<E_BASETABLE_TYPE>();
		// Runs exactly once per instance, so the registrations below are never repeated for the
		// same map.
		this.Set_BaseTableCode();
	}

	/// <summary>
	/// Registers each table name string with the E_BASETABLE_TYPE that Create_TableBase switches
	/// on. The string is the key callers pass to GetBaseTableType, and the keys follow no single
	/// naming rule: some are upper case (WEAPONTYPE_INFO), some lower case (item_armor), some mixed
	/// (CharAniInfo), and several differ from their enum name entirely. To add a table, register
	/// its name here and add a matching case in Create_TableBase. How NkValueParse treats a
	/// repeated key or a difference in letter case is decided inside that class.
	/// </summary>
	private void Set_BaseTableCode()
	{
		// FONT_COLOR is the only non-text entry before the text block. Create_TableBase builds it
		// from CDefinePath.FONT_COLOR_PATH rather than from a path supplied by NrTextMgr.
		this.m_kBaseTableCode.InsertCodeValue("font_color", E_BASETABLE_TYPE.FONT_COLOR);
		// The text_ keys from here through text_mission each map to a TEXT_ type that
		// Create_TableBase turns into an NrTextTable_ForTsTxtMgr. The NrTextMgr slot is not always
		// named like the key: text_Preloading ends up on eTEXTMGR_MIN and text_Map on
		// eTEXTMGR_START.
		this.m_kBaseTableCode.InsertCodeValue("text_Preloading", E_BASETABLE_TYPE.TEXT_PRELOADINGTEXT);
		this.m_kBaseTableCode.InsertCodeValue("text_Map", E_BASETABLE_TYPE.TEXT_MAP);
		this.m_kBaseTableCode.InsertCodeValue("text_Item", E_BASETABLE_TYPE.TEXT_ITEM);
		this.m_kBaseTableCode.InsertCodeValue("text_ItemHelper", E_BASETABLE_TYPE.TEXT_ITEMHELPER);
		this.m_kBaseTableCode.InsertCodeValue("text_MessageBox", E_BASETABLE_TYPE.TEXT_MESSAGEBOX);
		this.m_kBaseTableCode.InsertCodeValue("text_Interface", E_BASETABLE_TYPE.TEXT_INTERFACE);
		this.m_kBaseTableCode.InsertCodeValue("text_CharInfo", E_BASETABLE_TYPE.TEXT_CHARINFO);
		this.m_kBaseTableCode.InsertCodeValue("text_Notify", E_BASETABLE_TYPE.TEXT_NOTIFY);
		this.m_kBaseTableCode.InsertCodeValue("text_ToolTip", E_BASETABLE_TYPE.TEXT_TOOLTIP);
		this.m_kBaseTableCode.InsertCodeValue("text_Quest_Code", E_BASETABLE_TYPE.TEXT_QUEST_CODE);
		this.m_kBaseTableCode.InsertCodeValue("text_TBS", E_BASETABLE_TYPE.TEXT_TBS);
		this.m_kBaseTableCode.InsertCodeValue("text_GameMaster", E_BASETABLE_TYPE.TEXT_GAMEMASTER);
		this.m_kBaseTableCode.InsertCodeValue("text_GameDrama", E_BASETABLE_TYPE.TEXT_GAMEDRAMA);
		this.m_kBaseTableCode.InsertCodeValue("text_Quest_Dialog", E_BASETABLE_TYPE.TEXT_QUEST_DIALOG);
		this.m_kBaseTableCode.InsertCodeValue("text_Quest_Title", E_BASETABLE_TYPE.TEXT_QUEST_TITLE);
		this.m_kBaseTableCode.InsertCodeValue("text_helper", E_BASETABLE_TYPE.TEXT_HELPER);
		// text_Eco_Talk (TEXT_ECO_TALK) and the later Eco_talk (ECO_TALK) are separate keys for
		// separate types. The first builds a text table; the second builds an NrTableEcoTalk from
		// CDefinePath.ECO_TALK_PATH.
		this.m_kBaseTableCode.InsertCodeValue("text_Eco_Talk", E_BASETABLE_TYPE.TEXT_ECO_TALK);
		this.m_kBaseTableCode.InsertCodeValue("text_Log", E_BASETABLE_TYPE.TEXT_LOG);
		this.m_kBaseTableCode.InsertCodeValue("text_minidrama", E_BASETABLE_TYPE.TEXT_MINIDRAMA);
		this.m_kBaseTableCode.InsertCodeValue("text_facebook", E_BASETABLE_TYPE.TEXT_FACEBOOK);
		this.m_kBaseTableCode.InsertCodeValue("text_Challenge", E_BASETABLE_TYPE.TEXT_CHALLENGE);
		this.m_kBaseTableCode.InsertCodeValue("text_Push", E_BASETABLE_TYPE.TEXT_PUSH);
		this.m_kBaseTableCode.InsertCodeValue("text_Caption", E_BASETABLE_TYPE.TEXT_CAPTION);
		this.m_kBaseTableCode.InsertCodeValue("text_Ost", E_BASETABLE_TYPE.TEXT_OST);
		this.m_kBaseTableCode.InsertCodeValue("text_shop", E_BASETABLE_TYPE.TEXT_SHOP);
		this.m_kBaseTableCode.InsertCodeValue("text_mission", E_BASETABLE_TYPE.TEXT_MISSION);
		// From here on the keys name data tables rather than text tables. COMMON_CONSTANT is
		// served by COMMON_CONSTANT_Manager.GetInstance() instead of a new object.
		this.m_kBaseTableCode.InsertCodeValue("common_constant", E_BASETABLE_TYPE.COMMON_CONSTANT);
		// WEAPONTYPE_INFO resolves to WEAPON_TYPE, and ITEMTYPE_INFO further down resolves to
		// ITEM_TYPE: the _INFO suffix is part of the key but not of the enum name.
		this.m_kBaseTableCode.InsertCodeValue("WEAPONTYPE_INFO", E_BASETABLE_TYPE.WEAPON_TYPE);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_ATTACKINFO", E_BASETABLE_TYPE.CHARKIND_ATTACKINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_CLASSINFO", E_BASETABLE_TYPE.CHARKIND_CLASSINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_INFO", E_BASETABLE_TYPE.CHARKIND_INFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_MONSTERINFO", E_BASETABLE_TYPE.CHARKIND_MONSTERINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_MONSTATINFO", E_BASETABLE_TYPE.CHARKIND_MONSTATINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_NPCINFO", E_BASETABLE_TYPE.CHARKIND_NPCINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_STATINFO", E_BASETABLE_TYPE.CHARKIND_STATINFO);
		// A lower-case key in the middle of upper-case CHARKIND_ keys; a lookup string has to
		// match the spelling registered here.
		this.m_kBaseTableCode.InsertCodeValue("charkind_solgradeinfo", E_BASETABLE_TYPE.CHARKIND_SOLGRADEINFO);
		// CharAniInfo resolves to CHARKIND_ANIINFO, so searching the keys for the enum name will
		// not find this entry.
		this.m_kBaseTableCode.InsertCodeValue("CharAniInfo", E_BASETABLE_TYPE.CHARKIND_ANIINFO);
		this.m_kBaseTableCode.InsertCodeValue("NPC_AUTOMOVE", E_BASETABLE_TYPE.NPC_AUTOMOVE);
		this.m_kBaseTableCode.InsertCodeValue("ITEMTYPE_INFO", E_BASETABLE_TYPE.ITEM_TYPE);
		// raid_info resolves to MYTHRADE_INFO, built as NrTableMythRaidInfo. The
		// raid_clear_reward, raid_rank_reward and raid_guardianangel keys further down resolve to
		// MYTHRAID_ and MYTHRID_ members, each spelled exactly as the enum declares it.
		this.m_kBaseTableCode.InsertCodeValue("raid_info", E_BASETABLE_TYPE.MYTHRADE_INFO);
		this.m_kBaseTableCode.InsertCodeValue("item_accessory", E_BASETABLE_TYPE.ITEM_ACCESSORY);
		this.m_kBaseTableCode.InsertCodeValue("item_armor", E_BASETABLE_TYPE.ITEM_ARMOR);
		this.m_kBaseTableCode.InsertCodeValue("item_box", E_BASETABLE_TYPE.ITEM_BOX);
		this.m_kBaseTableCode.InsertCodeValue("item_material", E_BASETABLE_TYPE.ITEM_MATERIAL);
		this.m_kBaseTableCode.InsertCodeValue("item_quest", E_BASETABLE_TYPE.ITEM_QUEST);
		this.m_kBaseTableCode.InsertCodeValue("item_secondequip", E_BASETABLE_TYPE.ITEM_SECOND_EUQIP);
		this.m_kBaseTableCode.InsertCodeValue("item_supplies", E_BASETABLE_TYPE.ITEM_SUPPLIES);
		this.m_kBaseTableCode.InsertCodeValue("item_ticket", E_BASETABLE_TYPE.ITEM_TICKET);
		this.m_kBaseTableCode.InsertCodeValue("item_weapon", E_BASETABLE_TYPE.ITEM_WEAPON);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_REDUCE", E_BASETABLE_TYPE.ITEM_REDUCE);
		this.m_kBaseTableCode.InsertCodeValue("group_sol_ticket", E_BASETABLE_TYPE.GROUP_SOL_TICKET);
		this.m_kBaseTableCode.InsertCodeValue("item_compose", E_BASETABLE_TYPE.ITEM_COMPOSE);
		this.m_kBaseTableCode.InsertCodeValue("item_rank", E_BASETABLE_TYPE.ITEM_RANK);
		this.m_kBaseTableCode.InsertCodeValue("item_boxgroup", E_BASETABLE_TYPE.ITEM_BOX_GROUP);
		this.m_kBaseTableCode.InsertCodeValue("GATE_INFO", E_BASETABLE_TYPE.GATE_INFO);
		this.m_kBaseTableCode.InsertCodeValue("WORLDMAP_INFO", E_BASETABLE_TYPE.WORLDMAP_INFO);
		this.m_kBaseTableCode.InsertCodeValue("LOCALMAP_INFO", E_BASETABLE_TYPE.LOCALMAP_INFO);
		this.m_kBaseTableCode.InsertCodeValue("MAP_INFO", E_BASETABLE_TYPE.MAP_INFO);
		this.m_kBaseTableCode.InsertCodeValue("MAP_UNIT", E_BASETABLE_TYPE.MAP_UNIT);
		// Eco and Eco_talk are distinct keys, and Create_TableBase gives each its own CDefinePath
		// constant.
		this.m_kBaseTableCode.InsertCodeValue("Eco", E_BASETABLE_TYPE.ECO);
		this.m_kBaseTableCode.InsertCodeValue("Eco_talk", E_BASETABLE_TYPE.ECO_TALK);
		// BATTLEMAPINFO, BattlePos and battle_grid_data resolve to types that Create_TableBase
		// fetches from manager GetInstance() calls rather than creating with new.
		this.m_kBaseTableCode.InsertCodeValue("BATTLEMAPINFO", E_BASETABLE_TYPE.BATTLE_MAP);
		this.m_kBaseTableCode.InsertCodeValue("BattlePos", E_BASETABLE_TYPE.BATTLE_POS);
		this.m_kBaseTableCode.InsertCodeValue("battle_grid_data", E_BASETABLE_TYPE.BATTLE_GRID_DATA);
		// Challenge resolves to CAHLLENGE, the enum member's own spelling; code that switches on
		// this type has to use that member name.
		this.m_kBaseTableCode.InsertCodeValue("Challenge", E_BASETABLE_TYPE.CAHLLENGE);
		// The exchange keys from pointexchange through WeddingExchange each resolve to a table
		// built with its own CDefinePath path constant.
		this.m_kBaseTableCode.InsertCodeValue("pointexchange", E_BASETABLE_TYPE.POINT);
		this.m_kBaseTableCode.InsertCodeValue("jewelryexchange", E_BASETABLE_TYPE.JEWELRY_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("ticketexchange", E_BASETABLE_TYPE.TICKET);
		this.m_kBaseTableCode.InsertCodeValue("pointexchangelimit", E_BASETABLE_TYPE.POINT_LIMIT);
		this.m_kBaseTableCode.InsertCodeValue("mythicexchange", E_BASETABLE_TYPE.MYTHICSOL);
		this.m_kBaseTableCode.InsertCodeValue("GuildWar_Exchange", E_BASETABLE_TYPE.GUILDWAR_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("EventExchange", E_BASETABLE_TYPE.EVENT_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("WeddingExchange", E_BASETABLE_TYPE.WEDDING_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("Exploration_Info", E_BASETABLE_TYPE.EXPLORATION);
		this.m_kBaseTableCode.InsertCodeValue("reservedword", E_BASETABLE_TYPE.RESERVEDWORD);
		// The quest keys here map to tables built with CDefinePath paths. For example, Quest
		// resolves to QUEST_COMMMON and builds NrTableQuestCommon(CDefinePath.QUEST_COMMON_PATH).
		this.m_kBaseTableCode.InsertCodeValue("ClientNPC_Info", E_BASETABLE_TYPE.QUEST_CLIENTNPC);
		this.m_kBaseTableCode.InsertCodeValue("Quest", E_BASETABLE_TYPE.QUEST_COMMMON);
		this.m_kBaseTableCode.InsertCodeValue("Quest_Reward", E_BASETABLE_TYPE.QUEST_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("QuestGroup", E_BASETABLE_TYPE.QUEST_GROUP);
		this.m_kBaseTableCode.InsertCodeValue("quest_drop_items", E_BASETABLE_TYPE.QUEST_DROP_ITEM);
		this.m_kBaseTableCode.InsertCodeValue("Auto_Quest", E_BASETABLE_TYPE.QUEST_AUTOQUEST);
		this.m_kBaseTableCode.InsertCodeValue("GameGuide", E_BASETABLE_TYPE.GAME_GUIDE);
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Info", E_BASETABLE_TYPE.ADVENTURE);
		this.m_kBaseTableCode.InsertCodeValue("recommend_reward", E_BASETABLE_TYPE.RECOMMAND_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("Supporter_reward", E_BASETABLE_TYPE.SUPPORTER_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("dailygift", E_BASETABLE_TYPE.DAILY_GIFT);
		this.m_kBaseTableCode.InsertCodeValue("attendance", E_BASETABLE_TYPE.ATTENDENCE);
		this.m_kBaseTableCode.InsertCodeValue("event_attendance", E_BASETABLE_TYPE.EVENT_ATTENDENCE);
		this.m_kBaseTableCode.InsertCodeValue("sol_extract_rate", E_BASETABLE_TYPE.SOLEXTRACT_RATE);
		// CHARKIND_SOLDIERINFO resolves to CHARKIND_GUIDEINFO, whose table is
		// NrTableCharKindGuideInfo; the key and the enum name do not match.
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_SOLDIERINFO", E_BASETABLE_TYPE.CHARKIND_GUIDEINFO);
		this.m_kBaseTableCode.InsertCodeValue("CHARKIND_LEGENDINFO", E_BASETABLE_TYPE.CHARKIND_LEGENDINFO);
		this.m_kBaseTableCode.InsertCodeValue("SolGuide", E_BASETABLE_TYPE.SOLGUIDE);
		this.m_kBaseTableCode.InsertCodeValue("GMHelp_Info", E_BASETABLE_TYPE.GMHELP);
		this.m_kBaseTableCode.InsertCodeValue("transcendence_cost", E_BASETABLE_TYPE.TRANSCENDENCE_COST);
		this.m_kBaseTableCode.InsertCodeValue("transcendence_rate", E_BASETABLE_TYPE.TRANSCEDENCE_RATE);
		this.m_kBaseTableCode.InsertCodeValue("transcendence_sol", E_BASETABLE_TYPE.TRANSCEDENCE_SOL);
		this.m_kBaseTableCode.InsertCodeValue("transcendence_failreward", E_BASETABLE_TYPE.TRANSCEDENCE_FAILREWARD);
		// HERO_WAREHOUSE resolves to SOLWAREHOUSE_INFO, which is built as
		// NrTable_SolWarehouseInfo.
		this.m_kBaseTableCode.InsertCodeValue("HERO_WAREHOUSE", E_BASETABLE_TYPE.SOLWAREHOUSE_INFO);
		this.m_kBaseTableCode.InsertCodeValue("char_spend", E_BASETABLE_TYPE.CHAR_SPEND);
		this.m_kBaseTableCode.InsertCodeValue("Reincarnation_Info", E_BASETABLE_TYPE.REINCARNATION_INFO);
		this.m_kBaseTableCode.InsertCodeValue("Evolution_Panalty", E_BASETABLE_TYPE.EVOLUTION_EXP_PENALTY);
		this.m_kBaseTableCode.InsertCodeValue("Bounty_Info", E_BASETABLE_TYPE.BOUNTY_INFO);
		this.m_kBaseTableCode.InsertCodeValue("BountyEco", E_BASETABLE_TYPE.BOUNTY_ECO);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_info", E_BASETABLE_TYPE.AGIT_INFO);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_NPC_needgold", E_BASETABLE_TYPE.AGIT_NPC_NEEDGOLD);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_NPC", E_BASETABLE_TYPE.AGIT_NPC);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_collection", E_BASETABLE_TYPE.AGIT_COLLECTION);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_collectionReset", E_BASETABLE_TYPE.AGIT_COLLECTION_RESET);
		this.m_kBaseTableCode.InsertCodeValue("guild_agit_production", E_BASETABLE_TYPE.AGIT_PRODUCTION);
		this.m_kBaseTableCode.InsertCodeValue("guildwar_reward", E_BASETABLE_TYPE.GUILDWAR_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("levelupguide", E_BASETABLE_TYPE.LEVELUP_GUIDE);
		this.m_kBaseTableCode.InsertCodeValue("raid_clear_reward", E_BASETABLE_TYPE.MYTHRAID_CLEAR_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("raid_rank_reward", E_BASETABLE_TYPE.MYTHRAID_RANK_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("raid_guardianangel", E_BASETABLE_TYPE.MYTHRID_GUARDIAN_ANGEL);
		this.m_kBaseTableCode.InsertCodeValue("auto_sell_table", E_BASETABLE_TYPE.AUTOSELL);
		this.m_kBaseTableCode.InsertCodeValue("EFFECT_INFO", E_BASETABLE_TYPE.EFFECT_INFO);
		this.m_kBaseTableCode.InsertCodeValue("BULLET_INFO", E_BASETABLE_TYPE.BULLET_INFO);
		this.m_kBaseTableCode.InsertCodeValue("CameraSettings", E_BASETABLE_TYPE.CAMERA_SETTINGS);
		this.m_kBaseTableCode.InsertCodeValue("level_exp", E_BASETABLE_TYPE.LEVEL_EXP);
		this.m_kBaseTableCode.InsertCodeValue("GUILD_EXP", E_BASETABLE_TYPE.GUILD_EXP);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_Base", E_BASETABLE_TYPE.BATTLESKILL_BASE);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_DetailInclude", E_BASETABLE_TYPE.BATTLESKILL_DETAILINCLUDE);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_Detail", E_BASETABLE_TYPE.BATTLESKILL_DETAIL);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_TrainingInclude", E_BASETABLE_TYPE.BATTLESKILL_TRAININGINCLUDE);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_Training", E_BASETABLE_TYPE.BATTLESKILL_TRAINING);
		this.m_kBaseTableCode.InsertCodeValue("BattleSkill_Icon", E_BASETABLE_TYPE.BATTLESKILL_ICON);
		this.m_kBaseTableCode.InsertCodeValue("MythSkill_Training", E_BASETABLE_TYPE.MYTHSKILL_TRANING);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_REFORGE", E_BASETABLE_TYPE.ITEM_REFORGE);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_SKILL_REINFORCE", E_BASETABLE_TYPE.ITEM_SKILLREINFORCE);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_ACTIVESKILLREINFORCE", E_BASETABLE_TYPE.ITEM_ACTIVESKILLREINFORCE);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_SELL", E_BASETABLE_TYPE.ITEM_SELL);
		// Special_Reward and Special_Reward_Babel are unrelated keys as far as the map is
		// concerned. The longer one resolves to its own type, BATTLE_BABEL_SREWARD, and is not
		// treated as a variant of the shorter one.
		this.m_kBaseTableCode.InsertCodeValue("Special_Reward", E_BASETABLE_TYPE.BATTLE_SREWARD);
		this.m_kBaseTableCode.InsertCodeValue("Special_Reward_Babel", E_BASETABLE_TYPE.BATTLE_BABEL_SREWARD);
		this.m_kBaseTableCode.InsertCodeValue("battle_constant", E_BASETABLE_TYPE.BATTLE_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("EMOTICON_INFO", E_BASETABLE_TYPE.BATTLE_EMOTICON);
		this.m_kBaseTableCode.InsertCodeValue("colosseum_constant", E_BASETABLE_TYPE.COLOSSEUM_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("Colosseum_ChallengeInfo", E_BASETABLE_TYPE.COLOSSEUM_CHALLENGE);
		this.m_kBaseTableCode.InsertCodeValue("INDUN_INFO", E_BASETABLE_TYPE.INDUN_INFO);
		this.m_kBaseTableCode.InsertCodeValue("eventtriggerinfo", E_BASETABLE_TYPE.EVENTTRIGGER);
		this.m_kBaseTableCode.InsertCodeValue("FRIEND_RECOMMEND", E_BASETABLE_TYPE.FRIEND_INVITEPERSON);
		// Feed resolves to FACEBOOK_FEED, and EventInfo a few lines below resolves to
		// BURNNING_EVENT. For mismatched pairs like these, search by key and by enum name
		// separately.
		this.m_kBaseTableCode.InsertCodeValue("Feed", E_BASETABLE_TYPE.FACEBOOK_FEED);
		this.m_kBaseTableCode.InsertCodeValue("ComposeExpTable", E_BASETABLE_TYPE.COMPOSE_EXP);
		this.m_kBaseTableCode.InsertCodeValue("PlunderSupportGold", E_BASETABLE_TYPE.PLUNDER_SUPPORT_GOLD);
		this.m_kBaseTableCode.InsertCodeValue("Plunder_ObjectInfo", E_BASETABLE_TYPE.PLUNDER_OBJECT_INFO);
		this.m_kBaseTableCode.InsertCodeValue("EventInfo", E_BASETABLE_TYPE.BURNNING_EVENT);
		this.m_kBaseTableCode.InsertCodeValue("Colosseum_Rank_Reward", E_BASETABLE_TYPE.COLOSSEUM_RANKREWARD);
		this.m_kBaseTableCode.InsertCodeValue("Colosseum_GradeInfo", E_BASETABLE_TYPE.COLOSSEUM_GRADEINFO);
		this.m_kBaseTableCode.InsertCodeValue("Evolution_EXP", E_BASETABLE_TYPE.SOLDIER_EVOLUTIOIN_EXP);
		this.m_kBaseTableCode.InsertCodeValue("Ticket_Info", E_BASETABLE_TYPE.SOLDIER_TICKET_INFO);
		this.m_kBaseTableCode.InsertCodeValue("BabelTower_Info", E_BASETABLE_TYPE.BABELTOWER);
		this.m_kBaseTableCode.InsertCodeValue("GuildBoss_Info", E_BASETABLE_TYPE.BABELGUILDBOSS);
		this.m_kBaseTableCode.InsertCodeValue("BabelAbyss_Info", E_BASETABLE_TYPE.BABELABYSS_INFO);
		this.m_kBaseTableCode.InsertCodeValue("BabelAbyss_Reward", E_BASETABLE_TYPE.BABELABYSS_REWARD);
		// item_Shop resolves to ITEMMALL_ITEM; the separate popup_shop key further down resolves
		// to ITEMMALL_POPUPSHOP.
		this.m_kBaseTableCode.InsertCodeValue("item_Shop", E_BASETABLE_TYPE.ITEMMALL_ITEM);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_SKILL", E_BASETABLE_TYPE.ITEMSKILL_INFO);
		this.m_kBaseTableCode.InsertCodeValue("mine_constant", E_BASETABLE_TYPE.MINE_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("mine_data", E_BASETABLE_TYPE.MINE_DATA);
		this.m_kBaseTableCode.InsertCodeValue("minecreate_data", E_BASETABLE_TYPE.MINE_CREATE);
		this.m_kBaseTableCode.InsertCodeValue("Daily_Dungeon", E_BASETABLE_TYPE.EVENT_DAILYDUNGEON);
		this.m_kBaseTableCode.InsertCodeValue("Friend_limit", E_BASETABLE_TYPE.FRIENDCOUNT_LIMIT);
		this.m_kBaseTableCode.InsertCodeValue("expedition_data", E_BASETABLE_TYPE.BASE_EXPEDITION);
		this.m_kBaseTableCode.InsertCodeValue("expedition_create_data", E_BASETABLE_TYPE.BASE_EXPEDITION_CREATE);
		this.m_kBaseTableCode.InsertCodeValue("expedition_constant", E_BASETABLE_TYPE.EXPEDITION_CONSTANT);
		// gamewebcallurldata resolves to GAMEWEBCALL_URLINFO. Create_TableBase builds that as
		// TableData_GameWebCallURLInfo with no path argument.
		this.m_kBaseTableCode.InsertCodeValue("gamewebcallurldata", E_BASETABLE_TYPE.GAMEWEBCALL_URLINFO);
		this.m_kBaseTableCode.InsertCodeValue("guild_constant", E_BASETABLE_TYPE.NEWGUILD_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("guild_contribution_exp", E_BASETABLE_TYPE.NEWGUILD_CONTIBUTE_EXP);
		this.m_kBaseTableCode.InsertCodeValue("gamehelplist", E_BASETABLE_TYPE.GAME_HELP);
		this.m_kBaseTableCode.InsertCodeValue("achivement_google", E_BASETABLE_TYPE.ACHIVEMENT_GOOGLE);
		this.m_kBaseTableCode.InsertCodeValue("set_item_info", E_BASETABLE_TYPE.SETITEM);
		this.m_kBaseTableCode.InsertCodeValue("sol_combination_skill", E_BASETABLE_TYPE.SOLCOMBINATION_SKILL);
		this.m_kBaseTableCode.InsertCodeValue("item_break", E_BASETABLE_TYPE.ITEM_BREAK);
		this.m_kBaseTableCode.InsertCodeValue("rate_openurl", E_BASETABLE_TYPE.RATE_OPENURL);
		this.m_kBaseTableCode.InsertCodeValue("vip_sub", E_BASETABLE_TYPE.VIP_SUB);
		this.m_kBaseTableCode.InsertCodeValue("china_vip_sub", E_BASETABLE_TYPE.CHINA_VIP_SUB);
		this.m_kBaseTableCode.InsertCodeValue("costume_info", E_BASETABLE_TYPE.CHAR_COSTUME);
		this.m_kBaseTableCode.InsertCodeValue("popup_shop", E_BASETABLE_TYPE.ITEMMALL_POPUPSHOP);
		this.m_kBaseTableCode.InsertCodeValue("item_timeshop", E_BASETABLE_TYPE.TIMESHOP);
		this.m_kBaseTableCode.InsertCodeValue("item_timeshop_refresh", E_BASETABLE_TYPE.TIMESHOP_REFRESH);
		this.m_kBaseTableCode.InsertCodeValue("make_rank", E_BASETABLE_TYPE.ITEM_MAKERANK);
		this.m_kBaseTableCode.InsertCodeValue("macro", E_BASETABLE_TYPE.MACRO);
		this.m_kBaseTableCode.InsertCodeValue("ITEM_EVOLUTION", E_BASETABLE_TYPE.ITEM_EVOLUTION);
		this.m_kBaseTableCode.InsertCodeValue("EXCHANGE_EVOLUTION", E_BASETABLE_TYPE.EXCHANGE_EVOLUTION);
		this.m_kBaseTableCode.InsertCodeValue("NewExploration_info", E_BASETABLE_TYPE.NEWEXPLORATION_INFO);
		this.m_kBaseTableCode.InsertCodeValue("NewExploration_special_reward", E_BASETABLE_TYPE.NEWEXPLORATION_SREWARD);
		this.m_kBaseTableCode.InsertCodeValue("NewExploration_treasureBox", E_BASETABLE_TYPE.NEWEXPLORATION_TREASURE);
		this.m_kBaseTableCode.InsertCodeValue("NewExploration_reset_Info", E_BASETABLE_TYPE.NEWEXPLORAION_RESETINFO);
		this.m_kBaseTableCode.InsertCodeValue("NewExploration_Rank_reward", E_BASETABLE_TYPE.NEWEXPLORATION_RANK_REWAR);
		this.m_kBaseTableCode.InsertCodeValue("myth_evolution_spend", E_BASETABLE_TYPE.MYTH_EVOLUTION);
		this.m_kBaseTableCode.InsertCodeValue("movieurl", E_BASETABLE_TYPE.MOVIE_URL);
		// treasure_talk resolves to TREATUREBOX_URL, which is built as NrTreasureBox_Table from
		// CDefinePath.TREASUREBOX_URL.
		this.m_kBaseTableCode.InsertCodeValue("treasure_talk", E_BASETABLE_TYPE.TREATUREBOX_URL);
		this.m_kBaseTableCode.InsertCodeValue("select_sol_ticket", E_BASETABLE_TYPE.SELECT_SOLTICKET);
		this.m_kBaseTableCode.InsertCodeValue("char_knights_slot", E_BASETABLE_TYPE.CHARKNIGHT_SLOT);
		this.m_kBaseTableCode.InsertCodeValue("char_knights_unity", E_BASETABLE_TYPE.CHARKNIGHT_UNITY);
		this.m_kBaseTableCode.InsertCodeValue("char_knights_base", E_BASETABLE_TYPE.CHARKNIGHT_BASE);
		this.m_kBaseTableCode.InsertCodeValue("char_knights_per", E_BASETABLE_TYPE.CHARKNIGHT_PER);
		this.m_kBaseTableCode.InsertCodeValue("achievement_level", E_BASETABLE_TYPE.PLAYERACHIVEMENT_LEVEL);
		this.m_kBaseTableCode.InsertCodeValue("achievement_limit", E_BASETABLE_TYPE.PLAYERACHIVEMENT_LIMIT);
		this.m_kBaseTableCode.InsertCodeValue("achievement_playerskill_info", E_BASETABLE_TYPE.PLAYERACHIVEMENT_SKILLINFO);
		this.m_kBaseTableCode.InsertCodeValue("playerskill_base", E_BASETABLE_TYPE.PLAYERSKILL_BASE);
		this.m_kBaseTableCode.InsertCodeValue("playerskill_detailinclude", E_BASETABLE_TYPE.PLAYERSKILL_DETAILINCLUDE);
		this.m_kBaseTableCode.InsertCodeValue("playerskill_detail", E_BASETABLE_TYPE.PLAYERSKILL_DETAIL);
		this.m_kBaseTableCode.InsertCodeValue("playerskill_training", E_BASETABLE_TYPE.PLAYERSKILL_TRAINING);
		// KINGSWAR_CONSTANT resolves to KNIGSWAR_CONSTANT, spelled as the enum declares it, while
		// the other kingswar_ keys resolve to KINGSWAR_ members. Note also that
		// kingswar_title_data resolves to KINGSWAR_APPOINTRANK and kingswar_present to
		// KINGSWAR_AWARD.
		this.m_kBaseTableCode.InsertCodeValue("KINGSWAR_CONSTANT", E_BASETABLE_TYPE.KNIGSWAR_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_grade_data", E_BASETABLE_TYPE.KINGSWAR_GRADE);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_link_data", E_BASETABLE_TYPE.KINGSWAR_LINK);
		this.m_kBaseTableCode.InsertCodeValue("kingswardetail_data", E_BASETABLE_TYPE.KINGSWAR_DETAIL);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_title_data", E_BASETABLE_TYPE.KINGSWAR_APPOINTRANK);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_potion_data", E_BASETABLE_TYPE.KINGSWAR_POTION);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_kingbuff_data", E_BASETABLE_TYPE.KINGSWAR_KINGBUFF);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_present", E_BASETABLE_TYPE.KINGSWAR_AWARD);
		this.m_kBaseTableCode.InsertCodeValue("kingswar_buff_base", E_BASETABLE_TYPE.KINGSWAR_BUFF);
		this.m_kBaseTableCode.InsertCodeValue("wings_info", E_BASETABLE_TYPE.CHAR_FLY);
		this.m_kBaseTableCode.InsertCodeValue("fbinvite_reward", E_BASETABLE_TYPE.FACEBOOK_INVITEREWARD);
		this.m_kBaseTableCode.InsertCodeValue("event_dungeon", E_BASETABLE_TYPE.EVENT_DUNGEON);
		// batch_constant resolves to SOLDIERGRID_SAVEINFO, built as SoldierGridSaveInfo; neither
		// name points to the other.
		this.m_kBaseTableCode.InsertCodeValue("batch_constant", E_BASETABLE_TYPE.SOLDIERGRID_SAVEINFO);
		this.m_kBaseTableCode.InsertCodeValue("sol_limitbreak", E_BASETABLE_TYPE.SOL_LIMIT_BREAK);
		this.m_kBaseTableCode.InsertCodeValue("arena_constant", E_BASETABLE_TYPE.ARENA_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("arena_rank", E_BASETABLE_TYPE.ARENA_RANK);
		this.m_kBaseTableCode.InsertCodeValue("arena_point", E_BASETABLE_TYPE.ARENA_POINT);
		this.m_kBaseTableCode.InsertCodeValue("SKIPQUEST", E_BASETABLE_TYPE.SKIPQUEST);
		this.m_kBaseTableCode.InsertCodeValue("specialrecruit_control", E_BASETABLE_TYPE.SPECIALRECRUIT);
		this.m_kBaseTableCode.InsertCodeValue("new_colosseum_grade", E_BASETABLE_TYPE.NEWCOLOSSEUM_GRADE);
		this.m_kBaseTableCode.InsertCodeValue("NewColosseum_Exchange", E_BASETABLE_TYPE.NEWCOLOSSEUM_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("new_colosseum_constant", E_BASETABLE_TYPE.NEWCOLOSSEUM_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("new_colosseum_rank_reward", E_BASETABLE_TYPE.NEWCOLOSSEUM_RANK_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("new_colosseum_limit_soldier", E_BASETABLE_TYPE.NEWCOLOSSEUM_LIMIT_SOLDIER);
		this.m_kBaseTableCode.InsertCodeValue("item_jewelry", E_BASETABLE_TYPE.ITEM_JEWELRY);
		this.m_kBaseTableCode.InsertCodeValue("jewelryUpgrade", E_BASETABLE_TYPE.JEWELRYUPGRADE);
		this.m_kBaseTableCode.InsertCodeValue("wedding_constant", E_BASETABLE_TYPE.WEDDING_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("wedding_gender", E_BASETABLE_TYPE.WEDDING_GENDER);
		this.m_kBaseTableCode.InsertCodeValue("eventplus", E_BASETABLE_TYPE.PERIOD_EVENT);
		this.m_kBaseTableCode.InsertCodeValue("eventplus_detail", E_BASETABLE_TYPE.PERIOD_EVENT_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("demigod_alchemy_info", E_BASETABLE_TYPE.DEMIGOD_ALCHEMY_INFO);
		this.m_kBaseTableCode.InsertCodeValue("demigod_skillicon", E_BASETABLE_TYPE.DEMIGOD_ADVENT_ICON);
		this.m_kBaseTableCode.InsertCodeValue("demigod_gradeinfo", E_BASETABLE_TYPE.DEMIGOD_GRADEINFO);
		this.m_kBaseTableCode.InsertCodeValue("demigod_constant", E_BASETABLE_TYPE.DEMIGOD_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("babelhiddenboss", E_BASETABLE_TYPE.BABELHIDDENBOSS);
		this.m_kBaseTableCode.InsertCodeValue("sol_natureupdate", E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_INFO);
		this.m_kBaseTableCode.InsertCodeValue("sol_natureslot_info", E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_SLOT_INFO);
		this.m_kBaseTableCode.InsertCodeValue("item_exchange", E_BASETABLE_TYPE.ITEM_EXCHANGE);
		this.m_kBaseTableCode.InsertCodeValue("jewelrybreak", E_BASETABLE_TYPE.JEWELRY_BREAK);
		// ADJUST_SALES_TOKEN is registered here, but Create_TableBase has no case for it. Passing
		// the type this name resolves to into Create_TableBase therefore returns null.
		this.m_kBaseTableCode.InsertCodeValue("ADJUST_SALES_TOKEN", E_BASETABLE_TYPE.ADJUST_SALES_TOKEN);
		this.m_kBaseTableCode.InsertCodeValue("battleskill_hero", E_BASETABLE_TYPE.BATTLESKILL_HERO);
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Repeat_Info", E_BASETABLE_TYPE.ADVENTURE_INFO);
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Repeat_Point", E_BASETABLE_TYPE.ADVENTURE_MOREALE);
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Repeat_StarReward", E_BASETABLE_TYPE.ADVENTURE_STAR_REWARD);
		// The key is spelled Adventure_Repeat_RewardTeaxture, and a lookup must use that exact
		// spelling to reach ADVENTURE_REWARD_TEXTURE.
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Repeat_RewardTeaxture", E_BASETABLE_TYPE.ADVENTURE_REWARD_TEXTURE);
		this.m_kBaseTableCode.InsertCodeValue("jewelryskillreinforce", E_BASETABLE_TYPE.JEWELRY_SKILLREINFORCE);
		this.m_kBaseTableCode.InsertCodeValue("Newbounty_info", E_BASETABLE_TYPE.NEWBOUNTY_INFO);
		this.m_kBaseTableCode.InsertCodeValue("bounty_reset_info", E_BASETABLE_TYPE.NEWBOUNTYRESET_INFO);
		this.m_kBaseTableCode.InsertCodeValue("sol_natureslot_special_info", E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_SPECIAL);
		this.m_kBaseTableCode.InsertCodeValue("daily_dungeon_reset_Info", E_BASETABLE_TYPE.EVENT_DAILYDUNGEON_RESET);
		this.m_kBaseTableCode.InsertCodeValue("explus_exp", E_BASETABLE_TYPE.EXPLUS_EVOLUTION_EXP);
		this.m_kBaseTableCode.InsertCodeValue("explusgrade_info", E_BASETABLE_TYPE.EXPLUS_EVOLUTION_GRADE);
		this.m_kBaseTableCode.InsertCodeValue("artifact_base", E_BASETABLE_TYPE.ARTIFACT_BASE);
		this.m_kBaseTableCode.InsertCodeValue("artifact_detail", E_BASETABLE_TYPE.ARTIFACT_DETAIL);
		this.m_kBaseTableCode.InsertCodeValue("artifact_img", E_BASETABLE_TYPE.ARTIFACT_IMG);
		this.m_kBaseTableCode.InsertCodeValue("artifact_break", E_BASETABLE_TYPE.ARTIFACT_BREAK);
		this.m_kBaseTableCode.InsertCodeValue("mileage", E_BASETABLE_TYPE.GACHAMILEAGE);
		// Item_Gacha_Ranking_Award_1 resolves to TOP_REWARD, and rank_detail resolves to
		// RANK_CONTROL. The trailing _1 is part of the key.
		this.m_kBaseTableCode.InsertCodeValue("Item_Gacha_Ranking_Award_1", E_BASETABLE_TYPE.TOP_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("rank_detail", E_BASETABLE_TYPE.RANK_CONTROL);
		this.m_kBaseTableCode.InsertCodeValue("demigod_raid_rank_reward", E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_RANK_REWARD);
		this.m_kBaseTableCode.InsertCodeValue("demigod_raid_banlist", E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_BANLIST);
		this.m_kBaseTableCode.InsertCodeValue("Adventure_Hard_reset_Info", E_BASETABLE_TYPE.ADVENTURE_HARD_RESET_INFO);
		this.m_kBaseTableCode.InsertCodeValue("Mission_Info", E_BASETABLE_TYPE.MISSION_INFO);
		this.m_kBaseTableCode.InsertCodeValue("Mission_Data", E_BASETABLE_TYPE.MISSION_DATA);
		this.m_kBaseTableCode.InsertCodeValue("week_mission_reward", E_BASETABLE_TYPE.MISSION_WEEK_REWARD);
		// raid_Placement resolves to MYTHDEMIGOD_RAID_PLACEMENT, a different type from the
		// MYTHRADE_INFO that raid_info resolves to.
		this.m_kBaseTableCode.InsertCodeValue("raid_Placement", E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_PLACEMENT);
		this.m_kBaseTableCode.InsertCodeValue("immortal_constant", E_BASETABLE_TYPE.IMMORTAL_CONSTANT);
		this.m_kBaseTableCode.InsertCodeValue("mythskill_replace", E_BASETABLE_TYPE.MYTH_SKILL_REPLACE);
		this.m_kBaseTableCode.InsertCodeValue("eventlimit", E_BASETABLE_TYPE.EVENT_LIMIT);
		this.m_kBaseTableCode.InsertCodeValue("TimeDungeon_Base", E_BASETABLE_TYPE.TIMEDUNGEON_BASE);
		this.m_kBaseTableCode.InsertCodeValue("TimeDungeon_Detail", E_BASETABLE_TYPE.TIMEDUNGEON_DETAIL);
		// Last registration. A table added after this line also needs its own case in
		// Create_TableBase, or creating it yields null.
		this.m_kBaseTableCode.InsertCodeValue("leader_battleskill", E_BASETABLE_TYPE.LEADER_BATTLESKILL);
	}

	/// <summary>
	/// Resolves a name registered in Set_BaseTableCode to its E_BASETABLE_TYPE. NkValueParse
	/// decides what comes back for a name that was never registered and whether letter case counts,
	/// so check the result before passing it to Create_TableBase. Example: "item_weapon" resolves
	/// to ITEM_WEAPON, which Create_TableBase turns into a new NrTable_Item_Weapon.
	/// </summary>
	public E_BASETABLE_TYPE GetBaseTableType(string strfile)
	{
		// The parser was filled in the constructor, so it is complete by the time any caller can
		// reach the singleton.
		return this.m_kBaseTableCode.GetValue(strfile);
	}

	/// <summary>
	/// Returns the keys NkValueParse holds. In this class those are only the names inserted by
	/// Set_BaseTableCode. Feeding each name to GetBaseTableType and then to Create_TableBase visits
	/// every registered table; ADJUST_SALES_TOKEN is the one registered type that yields null at
	/// the second step.
	/// </summary>
	public string[] GetBaseTableNames()
	{
		// The order of the returned array is whatever NkValueParse.GetKeys produces; nothing here
		// sorts it or ties it to registration order.
		return this.m_kBaseTableCode.GetKeys();
	}

	/// <summary>
	/// Builds or fetches the table object for one E_BASETABLE_TYPE. Four forms appear. Text types
	/// get an NrTextTable_ForTsTxtMgr tied to an NrTextMgr slot and that slot's file path. Several
	/// constant and battle types come from a manager's GetInstance(). Some tables are constructed
	/// with a CDefinePath path or URL. Most are constructed with no arguments. The case order need
	/// not match Set_BaseTableCode, since a switch matches by value.
	/// </summary>
	public NrTableBase Create_TableBase(E_BASETABLE_TYPE etype)
	{
		// The switch has no default branch, so an unmatched type falls through with this null
		// still in place.
		NrTableBase nrTableBase = null;
		switch (etype)
		{
		case E_BASETABLE_TYPE.FONT_COLOR:
			nrTableBase = new NrFontColorTable(CDefinePath.FONT_COLOR_PATH);
			break;
		// Each text case passes the same eTEXTMGR value twice: once to the table and once to
		// NrTextMgr.GetTextFilePath to get its file path. Keep the two in step when adding or
		// editing a case, or the table ends up tied to one slot while holding another slot's path.
		// Here TEXT_PRELOADINGTEXT uses eTEXTMGR_MIN, not a slot named after the type.
		case E_BASETABLE_TYPE.TEXT_PRELOADINGTEXT:
			// NrTSingleton<NrTextMgr>.Instance is read every time a text table is created, so the
			// text manager has to be reachable whenever Create_TableBase is called for a TEXT_
			// type.
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_MIN, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_MIN));
			break;
		// TEXT_MAP uses eTEXTMGR_START. Every text case after it uses the slot named like its own
		// type.
		case E_BASETABLE_TYPE.TEXT_MAP:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_START, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_START));
			break;
		case E_BASETABLE_TYPE.TEXT_ITEM:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_ITEM, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_ITEM));
			break;
		case E_BASETABLE_TYPE.TEXT_ITEMHELPER:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_ITEMHELPER, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_ITEMHELPER));
			break;
		case E_BASETABLE_TYPE.TEXT_MESSAGEBOX:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_MESSAGEBOX, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_MESSAGEBOX));
			break;
		case E_BASETABLE_TYPE.TEXT_INTERFACE:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE));
			break;
		case E_BASETABLE_TYPE.TEXT_CHARINFO:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_CHARINFO, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_CHARINFO));
			break;
		case E_BASETABLE_TYPE.TEXT_NOTIFY:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY));
			break;
		case E_BASETABLE_TYPE.TEXT_TOOLTIP:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_TOOLTIP, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_TOOLTIP));
			break;
		case E_BASETABLE_TYPE.TEXT_QUEST_CODE:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_CODE, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_CODE));
			break;
		case E_BASETABLE_TYPE.TEXT_TBS:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_TBS, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_TBS));
			break;
		case E_BASETABLE_TYPE.TEXT_GAMEMASTER:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_GAMEMASTER, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_GAMEMASTER));
			break;
		case E_BASETABLE_TYPE.TEXT_GAMEDRAMA:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_GAMEDRAMA, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_GAMEDRAMA));
			break;
		case E_BASETABLE_TYPE.TEXT_QUEST_DIALOG:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_DIALOG, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_DIALOG));
			break;
		case E_BASETABLE_TYPE.TEXT_QUEST_TITLE:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_TITLE, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_QUEST_TITLE));
			break;
		case E_BASETABLE_TYPE.TEXT_HELPER:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_HELPER, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_HELPER));
			break;
		case E_BASETABLE_TYPE.TEXT_ECO_TALK:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_ECO_TALK, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_ECO_TALK));
			break;
		case E_BASETABLE_TYPE.TEXT_LOG:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_LOG, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_LOG));
			break;
		case E_BASETABLE_TYPE.TEXT_MINIDRAMA:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_MINIDRAMA, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_MINIDRAMA));
			break;
		case E_BASETABLE_TYPE.TEXT_FACEBOOK:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_FACEBOOK, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_FACEBOOK));
			break;
		case E_BASETABLE_TYPE.TEXT_CHALLENGE:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_CHALLENGE, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_CHALLENGE));
			break;
		case E_BASETABLE_TYPE.TEXT_PUSH:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_PUSH, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_PUSH));
			break;
		case E_BASETABLE_TYPE.TEXT_CAPTION:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_CAPTION, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_CAPTION));
			break;
		case E_BASETABLE_TYPE.TEXT_OST:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_OST, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_OST));
			break;
		case E_BASETABLE_TYPE.TEXT_SHOP:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_SHOP, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_SHOP));
			break;
		// TEXT_MISSION closes the text block; no case after it depends on NrTextMgr.
		case E_BASETABLE_TYPE.TEXT_MISSION:
			nrTableBase = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_MISSION, NrTSingleton<NrTextMgr>.Instance.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_MISSION));
			break;
		// COMMON_CONSTANT does not get a new object. Each call asks
		// COMMON_CONSTANT_Manager.GetInstance() for the table instead of constructing a separate
		// one.
		case E_BASETABLE_TYPE.COMMON_CONSTANT:
			nrTableBase = COMMON_CONSTANT_Manager.GetInstance();
			break;
		// The character, item-type and map tables below use parameterless constructors; no
		// location is passed to them from here.
		case E_BASETABLE_TYPE.WEAPON_TYPE:
			nrTableBase = new NkTableWeaponTypeInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_ATTACKINFO:
			nrTableBase = new NkTableCharKindAttackInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_CLASSINFO:
			nrTableBase = new NkTableCharKindClassInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_INFO:
			nrTableBase = new NrTableCharKindInfo();
			break;
		// CHARKIND_STATINFO sits before MONSTATINFO here although it is registered after it. The
		// order of cases has no effect on which one matches.
		case E_BASETABLE_TYPE.CHARKIND_STATINFO:
			nrTableBase = new NkTableCharKindStatInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_MONSTATINFO:
			nrTableBase = new NkTableCharKindMonStatInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_MONSTERINFO:
			nrTableBase = new NkTableCharKindMonsterInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_NPCINFO:
			nrTableBase = new NrTableCharKindNPCInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_SOLGRADEINFO:
			nrTableBase = new NkTableCharKindSolGradeInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_ANIINFO:
			nrTableBase = new NkTableCharKindAniInfo();
			break;
		case E_BASETABLE_TYPE.NPC_AUTOMOVE:
			nrTableBase = new Table_NpcAutoMove();
			break;
		case E_BASETABLE_TYPE.ITEM_TYPE:
			nrTableBase = new NkTableItemTypeInfo();
			break;
		case E_BASETABLE_TYPE.MYTHRADE_INFO:
			nrTableBase = new NrTableMythRaidInfo();
			break;
		case E_BASETABLE_TYPE.ITEM_ACCESSORY:
			nrTableBase = new NrTable_Item_Accessory();
			break;
		case E_BASETABLE_TYPE.ITEM_ARMOR:
			nrTableBase = new NrTable_Item_Armor();
			break;
		case E_BASETABLE_TYPE.ITEM_BOX:
			nrTableBase = new NrTable_Item_Box();
			break;
		case E_BASETABLE_TYPE.ITEM_MATERIAL:
			nrTableBase = new NrTable_Item_Material();
			break;
		case E_BASETABLE_TYPE.ITEM_QUEST:
			nrTableBase = new NrTable_Item_Quest();
			break;
		case E_BASETABLE_TYPE.ITEM_SECOND_EUQIP:
			nrTableBase = new NrTable_Item_Second_Equip();
			break;
		case E_BASETABLE_TYPE.ITEM_SUPPLIES:
			nrTableBase = new NrTable_Item_Supplies();
			break;
		case E_BASETABLE_TYPE.ITEM_TICKET:
			nrTableBase = new NrTable_Item_Ticket();
			break;
		case E_BASETABLE_TYPE.ITEM_WEAPON:
			nrTableBase = new NrTable_Item_Weapon();
			break;
		case E_BASETABLE_TYPE.ITEM_REDUCE:
			nrTableBase = new NrTable_ItemReduce();
			break;
		case E_BASETABLE_TYPE.GROUP_SOL_TICKET:
			nrTableBase = new NrTable_Group_Sol_Ticket();
			break;
		case E_BASETABLE_TYPE.ITEM_COMPOSE:
			nrTableBase = new NrTable_ITEM_COMPOSE();
			break;
		case E_BASETABLE_TYPE.ITEM_RANK:
			// ITEM_RANK is the first item table given a location, CDefinePath.s_strItemRankURL,
			// instead of being built with no arguments.
			nrTableBase = new NrTable_Item_Rank(CDefinePath.s_strItemRankURL);
			break;
		case E_BASETABLE_TYPE.ITEM_BOX_GROUP:
			nrTableBase = new NrTable_ITEM_BOX_GROUP_DATA();
			break;
		case E_BASETABLE_TYPE.GATE_INFO:
			nrTableBase = new NkTableGateInfo();
			break;
		case E_BASETABLE_TYPE.WORLDMAP_INFO:
			nrTableBase = new NkTableWorldMapInfo();
			break;
		case E_BASETABLE_TYPE.LOCALMAP_INFO:
			nrTableBase = new NkTableLocalMapInfo();
			break;
		case E_BASETABLE_TYPE.MAP_INFO:
			nrTableBase = new NkTableMapInfo();
			break;
		case E_BASETABLE_TYPE.MAP_UNIT:
			nrTableBase = new NkTableMapUnit();
			break;
		// ECO and ECO_TALK each get their own CDefinePath constant. ECO_TALK is unrelated to the
		// TEXT_ECO_TALK text table above.
		case E_BASETABLE_TYPE.ECO:
			nrTableBase = new NrTableEco(CDefinePath.ECO_PATH);
			break;
		case E_BASETABLE_TYPE.ECO_TALK:
			nrTableBase = new NrTableEcoTalk(CDefinePath.ECO_TALK_PATH);
			break;
		// The battle map, position and grid data types all come from manager GetInstance() calls,
		// like COMMON_CONSTANT.
		case E_BASETABLE_TYPE.BATTLE_MAP:
			nrTableBase = BASE_BATTLE_MAP_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.BATTLE_POS:
			nrTableBase = BASE_BATTLE_POS_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.BATTLE_GRID_DATA:
			nrTableBase = BASE_BATTLE_GridData_Manager.GetInstance();
			break;
		// From CAHLLENGE through QUEST_AUTOQUEST, each case pairs a table class with its own
		// CDefinePath constant. A wrong constant here would hand a table another table's path.
		case E_BASETABLE_TYPE.CAHLLENGE:
			nrTableBase = new NrTable_ChallengeTable(CDefinePath.CHALLENGE_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.POINT:
			nrTableBase = new NrTable_PointTable(CDefinePath.POINT_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.JEWELRY_EXCHANGE:
			nrTableBase = new NrTable_JewelryTable(CDefinePath.JEWELRY_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.TICKET:
			nrTableBase = new NrTable_TicketTable(CDefinePath.TICKET_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.POINT_LIMIT:
			nrTableBase = new NrTable_PointLimitTable(CDefinePath.POINTLIMIT_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.MYTHICSOL:
			nrTableBase = new NrTable_MythicSolTable(CDefinePath.MYTHICSOL_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.GUILDWAR_EXCHANGE:
			nrTableBase = new NrTable_GuildWarable(CDefinePath.GUILDWAR_EXCHANGE_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.EVENT_EXCHANGE:
			nrTableBase = new NrTable_EventExchangeTable(CDefinePath.EVENT_EXCHANGE_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.WEDDING_EXCHANGE:
			nrTableBase = new NrTable_WeddingExchangeTable(CDefinePath.WEDDING_EXCHANGE_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.EXPLORATION:
			nrTableBase = new NrTable_ExplorationTable(CDefinePath.EXPLORATION_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.RESERVEDWORD:
			nrTableBase = new NrTable_ReservedWord(CDefinePath.RESERVEDWORD_TABLE_PATH);
			break;
		case E_BASETABLE_TYPE.QUEST_CLIENTNPC:
			nrTableBase = new NrTableClientNpcInfo(CDefinePath.QUEST_CLIENTNPC_INFO);
			break;
		case E_BASETABLE_TYPE.QUEST_COMMMON:
			nrTableBase = new NrTableQuestCommon(CDefinePath.QUEST_COMMON_PATH);
			break;
		case E_BASETABLE_TYPE.QUEST_REWARD:
			nrTableBase = new NrTableQuestReward(CDefinePath.QUEST_REWARD_PATH);
			break;
		case E_BASETABLE_TYPE.QUEST_GROUP:
			nrTableBase = new NrTableQuestGroup(CDefinePath.QUEST_GROUP_PATH);
			break;
		case E_BASETABLE_TYPE.QUEST_DROP_ITEM:
			nrTableBase = new NrTableQuestDropItem(CDefinePath.QUEST_DROP_ITEM_PATH);
			break;
		case E_BASETABLE_TYPE.QUEST_AUTOQUEST:
			nrTableBase = new NrTableAutoQuest(CDefinePath.QUEST_ATUOQUEST_PATH);
			break;
		// From GAME_GUIDE through CAMERA_SETTINGS, every table is built with a parameterless
		// constructor.
		case E_BASETABLE_TYPE.GAME_GUIDE:
			nrTableBase = new NrTable_GameGuideInfo();
			break;
		case E_BASETABLE_TYPE.ADVENTURE:
			nrTableBase = new NrTable_AdventureInfo();
			break;
		case E_BASETABLE_TYPE.RECOMMAND_REWARD:
			nrTableBase = new NrTableRecommend_Reward();
			break;
		case E_BASETABLE_TYPE.SUPPORTER_REWARD:
			nrTableBase = new NrTableSupporter_Reward();
			break;
		case E_BASETABLE_TYPE.DAILY_GIFT:
			nrTableBase = new NrTableDailyGift();
			break;
		case E_BASETABLE_TYPE.ATTENDENCE:
			nrTableBase = new NrTableAttendance();
			break;
		case E_BASETABLE_TYPE.EVENT_ATTENDENCE:
			nrTableBase = new NrTableEventAttendance();
			break;
		case E_BASETABLE_TYPE.SOLEXTRACT_RATE:
			nrTableBase = new NrTableSolExtractRate();
			break;
		case E_BASETABLE_TYPE.CHARKIND_GUIDEINFO:
			nrTableBase = new NrTableCharKindGuideInfo();
			break;
		case E_BASETABLE_TYPE.CHARKIND_LEGENDINFO:
			nrTableBase = new NrTableCharKindLegendInfo();
			break;
		case E_BASETABLE_TYPE.SOLGUIDE:
			nrTableBase = new NrTableSolGuide();
			break;
		case E_BASETABLE_TYPE.GMHELP:
			nrTableBase = new NrTableGMHelpInfo();
			break;
		case E_BASETABLE_TYPE.TRANSCENDENCE_COST:
			nrTableBase = new NrTableTranscendence_Cost();
			break;
		case E_BASETABLE_TYPE.TRANSCEDENCE_RATE:
			nrTableBase = new NrTableTranscendence_Rate();
			break;
		case E_BASETABLE_TYPE.TRANSCEDENCE_SOL:
			nrTableBase = new NrTableTranscendence_Sol();
			break;
		case E_BASETABLE_TYPE.TRANSCEDENCE_FAILREWARD:
			nrTableBase = new NrTableTranscendence_FailReward();
			break;
		case E_BASETABLE_TYPE.SOLWAREHOUSE_INFO:
			nrTableBase = new NrTable_SolWarehouseInfo();
			break;
		case E_BASETABLE_TYPE.CHAR_SPEND:
			nrTableBase = new NrTable_CharSpend();
			break;
		case E_BASETABLE_TYPE.REINCARNATION_INFO:
			nrTableBase = new NrTable_ReincarnationInfo();
			break;
		case E_BASETABLE_TYPE.EVOLUTION_EXP_PENALTY:
			nrTableBase = new NrTableEvolution_EXP_Penalty();
			break;
		case E_BASETABLE_TYPE.BOUNTY_INFO:
			nrTableBase = new NrTable_BountyInfo();
			break;
		case E_BASETABLE_TYPE.BOUNTY_ECO:
			nrTableBase = new NrTable_BountyEco();
			break;
		case E_BASETABLE_TYPE.AGIT_INFO:
			nrTableBase = new NrTable_AgitInfo();
			break;
		case E_BASETABLE_TYPE.AGIT_NPC_NEEDGOLD:
			nrTableBase = new NrTable_AgitNpcNeedGold();
			break;
		case E_BASETABLE_TYPE.AGIT_NPC:
			nrTableBase = new NrTable_AgitNPC();
			break;
		case E_BASETABLE_TYPE.AGIT_COLLECTION:
			nrTableBase = new NrTable_AGIT_COLLECTION_DATA();
			break;
		case E_BASETABLE_TYPE.AGIT_COLLECTION_RESET:
			nrTableBase = new NrTable_AGIT_COLLECTION_RESET_INFO();
			break;
		case E_BASETABLE_TYPE.AGIT_PRODUCTION:
			nrTableBase = new NrTable_AgitProduction();
			break;
		case E_BASETABLE_TYPE.GUILDWAR_REWARD:
			nrTableBase = new NrTableGuildWarReward();
			break;
		case E_BASETABLE_TYPE.LEVELUP_GUIDE:
			nrTableBase = new NrTableLevelupGuide();
			break;
		case E_BASETABLE_TYPE.MYTHRAID_CLEAR_REWARD:
			nrTableBase = new NrTableMythRaid_Clear_Reward();
			break;
		case E_BASETABLE_TYPE.MYTHRAID_RANK_REWARD:
			nrTableBase = new NrTableMythRaid_Rank_Reward();
			break;
		case E_BASETABLE_TYPE.MYTHRID_GUARDIAN_ANGEL:
			nrTableBase = new NrTableMythRaid_GuardianAngel();
			break;
		case E_BASETABLE_TYPE.AUTOSELL:
			nrTableBase = new NrTable_AutoSell();
			break;
		case E_BASETABLE_TYPE.EFFECT_INFO:
			nrTableBase = new NkTableEffectInfo();
			break;
		case E_BASETABLE_TYPE.BULLET_INFO:
			nrTableBase = new NkTableBulletInfo();
			break;
		case E_BASETABLE_TYPE.CAMERA_SETTINGS:
			nrTableBase = new NkTableCameraSettings();
			break;
		// LEVEL_EXP and GUILD_EXP take CDefinePath.TEXT_LEVEL_EXP and CDefinePath.TEXT_GUILD_EXP,
		// the only location arguments between CAMERA_SETTINGS and FRIEND_INVITEPERSON.
		case E_BASETABLE_TYPE.LEVEL_EXP:
			nrTableBase = new NrLEVEL_EXPTable(CDefinePath.TEXT_LEVEL_EXP);
			break;
		case E_BASETABLE_TYPE.GUILD_EXP:
			nrTableBase = new NrGuild_EXPTable(CDefinePath.TEXT_GUILD_EXP);
			break;
		// The BattleSkill cases are not in registration order (DETAIL comes before DETAILINCLUDE
		// here), which does not affect matching.
		case E_BASETABLE_TYPE.BATTLESKILL_BASE:
			nrTableBase = new NrTable_BattleSkill_Base();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_DETAIL:
			nrTableBase = new NrTable_BattleSkill_Detail();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_DETAILINCLUDE:
			nrTableBase = new NrTable_BattleSkill_DetailInclude();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_TRAINING:
			nrTableBase = new NrTable_BattleSkill_Training();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_TRAININGINCLUDE:
			nrTableBase = new NrTable_BattleSkill_TrainingInclude();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_ICON:
			nrTableBase = new NrTable_BattleSkill_Icon();
			break;
		case E_BASETABLE_TYPE.MYTHSKILL_TRANING:
			nrTableBase = new NrTable_MythSkill_Training();
			break;
		case E_BASETABLE_TYPE.ITEM_REFORGE:
			nrTableBase = new NrTable_ITEM_REFORGE();
			break;
		case E_BASETABLE_TYPE.ITEM_SKILLREINFORCE:
			nrTableBase = new NrTable_ITEMSKILLREINFORCE();
			break;
		case E_BASETABLE_TYPE.ITEM_ACTIVESKILLREINFORCE:
			nrTableBase = new NrTable_ACTIVESKILLREINFORCE();
			break;
		case E_BASETABLE_TYPE.ITEM_SELL:
			nrTableBase = new NrTable_ITEM_SELL();
			break;
		case E_BASETABLE_TYPE.BATTLE_SREWARD:
			nrTableBase = new NrTable_BATTLE_SREWARD();
			break;
		case E_BASETABLE_TYPE.BATTLE_BABEL_SREWARD:
			nrTableBase = new NrTable_BATTLE_BABEL_SREWARD();
			break;
		// BATTLE_CONSTANT, BATTLE_EMOTICON and COLOSSEUM_CONSTANT come from GetInstance(), but
		// COLOSSEUM_CHALLENGE just after them is a new COLOSSEUM_CHALLENGE_DATA. Which form is
		// used depends on the type, not on the group it sits in.
		case E_BASETABLE_TYPE.BATTLE_CONSTANT:
			nrTableBase = BATTLE_CONSTANT_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.BATTLE_EMOTICON:
			nrTableBase = BATTLE_EMOTICON_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.COLOSSEUM_CONSTANT:
			nrTableBase = COLOSSEUM_CONSTANT_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.COLOSSEUM_CHALLENGE:
			nrTableBase = new COLOSSEUM_CHALLENGE_DATA();
			break;
		case E_BASETABLE_TYPE.INDUN_INFO:
			nrTableBase = new NkTableIndunInfo();
			break;
		// EVENTTRIGGER is also fetched through BASE_EVENTTRIGGER_MANAGER.GetInstance() rather than
		// constructed.
		case E_BASETABLE_TYPE.EVENTTRIGGER:
			nrTableBase = BASE_EVENTTRIGGER_MANAGER.GetInstance();
			break;
		// FRIEND_INVITEPERSON is built with CDefinePath.INVITE_PERSONCOUNT_URL; the cases after it
		// up to MINE_CONSTANT take no arguments.
		case E_BASETABLE_TYPE.FRIEND_INVITEPERSON:
			nrTableBase = new NrTable_Friend_InvitePersonCnt(CDefinePath.INVITE_PERSONCOUNT_URL);
			break;
		case E_BASETABLE_TYPE.FACEBOOK_FEED:
			nrTableBase = new NrTable_FacebookFeed();
			break;
		case E_BASETABLE_TYPE.COMPOSE_EXP:
			nrTableBase = new NrTable_ComposeExpData();
			break;
		case E_BASETABLE_TYPE.PLUNDER_SUPPORT_GOLD:
			nrTableBase = new NrTable_PlunderSupportGold();
			break;
		case E_BASETABLE_TYPE.PLUNDER_OBJECT_INFO:
			nrTableBase = new NrTable_PlunderObjectInfo();
			break;
		case E_BASETABLE_TYPE.BURNNING_EVENT:
			nrTableBase = new NrTable_BurnningEvent();
			break;
		case E_BASETABLE_TYPE.COLOSSEUM_RANKREWARD:
			nrTableBase = new NrTable_ColosseumRankReward();
			break;
		case E_BASETABLE_TYPE.COLOSSEUM_GRADEINFO:
			nrTableBase = new NrTable_ColosseumGradeInfo();
			break;
		case E_BASETABLE_TYPE.SOLDIER_EVOLUTIOIN_EXP:
			nrTableBase = new NkTableSoldierEvolutionExp();
			break;
		case E_BASETABLE_TYPE.SOLDIER_TICKET_INFO:
			nrTableBase = new NkTableSoldierTicketInfo();
			break;
		case E_BASETABLE_TYPE.BABELTOWER:
			nrTableBase = new NrTable_BABELTOWER_DATA();
			break;
		case E_BASETABLE_TYPE.BABELGUILDBOSS:
			nrTableBase = new NrTable_BABELGUILDBOSS_DATA();
			break;
		case E_BASETABLE_TYPE.BABELABYSS_INFO:
			nrTableBase = new NrTable_BabelAbyss_Info();
			break;
		case E_BASETABLE_TYPE.BABELABYSS_REWARD:
			nrTableBase = new NrTable_BabelAbyss_Reward();
			break;
		case E_BASETABLE_TYPE.ITEMMALL_ITEM:
			nrTableBase = new NrTable_Item_Mall_Item();
			break;
		case E_BASETABLE_TYPE.ITEMSKILL_INFO:
			nrTableBase = new NrTableItemSkillInfo();
			break;
		// MINE_CONSTANT comes from GetInstance(), while MINE_DATA and MINE_CREATE just below are
		// new BASE_ objects.
		case E_BASETABLE_TYPE.MINE_CONSTANT:
			nrTableBase = MINE_CONSTANT_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.MINE_DATA:
			nrTableBase = new BASE_MINE_DATA();
			break;
		case E_BASETABLE_TYPE.MINE_CREATE:
			nrTableBase = new BASE_MINE_CREATE_DATA();
			break;
		case E_BASETABLE_TYPE.EVENT_DAILYDUNGEON:
			nrTableBase = new EVENT_DAILY_DUNGEON_DATA();
			break;
		case E_BASETABLE_TYPE.FRIENDCOUNT_LIMIT:
			nrTableBase = new BASE_FRIENDCOUNTLIMIT_DATA();
			break;
		case E_BASETABLE_TYPE.BASE_EXPEDITION:
			nrTableBase = new BASE_EXPEDITION_DATA();
			break;
		case E_BASETABLE_TYPE.BASE_EXPEDITION_CREATE:
			nrTableBase = new BASE_EXPEDITION_CREATE_DATA();
			break;
		// EXPEDITION_CONSTANT and, a few cases down, NEWGUILD_CONSTANT also come from manager
		// GetInstance() calls.
		case E_BASETABLE_TYPE.EXPEDITION_CONSTANT:
			nrTableBase = EXPEDITION_CONSTANT_MANAGER.GetInstance();
			break;
		case E_BASETABLE_TYPE.GAMEWEBCALL_URLINFO:
			nrTableBase = new TableData_GameWebCallURLInfo();
			break;
		case E_BASETABLE_TYPE.NEWGUILD_CONSTANT:
			nrTableBase = NewGuildConstant_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.NEWGUILD_CONTIBUTE_EXP:
			nrTableBase = new NrTable_NewGuild_Contribute_Exp();
			break;
		case E_BASETABLE_TYPE.GAME_HELP:
			nrTableBase = new NrTable_GAME_HELP();
			break;
		case E_BASETABLE_TYPE.ACHIVEMENT_GOOGLE:
			nrTableBase = new NrTable_Achivement_Google();
			break;
		case E_BASETABLE_TYPE.SETITEM:
			nrTableBase = new NrTable_SetItem();
			break;
		// SOLCOMBINATION_SKILL is built with CDefinePath.SOLCOMBINE_INFO_URL, and CHAR_COSTUME
		// further down with CDefinePath.CHAR_COSTUME.
		case E_BASETABLE_TYPE.SOLCOMBINATION_SKILL:
			nrTableBase = new NrTableSolCombinationSkill(CDefinePath.SOLCOMBINE_INFO_URL);
			break;
		case E_BASETABLE_TYPE.ITEM_BREAK:
			nrTableBase = new NrTable_Item_Break();
			break;
		case E_BASETABLE_TYPE.RATE_OPENURL:
			nrTableBase = new BASE_RATE_OPENURL_DATA();
			break;
		case E_BASETABLE_TYPE.VIP_SUB:
			nrTableBase = new NrTable_VipSubInfo();
			break;
		case E_BASETABLE_TYPE.CHINA_VIP_SUB:
			nrTableBase = new NrTable_ChinaVipSubInfo();
			break;
		case E_BASETABLE_TYPE.CHAR_COSTUME:
			nrTableBase = new NrTableCharCostume(CDefinePath.CHAR_COSTUME);
			break;
		case E_BASETABLE_TYPE.ITEMMALL_POPUPSHOP:
			nrTableBase = new NrTable_ItemMall_PoPupShop();
			break;
		case E_BASETABLE_TYPE.TIMESHOP:
			nrTableBase = new NrTableTimeShop();
			break;
		case E_BASETABLE_TYPE.TIMESHOP_REFRESH:
			nrTableBase = new NrTableTimeShopRefresh();
			break;
		case E_BASETABLE_TYPE.ITEM_MAKERANK:
			nrTableBase = new NrTable_ITEM_MAKERANK();
			break;
		case E_BASETABLE_TYPE.MACRO:
			nrTableBase = new NrMacro_Table();
			break;
		case E_BASETABLE_TYPE.ITEM_EVOLUTION:
			nrTableBase = new NrTable_ITEMEVOLUTION();
			break;
		// EXCHANGE_EVOLUTION and the five NEWEXPLORATION cases that follow each receive their own
		// CDefinePath URL constant.
		case E_BASETABLE_TYPE.EXCHANGE_EVOLUTION:
			nrTableBase = new NrTable_ExchangeEvolutionTable(CDefinePath.s_strExchangeEvolutionURL);
			break;
		case E_BASETABLE_TYPE.NEWEXPLORATION_INFO:
			nrTableBase = new NrTable_NewExplorationInfoTable(CDefinePath.NEWEXPLORATION_INFO_URL);
			break;
		case E_BASETABLE_TYPE.NEWEXPLORATION_SREWARD:
			nrTableBase = new NrTable_NewExplorationSRewardTable(CDefinePath.NEWEXPLORATION_SREWARD_URL);
			break;
		case E_BASETABLE_TYPE.NEWEXPLORATION_TREASURE:
			nrTableBase = new NrTable_NewExplorationTreasure(CDefinePath.NEWEXPLORATION_TREASURE_URL);
			break;
		case E_BASETABLE_TYPE.NEWEXPLORAION_RESETINFO:
			nrTableBase = new NrTable_NewExplorationResetInfo(CDefinePath.NEWEXPLORATION_RESET_INFO_URL);
			break;
		case E_BASETABLE_TYPE.NEWEXPLORATION_RANK_REWAR:
			nrTableBase = new NrTable_NewExplorationRankReward(CDefinePath.NEWEXPLORATION_RANK_REWARD_INFO_URL);
			break;
		case E_BASETABLE_TYPE.MYTH_EVOLUTION:
			nrTableBase = new NrTableMythEvolution();
			break;
		// MOVIE_URL and TREATUREBOX_URL are built from CDefinePath.MOVIE_URL and
		// CDefinePath.TREASUREBOX_URL respectively.
		case E_BASETABLE_TYPE.MOVIE_URL:
			nrTableBase = new TableMovieUrl(CDefinePath.MOVIE_URL);
			break;
		case E_BASETABLE_TYPE.TREATUREBOX_URL:
			nrTableBase = new NrTreasureBox_Table(CDefinePath.TREASUREBOX_URL);
			break;
		case E_BASETABLE_TYPE.SELECT_SOLTICKET:
			nrTableBase = new NrTable_SelectSolTicket();
			break;
		case E_BASETABLE_TYPE.CHARKNIGHT_SLOT:
			nrTableBase = new NrTableCharKnightsSlot();
			break;
		case E_BASETABLE_TYPE.CHARKNIGHT_UNITY:
			nrTableBase = new NrTableCharKnightsUnity();
			break;
		case E_BASETABLE_TYPE.CHARKNIGHT_BASE:
			nrTableBase = new NrTableCharKnightsBase();
			break;
		case E_BASETABLE_TYPE.CHARKNIGHT_PER:
			nrTableBase = new NrTableCharKnightsPer();
			break;
		case E_BASETABLE_TYPE.PLAYERACHIVEMENT_LEVEL:
			nrTableBase = new NrTable_PlayerAchievement_Level();
			break;
		case E_BASETABLE_TYPE.PLAYERACHIVEMENT_LIMIT:
			nrTableBase = new NrTable_PlayerAchievement_Limit();
			break;
		case E_BASETABLE_TYPE.PLAYERACHIVEMENT_SKILLINFO:
			nrTableBase = new NrTable_PlayerAchievement_SKillInfo();
			break;
		case E_BASETABLE_TYPE.PLAYERSKILL_BASE:
			nrTableBase = new NrTable_PlayerSkill_Base();
			break;
		case E_BASETABLE_TYPE.PLAYERSKILL_DETAILINCLUDE:
			nrTableBase = new NrTable_PlayerSkill_DetailInclude();
			break;
		case E_BASETABLE_TYPE.PLAYERSKILL_DETAIL:
			nrTableBase = new NrTable_PlayerSkill_Detail();
			break;
		case E_BASETABLE_TYPE.PLAYERSKILL_TRAINING:
			nrTableBase = new NrTable_PlayerSkill_Training();
			break;
		// KNIGSWAR_CONSTANT is built with new, unlike COMMON_CONSTANT or ARENA_CONSTANT. The same
		// holds for NEWCOLOSSEUM_CONSTANT, WEDDING_CONSTANT, DEMIGOD_CONSTANT and
		// IMMORTAL_CONSTANT below. Keep the form each type already uses, since changing it changes
		// how callers obtain the object.
		case E_BASETABLE_TYPE.KNIGSWAR_CONSTANT:
			nrTableBase = new NrTable_KingWar_Constant();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_GRADE:
			nrTableBase = new NrTable_KingsWar_Grade_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_LINK:
			nrTableBase = new NrTable_KingsWar_Link_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_DETAIL:
			nrTableBase = new NrTable_KingWar_Detail_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_APPOINTRANK:
			nrTableBase = new NrTable_KingWar_Appoint_Rank_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_POTION:
			nrTableBase = new NrTable_KingWar_Potion_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_KINGBUFF:
			nrTableBase = new NrTable_KingWar_Kingbuff_Data();
			break;
		case E_BASETABLE_TYPE.KINGSWAR_AWARD:
			nrTableBase = new NrTable_KingWar_Award_Data();
			break;
		// CHAR_FLY is built with CDefinePath.CHAR_FLY; the other cases around it take no
		// arguments.
		case E_BASETABLE_TYPE.CHAR_FLY:
			nrTableBase = new NrTableCharFly(CDefinePath.CHAR_FLY);
			break;
		case E_BASETABLE_TYPE.FACEBOOK_INVITEREWARD:
			nrTableBase = new NrTableFacebook_InviteReward();
			break;
		case E_BASETABLE_TYPE.EVENT_DUNGEON:
			nrTableBase = new NrTableEventDungeon();
			break;
		// SOLDIERGRID_SAVEINFO is the type registered under the key batch_constant.
		case E_BASETABLE_TYPE.SOLDIERGRID_SAVEINFO:
			nrTableBase = new SoldierGridSaveInfo();
			break;
		case E_BASETABLE_TYPE.SOL_LIMIT_BREAK:
			nrTableBase = new SolLimitBreakInfo();
			break;
		// ARENA_CONSTANT is fetched from ARENA_CONSTANT_Manager.GetInstance(), while ARENA_RANK
		// and ARENA_POINT are new tables.
		case E_BASETABLE_TYPE.ARENA_CONSTANT:
			nrTableBase = ARENA_CONSTANT_Manager.GetInstance();
			break;
		case E_BASETABLE_TYPE.ARENA_RANK:
			nrTableBase = new NrTable_ARENARANK();
			break;
		case E_BASETABLE_TYPE.ARENA_POINT:
			nrTableBase = new NrTable_ARENA_POINT();
			break;
		case E_BASETABLE_TYPE.SKIPQUEST:
			nrTableBase = new NrTable_SKIPQUEST();
			break;
		case E_BASETABLE_TYPE.SPECIALRECRUIT:
			nrTableBase = new NkTableSoldierSpecialRecruitInfo();
			break;
		case E_BASETABLE_TYPE.NEWCOLOSSEUM_GRADE:
			nrTableBase = new NrTableNewColosseumGrade();
			break;
		case E_BASETABLE_TYPE.NEWCOLOSSEUM_CONSTANT:
			nrTableBase = new NrTableNewColosseumConstant();
			break;
		case E_BASETABLE_TYPE.NEWCOLOSSEUM_EXCHANGE:
			nrTableBase = new NrTableNewColosseumExchange();
			break;
		case E_BASETABLE_TYPE.NEWCOLOSSEUM_RANK_REWARD:
			nrTableBase = new NrTableNewColosseumRankReward();
			break;
		case E_BASETABLE_TYPE.NEWCOLOSSEUM_LIMIT_SOLDIER:
			nrTableBase = new NrTableNewColosseumLimitSoldier();
			break;
		case E_BASETABLE_TYPE.ITEM_JEWELRY:
			nrTableBase = new NrTable_Item_Jewelry();
			break;
		case E_BASETABLE_TYPE.JEWELRYUPGRADE:
			nrTableBase = new NrTable_Item_JewelryUpgrade();
			break;
		case E_BASETABLE_TYPE.WEDDING_CONSTANT:
			nrTableBase = new NrTabelWeddingConstant();
			break;
		case E_BASETABLE_TYPE.WEDDING_GENDER:
			nrTableBase = new NrTabelWeddingGender();
			break;
		case E_BASETABLE_TYPE.PERIOD_EVENT:
			nrTableBase = new NrTablePeriodEvent();
			break;
		case E_BASETABLE_TYPE.PERIOD_EVENT_REWARD:
			nrTableBase = new NrTablePeriodEventReward();
			break;
		case E_BASETABLE_TYPE.DEMIGOD_ALCHEMY_INFO:
			nrTableBase = new NrTableDemigodAlchemyInfo();
			break;
		case E_BASETABLE_TYPE.DEMIGOD_CONSTANT:
			nrTableBase = new NrTableDemigodConstant();
			break;
		case E_BASETABLE_TYPE.DEMIGOD_GRADEINFO:
			nrTableBase = new NrTableDemigodGradeInfo();
			break;
		case E_BASETABLE_TYPE.DEMIGOD_ADVENT_ICON:
			nrTableBase = new NrTableDemigodAdventIcon();
			break;
		case E_BASETABLE_TYPE.BABELHIDDENBOSS:
			nrTableBase = new NrTable_BABELTOWER_HIDDEN_DATA();
			break;
		case E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_INFO:
			nrTableBase = new NrTableSoldierNatureUpdateInfo();
			break;
		case E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_SLOT_INFO:
			nrTableBase = new NrTableSoldierNatureUpdateSlotInfo();
			break;
		case E_BASETABLE_TYPE.ITEM_EXCHANGE:
			nrTableBase = new NrTable_ITEMEXCHANGE();
			break;
		case E_BASETABLE_TYPE.JEWELRY_BREAK:
			nrTableBase = new NrTable_Item_JewelryBreak();
			break;
		case E_BASETABLE_TYPE.BATTLESKILL_HERO:
			nrTableBase = new NrTableData_BattleSkill_Hero();
			break;
		case E_BASETABLE_TYPE.ADVENTURE_INFO:
			nrTableBase = new NrTable_Adventure_Info();
			break;
		case E_BASETABLE_TYPE.ADVENTURE_MOREALE:
			nrTableBase = new NrTable_Adventure_Moreale();
			break;
		case E_BASETABLE_TYPE.ADVENTURE_STAR_REWARD:
			nrTableBase = new NrTable_Adventure_StarReward();
			break;
		case E_BASETABLE_TYPE.ADVENTURE_REWARD_TEXTURE:
			nrTableBase = new NrTable_Adventure_Reward_Texture();
			break;
		case E_BASETABLE_TYPE.JEWELRY_SKILLREINFORCE:
			nrTableBase = new NrTable_Item_JewelrySkillReinforce();
			break;
		case E_BASETABLE_TYPE.NEWBOUNTY_INFO:
			nrTableBase = new NrTable_NewBountyInfo();
			break;
		case E_BASETABLE_TYPE.NEWBOUNTYRESET_INFO:
			nrTableBase = new NrTable_NewBountyResetInfo();
			break;
		case E_BASETABLE_TYPE.SOLDIER_NATUREUPDATE_SPECIAL:
			nrTableBase = new NrTable_SoldierNatureUpdateSpecial();
			break;
		case E_BASETABLE_TYPE.EVENT_DAILYDUNGEON_RESET:
			nrTableBase = new EVENT_DAILY_DUNGEON_RESET();
			break;
		case E_BASETABLE_TYPE.EXPLUS_EVOLUTION_EXP:
			nrTableBase = new NrTable_ExPlusEvolutionExp();
			break;
		case E_BASETABLE_TYPE.EXPLUS_EVOLUTION_GRADE:
			nrTableBase = new NrTable_ExPlusEvolutionGrade();
			break;
		case E_BASETABLE_TYPE.ARTIFACT_BASE:
			nrTableBase = new NrTable_ArtifactBase();
			break;
		case E_BASETABLE_TYPE.ARTIFACT_DETAIL:
			nrTableBase = new NrTable_ArtifactDetail();
			break;
		case E_BASETABLE_TYPE.ARTIFACT_IMG:
			nrTableBase = new NrTable_ArtifactImg();
			break;
		case E_BASETABLE_TYPE.ARTIFACT_BREAK:
			nrTableBase = new NrTable_ArtifactBreak();
			break;
		case E_BASETABLE_TYPE.GACHAMILEAGE:
			nrTableBase = new NrTable_Gacha_Mileage();
			break;
		case E_BASETABLE_TYPE.RANK_CONTROL:
			nrTableBase = new NrTableRankEvent();
			break;
		case E_BASETABLE_TYPE.TOP_REWARD:
			nrTableBase = new NrTable_Top_Reward();
			break;
		// KINGSWAR_BUFF is handled here, away from the other KINGSWAR_ cases near CHAR_FLY; the
		// switch finds it regardless of position.
		case E_BASETABLE_TYPE.KINGSWAR_BUFF:
			nrTableBase = new NrTable_KingWar_Buff_Data();
			break;
		case E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_RANK_REWARD:
			nrTableBase = new NrTableMythDemiGod_Raid_Rank_Reward();
			break;
		case E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_BANLIST:
			nrTableBase = new NrTableMythDemiGodRaid_Banlist();
			break;
		case E_BASETABLE_TYPE.ADVENTURE_HARD_RESET_INFO:
			nrTableBase = new NrTable_Adventure_Hard_Reset();
			break;
		case E_BASETABLE_TYPE.MISSION_INFO:
			nrTableBase = new NrTable_Mission_Info();
			break;
		case E_BASETABLE_TYPE.MISSION_DATA:
			nrTableBase = new NrTable_Mission_Data();
			break;
		case E_BASETABLE_TYPE.MISSION_WEEK_REWARD:
			nrTableBase = new NrTable_MissionWeekReward();
			break;
		case E_BASETABLE_TYPE.MYTHDEMIGOD_RAID_PLACEMENT:
			nrTableBase = new TableMythDemiGodRaid_Placement();
			break;
		case E_BASETABLE_TYPE.IMMORTAL_CONSTANT:
			nrTableBase = new NrTableImmortalConstant();
			break;
		case E_BASETABLE_TYPE.MYTH_SKILL_REPLACE:
			nrTableBase = new NrTable_MythSkill_Replace();
			break;
		case E_BASETABLE_TYPE.EVENT_LIMIT:
			nrTableBase = new NrTableEventLimit();
			break;
		case E_BASETABLE_TYPE.TIMEDUNGEON_BASE:
			nrTableBase = new NrTable_TimeDungeon_Base();
			break;
		case E_BASETABLE_TYPE.TIMEDUNGEON_DETAIL:
			nrTableBase = new NrTable_TimeDungeon_Detail();
			break;
		// Last case. A new table type needs a case here as well as a name in Set_BaseTableCode.
		case E_BASETABLE_TYPE.LEADER_BATTLESKILL:
			nrTableBase = new NrTable_Leader_BattleSkill();
			break;
		}
		// Returns the built or fetched table, or null for an unmatched type such as
		// ADJUST_SALES_TOKEN, so callers must test for null. For types served by a manager's
		// GetInstance(), the returned object may be shared with other code rather than owned by
		// this caller alone.
		return nrTableBase;
	}

	/// <summary>
	/// Removes every group. Until Add_SeperateNDTFileList recreates a type's list,
	/// Get_SeperateNDTFileList returns null for that type and Sort_SepserateNDTFileList throws for
	/// it. Lists handed out earlier are detached, not emptied: they keep their old entries while
	/// new Adds go to fresh lists.
	/// </summary>
	public void Clear_SeperateNDTFileList()
	{
		this.m_dicSeperateNDTFile.Clear();
	}

	/// <summary>
	/// Empties one group but keeps its key, so afterwards Get_SeperateNDTFileList returns an empty
	/// list rather than null, and Sort_SepserateNDTFileList can still run on it. The stored list is
	/// cleared in place, so any reference obtained earlier from Get_SeperateNDTFileList is emptied
	/// too.
	/// </summary>
	public void Clear_SeperateNDTFileList(E_SEPERATE_NDT_TYPE etype)
	{
		// A type with no group is left alone; no empty group is created for it.
		if (!this.m_dicSeperateNDTFile.ContainsKey(etype))
		{
			return;
		}
		this.m_dicSeperateNDTFile[etype].Clear();
	}

	/// <summary>
	/// Appends one entry to its type's group, creating the group on first use. Entries go in call
	/// order and nothing checks for duplicates, so adding the same pData twice lists it twice.
	/// Example: Add(A, e1), Add(A, e2), Add(B, e3) leaves group A as [e1, e2] and group B as [e3],
	/// and that order stays until Sort_SepserateNDTFileList is called.
	/// </summary>
	public void Add_SeperateNDTFileList(E_SEPERATE_NDT_TYPE etype, SEPERATE_NDT_LOAD pData)
	{
		if (!this.m_dicSeperateNDTFile.ContainsKey(etype))
		{
			// First entry for this type: the list is created and stored before the entry goes in,
			// so both branches end with pData as the last element of the stored list.
			this.m_dicSeperateNDTFile.Add(etype, new List<SEPERATE_NDT_LOAD>());
			this.m_dicSeperateNDTFile[etype].Add(pData);
		}
		else
		{
			// The type already has a group, possibly one emptied by the per-type Clear, and the
			// entry is appended to it.
			this.m_dicSeperateNDTFile[etype].Add(pData);
		}
	}

	/// <summary>
	/// Sorts one group in place by each entry's m_eBaseTableType, using NDTComparer. The group must
	/// already exist: the dictionary indexer throws KeyNotFoundException for a type that was never
	/// added or was dropped by the parameterless Clear. Example: field values 7, 3 and 5 end up
	/// ordered 3, 5, 7. A list obtained earlier from Get_SeperateNDTFileList shows that order too,
	/// because it is the same object.
	/// </summary>
	public void Sort_SepserateNDTFileList(E_SEPERATE_NDT_TYPE etype)
	{
		// Each of the three passes sorts the same list with a fresh NDTComparer; after the first
		// pass the list is already ordered by table type.
		for (int i = 0; i < 3; i++)
		{
			// List.Sort is not stable, so entries with equal m_eBaseTableType values may end up in
			// any relative order rather than in the order they were added.
			this.m_dicSeperateNDTFile[etype].Sort(new BaseTableDefineManager.NDTComparer());
		}
	}

	/// <summary>
	/// Returns the stored list itself, not a copy. Returns null when the type has no group, either
	/// because it was never added or because the parameterless Clear dropped it. Callers must check
	/// for null, and any change they make to the returned list changes the manager's group,
	/// including what a later Sort orders.
	/// </summary>
	public List<SEPERATE_NDT_LOAD> Get_SeperateNDTFileList(E_SEPERATE_NDT_TYPE etype)
	{
		if (!this.m_dicSeperateNDTFile.ContainsKey(etype))
		{
			// Null here means no group exists, which is distinct from an existing but empty group
			// left by the per-type Clear.
			return null;
		}
		return this.m_dicSeperateNDTFile[etype];
	}

	/// <summary>
	/// Orders two E_SEPERATE_NDT_TYPE values by their underlying enum values and returns a negative
	/// number, zero or a positive number, as Enum.CompareTo does. This compares group types,
	/// whereas NDTComparer compares the table types of entries inside one group.
	/// </summary>
	private int Compare_NDTOrder(E_SEPERATE_NDT_TYPE ebefore, E_SEPERATE_NDT_TYPE eafter)
	{
		return ebefore.CompareTo(eafter);
	}

	/// <summary>
	/// Public comparer passed to List.Sort by Sort_SepserateNDTFileList. It orders
	/// SEPERATE_NDT_LOAD entries by m_eBaseTableType alone, so two entries with the same table type
	/// compare as equal whatever else differs between them.
	/// </summary>
	public class NDTComparer : IComparer<SEPERATE_NDT_LOAD>
	{
		public int Compare(SEPERATE_NDT_LOAD x, SEPERATE_NDT_LOAD y)
		{
			// Delegates to the CompareTo of m_eBaseTableType. A negative result puts x before y, a
			// positive one puts it after, and zero leaves their relative order to List.Sort.
			// Example: for field values 9 and 2, x=9 compares positive and ends up after y.
			return x.m_eBaseTableType.CompareTo(y.m_eBaseTableType);
		}
	}
}
