/*
 * Holds the client's per-feature limit switches, built from CONTENTSLIMIT_DATA records and
 * answered through one query method per feature. AddLimitData groups records by their numeric type
 * into one ContentsLimitData per eCONTENTSLIMIT key in m_LimitDataDIC, and Clear empties that map.
 * Nearly every query first checks whether its key has an entry and, if not, returns a fixed
 * fallback: some boolean queries default to true, others to false, and numeric or list queries
 * return 0, -2, 5, PURPLE or null. SetReload asks open forms to refresh themselves, and
 * LeaderSkillReLoad reconciles the leader soldier's skill slots with the hero-myth-skill limit.
 */
using System.Collections.Generic;
using UnityEngine;
using GAME;
using UnityForms;
using PROTOCOL.GAME;
using GameMessage;
using PROTOCOL;
/// <summary>
/// Singleton facade over the limit table; all state lives in m_LimitDataDIC, so every answer
/// reflects whatever AddLimitData has merged since the last Clear.
/// </summary>
public class ContentsLimitManager : NrTSingleton<ContentsLimitManager>
{
	/// <summary>
	/// One entry per limit kind. Several records of the same kind share an entry, and several query
	/// methods share a key (MINE, RUNE, VIP, ANABLE_SVR_ESCORT and others), so one entry's contents
	/// can drive several different answers.
	/// </summary>
	private Dictionary<eCONTENTSLIMIT, ContentsLimitData> m_LimitDataDIC = new Dictionary<eCONTENTSLIMIT, ContentsLimitData>();

	/// <summary>
	/// Private so code outside the class cannot create a second instance with new; access goes
	/// through NrTSingleton&lt;ContentsLimitManager&gt;.Instance.
	/// </summary>
	private ContentsLimitManager()
	{
	}

	/// <summary>
	/// Resets the table to empty. After this each query gives its no-entry fallback, e.g.
	/// IsQuestAccept returns true and IsAuctionUse returns false, until AddLimitData runs again.
	/// </summary>
	public void Clear()
	{
		// Each entry's own Clear runs first, before the dictionary drops its references;
		// enumerating Values is allowed here because the dictionary itself is not modified inside
		// the loop.
		foreach (ContentsLimitData current in this.m_LimitDataDIC.Values)
		{
			current.Clear();
		}
		this.m_LimitDataDIC.Clear();
	}

