/*
 * Keeps the parameter arrays the server sent for one contents-limit type and answers typed
 * questions from them. AddLimitData appends one record per call and Clear drops them all. Every
 * public query is a thin cast over five private readers: GetParam looks only at the first record,
 * IsFlag and HasValue scan every record, FindRecord and FindValue pick a record by its first
 * param, and GetValues gathers non-zero params. The readers check the record count and array
 * bounds before reading. On an empty list each query falls back to 0, false, null or an empty
 * list, and the inverted queries return true.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;

/// <summary>
/// The server's restriction records of one contents-limit type (CONTENTSLIMIT_DATA, ten params
/// each). The queries read the params by one rule: a flag or a number of the type sits in its own
/// param slot (slot 0 for the first query of the type, 1 for the next...; see each query), a
/// query with an argument asks whether the value is listed among the params (a "not listed"
/// query where the manager allows everything without data), and a keyed query finds the record
/// whose first param is the key and reads its second.
/// </summary>
public class ContentsLimitData
{
	/// <summary>
	/// Records are kept in arrival order, and the order matters: GetParam reads only index 0, so
	/// the first record added supplies every single-number query, while IsFlag, HasValue and
	/// GetValues treat all records alike.
	/// </summary>
	private List<long[]> m_lstParam = new List<long[]>();

	public ContentsLimitData()
	{
	}

	/// <summary>Records of the same type add up: flags and listed values of every record count.</summary>
	public void AddLimitData(CONTENTSLIMIT_DATA kData)
	{
		// The record gets its own array, so it does not share the packet's i64Param array; the
		// record length follows whatever length the packet carries.
		long[] arParam = new long[kData.i64Param.Length];
		kData.i64Param.CopyTo(arParam, 0);
		m_lstParam.Add(arParam);
	}

	/// <summary>
	/// After Clear every flag reads false, every number reads 0, GetBabelTowerLastFloor reads -2,
	/// and each negated HasValue query such as IsWarpMap reads true, until new records arrive.
	/// </summary>
	public void Clear()
	{
		m_lstParam.Clear();
	}

	/// <summary>The slot of the first record, 0 when there is none.</summary>
	private long GetParam(int iSlot)
	{
		// A missing record or an out-of-range slot yields 0 instead of throwing. For example, with
		// records [5,7] and [0,9], GetParam(1) returns 7 and the second record is never read.
		if (m_lstParam.Count == 0 || iSlot < 0 || iSlot >= m_lstParam[0].Length)
		{
			return 0;
		}
		return m_lstParam[0][iSlot];
	}

	/// <summary>The slot is set (non-zero) in any record.</summary>
	private bool IsFlag(int iSlot)
	{
		// A slot counts as set if any record has it non-zero. With records [0,0,1] and [1,0,0],
		// IsFlag(0) and IsFlag(2) are true and IsFlag(1) is false. A negative slot, or one past a
		// record's end, is skipped for that record.
		foreach (long[] arParam in m_lstParam)
		{
			if (0 <= iSlot && iSlot < arParam.Length && arParam[iSlot] != 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Every slot of every record is compared, slot 0 included, so a value matches wherever it
	/// sits. Zero params are skipped, so HasValue(0) is always false, and the negated queries such
	/// as IsQuestAccept(0) are then always true.
	/// </summary>
	private bool HasValue(long i64Value)
	{
		foreach (long[] arParam in m_lstParam)
		{
			foreach (long i64Param in arParam)
			{
				if (i64Param != 0 && i64Param == i64Value)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Records with fewer than two params are passed over, so a returned record always has slot 1.
	/// When two records share a key, the earlier one wins.
	/// </summary>
	private long[] FindRecord(long i64Key)
	{
		foreach (long[] arParam in m_lstParam)
		{
			if (arParam.Length > 1 && arParam[0] == i64Key)
			{
				return arParam;
			}
		}
		return null;
	}

	private long FindValue(long i64Key, int iSlot)
	{
		long[] arParam = FindRecord(i64Key);
		// Either no record has the key or the slot lies past its end, and both give 0. For
		// example, records [3,40] and [5,60] give FindValue(5,1) = 60 and FindValue(4,1) = 0.
		return (arParam == null || iSlot >= arParam.Length) ? 0 : arParam[iSlot];
	}

	/// <summary>The non-zero params of every record, from a slot on.</summary>
	private List<long> GetValues(int iFrom)
	{
		// Values come out record by record and then slot by slot. Duplicates are kept and zeros
		// dropped, so records [2,0,4] and [4] with iFrom 0 give [2,4,4].
		List<long> lstValue = new List<long>();
		foreach (long[] arParam in m_lstParam)
		{
			for (int i = iFrom; i < arParam.Length; i++)
			{
				if (arParam[i] != 0)
				{
					lstValue.Add(arParam[i]);
				}
			}
		}
		return lstValue;
	}

	/// <summary>
	/// The group number is the key and slot 1 is the answer. The long is cast down to short, so
	/// only the low 16 bits survive.
	/// </summary>
	public short Attend_LastGroup(int iSelect)
	{
		return (short)FindValue(iSelect, 1);
	}

	/// <summary>
	/// This reads slot 1 of the first record only; records added later do not change the result.
	/// </summary>
	public int ExpeditionGradeLimit()
	{
		return (int)GetParam(1);
	}

	public int GetAlchemySelect_DemiGodFaceKey()
	{
		return (int)GetParam(1);
	}

	public short GetAuctionUseLevel()
	{
		return (short)GetParam(1);
	}

	public int GetBabelTowerLastFloor(short nFloorType)
	{
		long[] arParam = FindRecord(nFloorType);
		// -2 marks a floor type that has no record, which sets it apart from a record that stores
		// 0. Reading arParam[1] is in range because FindRecord only returns arrays of two or more
		// params.
		return (arParam == null) ? -2 : (int)arParam[1];
	}

	public List<long> GetCostumeLimitList()
	{
		// Every non-zero param of every record is returned, slot 0 included; there are no
		// key/value pairs here.
		return GetValues(0);
	}

	public int GetDLGSolRecruit()
	{
		return (int)GetParam(0);
	}

	public short GetGuildBossLastFloor()
	{
		return (short)GetParam(1);
	}

	public long[] GetLanguageList()
	{
		// This is never null. With no records, or only zeros, it is an empty array.
		return GetValues(0).ToArray();
	}

	public int GetLimitAdventure()
	{
		return (int)GetParam(0);
	}

	public int GetLimitItemSocketCount()
	{
		return (int)GetParam(1);
	}

	public int GetLimitJewelrySoltGrade()
	{
		return (int)GetParam(1);
	}

	/// <summary>
	/// The attribute type is the key and slot 1 holds the level. A type without a record gives 0.
	/// </summary>
	public short GetLimitLevel(long i64AtbType)
	{
		return (short)FindValue(i64AtbType, 1);
	}

	public short GetLimitSolGrade()
	{
		return (short)GetParam(0);
	}

	public eITEM_RANK_TYPE GetUseCaralyst_MaxGrade()
	{
		// The slot value is cast straight to the enum, and it is not checked against the defined
		// members.
		return (eITEM_RANK_TYPE)GetParam(1);
	}

	public bool IsAbuseUser()
	{
		// This flag lives in slot 1, so a record that sets only slot 0 leaves it false.
		return IsFlag(1);
	}

	public bool IsAchievement_PlayerSkill_Adventure()
	{
		return IsFlag(2);
	}

	public bool IsAchievement_PlayerSkill_Battle()
	{
		return IsFlag(1);
	}

	public bool IsAchievement_PlayerSkill_Growth()
	{
		return IsFlag(0);
	}

	public bool IsAdventureRepeatLimit()
	{
		return IsFlag(0);
	}

	public bool IsAgitLimit()
	{
		return IsFlag(2);
	}

	public bool IsAgitNewMerchant()
	{
		return IsFlag(3);
	}

	public bool IsAlchemy()
	{
		return IsFlag(0);
	}

	public bool IsAlchemySelect()
	{
		return IsFlag(0);
	}

	public bool IsArenaMode()
	{
		return IsFlag(2);
	}

	public bool IsAttend()
	{
		return IsFlag(0);
	}

	public bool IsAuctionUse()
	{
		return IsFlag(0);
	}

	public bool IsAwakeningUse()
	{
		return IsFlag(0);
	}

	public bool IsBabelAbyssLimit()
	{
		return IsFlag(0);
	}

	public bool IsBabelTowerHiddenLimit()
	{
		return IsFlag(0);
	}

	public bool IsBattleStopLimit()
	{
		return IsFlag(0);
	}

	public bool IsBlueStacksUser()
	{
		return IsFlag(0);
	}

	public bool IsBountyHunt()
	{
		return IsFlag(0);
	}

	public bool IsCashBlock(BillingManager.eBillingManager_Type value)
	{
		// The billing type is compared by its numeric value against every non-zero param.
		return HasValue((long)value);
	}

	public bool IsChallangeRenew()
	{
		return IsFlag(0);
	}

	public bool IsChallenge()
	{
		return IsFlag(0);
	}

	public bool IsColosseumMode()
	{
		return IsFlag(3);
	}

	/// <summary>The query any type answers (IsLimitContent): its first slot is set.</summary>
	public bool IsCommonLimitContent()
	{
		return IsFlag(0);
	}

	public bool IsContentsInitiativeLimit()
	{
		return IsFlag(0);
	}

	public bool IsCostumeLimit()
	{
		return IsFlag(0);
	}

	public bool IsCostumeLookOnOffLimit()
	{
		return IsFlag(1);
	}

	public bool IsCouponUse()
	{
		return IsFlag(0);
	}

	public bool IsDailyDungeonLimit()
	{
		return IsFlag(0);
	}

	public bool IsDeclareWarLimit()
	{
		return IsFlag(1);
	}

	public bool IsDemigodAlchemyLimit()
	{
		return IsFlag(0);
	}

	public bool IsDemigodExtractLimit()
	{
		return IsFlag(0);
	}

	public bool IsDemigodKnightLimit()
	{
		return IsFlag(0);
	}

	public bool IsElementKind(int value)
	{
		return HasValue(value);
	}

	public bool IsEventAttendance()
	{
		return IsFlag(0);
	}

	public bool IsExchangeJewelry()
	{
		return IsFlag(0);
	}

	public bool IsExchangeMythicSol()
	{
		return IsFlag(0);
	}

	public bool IsExpeditionLevel(int value)
	{
		return HasValue(value);
	}

	public bool IsExpeditionLimit()
	{
		return IsFlag(0);
	}

	public bool IsExploration()
	{
		return IsFlag(0);
	}

	public bool IsExtract()
	{
		return IsFlag(0);
	}

	public bool IsFaceBookLimit()
	{
		return IsFlag(0);
	}

	public bool IsGuildBoss()
	{
		return IsFlag(0);
	}

	public bool IsGuildWarExchangeLimit()
	{
		return IsFlag(4);
	}

	public bool IsHP_Auth()
	{
		return IsFlag(2);
	}

	public bool IsHeroAdvent()
	{
		return IsFlag(0);
	}

	public bool IsHeroBattle()
	{
		return IsFlag(0);
	}

	public bool IsHeroKnights()
	{
		return IsFlag(0);
	}

	public bool IsHeroLimit()
	{
		return IsFlag(0);
	}

	public bool IsHeroMyThSkill()
	{
		return IsFlag(0);
	}

	public bool IsInfiBattle()
	{
		return IsFlag(0);
	}

	public bool IsItemActiveEnchantBlock()
	{
		return IsFlag(2);
	}

	public bool IsItemBreakLimit()
	{
		return IsFlag(1);
	}

	public bool IsItemEvolution()
	{
		return IsFlag(0);
	}

	public byte IsItemEvolutionLimitGrade(bool bMyth)
	{
		// Slot 3 is read for myth items and slot 2 for the rest, from the first record only. For
		// example, with record [1,0,4,6], true gives 6 and false gives 4. The cast keeps the low
		// byte.
		return (byte)GetParam(bMyth ? 3 : 2);
	}

	public bool IsItemEvolution_DataSuccession()
	{
		return IsFlag(4);
	}

	public bool IsItemEvolution_ExchangeGoods()
	{
		return IsFlag(1);
	}

	public bool IsItemLevelCheckBlock()
	{
		return IsFlag(1);
	}

	public bool IsItemNormalSkillBlock()
	{
		return IsFlag(0);
	}

	public bool IsItemPopupShopMulti()
	{
		return IsFlag(0);
	}

	public bool IsItemPopupShopMulti_FirstBuy()
	{
		return IsFlag(1);
	}

	public bool IsItemReformLimit()
	{
		return IsFlag(0);
	}

	public bool IsItemSocket()
	{
		return IsFlag(0);
	}

	public bool IsItemSocket_SecondGoods()
	{
		return IsFlag(2);
	}

	public bool IsJewelryUpgrade()
	{
		return IsFlag(0);
	}

	public bool IsKingsWarLimit()
	{
		return IsFlag(0);
	}

	public bool IsKnightsOpen()
	{
		return IsFlag(0);
	}

	public bool IsLImitStatisticsBattle()
	{
		return IsFlag(0);
	}

	public bool IsLImitStatisticsInfiBattle()
	{
		return IsFlag(2);
	}

	public bool IsLImitStatisticsPurchaseInCash()
	{
		return IsFlag(1);
	}

	public bool IsLImitSweepBattle_BabelTower()
	{
		return IsFlag(0);
	}

	public bool IsLegend()
	{
		return IsFlag(1);
	}

	public bool IsLegendHire()
	{
		return IsFlag(0);
	}

	public bool IsLimit3DBatch()
	{
		return IsFlag(0);
	}

	public bool IsLimitAdventureRepeatHard()
	{
		return IsFlag(1);
	}

	public bool IsLimitAdventureRepeatHardAct(int iActIndex)
	{
		// The caller picks the slot directly. An act index past the end of every record, or a
		// negative one, gives false.
		return IsFlag(iActIndex);
	}

	public bool IsLimitAdventure_Event()
	{
		return IsFlag(2);
	}

	public bool IsLimitArena()
	{
		return IsFlag(0);
	}

	public bool IsLimitArenaMatching_Change()
	{
		return IsFlag(0);
	}

	public bool IsLimitArtifactsGuide()
	{
		return IsFlag(0);
	}

	public bool IsLimitAutoClearBattle()
	{
		return IsFlag(0);
	}

	public bool IsLimitBatchBuff()
	{
		return IsFlag(0);
	}

	public bool IsLimitBreak()
	{
		return IsFlag(0);
	}

	public bool IsLimitColosseum()
	{
		return IsFlag(1);
	}

	public bool IsLimitCustomerCenter()
	{
		return IsFlag(0);
	}

	public bool IsLimitCustomerCenteriWant()
	{
		return IsFlag(1);
	}

	public bool IsLimitEZGUI_NLB()
	{
		return IsFlag(0);
	}

	public bool IsLimitExPlusEvolution()
	{
		return IsFlag(0);
	}

	public bool IsLimitFacebook_InviteReward()
	{
		return IsFlag(0);
	}

	public bool IsLimitFreeItemGacha()
	{
		return IsFlag(1);
	}

	public bool IsLimitImmortality()
	{
		return IsFlag(0);
	}

	public bool IsLimitInfiBattle()
	{
		return IsFlag(1);
	}

	public bool IsLimitItemGacha()
	{
		return IsFlag(0);
	}

	public bool IsLimitJewelrySkillReinforce()
	{
		return IsFlag(0);
	}

	public bool IsLimitMagicBox()
	{
		return IsFlag(0);
	}

	public bool IsLimitMagicBox_SecondNeedItem()
	{
		return IsFlag(1);
	}

	public bool IsLimitMileage()
	{
		return IsFlag(0);
	}

	public bool IsLimitMythRaid_Contant(int value)
	{
		return HasValue(value);
	}

	public bool IsLimitMythRaid_REWARD(int value)
	{
		return HasValue(value);
	}

	public bool IsLimitNatureHidden()
	{
		return IsFlag(0);
	}

	public bool IsLimitNewColosseum()
	{
		return IsFlag(0);
	}

	public bool IsLimitRandCombination()
	{
		return IsFlag(0);
	}

	public bool IsLimitSkipQuest()
	{
		return IsFlag(0);
	}

	public bool IsLimitSkipQuestCreateChar()
	{
		return IsFlag(1);
	}

	public bool IsLimitSpecialItemGacha()
	{
		return IsFlag(2);
	}

	public bool IsLimitSpecialItemGacha_Time()
	{
		return IsFlag(3);
	}

	public bool IsLimitTimeDungeon()
	{
		return IsFlag(0);
	}

	public bool IsLimitUserGradeShow()
	{
		return IsFlag(1);
	}

	public bool IsLimiteArtifact()
	{
		return IsFlag(0);
	}

	public bool IsLimiteEvent()
	{
		return IsFlag(0);
	}

	public bool IsLimiteMission()
	{
		return IsFlag(0);
	}

	public bool IsLimiteMissionType(eMISSIONMODE value)
	{
		return HasValue((long)value);
	}

	public bool IsLimiteNewNotice()
	{
		return IsFlag(0);
	}

	public bool IsLineFriendInviteButton()
	{
		return IsFlag(0);
	}

	public bool IsLuckyBox()
	{
		return IsFlag(0);
	}

	public bool IsMacroUser()
	{
		return IsFlag(0);
	}

	public bool IsMineApply(short value)
	{
		// This is inverted: a mine is applicable unless its value is listed. With no records every
		// mine reads as applicable.
		return !HasValue(value);
	}

	public bool IsMineLimit()
	{
		return IsFlag(0);
	}

	public bool IsMythEvolutionLimit()
	{
		return IsFlag(0);
	}

	public bool IsMythEvolutionSkillLimit()
	{
		return IsFlag(1);
	}

	public bool IsMythExtract()
	{
		return IsFlag(0);
	}

	public bool IsMythRaidOn()
	{
		return IsFlag(0);
	}

	public bool IsNPCLimit(int value)
	{
		return HasValue(value);
	}

	public bool IsNewBounty()
	{
		return IsFlag(0);
	}

	public bool IsNewColosseumSupport()
	{
		return IsFlag(0);
	}

	public bool IsNewEvent()
	{
		return IsFlag(0);
	}

	public bool IsNewExplorationLimit()
	{
		return IsFlag(0);
	}

	public bool IsNewGuildWarLimit()
	{
		return IsFlag(0);
	}

	public bool IsNewNpcTalk()
	{
		return IsFlag(0);
	}

	public bool IsNewbieGuildMineLimit(byte value)
	{
		return !HasValue(value);
	}

	public bool IsNormalEventLimit()
	{
		return IsFlag(0);
	}

	public bool IsPeriodEventLimit()
	{
		return IsFlag(0);
	}

	public bool IsPointExchage()
	{
		return IsFlag(0);
	}

	public bool IsPremiumrate_Myth()
	{
		return IsFlag(0);
	}

	public bool IsQuestAccept(int value)
	{
		return !HasValue(value);
	}

	public bool IsQuestTalkSkip()
	{
		return IsFlag(0);
	}

	public bool IsRateUrl()
	{
		return IsFlag(0);
	}

	public bool IsReincarnation()
	{
		return IsFlag(0);
	}

	public bool IsRingSlotMoneyType()
	{
		return IsFlag(1);
	}

	public bool IsRingSlotOpen()
	{
		return IsFlag(0);
	}

	public bool IsRuneEnchantLimit()
	{
		return IsFlag(0);
	}

	public bool IsRuneEssenceLimit()
	{
		return IsFlag(2);
	}

	public bool IsSeasonUniteLimit()
	{
		return IsFlag(0);
	}

	/// <summary>
	/// Like the other negated queries, a product is allowed unless its id appears in some record's
	/// params; zero ids are never listed.
	/// </summary>
	public bool IsShopProduct(long value)
	{
		return !HasValue(value);
	}

	public bool IsShopTab(int value)
	{
		return !HasValue(value);
	}

	public bool IsShowFriendInviteButton()
	{
		return IsFlag(0);
	}

	public bool IsSnowLimit()
	{
		return IsFlag(0);
	}

	public bool IsSolCharKindinfo(int value)
	{
		return HasValue(value);
	}

	public bool IsSolCombinationLimit()
	{
		return IsFlag(0);
	}

	public bool IsSolGuide_Season(int value)
	{
		return HasValue(value);
	}

	public bool IsSoldierNatureUpdateLimit()
	{
		return IsFlag(0);
	}

	public bool IsSoldierRecruit(int value)
	{
		return HasValue(value);
	}

	public bool IsSpecialRecruit()
	{
		return IsFlag(0);
	}

	public bool IsSpecialRecruit_TimeLimit()
	{
		return IsFlag(1);
	}

	public bool IsSupporter()
	{
		return IsFlag(0);
	}

	public bool IsTicketSell(int value)
	{
		return !HasValue(value);
	}

	public bool IsTimeShop()
	{
		return IsFlag(0);
	}

	public bool IsTradeCaralyst()
	{
		return IsFlag(0);
	}

	public bool IsTranscendence()
	{
		return IsFlag(0);
	}

	public bool IsTreasure()
	{
		return IsFlag(0);
	}

	public bool IsTutorialBattleStart()
	{
		return IsFlag(0);
	}

	public bool IsUseCaralyst()
	{
		return IsFlag(0);
	}

	public bool IsUseWillSpend()
	{
		return IsFlag(0);
	}

	public bool IsValidMineGrade(byte value)
	{
		return !HasValue(value);
	}

	public bool IsVipBabelLimit()
	{
		return IsFlag(2);
	}

	public bool IsVipChina()
	{
		return IsFlag(3);
	}

	public bool IsVipExp()
	{
		return IsFlag(0);
	}

	public bool IsVoucherLimit()
	{
		return IsFlag(0);
	}

	public bool IsWarpMap(int value)
	{
		return !HasValue(value);
	}

	public bool IsWedding()
	{
		return IsFlag(0);
	}

	public bool IsWingLimit()
	{
		return IsFlag(0);
	}

	public bool IsWorldMapMove(int value)
	{
		return !HasValue(value);
	}

	public bool IsXpsPromotion()
	{
		return IsFlag(0);
	}

	/// <summary>
	/// This exposes GetValues to callers, so the same ordering, duplicate and zero rules apply.
	/// </summary>
	public List<long> ListParams(int iFrom)
	{
		return GetValues(iFrom);
	}

	public sbyte NewExplorationLastFloor()
	{
		// The cast to sbyte keeps only the low byte, so a value such as 200 comes back negative.
		return (sbyte)GetParam(2);
	}

	public short NewExplorationLimitLevel()
	{
		// This sits next to NewExplorationLastFloor: both read the first record, with the level in
		// slot 1 and the floor in slot 2.
		return (short)GetParam(1);
	}

	public bool isLimitIDLink()
	{
		return IsFlag(0);
	}
}