	/// <summary>
	/// Merges one record into the table, keyed by its numeric type; records of a kind accumulate
	/// rather than replace each other.
	/// </summary>
	public void AddLimitData(CONTENTSLIMIT_DATA Data)
	{
		// The cast does not check that the number is a defined eCONTENTSLIMIT member; an undefined
		// value still becomes its own key, which no named query reads and only IsLimitContent
		// could reach if given the same value.
		eCONTENTSLIMIT eCONTENTSLIMIT = (eCONTENTSLIMIT)Data.i32ContentsLimitType;
		// Existing kind: the record is appended to the same ContentsLimitData, so two QUEST
		// records end up in one entry and IsQuestAccept consults both through it.
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT))
		{
			this.m_LimitDataDIC[eCONTENTSLIMIT].AddLimitData(Data);
		}
		else
		{
			// The first record of a kind creates the entry; the record is added before the entry
			// is stored, so this path never puts an empty entry into the map.
			ContentsLimitData contentsLimitData = new ContentsLimitData();
			contentsLimitData.AddLimitData(Data);
			this.m_LimitDataDIC.Add(eCONTENTSLIMIT, contentsLimitData);
		}
	}

	/// <summary>
	/// Permissive default: with no QUEST entry any quest group is accepted; only a loaded QUEST
	/// entry can refuse one.
	/// </summary>
	public bool IsQuestAccept(int iQuestGroupUnique)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.QUEST) || this.m_LimitDataDIC[eCONTENTSLIMIT.QUEST].IsQuestAccept(iQuestGroupUnique);
	}

	/// <summary>
	/// Same permissive pattern as IsQuestAccept, keyed by WARP and the map index.
	/// </summary>
	public bool IsWarpMap(int MapIndex)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.WARP) || this.m_LimitDataDIC[eCONTENTSLIMIT.WARP].IsWarpMap(MapIndex);
	}

	/// <summary>
	/// Forwards the floor type unchanged (1 when omitted) to the BABELTOWER entry.
	/// </summary>
	public int GetBabelTowerLastFloor(short nFloorType = 1)
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.BABELTOWER))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.BABELTOWER].GetBabelTowerLastFloor(nFloorType);
		}
		// Fallback -2 when there is no BABELTOWER entry, unlike the 0 most other numeric getters
		// here use, so callers must compare against -2 to detect the no-entry case.
		return -2;
	}

	/// <summary>
	/// Permissive: with no SHOP_TAB entry every tab index passes.
	/// </summary>
	public bool IsShopTab(int iIndex)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SHOP_TAB) || this.m_LimitDataDIC[eCONTENTSLIMIT.SHOP_TAB].IsShopTab(iIndex);
	}

	/// <summary>
	/// Permissive per item index; once a SHOP_PRODUCT entry is loaded it decides for each lItemIDX.
	/// </summary>
	public bool IsShopProduct(long lItemIDX)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SHOP_PRODUCT) || this.m_LimitDataDIC[eCONTENTSLIMIT.SHOP_PRODUCT].IsShopProduct(lItemIDX);
	}

	/// <summary>
	/// Permissive per move index under WORLD_MAP_MOVE.
	/// </summary>
	public bool IsWorldMapMove(int iMoveIndex)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.WORLD_MAP_MOVE) || this.m_LimitDataDIC[eCONTENTSLIMIT.WORLD_MAP_MOVE].IsWorldMapMove(iMoveIndex);
	}

	/// <summary>
	/// IsMineApply and IsValidMineGrade default to true without a MINE entry, while IsMineLimit on
	/// the same key defaults to false. With no entry, a level-30 apply check and any grade check
	/// both pass, and IsMineLimit reports false.
	/// </summary>
	public bool IsMineApply(short iLevel)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MINE) || this.m_LimitDataDIC[eCONTENTSLIMIT.MINE].IsMineApply(iLevel);
	}

	/// <summary>
	/// Shares the MINE entry with IsMineApply and IsMineLimit.
	/// </summary>
	public bool IsValidMineGrade(byte bMineGrade)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MINE) || this.m_LimitDataDIC[eCONTENTSLIMIT.MINE].IsValidMineGrade(bMineGrade);
	}

	/// <summary>
	/// Reads no limit data itself; it asks up to four forms to rebuild their own state from the
	/// current limits.
	/// </summary>
	public void SetReload()
	{
		// GetForm plus the as-cast yields null when the form is not open or is of another type,
		// and that form is then skipped; the four refreshes do not depend on each other.
		BookmarkDlg bookmarkDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOOKMARK_DLG) as BookmarkDlg;
		if (bookmarkDlg != null)
		{
			bookmarkDlg.SetBookmarkInfo();
		}
		MainMenuDlg mainMenuDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG) as MainMenuDlg;
		if (mainMenuDlg != null)
		{
			mainMenuDlg.ShowHideButton();
		}
		MyCharInfoDlg myCharInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
		if (myCharInfoDlg != null)
		{
			myCharInfoDlg.SetCurrentNoticeUpdate();
		}
		LobbyMain_DLG lobbyMain_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
		if (lobbyMain_DLG != null)
		{
			lobbyMain_DLG.Set_LimitInit();
		}
	}

	/// <summary>
	/// Brings the leader soldier's battle-skill slots in line with the hero-myth-skill limit, then
	/// recalculates the soldier's stats.
	/// </summary>
	public void LeaderSkillReLoad()
	{
		// Any missing link (my char info, person info 1, leader soldier) ends the method before
		// skills or stats are touched.
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (charPersonInfo == null)
		{
			return;
		}
		NkSoldierInfo leaderSoldierInfo = charPersonInfo.GetLeaderSoldierInfo();
		if (leaderSoldierInfo == null)
		{
			return;
		}
		// Without a selected leader skill the slot logic is skipped, but stats are still
		// recomputed below.
		LEADER_SOLDIER_SKILL_DATA lEADER_SOLDIER_SKILL_DATA = myCharInfo.GET_SELECT_LEADERSKLL();
		if (lEADER_SOLDIER_SKILL_DATA != null)
		{
			BATTLESKILL_DATA bATTLESKILL_DATA = null;
			// Scans a fixed six slots for the selected skill's unique, and the first match wins,
			// so BattleSkillData must hold at least six elements.
			for (int i = 0; i < 6; i++)
			{
				if (leaderSoldierInfo.m_kBattleSkill.BattleSkillData[i].BattleSkillUnique == lEADER_SOLDIER_SKILL_DATA.i32SkillUnq)
				{
					bATTLESKILL_DATA = leaderSoldierInfo.m_kBattleSkill.BattleSkillData[i];
					break;
				}
			}
			// Limit on: a matching slot is reset with Init, and nothing happens if the skill is in
			// no slot. Limit off: a missing skill is written into the index from
			// GetEmptyBattleSkillIndex, and a skill already present is left alone. E.g. unique
			// 1005 found in slot 3 with the limit on resets slot 3; not found with the limit off
			// and empty index 4 writes 1005 and its level into slot 4.
			if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroMyThSkill())
			{
				if (bATTLESKILL_DATA != null)
				{
					bATTLESKILL_DATA.Init();
				}
			}
			else if (bATTLESKILL_DATA == null)
			{
				int emptyBattleSkillIndex = leaderSoldierInfo.GetEmptyBattleSkillIndex();
				leaderSoldierInfo.SetBattleSkillData(emptyBattleSkillIndex, lEADER_SOLDIER_SKILL_DATA.i32SkillUnq, lEADER_SOLDIER_SKILL_DATA.i32SkillLevel);
			}
		}
		// Runs whenever a leader soldier exists, so stats reflect any slot change made above.
		leaderSoldierInfo.UpdateSoldierStatInfo();
	}

	/// <summary>
	/// Strict default: false unless an EMULATOR entry exists and reports the user as flagged.
	/// </summary>
	public bool isEmulator()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EMULATOR) && this.m_LimitDataDIC[eCONTENTSLIMIT.EMULATOR].IsBlueStacksUser();
	}

	/// <summary>
	/// isMacro and isAbuse both read the DETECT_MACRO entry, and each is false without it.
	/// </summary>
	public bool isMacro()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.DETECT_MACRO) && this.m_LimitDataDIC[eCONTENTSLIMIT.DETECT_MACRO].IsMacroUser();
	}

	public bool isAbuse()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.DETECT_MACRO) && this.m_LimitDataDIC[eCONTENTSLIMIT.DETECT_MACRO].IsAbuseUser();
	}

	public bool IsExploration()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXPLORATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.EXPLORATION].IsExploration();
	}

	public bool IsSupporter()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SUPPORTER) && this.m_LimitDataDIC[eCONTENTSLIMIT.SUPPORTER].IsSupporter();
	}

	/// <summary>
	/// IsReincarnation and IsLimitUserGradeShow share the REINCARNATION entry and both default to
	/// false.
	/// </summary>
	public bool IsReincarnation()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.REINCARNATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.REINCARNATION].IsReincarnation();
	}

	public bool IsLimitUserGradeShow()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.REINCARNATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.REINCARNATION].IsLimitUserGradeShow();
	}

	/// <summary>
	/// Strict per-kind check: with no SOL_GUIDE entry no character kind matches.
	/// </summary>
	public bool IsSolGuideCharKindInfo(int i32CharKindInfo)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOL_GUIDE) && this.m_LimitDataDIC[eCONTENTSLIMIT.SOL_GUIDE].IsSolCharKindinfo(i32CharKindInfo);
	}

	public bool IsSoldierRecruit(int i32CharKindInfo)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOLRECRUIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.SOLRECRUIT].IsSoldierRecruit(i32CharKindInfo);
	}

	/// <summary>
	/// Defaults to true without a GUILD_BOSS entry, while GetGuildBossLastFloor on the same key
	/// falls back to 0.
	/// </summary>
	public bool IsGuildBoss()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.GUILD_BOSS) || this.m_LimitDataDIC[eCONTENTSLIMIT.GUILD_BOSS].IsGuildBoss();
	}

	public short GetGuildBossLastFloor()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.GUILD_BOSS))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.GUILD_BOSS].GetGuildBossLastFloor();
		}
		return 0;
	}

	/// <summary>
	/// IsAuctionUse, GetAuctionUseLevel and IsHP_Auth all read the AUCTION entry; without it they
	/// give false, 0 and false.
	/// </summary>
	public bool IsAuctionUse()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.AUCTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.AUCTION].IsAuctionUse();
	}

	public short GetAuctionUseLevel()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.AUCTION))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.AUCTION].GetAuctionUseLevel();
		}
		return 0;
	}

	/// <summary>
	/// 0 without a DLG_SOLRECRUIT_BTN entry; the entry's value is returned as is.
	/// </summary>
	public int GetDLGSolRecruit()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.DLG_SOLRECRUIT_BTN))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.DLG_SOLRECRUIT_BTN].GetDLGSolRecruit();
		}
		return 0;
	}

	public bool IsTreasure()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.TREASURE) && this.m_LimitDataDIC[eCONTENTSLIMIT.TREASURE].IsTreasure();
	}

	public bool IsInfiBattle()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.INFINITY_BATTLE) && this.m_LimitDataDIC[eCONTENTSLIMIT.INFINITY_BATTLE].IsInfiBattle();
	}

	public bool IsCouponUse()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.COUPON) && this.m_LimitDataDIC[eCONTENTSLIMIT.COUPON].IsCouponUse();
	}

	/// <summary>
	/// Reads the AUCTION key rather than a key of its own, so it can only return true once auction
	/// records are loaded.
	/// </summary>
	public bool IsHP_Auth()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.AUCTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.AUCTION].IsHP_Auth();
	}

	public bool IsPointExchage()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.POINT_EXCHANGE) && this.m_LimitDataDIC[eCONTENTSLIMIT.POINT_EXCHANGE].IsPointExchage();
	}

	/// <summary>
	/// Permissive per character kind: with no SOL_TICKET_SELL entry every kind passes.
	/// </summary>
	public bool IsTicketSell(int iCharKind)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOL_TICKET_SELL) || this.m_LimitDataDIC[eCONTENTSLIMIT.SOL_TICKET_SELL].IsTicketSell(iCharKind);
	}

	/// <summary>
	/// XPS_PROMOTION and AWAKENING both answer true when their entry is absent.
	/// </summary>
	public bool IsXpsPromotion()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.XPS_PROMOTION) || this.m_LimitDataDIC[eCONTENTSLIMIT.XPS_PROMOTION].IsXpsPromotion();
	}

	public bool IsAwakeningUse()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.AWAKENING) || this.m_LimitDataDIC[eCONTENTSLIMIT.AWAKENING].IsAwakeningUse();
	}

	/// <summary>
	/// Strict: with no ELEMENTKIND entry no kind matches.
	/// </summary>
	public bool IsElementKind(int i32CharKind)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ELEMENTKIND) && this.m_LimitDataDIC[eCONTENTSLIMIT.ELEMENTKIND].IsElementKind(i32CharKind);
	}

	public bool IsNewColosseumSupport()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.COLOSSEUM_SUPPORTER) && this.m_LimitDataDIC[eCONTENTSLIMIT.COLOSSEUM_SUPPORTER].IsNewColosseumSupport();
	}

	/// <summary>
	/// Reads ANABLE_SVR_NEW_BOUNTY, a different key from the LIMIT_NEW_BOUNTY read by
	/// IsLimitNewBountyLimit, so the two answer independently.
	/// </summary>
	public bool IsBountyHunt()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_NEW_BOUNTY) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_NEW_BOUNTY].IsBountyHunt();
	}

	public bool IsAlchemy()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ALCHEMY) && this.m_LimitDataDIC[eCONTENTSLIMIT.ALCHEMY].IsAlchemy();
	}

	public bool IsSolGuide_Season(int i32Season)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOLGUIDE_SEASON) && this.m_LimitDataDIC[eCONTENTSLIMIT.SOLGUIDE_SEASON].IsSolGuide_Season(i32Season);
	}

	/// <summary>
	/// Trading and using catalysts are separate keys (TRADE_CATALYST and USE_CATALYST), each false
	/// when absent.
	/// </summary>
	public bool IsTradeCaralyst()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.TRADE_CATALYST) && this.m_LimitDataDIC[eCONTENTSLIMIT.TRADE_CATALYST].IsTradeCaralyst();
	}

	public bool IsUseCaralyst()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.USE_CATALYST) && this.m_LimitDataDIC[eCONTENTSLIMIT.USE_CATALYST].IsUseCaralyst();
	}

	/// <summary>
	/// Casts the entry's grade value to eITEM_RANK_TYPE; without a USE_CATALYST entry the result is
	/// PURPLE rather than a zero value.
	/// </summary>
	public eITEM_RANK_TYPE GetUseCaralyst_MaxGrade()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.USE_CATALYST))
		{
			return (eITEM_RANK_TYPE)this.m_LimitDataDIC[eCONTENTSLIMIT.USE_CATALYST].GetUseCaralyst_MaxGrade();
		}
		return eITEM_RANK_TYPE.PURPLE;
	}

	/// <summary>
	/// The attribute type is passed through to the CONTENTS_LEVEL_LIMIT entry; the result is 0
	/// without an entry.
	/// </summary>
	public short GetLimitLevel(long i64atbtype)
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.CONTENTS_LEVEL_LIMIT))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.CONTENTS_LEVEL_LIMIT].GetLimitLevel(i64atbtype);
		}
		return 0;
	}

	public bool IsNPCLimit(int i32CharKind)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NPC_LIMIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.NPC_LIMIT].IsNPCLimit(i32CharKind);
	}

	public bool IsFacebookLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.FACEBOOK_LIMIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.FACEBOOK_LIMIT].IsFaceBookLimit();
	}

	/// <summary>
	/// IsExpeditionLimit, IsExpeditionLevel and ExpeditionGradeLimit share the EXPEDITION entry.
	/// </summary>
	public bool IsExpeditionLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXPEDITION) && this.m_LimitDataDIC[eCONTENTSLIMIT.EXPEDITION].IsExpeditionLimit();
	}

	public bool IsExpeditionLevel(int iLevel)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXPEDITION) && this.m_LimitDataDIC[eCONTENTSLIMIT.EXPEDITION].IsExpeditionLevel(iLevel);
	}

	public int ExpeditionGradeLimit()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXPEDITION))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.EXPEDITION].ExpeditionGradeLimit();
		}
		// Fallback 5 rather than the 0 used by most getters here, so an absent EXPEDITION entry
		// yields 5.
		return 5;
	}

	/// <summary>
	/// This and the next four queries all read the ANABLE_SVR_ESCORT entry, and all default to
	/// false.
	/// </summary>
	public bool IsNewGuildWarLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_ESCORT) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_ESCORT].IsNewGuildWarLimit();
	}

	public bool IsDeclareWarLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_ESCORT) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_ESCORT].IsDeclareWarLimit();
	}

	public bool IsAgitLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_ESCORT) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_ESCORT].IsAgitLimit();
	}

	public bool IsAgitNewMerchant()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_ESCORT) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_ESCORT].IsAgitNewMerchant();
	}

	public bool IsGuildWarExchangeLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ANABLE_SVR_ESCORT) && this.m_LimitDataDIC[eCONTENTSLIMIT.ANABLE_SVR_ESCORT].IsGuildWarExchangeLimit();
	}

	public bool IsExchangeJewelry()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXCHANGE_JEWELRY) && this.m_LimitDataDIC[eCONTENTSLIMIT.EXCHANGE_JEWELRY].IsExchangeJewelry();
	}

	public int GetLimitAdventure()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ADVENTURE_LIMIT))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ADVENTURE_LIMIT].GetLimitAdventure();
		}
		return 0;
	}

	public bool IsHeroBattle()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.HEROBATTLE) && this.m_LimitDataDIC[eCONTENTSLIMIT.HEROBATTLE].IsHeroBattle();
	}

	public bool IsVoucherLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.VOUCHER_COUPON) && this.m_LimitDataDIC[eCONTENTSLIMIT.VOUCHER_COUPON].IsVoucherLimit();
	}

	/// <summary>
	/// Four queries share the VIP entry and each defaults to false.
	/// </summary>
	public bool IsVipExp()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.VIP) && this.m_LimitDataDIC[eCONTENTSLIMIT.VIP].IsVipExp();
	}

	public bool IsLegend()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.VIP) && this.m_LimitDataDIC[eCONTENTSLIMIT.VIP].IsLegend();
	}

	public bool IsVipBabelLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.VIP) && this.m_LimitDataDIC[eCONTENTSLIMIT.VIP].IsVipBabelLimit();
	}

	public bool IsVipChina()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.VIP) && this.m_LimitDataDIC[eCONTENTSLIMIT.VIP].IsVipChina();
	}

	/// <summary>
	/// 0 without a SOL_GRADE_LIMIT entry.
	/// </summary>
	public short GetLimitSolGrade()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOL_GRADE_LIMIT))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.SOL_GRADE_LIMIT].GetLimitSolGrade();
		}
		return 0;
	}

	public bool IsShowFriendInviteButton()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SNSLIMIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.SNSLIMIT].IsShowFriendInviteButton();
	}

	public bool IsTutorialBattleStart()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.TUTORIAL_BATTLE_START) && this.m_LimitDataDIC[eCONTENTSLIMIT.TUTORIAL_BATTLE_START].IsTutorialBattleStart();
	}

	public bool IsExchangeMythicSol()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MYTHIC_SOL_CHANGE) && this.m_LimitDataDIC[eCONTENTSLIMIT.MYTHIC_SOL_CHANGE].IsExchangeMythicSol();
	}

	public bool IsTranscendence()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.TRANSCENDENCE) && this.m_LimitDataDIC[eCONTENTSLIMIT.TRANSCENDENCE].IsTranscendence();
	}

	public bool IsLegendHire()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SOLDIER_LEGEND_HIRE) && this.m_LimitDataDIC[eCONTENTSLIMIT.SOLDIER_LEGEND_HIRE].IsLegendHire();
	}

	public bool IsExtract()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EXTRACT_SOLDIER) && this.m_LimitDataDIC[eCONTENTSLIMIT.EXTRACT_SOLDIER].IsExtract();
	}

	public bool IsQuestTalkSkip()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.QUEST_TALK_SKIP) && this.m_LimitDataDIC[eCONTENTSLIMIT.QUEST_TALK_SKIP].IsQuestTalkSkip();
	}

	public bool IsLineFriendInviteButton()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LINE_INVITE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LINE_INVITE].IsLineFriendInviteButton();
	}

	public bool IsMythRaidOn()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MYTHIC_RAID_ON) && this.m_LimitDataDIC[eCONTENTSLIMIT.MYTHIC_RAID_ON].IsMythRaidOn();
	}

	public bool IsRateUrl()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.RATE_URL) && this.m_LimitDataDIC[eCONTENTSLIMIT.RATE_URL].IsRateUrl();
	}

	public bool IsChallenge()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.CHALLENGE_LIMIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.CHALLENGE_LIMIT].IsChallenge();
	}

	public bool IsEventAttendance()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EVENT_ATTENDANCE) && this.m_LimitDataDIC[eCONTENTSLIMIT.EVENT_ATTENDANCE].IsEventAttendance();
	}

	public bool IsTimeShop()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.TIMESHOP) && this.m_LimitDataDIC[eCONTENTSLIMIT.TIMESHOP].IsTimeShop();
	}

	public bool IsAttend()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ATTEND) && this.m_LimitDataDIC[eCONTENTSLIMIT.ATTEND].IsAttend();
	}

	/// <summary>
	/// The three Attend_*_LastGroup wrappers differ only in the group argument: Nomal passes 1, New
	/// passes 2, Return passes 3; each returns 0 without an ATTEND entry.
	/// </summary>
	public short Attend_Nomal_LastGroup()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ATTEND))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ATTEND].Attend_LastGroup(1);
		}
		return 0;
	}

	public short Attend_New_LastGroup()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ATTEND))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ATTEND].Attend_LastGroup(2);
		}
		return 0;
	}

	public short Attend_Return_LastGroup()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ATTEND))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ATTEND].Attend_LastGroup(3);
		}
		return 0;
	}

	/// <summary>
	/// Three queries share the ITEM entry, each false without it.
	/// </summary>
	public bool IsItemNormalSkillBlock()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM].IsItemNormalSkillBlock();
	}

	public bool IsItemLevelCheckBlock()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM].IsItemLevelCheckBlock();
	}

	public bool IsItemActiveEnchantBlock()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM].IsItemActiveEnchantBlock();
	}

	/// <summary>
	/// ITEM_EVOLUTION backs four queries: the two booleans and the grade byte default to false and
	/// 0, but IsItemEvolution_DataSuccession defaults to true.
	/// </summary>
	public bool IsItemEvolution()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_EVOLUTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_EVOLUTION].IsItemEvolution();
	}

	public bool IsItemEvolution_ExchangeGoods()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_EVOLUTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_EVOLUTION].IsItemEvolution_ExchangeGoods();
	}

	/// <summary>
	/// bMyth is forwarded unchanged; the result is 0 without an entry.
	/// </summary>
	public byte IsItemEvolutionLimitGrade(bool bMyth = false)
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_EVOLUTION))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_EVOLUTION].IsItemEvolutionLimitGrade(bMyth);
		}
		return 0;
	}

	/// <summary>
	/// Permissive, unlike its ITEM_EVOLUTION siblings.
	/// </summary>
	public bool IsItemEvolution_DataSuccession()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_EVOLUTION) || this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_EVOLUTION].IsItemEvolution_DataSuccession();
	}

	/// <summary>
	/// NEW_EXPLORATION backs a flag, a level (short) and a last floor (sbyte); without the entry
	/// they give false, 0 and 0.
	/// </summary>
	public bool IsNewExplorationLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_EXPLORATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_EXPLORATION].IsNewExplorationLimit();
	}

	public short NewExplorationLimitLevel()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_EXPLORATION))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_EXPLORATION].NewExplorationLimitLevel();
		}
		return 0;
	}

	public sbyte NewExplorationLastFloor()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_EXPLORATION))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_EXPLORATION].NewExplorationLastFloor();
		}
		return 0;
	}

	public bool IsWillSpend()
	{
		// WILL_SPEND is answered by the entry's IsUseWillSpend; false when absent.
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.WILL_SPEND) && this.m_LimitDataDIC[eCONTENTSLIMIT.WILL_SPEND].IsUseWillSpend();
	}

	public bool IsDailyDungeonLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.DAILYDUNGEON_CONTROL) && this.m_LimitDataDIC[eCONTENTSLIMIT.DAILYDUNGEON_CONTROL].IsDailyDungeonLimit();
	}

	public bool IsCostumeLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.COSTUME) && this.m_LimitDataDIC[eCONTENTSLIMIT.COSTUME].IsCostumeLimit();
	}

	public bool IsCostumeLookOnOffLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.COSTUME) && this.m_LimitDataDIC[eCONTENTSLIMIT.COSTUME].IsCostumeLookOnOffLimit();
	}

	public bool IsBattleStopLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.PAUSE_BATTLE) && this.m_LimitDataDIC[eCONTENTSLIMIT.PAUSE_BATTLE].IsBattleStopLimit();
	}

	public bool IsMineLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MINE) && this.m_LimitDataDIC[eCONTENTSLIMIT.MINE].IsMineLimit();
	}

	public bool IsMythEvolutionLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MYTH_EVOLUTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.MYTH_EVOLUTION].IsMythEvolutionLimit();
	}

	public bool IsMythEvolutionSkillLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MYTH_EVOLUTION) && this.m_LimitDataDIC[eCONTENTSLIMIT.MYTH_EVOLUTION].IsMythEvolutionSkillLimit();
	}

	public bool IsSnow()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SNOW_FLAKE) && this.m_LimitDataDIC[eCONTENTSLIMIT.SNOW_FLAKE].IsSnowLimit();
	}

	public bool IsNormalEvent()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.EVENT_BASIC) && this.m_LimitDataDIC[eCONTENTSLIMIT.EVENT_BASIC].IsNormalEventLimit();
	}

	/// <summary>
	/// Returns null, not an empty array, when no LANGUAGE entry exists, so callers must check for
	/// null.
	/// </summary>
	public long[] GetLanguageList()
	{
		if (!this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LANGUAGE))
		{
			return null;
		}
		return this.m_LimitDataDIC[eCONTENTSLIMIT.LANGUAGE].GetLanguageList();
	}

	/// <summary>
	/// Returns null without a COSTUME_ITEM entry; otherwise the list the entry returns is handed
	/// on.
	/// </summary>
	public List<long> GetCostumeLimitList()
	{
		if (!this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.COSTUME_ITEM))
		{
			return null;
		}
		return this.m_LimitDataDIC[eCONTENTSLIMIT.COSTUME_ITEM].GetCostumeLimitList();
	}

	public bool IsLimitIDLink()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ID_LINK) && this.m_LimitDataDIC[eCONTENTSLIMIT.ID_LINK].isLimitIDLink();
	}

	public bool IsLimitRandCombination()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.RAND_COMBINATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.RAND_COMBINATION].IsLimitRandCombination();
	}

	public bool IsLuckyBox()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LUCKY_BOX) && this.m_LimitDataDIC[eCONTENTSLIMIT.LUCKY_BOX].IsLuckyBox();
	}

	public bool IsMythExtract()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.MEXTRACT_SOLDIER) && this.m_LimitDataDIC[eCONTENTSLIMIT.MEXTRACT_SOLDIER].IsMythExtract();
	}

	/// <summary>
	/// Permissive: true when FACEBOOK_INVITE_REWARD has no entry.
	/// </summary>
	public bool IsLimitFacebook_InviteReward()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.FACEBOOK_INVITE_REWARD) || this.m_LimitDataDIC[eCONTENTSLIMIT.FACEBOOK_INVITE_REWARD].IsLimitFacebook_InviteReward();
	}

	public bool IsKingsWarLimit()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_GUILD_WAR) || this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_GUILD_WAR].IsKingsWarLimit();
	}

	/// <summary>
	/// RUNE backs three queries with mixed defaults: IsRuneEnchantLimit is true without the entry,
	/// while IsItemBreakLimit and IsRuneEssenceLimit are false.
	/// </summary>
	public bool IsRuneEnchantLimit()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.RUNE) || this.m_LimitDataDIC[eCONTENTSLIMIT.RUNE].IsRuneEnchantLimit();
	}

	public bool IsLimit3DBatch()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_3_DBATCH) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_3_DBATCH].IsLimit3DBatch();
	}

	public bool IsItemBreakLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.RUNE) && this.m_LimitDataDIC[eCONTENTSLIMIT.RUNE].IsItemBreakLimit();
	}

	public bool IsRuneEssenceLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.RUNE) && this.m_LimitDataDIC[eCONTENTSLIMIT.RUNE].IsRuneEssenceLimit();
	}

	public bool IsChallangeRenew()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.CHALLANGE_RENEW) && this.m_LimitDataDIC[eCONTENTSLIMIT.CHALLANGE_RENEW].IsChallangeRenew();
	}

	public bool IsHeroAdvent()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.HERO_ADVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.HERO_ADVENT].IsHeroAdvent();
	}

	public bool IsKnightsOpen()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.KNIGHTS_OPEN) && this.m_LimitDataDIC[eCONTENTSLIMIT.KNIGHTS_OPEN].IsKnightsOpen();
	}

	public bool IsNewNPCTalk()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_NPC_TALK) && this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_NPC_TALK].IsNewNpcTalk();
	}

	/// <summary>
	/// Permissive per grade: with no NEWBIE_GUILD_MINE entry every grade passes.
	/// </summary>
	public bool IsNewbieGuildMineLimit(byte grade)
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEWBIE_GUILD_MINE) || this.m_LimitDataDIC[eCONTENTSLIMIT.NEWBIE_GUILD_MINE].IsNewbieGuildMineLimit(grade);
	}

	public bool IsLimitSweepBattle_BabelTower()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SWEEP_BATTLE_BABEL_TOWER) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SWEEP_BATTLE_BABEL_TOWER].IsLImitSweepBattle_BabelTower();
	}

	/// <summary>
	/// Both magic-box queries read LIMIT_AHAS_MAGIC_BOX and default to true.
	/// </summary>
	public bool IsLImitMagicBox()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_AHAS_MAGIC_BOX) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_AHAS_MAGIC_BOX].IsLimitMagicBox();
	}

	public bool IsLimitMagicBox_SecondNeedItem()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_AHAS_MAGIC_BOX) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_AHAS_MAGIC_BOX].IsLimitMagicBox_SecondNeedItem();
	}

	public bool IsLimitBreak()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_BREAK) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_BREAK].IsLimitBreak();
	}

	/// <summary>
	/// The three statistics queries share LIMIT_STATISTICS and default to true.
	/// </summary>
	public bool IsLImitStatisticsBattle()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_STATISTICS) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_STATISTICS].IsLImitStatisticsBattle();
	}

	public bool IsLImitStatisticsPurchaseInCash()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_STATISTICS) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_STATISTICS].IsLImitStatisticsPurchaseInCash();
	}

	public bool IsLImitStatisticsInfiBattle()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_STATISTICS) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_STATISTICS].IsLImitStatisticsInfiBattle();
	}

	/// <summary>
	/// LIMIT_SKIP_QUEST backs two queries with opposite defaults: IsLimitSkipQuest is true without
	/// the entry, IsLimitSkipQuestCreateChar false.
	/// </summary>
	public bool IsLimitSkipQuest()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SKIP_QUEST) || this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SKIP_QUEST].IsLimitSkipQuest();
	}

	public bool IsLimitSkipQuestCreateChar()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SKIP_QUEST) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SKIP_QUEST].IsLimitSkipQuestCreateChar();
	}

	/// <summary>
	/// Four queries share LIMIT_ENERGY_EVENT, each false without it.
	/// </summary>
	public bool IsLimitArena()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ENERGY_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ENERGY_EVENT].IsLimitArena();
	}

	public bool IsLimitColosseum()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ENERGY_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ENERGY_EVENT].IsLimitColosseum();
	}

	public bool IsArenaMode()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ENERGY_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ENERGY_EVENT].IsArenaMode();
	}

	public bool IsColosseumMode()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ENERGY_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ENERGY_EVENT].IsColosseumMode();
	}

	/// <summary>
	/// Three achievement queries share ACHIEVEMENT_PLAYER_SKILL and default to false.
	/// </summary>
	public bool IsAchievement_PlayerSkill_Growth()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL) && this.m_LimitDataDIC[eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL].IsAchievement_PlayerSkill_Growth();
	}

	public bool IsAchievement_PlayerSkill_Battle()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL) && this.m_LimitDataDIC[eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL].IsAchievement_PlayerSkill_Battle();
	}

	public bool IsAchievement_PlayerSkill_Adventure()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL) && this.m_LimitDataDIC[eCONTENTSLIMIT.ACHIEVEMENT_PLAYER_SKILL].IsAchievement_PlayerSkill_Adventure();
	}

	/// <summary>
	/// SPECIAL_RECRUIT backs two queries: IsSpecialRecruit defaults to false,
	/// IsSpecialRecruit_TimeLimit to true.
	/// </summary>
	public bool IsSpecialRecruit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SPECIAL_RECRUIT) && this.m_LimitDataDIC[eCONTENTSLIMIT.SPECIAL_RECRUIT].IsSpecialRecruit();
	}

	public bool IsSpecialRecruit_TimeLimit()
	{
		return !this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.SPECIAL_RECRUIT) || this.m_LimitDataDIC[eCONTENTSLIMIT.SPECIAL_RECRUIT].IsSpecialRecruit_TimeLimit();
	}

	public bool IsWingLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.WING) && this.m_LimitDataDIC[eCONTENTSLIMIT.WING].IsWingLimit();
	}

	public bool IsSolCombinationLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SOLCOMBINATION) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SOLCOMBINATION].IsSolCombinationLimit();
	}

	/// <summary>
	/// IsLimitNewColosseum and IsLimitInfiBattle both read LIMIT_NEW_COLOSSEUM, not the
	/// INFINITY_BATTLE key used by IsInfiBattle.
	/// </summary>
	public bool IsLimitNewColosseum()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_COLOSSEUM) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_COLOSSEUM].IsLimitNewColosseum();
	}

	public bool IsLimitInfiBattle()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_COLOSSEUM) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_COLOSSEUM].IsLimitInfiBattle();
	}

	public bool IsItemSocket()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_SOCKET) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_SOCKET].IsItemSocket();
	}

	/// <summary>
	/// 0 without an ITEM_SOCKET entry; the same entry also backs IsItemSocket and
	/// IsItemSocket_SecondGoods.
	/// </summary>
	public int GetLimitItemSocketCount()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_SOCKET))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_SOCKET].GetLimitItemSocketCount();
		}
		return 0;
	}

	public bool IsItemSocket_SecondGoods()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_SOCKET) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_SOCKET].IsItemSocket_SecondGoods();
	}

	public bool IsJewelryUpgrade()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.JEWELRY_UPGRADE) && this.m_LimitDataDIC[eCONTENTSLIMIT.JEWELRY_UPGRADE].IsJewelryUpgrade();
	}

	/// <summary>
	/// 0 without a JEWELRY_UPGRADE entry, which IsJewelryUpgrade also reads.
	/// </summary>
	public int GetLimitJewelrySoltGrade()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.JEWELRY_UPGRADE))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.JEWELRY_UPGRADE].GetLimitJewelrySoltGrade();
		}
		return 0;
	}

	public bool IsWedding()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.WEDDING) && this.m_LimitDataDIC[eCONTENTSLIMIT.WEDDING].IsWedding();
	}

	public bool IsItemPopupShopMulti()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_POPUPSHOP_MULTIBUY) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_POPUPSHOP_MULTIBUY].IsItemPopupShopMulti();
	}

	public bool IsItemPopupShopMulti_FirstBuy()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.ITEM_POPUPSHOP_MULTIBUY) && this.m_LimitDataDIC[eCONTENTSLIMIT.ITEM_POPUPSHOP_MULTIBUY].IsItemPopupShopMulti_FirstBuy();
	}

	public bool IsNewEvent()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.NEW_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.NEW_EVENT].IsNewEvent();
	}

	public bool IsPeriodEventLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_PEROD_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_PEROD_EVENT].IsPeriodEventLimit();
	}

	public bool IsItemReformLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ENCHANT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ENCHANT].IsItemReformLimit();
	}

	public bool IsContentsInitiativeLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.CONTENTS_INITIVE) && this.m_LimitDataDIC[eCONTENTSLIMIT.CONTENTS_INITIVE].IsContentsInitiativeLimit();
	}

	public bool IsBabelAbyssLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.BABELTOWER_ABYSS) && this.m_LimitDataDIC[eCONTENTSLIMIT.BABELTOWER_ABYSS].IsBabelAbyssLimit();
	}

	public bool IsBabelTowerHiddenLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.BABELTOWER_ABYSS_HIDDEN) && this.m_LimitDataDIC[eCONTENTSLIMIT.BABELTOWER_ABYSS_HIDDEN].IsBabelTowerHiddenLimit();
	}

	public bool IsHeroSeasonUniteLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.HEROSEASONUNITE) && this.m_LimitDataDIC[eCONTENTSLIMIT.HEROSEASONUNITE].IsSeasonUniteLimit();
	}

	public bool IsDemigodAlchemyLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_DEMIGOD_ALCHEMY) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_DEMIGOD_ALCHEMY].IsDemigodAlchemyLimit();
	}

	public bool IsSoldierNatureUpdateLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SOLNATURE_UPDATE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SOLNATURE_UPDATE].IsSoldierNatureUpdateLimit();
	}

	public bool IsDemigodKnightLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_DEMIGOD_KNIGHT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_DEMIGOD_KNIGHT].IsDemigodKnightLimit();
	}

	public bool IsDemigodExtractLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.DEMIGOD_EXTRACT) && this.m_LimitDataDIC[eCONTENTSLIMIT.DEMIGOD_EXTRACT].IsDemigodExtractLimit();
	}

	/// <summary>
	/// Generic form of the strict pattern: any key, answered by that entry's IsCommonLimitContent,
	/// and false for a key with no entry.
	/// </summary>
	public bool IsLimitContent(eCONTENTSLIMIT limitContent)
	{
		return this.m_LimitDataDIC.ContainsKey(limitContent) && this.m_LimitDataDIC[limitContent].IsCommonLimitContent();
	}

	public bool IsHeroLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.HERO_LIMIT_CONTENTS) && this.m_LimitDataDIC[eCONTENTSLIMIT.HERO_LIMIT_CONTENTS].IsHeroLimit();
	}

	/// <summary>
	/// LIMIT_ADVENTURE_REPEAT_EVENT is read here and by IsLimitAdventureRepeatHard and
	/// IsLimitAdventure_Event.
	/// </summary>
	public bool IsAdventureRepeatLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT].IsAdventureRepeatLimit();
	}

	public bool IsLimitJewelrtSkillReinforce()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_JEWELRY_SKILL_REINFORCE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_JEWELRY_SKILL_REINFORCE].IsLimitJewelrySkillReinforce();
	}

	public bool IsPremiumrate_Myth()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MYTH_PREMIUMRATE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MYTH_PREMIUMRATE].IsPremiumrate_Myth();
	}

	public bool IsLimitBatchBuff()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_BATCH_BUFF) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_BATCH_BUFF].IsLimitBatchBuff();
	}

	public bool IsAlchemySelect()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ALCHEMY_SELECT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ALCHEMY_SELECT].IsAlchemySelect();
	}

	/// <summary>
	/// 0 without a LIMIT_ALCHEMY_SELECT entry.
	/// </summary>
	public int GetAlchemySelect_DemigodFaceKey()
	{
		if (this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ALCHEMY_SELECT))
		{
			return this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ALCHEMY_SELECT].GetAlchemySelect_DemiGodFaceKey();
		}
		return 0;
	}

	public bool IsLimitNatureHidden()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NATURE_HIDDEN) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NATURE_HIDDEN].IsLimitNatureHidden();
	}

	/// <summary>
	/// Both ring-slot queries read LIMIT_KNIGHTS_JEWELRY and default to false.
	/// </summary>
	public bool IsLimitRingSlotOpenLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_KNIGHTS_JEWELRY) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_KNIGHTS_JEWELRY].IsRingSlotOpen();
	}

	public bool IsLimitRingSlotOpenMoneyLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_KNIGHTS_JEWELRY) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_KNIGHTS_JEWELRY].IsRingSlotMoneyType();
	}

	/// <summary>
	/// Also read by LeaderSkillReLoad to choose between resetting and inserting the selected leader
	/// skill.
	/// </summary>
	public bool IsLimitHeroMyThSkill()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_HEROBATTLE_MYTH_SKILL) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_HEROBATTLE_MYTH_SKILL].IsHeroMyThSkill();
	}

	public bool IsLimitNewBountyLimit()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_BOUNTY) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_BOUNTY].IsNewBounty();
	}

	public bool IsLimitHeroKinghts()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_KINGHTS) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_KINGHTS].IsHeroKnights();
	}

	public bool IsLimitExPlusEvolution()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_EX_PLUS) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_EX_PLUS].IsLimitExPlusEvolution();
	}

	public bool IsLimitAutoClearBattle()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_AUTO_CLEAR_BATTLE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_AUTO_CLEAR_BATTLE].IsLimitAutoClearBattle();
	}

	public bool IsLimiteArtifact()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ARTIFACT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ARTIFACT].IsLimiteArtifact();
	}

	public bool IsLimiteNewNotice()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_NOTICE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_NOTICE].IsLimiteNewNotice();
	}

	public bool IsLimiteEvent()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_EVENTS) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_EVENTS].IsLimiteEvent();
	}

	public bool IsLimitAdventureRepeatHard()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT].IsLimitAdventureRepeatHard();
	}

	/// <summary>
	/// LIMIT_ITEM_GACHA backs four queries here and below, all false without the entry.
	/// </summary>
	public bool IsLimitItemGacha()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ITEM_GACHA) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ITEM_GACHA].IsLimitItemGacha();
	}

	public bool IsLimitMileage()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MILEAGE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MILEAGE].IsLimitMileage();
	}

	public bool IsLimiteMission()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MISSION) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MISSION].IsLimiteMission();
	}

	/// <summary>
	/// Forwards the mission mode unchanged; false without a LIMIT_MISSION entry.
	/// </summary>
	public bool IsLimiteMissionType(eMISSIONMODE eEventType)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MISSION) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MISSION].IsLimiteMissionType(eEventType);
	}

	public bool IsLimitMythRaid_Contant(int iRaidType)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MYTH_RAID) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MYTH_RAID].IsLimitMythRaid_Contant(iRaidType);
	}

	/// <summary>
	/// Uses LIMIT_MYTH_RAID_REWARD, a different key from IsLimitMythRaid_Contant, so the two can
	/// answer differently for the same raid type.
	/// </summary>
	public bool IsLimitMythRaid_REWARD(int iRaidType)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_MYTH_RAID_REWARD) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_MYTH_RAID_REWARD].IsLimitMythRaid_REWARD(iRaidType);
	}

	/// <summary>
	/// The act is passed as _i32Act - 1, so act 3 reaches the entry as 2 and act 0 as -1.
	/// </summary>
	public bool IsLimitAdventureRepeatHardAct(int _i32Act)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_ACT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_ACT].IsLimitAdventureRepeatHardAct(_i32Act - 1);
	}

	public bool IsArenaMatching_Change()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ARENA_MATCHING) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ARENA_MATCHING].IsLimitArenaMatching_Change();
	}

	public bool IsArtifactsGuide()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ARTIFACT_GUIDE) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ARTIFACT_GUIDE].IsLimitArtifactsGuide();
	}

	/// <summary>
	/// Precondition: there is no ContainsKey guard here, so without a LIMIT_ARTIFACT_GUIDE entry
	/// the indexer throws KeyNotFoundException; IsArtifactsGuide returning true implies the entry
	/// exists. The argument 1 is forwarded to ListParams.
	/// </summary>
	public List<long> ListArtifactsGuideOpen()
	{
		return this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ARTIFACT_GUIDE].ListParams(1);
	}

	public bool IsLimitFreeItemGacha()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ITEM_GACHA) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ITEM_GACHA].IsLimitFreeItemGacha();
	}

	/// <summary>
	/// Both customer-center queries share LIMIT_NEW_CUSTOMER_CENTER and default to false.
	/// </summary>
	public bool IsLimitCustomerCenter()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_CUSTOMER_CENTER) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_CUSTOMER_CENTER].IsLimitCustomerCenter();
	}

	public bool IsLimitCustomerCenteriWant()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_NEW_CUSTOMER_CENTER) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_NEW_CUSTOMER_CENTER].IsLimitCustomerCenteriWant();
	}

	public bool IsLimitSpecialItemGacha()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ITEM_GACHA) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ITEM_GACHA].IsLimitSpecialItemGacha();
	}

	public bool IsLimitSpecialItemGacha_Time()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ITEM_GACHA) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ITEM_GACHA].IsLimitSpecialItemGacha_Time();
	}

	public bool IsLimitImmortality()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_IMMORTALITY) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_IMMORTALITY].IsLimitEZGUI_NLB();
	}

	public bool IsLimitEZGUI_NLB()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_SPRITESTUDIO) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_SPRITESTUDIO].IsLimitImmortality();
	}

	public bool IsLimitAdventure_Event()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_ADVENTURE_REPEAT_EVENT].IsLimitAdventure_Event();
	}

	public bool IsLImitTimeDungeon()
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.LIMIT_TIME_DUNGEON) && this.m_LimitDataDIC[eCONTENTSLIMIT.LIMIT_TIME_DUNGEON].IsLimitTimeDungeon();
	}

	/// <summary>
	/// The billing mode is forwarded to the CASH_BLOCK entry; without that entry the result is
	/// false for every mode.
	/// </summary>
	public bool IsCashBlock(BillingManager.eBillingManager_Type mode)
	{
		return this.m_LimitDataDIC.ContainsKey(eCONTENTSLIMIT.CASH_BLOCK) && this.m_LimitDataDIC[eCONTENTSLIMIT.CASH_BLOCK].IsCashBlock(mode);
	}
}
