/*
 * Keeps challenge and quest definitions grouped by a type byte and then by challenge unique, and
 * joins them with the player's per-challenge progress records to decide what to show next and what
 * is finished. Rows arrive one at a time through AddChallengeTable, with repeated rows for one
 * unique adding reward tiers. RecommandSort must run after loading, because every recommend lookup
 * reads the sorted list it builds. GetChallengeOpenUi and GetChallengeRewardOpenUi turn a
 * challenge's UI string into opening, toggling or requesting the matching content, after unlock
 * and limit checks. Popup notices are queued and shown one per ShowNotice call.
 */
using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using UnityForms;
using UnityEngine;
using Teldetec.Framework.Stage;

/// <summary>
/// Reached through NrTSingleton&lt;ChallengeManager&gt;.Instance. Several methods below call back
/// into the instance that way rather than through this.
/// </summary>
public class ChallengeManager : NrTSingleton<ChallengeManager>
{
	/// <summary>
	/// Challenge uniques. Callers cast these to Int16 to look up ChallengeTable and Challenge_Data
	/// entries and compare them with m_nUnique, so every value must fit in Int16; the largest here,
	/// 9140, does. Values are grouped in hundreds by purpose, and several names share a value, as
	/// noted below.
	/// </summary>
	public enum eCHALLENGECODE
	{
		// Day 일간을 의미한다.하루 1회만 조건이 추가된다.
		// GS_CHALLENGE_SUCCESS_REQ --> ConditionChecker의 DailyUsingCountConditionChecking 메쏘드 옵저버를 통해서 인큐한다.
		// Day에 속하는 Challenge와 Quest이벤트 처리
		CHALLENGECODE_DAY_USER_INFIBATTLE_EVENT				= 1202,
		CHALLENGECODE_DAY_USER_BOUNT_HUNT_EVENT				= 1203,
		CHALLENGECODE_DAY_USER_BABELTOWER10_EVENT			= 1204,
		CHALLENGECODE_DAY_USER_MYTHRAID_EVENT				= 1210,
		CHALLENGECODE_DAY_USER_DAILYDUNGEON_EVENT			= 1211,
		CHALLENGECODE_DAY_USER_NEWEXPLORATION_EVENT			= 1212,
		CHALLENGECODE_DAY_USER_ARENA_EVENT					= 1213,			// Quest전용

		// Day에 속하는 퀘스트 이벤트 Type = 3
		CHALLENGECODE_DAY_USER_MYTHRAID						= 2000,			// 미드가르드 횟수
		CHALLENGECODE_DAY_USER_DAILYDUNGEON					= 2001,			// 일일 던전 횟수
		CHALLENGECODE_DAY_USER_NEWEXPLORATION				= 2002,			// 신규 탐험 횟수
		CHALLENGECODE_DAY_USER_MANYWILL						= 2003,			// 격문칸깨기 횟수
		CHALLENGECODE_DAY_USER_BABELTOWER15					= 2004,			// 바벨탑 15층 도달 횟수
		CHALLENGECODE_DAY_USER_DAILYDUNGEONCLEAR			= 2005,			// 신목의 숲 공략 횟수
		CHALLENGECODE_MICHAEL_DEMIGOD						= 2006,			// 미겔의 시련 횟수

		// Quest Type = 2
		CHALLENGECODE_COMPLETE_QUEST						= 3500,
		CHALLENGECODE_COMPLETE_MYTHRAID_MODE				= 3600,	// 미드가르드 특정 난이도 클리어횟수 만족
		CHALLENGECODE_COMPLETE_MYTHRAID_RANK				= 3700,	// 미드가르드 특정 랭킹 만족
		CHALLENGECODE_COMPLETE_ARENA_GRADE					= 3800,			// 투기장 조건(체크 아웃)
		CHALLENGECODE_COMPLETE_NEWEXPLORATION_CLEAR			= 3900,			// 신규 탐험 클리어 조건 만족

		// Quest Type = 3
		// 챌린지 --> 일일퀘스트 전용
		CHALLENGECODE_DAY_USER_INFIBATTLE					= 2100,	// Quest전용	--> 무한대전 횟수
		CHALLENGECODE_DAY_USER_BOUNT_HUNT					= 2101,	// Quest전용	--> 퀘스트헌트 횟수
		CHALLENGECODE_DAY_USER_BABELTOWER					= 2102,	// Quest전용	--> 바벨탑 횟수
		CHALLENGECODE_DAY_USER_TIMESHOP_BUY					= 2113,	// 타임샵 아이템 구매 1회 이상 ( Quest Packet GS_ACTION_REQ )
		CHALLENGECODE_DAY_USER_ARENAUSER					= 2114,	// 투기장 1회 이상 도전한다
		CHALLENGECODE_DAY_USER_ALL_CLEAR					= 2115,	// 모든 콘텐츠를 1회 이상 소모한다.
		CHALLENGECODE_DAY_USER_ADVENTURE_REPEAT				= 2116,	// 무한모험 1회 이상 돌린다.

		CHALLENGECODE_DAY_USER_MINE							= 2103,	// 광산 횟수
		CHALLENGECODE_DAY_USER_MANYINFIBATTLE				= 2104,	// 대전 승리 횟수
		CHALLENGECODE_DAY_USER_ARENA						= 2105,	// 투기장 횟수 Quest
		CHALLENGECODE_DAY_USER_NEWCOLOSSEUM					= 2106,	// 디펜스 대전횟수

		// Challenge
		CHALLENGECODE_WEEK_USER_GUILDBOSS					= 2200,	// 군단장 주간 1회이상 Challenge
		CHALLENGECODE_WEEK_USER_MYTHRAID					= 2201,	// 미드가르드 주간 1회이상 Challenge
		CHALLENGECODE_WEEK_USER_ARENA						= 2202,	// 투기장 주간 1회이상 Challenge
		CHALLENGECODE_WEEK_USER_ARENA10						= 2203,	// 투기장 주간 10회 클리어
		CHALLENGECODE_WEEK_USER_ARENA20						= 2204,	// 투기장 주간 20회 클리어
		CHALLENGECODE_WEEK_USER_ARENA40						= 2205,	// 투기장 주간 40회 클리어
		CHALLENGECODE_WEEK_USER_ARENA15						= 2206,	// 투기장 주간 15승
		CHALLENGECODE_WEEK_USER_DAILYDUNGEON_CLEAR			= 2207,	// 주간 신목의 숲 공략 클리어 횟수

		CHALLENGECODE_WEEK_USER_ALL_CLEAR					= 2208,	// 모든 콘텐츠가 1회 이상 진행된 상태

		// 소울젬 수집형.
		CHALLENGECODE_SOULGEM_GET1 							= 2300,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET2 							= 2301,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET3 							= 2302,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET4 							= 2303,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET5 							= 2304,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET6 							= 2305,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET7 							= 2306,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET8 							= 2307,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET9 							= 2308,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET10 						= 2309,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET11 						= 2310,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET12 						= 2311,	// 소울젬 획득
		CHALLENGECODE_SOULGEM_GET13 						= 2312,	// 소울젬 획득

		CHALLENGECODE_SOULGEM_USE1 							= 2313,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE2 							= 2314,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE3 							= 2315,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE4 							= 2316,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE5 							= 2317,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE6 							= 2318,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE7 							= 2319,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE8 							= 2320,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE9 							= 2321,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE10 						= 2322,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE11 						= 2323,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE12 						= 2324,	// 소울젬 사용
		CHALLENGECODE_SOULGEM_USE13 						= 2325,	// 소울젬 사용

		//--------------------------------------------------------------------------------------------
		// 이벤트 Challenge 2400 ~ 2499_챌린지
		CHALLENGECODE_EVENT1								= 2400,
		CHALLENGECODE_EVENT2								= 2401,
		CHALLENGECODE_EVENT3								= 2402,
		CHALLENGECODE_EVENT4								= 2403,
		CHALLENGECODE_EVENT5								= 2404,
		CHALLENGECODE_EVENT6								= 2405,
		CHALLENGECODE_EVENT7								= 2406,
		CHALLENGECODE_EVENT8 								= 2407,
		CHALLENGECODE_EVENT9 								= 2408,
		CHALLENGECODE_EVENT10 								= 2409,
		CHALLENGECODE_EVENT11 								= 2410,
		CHALLENGECODE_EVENT12 								= 2411,
		CHALLENGECODE_EVENT13 								= 2412,
		CHALLENGECODE_EVENT14 								= 2413,
		CHALLENGECODE_EVENT15 								= 2414,
		CHALLENGECODE_EVENT16 								= 2415,

		//--------------------------------------------------------------------------------------------
		// 이미있는 데이타로 Challenge
		CHALLENGECODE_COMPOSE								= 1499,	// 합성 진행 완료 챌린지 --> Inventory_dlg_Solcompose
		CHALLENGECODE_PREMIUM_RECRUIT						= 1500,	// 프리미엄 소환하기
		CHALLENGECODE_EXTRACT								= 1502,	// 솔 리턴서비스하기
		CHALLENGECODE_LEGEND_ESSENCE_RECRUIT				= 1503,	// 레전드 정수소환--> SolRecruitDlg.cs보아 걸어여함
		CHALLENGECODE_LEGENDSOL								= 1504,	// 레전드 수령하기-->Inventory_Dlg_UseSol
		CHALLENGECODE_TRANSCENDENCE							= 1505,	// 초월진행 완료--> IventoryDlg_Transcendence_PerformResualt
		CHALLENGECODE_TICKET_PREMIUM						= 1506,	// 프리미엄 초월티켓 사용하기
		CHALLENGECODE_TIME_SHOP								= 1507,	// 타임샵 진행완료 Item - Quest_Reco_Reward_UiDatas
		CHALLENGECODE_ITEMSKILLREINFORCE					= 1508,	// 아이템 스킬강화--> 스킬강화를벌여진다.
		CHALLENGECODE_ITEM_BREAK							= 1509,	// 장비돌파하기
		CHALLENGECODE_ITEMEVOLUTION							= 1510,	// 진화 진행완료
		CHALLENGECODE_SOLAWAKENING							= 1511,	// 각성진행
		CHALLENGECODE_MYTH_EVOLUTION						= 1512,	// 미스신화 진행
		CHALLENGECODE_REINCARNATION							= 1514,	// 솔환생 진행완료
		CHALLENGECODE_STORYACCEPT							= 1515,	// 메인시나리오 1에서 보면 Story_Normal_DLG
		CHALLENGECODE_ACHIEVEMENT							= 1516,	// 업적보상 받기
		CHALLENGECODE_BABELTOWER							= 1517,	// 바벨탑 
		CHALLENGECODE_COSTUME								= 1518,	// 코스츔
		CHALLENGECODE_BOUNTYHUNT							= 1519,	// 현상수배 진행 완료
		CHALLENGECODE_DAILYDUNGEON							= 1520,	// 일일던전 진행 완료
		CHALLENGECODE_EXCHANGENPC							= 1521,	// 기사 교환system 교환 
		CHALLENGECODE_MYTHRAID_EASY							= 1522,	// 미드가르드 이지 난이도 클리어
		CHALLENGECODE_INFIBATTLE							= 1523,	// 무한대전 진행 완료
		CHALLENGECODE_NEWEXPLORATION						= 1524,	// 신규탐험 진행 완료
		CHALLENGECODE_STORYMODE1							= 1525,	// 메인시나리오 1-1 진행 완료시. GS_CHARACTER_EVENTCONDITION_OPENUI_REQ.cs 참고. 1-2는 1529
		CHALLENGECODE_STORYMODE2							= 1526,	// 메인시나리오 2-1 진행 완료 GS_CHARACTER_EVENTCONDITION_OPENUI_REQ.cs 참고
		CHALLENGECODE_BABELTOWER1							= 1527,	// 바벨탑 1회 진행
		CHALLENGECODE_BABELTOWER2							= 1528,	// GDB2229 와일드 호퍼 처치 후 기사단 용병 고용하기 단계 시 진행.
		CHALLENGECODE_MYTHRAID_MYTH							= 1530,	// 미드가르드 신화클리어
		CHALLENGECODE_BABELTOWER3							= 1531,	// 바벨탑 3회 진행.
		CHALLENGECODE_LOBBY									= 1532,	// 개인던전 진행. Lobby 역할.
		CHALLENGECODE_BABELTOWER_10							= 1534,	// 바벨탑 10층 클리어

		// 신규 이미지데이터.
		CHALLENGECODE_LEVEL20								= 1550,	// 플레이어 레벨20 달성
		/// <summary>
		/// LEVEL20, LEVEL30 and LEVEL50 are the exact three recommend uniques that
		/// GetLevelUpChallengeCheck tests against the character level.
		/// </summary>
		CHALLENGECODE_LEVEL30								= 1551,	// 플레이어 레벨30달성
		CHALLENGECODE_LEVEL50								= 1552,	// 플레이어 레벨50 달성
		CHALLENGECODE_RECOMMEND_END							= 1553,	// 챌린지 마지막. 서버에서 보이치않음. 클라 데이터만있음

		//--------------------------------------------------------------------------------------------
		// 챌린지 --> 친구초대
		CHALLENGECODE_INVITE_FRIEND1						= 5000,	// 제일 친구 초대
		/// <summary>
		/// All five invite names have the value 5000, so they are equal as enum values and any of
		/// them matches a unique of 5000. GetChallengeTypeCount leaves that unique out of the
		/// continue-type count.
		/// </summary>
		CHALLENGECODE_INVITE_FRIEND2						= 5000,
		CHALLENGECODE_INVITE_FRIEND3						= 5000,
		CHALLENGECODE_INVITE_FRIEND4						= 5000,
		CHALLENGECODE_INVITE_FRIEND5						= 5000,

		//--------------------------------------------------------------------------------------------
		// 챌린지 --> 길드 가입
		CHALLENGECODE_GUILD_INVITE							= 6000,	// 길드로 초대 완료할때

		//--------------------------------------------------------------------------------------------
		// 챌린지 --> 가이드 --> 7001
		CHALLENGECODE_GUIDE1								= 7001,	// 무한모험 안내 GossipDlg 에서 보이기
		CHALLENGECODE_GUIDE2								= 7002,	// 기사단 영웅 보스 안내
		CHALLENGECODE_KNIGHT_GUIDE							= 7003,

		//--------------------------------------------------------------------------------------------
		// 구글 레벨 보상 챌린지
		CHALLENGECODE_GOOGLE_LEVELUP10						= 9000,	// 레벨10 달성
		CHALLENGECODE_GOOGLE_LEVELUP30						= 9001,	// 레벨30 달성
		CHALLENGECODE_GOOGLE_LEVELUP50						= 9002,	// 레벨50 달성

		//--------------------------------------------------------------------------------------------
		// 구글합성 보상 급안 챌린지
		CHALLENGECODE_GOOGLE_COMPOSESOL1					= 9010,	// 합성레벨1 달성
		/// <summary>
		/// The three compose names share 9010. A lookup by any of them finds the same single entry,
		/// so they cannot carry separate progress.
		/// </summary>
		CHALLENGECODE_GOOGLE_COMPOSESOL20					= 9010,	// 합성레벨20 달성
		CHALLENGECODE_GOOGLE_COMPOSESOL30					= 9010,	// 합성레벨30 달성

		//--------------------------------------------------------------------------------------------
		// 구글진화 보상 급안 챌린지
		CHALLENGECODE_GOOGLE_EVOLUTION1						= 9020,	// 진화 1회 달성
		/// <summary>
		/// The three evolution names share 9020, and behave the same way as the compose group
		/// above.
		/// </summary>
		CHALLENGECODE_GOOGLE_EVOLUTION10						= 9020,	// 진화 10회 달성
		CHALLENGECODE_GOOGLE_EVOLUTION30						= 9020,	// 진화 30회 달성

		//--------------------------------------------------------------------------------------------
		// 구글 교환보상 급안 챌린지
		CHALLENGECODE_GOOGLE_LEVELUPITEM20					= 9030,	// 교환보상 20회 달성

		//--------------------------------------------------------------------------------------------
		// 구글 바벨탑 보상 급안 챌린지	--> 바벨탑 어느 난이도든 클리어하면 챌린지 갱신
		CHALLENGECODE_GOOGLE_BABELTOWER						= 9040,	// 바벨탑 1회 달성

		//--------------------------------------------------------------------------------------------
		// 구글 스토리클리어 보상 급안 챌린지
		CHALLENGECODE_GOOGLE_STORYMODE1_1					= 9050,	// 스토리 1-1 달성하면
		/// <summary>
		/// STORYMODE1_1 and STORYMODE1_5 share 9050, so they refer to one unique.
		/// </summary>
		CHALLENGECODE_GOOGLE_STORYMODE1_5					= 9050,	// 스토리 1-5 달성하면

		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지
		CHALLEGNECODE_GOOGLE_USEITEMLEVEL_50					= 9060,	// 아이템 레벨 50달성
		CHALLEGNECODE_GOOGLE_USEITEMLEVEL_60					= 9061,	// 아이템 레벨 60달성
		CHALLEGNECODE_GOOGLE_USEITEMLEVEL_70					= 9062,	// 아이템 레벨 70달성
		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지
		CHALLEGNECODE_GOOGLE_BABELTOWER_CLEAR10				= 9070,	// 바벨탑 10층 클리어
		CHALLEGNECODE_GOOGLE_BABELTOWER_CLEAR20				= 9080,	// 바벨탑 20층 클리어
		CHALLEGNECODE_GOOGLE_BABELTOWER_CLEAR40				= 9090,	// 바벨탑 40층 클리어
		CHALLEGNECODE_GOOGLE_BABELTOWER_CLEAR50				= 9100,	// 바벨탑 50층 클리어
		CHALLEGNECODE_GOOGLE_BABELTOWER_CLEAR60				= 9110,	// 바벨탑 60층 클리어
		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지
		CHALLEGNECODE_GOOGLE_USE_COLOSSEUM10					= 9120,	// 신규투기짱 10회 클리어
		/// <summary>
		/// Both colosseum names share 9120.
		/// </summary>
		CHALLEGNECODE_GOOGLE_USE_COLOSSEUM50					= 9120,	// 신규투기짱 50회 클리어
		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지
		CHALLEGNECODE_GOOGLE_BATTLE_REPLAY					= 9130,	// 전투 보기 1회
		CHALLEGNECODE_GOOGLE_INFIBATTLE_USE					= 9140,	// 대장전 도전 1회

		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지 - 사전등록 주차 별 사전 등록 기념 보상
		CHALLEGNECODE_POPUP_PERIOD_REGIST					= 1105,	//1주차 사전 등록 기념 보상

		//--------------------------------------------------------------------------------------------
		// 구글 급안 챌린지 - 일일 팝업
		CHALLEGNECODE_POPUP_DAILY_BABEL						= 1101,	//바벨탑 입성에 성공하면 팝업
		/// <summary>
		/// The daily popup codes are declared out of numeric order. Their values run from 1101 to
		/// 1104, next to the period code 1105 above.
		/// </summary>
		CHALLEGNECODE_POPUP_DAILY_MYTHRAID					= 1104,	//미드가르드 돌파했으면 팝업
		CHALLEGNECODE_POPUP_DAILY_BOUNTHUNT					= 1103,	//현상수배 클리어 했으면 팝업
		CHALLEGNECODE_POPUP_DAILY_ARENA						= 1102,	//투기장 승리하였으면 팝업
	};


	/// <summary>
	/// Challenge categories. The numeric value, cast to byte, is the outer key of the table store
	/// and the type argument passed to GetUserChallengeInfo, so a value must stay within 0 to 255.
	/// </summary>
	public enum TYPE
	{
		//Quest+Challenge
		CHALLENGE_NONE = 0,
		CHALLENGE_RECOMMEND = 1,
		CHALLENGE_DAILY = 2,
		CHALLENGE_WEEKLY = 3,
		CHALLENGE_MONTHLY = 4,
		CHALLENGE_CONTINUE = 5,
		CHALLENGE_EVENT = 6,
		// Quest + 구글플레이 게임서비스
		CHALLENGE_GOOGLE = 7,
		// Popup Type: 주간, 일간
		CHALLENGE_POPUP_PERIOD = 8,
		CHALLENGE_POPUP_DAILY = 9,
		// Challenge
		CHALLENGE_GUIDE = 10,

		// Short names the packet handlers use, same values.
		NONE = CHALLENGE_NONE,
		/// <summary>
		/// Short aliases share the numeric values of the long names, so either spelling selects the
		/// same group.
		/// </summary>
		RECOMMAND = CHALLENGE_RECOMMEND,
		DAILY = CHALLENGE_DAILY,
		WEEKLY = CHALLENGE_WEEKLY,
		MONTHLY = CHALLENGE_MONTHLY,
		CONTINUE = CHALLENGE_CONTINUE,
		EVENT = CHALLENGE_EVENT,
		GOOGLE_ACHIVEMENT = CHALLENGE_GOOGLE,
		POPUP_PERIOD = CHALLENGE_POPUP_PERIOD,
		POPUP_DAILY = CHALLENGE_POPUP_DAILY,
		GUIDE = CHALLENGE_GUIDE,

		/// <summary>
		/// CHALLENGE_MAX is one past the highest category, CHALLENGE_GUIDE = 10.
		/// </summary>
		CHALLENGE_MAX = 11,

		/// <summary>
		/// BAND_INVITE_FRIENDS has the same value as CHALLENGE_GUIDE, 10, so the two cannot be told
		/// apart once they are cast to byte.
		/// </summary>
		CHALLENGE_BAND_INVITE_FRIENDS = CHALLENGE_GUIDE,
	};

	/// <summary>
	/// Reward states with the values 0, 1 and 2.
	/// </summary>
	public enum E_CHALLENGEREWARD
	{
		eNONE = 0,
		eREWARD	= 1,
		eRECEIVERREWARD = 2,
	};


	/// <summary>
	/// While m_bLoad is true, AddChallengeTable ignores every row. The store declared below maps a
	/// type byte to a map from unique to ChallengeTable. Each unique within a type has one
	/// ChallengeTable object, and that object collects every reward tier loaded for it.
	/// </summary>
	private bool m_bLoad = false;
	//챌린지용 데이타
	Dictionary< byte, Dictionary<Int16, ChallengeTable> > m_kChallenge = new Dictionary< byte, Dictionary<Int16, ChallengeTable> >();
	
	/// <summary>
	/// Filled only by RecommandSort, which takes the recommend-type entries in ascending
	/// m_nSequence order. GetSequenceChallengeTable, GetRecommandBeforQuest and the index getters
	/// rely on that order.
	/// </summary>
	List< ChallengeTable > m_kRecommand = new List<ChallengeTable >();		//완료해야하는 챌린지의 데이타링
	/// <summary>
	/// Popup queue keyed by challenge unique, with the popup index as the value. InsertNotice keeps
	/// the first index given for a unique, and ShowNotice removes one entry each time it opens a
	/// popup.
	/// </summary>
	Dictionary<Int16, Int16> m_kNotice = new Dictionary<Int16, Int16>();		//챌린지 팝업 정보

	private ChallengeManager()
	{
	}

	public bool Initialize()
	{
		// Only the type store is emptied. m_kRecommand and m_kNotice keep their contents.
		m_kChallenge.Clear();
		
		return true;
	}

	/// <summary>
	/// Returns the live inner map for a category, not a copy, or null when no row of that type has
	/// been loaded. Callers that change it change the manager's data.
	/// </summary>
	public Dictionary< Int16, ChallengeTable > GetChallengeType( ChallengeManager.TYPE type )
	{
		byte i8Type = (byte)type;		//우선은 바이트로 캐스팅해서 사용하자
		if( m_kChallenge.ContainsKey( i8Type ) == false )	return null;
		
		// The returned map may still be empty, so callers check Count as well as null, as
		// RecommandSort does.
		return m_kChallenge[i8Type];
	}

	//Recommend는 구조가 처음부터 정해져있으니.
	public List<ChallengeTable> GetRecommendChallenge()
	{
		if( m_kRecommand.Count < 0 )	return null;
		
		return m_kRecommand;
	}

	/// <summary>
	/// Reads the sequence-sorted recommend list by position. Valid positions run from 0 to Count -
	/// 1, and an index at or past Count gives null. The list is empty until RecommandSort has run.
	/// </summary>
	public ChallengeTable GetRecommendChallengeIndex( int i32Index )
	{
		if( m_kRecommand.Count < 0 )	return null;
		if( m_kRecommand.Count <= i32Index )	return null;
		
		return m_kRecommand[i32Index];
	}

	/// <summary>
	/// Counts the entries loaded for one category. A category with no rows gives 0.
	/// </summary>
	public Int16 GetChallengeTypeCount( ChallengeManager.TYPE type )
	{
		Int16 i16ReturnValue = 0;
		byte i8Type = (byte)type;		//우선은 바이트로 캐스팅해서 사용하자

		//계속 챌린지는 Max가 정해져있지 않으니.. 제외 시켜야함
		if( type == ChallengeManager.TYPE.CHALLENGE_CONTINUE )
		{
			// For the continue category, the count walks every entry, skipping null slots and
			// unique 5000 (the invite-friend code). For example, entries 1499, 1500 and 5000 give
			// a count of 2.
			Dictionary<short, ChallengeTable> continueTableList = GetChallengeType( ChallengeManager.TYPE.CHALLENGE_CONTINUE);
			foreach( ChallengeTable pChallenge in continueTableList.Values )
			{
				if( pChallenge == null )
					continue;

				// 친구초대는 포함하지 않는다.
				if( pChallenge.m_nUnique == (int) eCHALLENGECODE.CHALLENGECODE_INVITE_FRIEND1 )
					continue;


				i16ReturnValue += 1;
			}
		}
		else if( m_kChallenge.ContainsKey( i8Type ) == true )
		{
			// For every other category, the count is the raw map size cast to Int16.
			i16ReturnValue = (Int16)m_kChallenge[i8Type].Count;
		}
		
		return i16ReturnValue;
	}

	/// <summary>
	/// Copies the recommend-type entries into m_kRecommand and orders them by m_nSequence. It must
	/// run after every AddChallengeTable row is in, because later rows are not picked up. The list
	/// is not cleared first, so each call appends the entries again.
	/// </summary>
	public void RecommandSort()
	{
		Dictionary< Int16, ChallengeTable > pTable = GetChallengeType( ChallengeManager.TYPE.CHALLENGE_RECOMMEND );
		// No recommend rows loaded, or an empty recommend map, leaves m_kRecommand unchanged.
		if( pTable == null )	return;
		if( pTable.Count == 0 )	return;

		foreach( ChallengeTable pChallenge in pTable.Values )
		{
			if( pChallenge == null )	continue;

			m_kRecommand.Add( pChallenge );
			m_kRecommand.Sort( CompareRecommandSort );
		}
	}

	/// <summary>
	/// Ascending comparison on m_nSequence for List.Sort. For example, sequences 3, 1 and 2 come
	/// out as 1, 2, 3. List.Sort does not keep the relative order of entries with equal sequence
	/// numbers.
	/// </summary>
	int CompareRecommandSort( ChallengeTable a, ChallengeTable b )
	{
		if( a.m_nSequence > b.m_nSequence )	return 1;
		if( a.m_nSequence == b.m_nSequence )	return 0;

		return -1;
	}

	//------------------------------------------------------------------
	//Challenge_Info.tsv에서 데이타물 추가할 때
	public void AddChallengeTable( ChallengeTable table )
	{
		// A row arrives with its type, unique and one reward tier in m_kInfo. The first row for a
		// type and unique pair becomes the stored object, and its own m_kInfo seeds m_kRewardInfo.
		// Later rows with the same pair are not stored; only their m_kInfo is appended to the
		// stored object's list. For example, three rows for unique 1499 with condition counts 1, 5
		// and 10 leave one table whose m_kRewardInfo holds 1, 5 and 10 in row order.
		if( m_bLoad )	return;

		///일단 Challenge와 Quest로 구분한다.
		if( !m_kChallenge.ContainsKey( table.m_nType ) )	//Key값이 먼저 생성않되있을 때
		{
			// First row of a new type: a fresh inner map is created and keyed by the row's
			// m_nType.
			Dictionary<Int16, ChallengeTable> pTable = new Dictionary<short, ChallengeTable>();
			
			///서버에서 내려온 보상정보를 Vectror에 채워야한다.
			table.m_kRewardInfo.Add( table.m_kInfo );
			
			pTable.Add( table.m_nUnique, table );
			m_kChallenge.Add( table.m_nType, pTable );
		}
		else if ( m_kChallenge[ table.m_nType ].ContainsKey( table.m_nUnique ) )	//Key값 와잇 data가 어은 챌린지 구룹에 속해있을 때
		{
			// Repeat of a known unique within a known type: only the reward tier is kept.
			Dictionary<Int16, ChallengeTable> challengeTable = m_kChallenge[table.m_nType];

			///서버에서 내려온 보상정보를 Vectror에 채워야한다.
			challengeTable[table.m_nUnique].m_kRewardInfo.Add( table.m_kInfo );
		}
		else	//Key값 와이 Data랑 새로운 챌린지 구룹아이더일 때
		{
			Dictionary<Int16, ChallengeTable> pTable = new Dictionary<short, ChallengeTable>();
			
			///서버에서 내려온 보상정보를 Vectror에 채워야한다.
			table.m_kRewardInfo.Add( table.m_kInfo );
			
			pTable.Add( table.m_nUnique, table );
			// New unique inside an existing type: the row is stored directly in that type's map.
			m_kChallenge[ table.m_nType ].Add( table.m_nUnique, table );
		}
	}

	/// <summary>
	/// Searches every category for the unique and returns the first match in the enumeration order
	/// of the type map. Entries whose own m_nType is CHALLENGE_NONE (0) are skipped. If the same
	/// unique was loaded under two types, which one comes back is not fixed by this code.
	/// </summary>
	public ChallengeTable GetChallengeTable( Int16 unique )
	{
		foreach( Dictionary<Int16, ChallengeTable> table in m_kChallenge.Values )
		{
			if( table == null )	continue;
			if( table.ContainsKey( unique ) == false )	continue;
			if( table[ unique ].m_nType == (int)ChallengeManager.TYPE.CHALLENGE_NONE )	continue;

			return table[ unique ];
		}

		return null;
	}

	/// <summary>
	/// Direct lookup by type and unique. Unlike the single-argument overload, it has no
	/// CHALLENGE_NONE filter, so it returns any stored entry.
	/// </summary>
	public ChallengeTable GetChallengeTable( byte type, Int16 unique )
	{
		if( m_kChallenge.ContainsKey( type ) == false )	return null;
		Dictionary<Int16, ChallengeTable> table = m_kChallenge[ type ];
		if( table == null )	return null;

		if( table.ContainsKey( unique ) )	return table[ unique ];

		return null;
	}

	/// <summary>
	/// Walks the recommend chain in sequence order and returns, through the ref arguments, the
	/// first step the player still has to act on. A step qualifies when there is no progress record
	/// yet (UserData comes back null), when progress is below m_kInfo.m_nConditionCount, or when
	/// the condition is met but ui8GetReward is still 0. Met steps with a non-zero ui8GetReward are
	/// passed over. If every step is passed over, both ref arguments keep the values the caller
	/// supplied.
	/// </summary>
	public void GetSequenceChallengeTable( UserChallengeInfo userChalengeInfo, ref ChallengeTable TableData, ref Challenge_Data UserData )
	{
		if( userChalengeInfo == null )	return;
		if( m_kRecommand == null || m_kRecommand.Count == 0 )	return;
		Challenge_Data UserChallenge = null;

		for( int i = 0; i < m_kRecommand.Count; ++i )
		{
			UserChallenge = userChalengeInfo.GetUserChallengeInfo( (byte)TYPE.CHALLENGE_RECOMMEND, m_kRecommand[i].m_nUnique );
			if( UserChallenge == null )
			{
				TableData = m_kRecommand[i];
				UserData = UserChallenge;
				break;
			}
			else if( UserChallenge.i16ChallengeValue >= m_kRecommand[i].m_kInfo.m_nConditionCount )
			{
				// For example, with a condition count of 5, a value of 5 and ui8GetReward 0, this
				// step is returned so the reward can be claimed. With ui8GetReward 1, the walk
				// moves to the next step.
				if( UserChallenge.ui8GetReward == 0 )
				{
					TableData = m_kRecommand[i];
					UserData = UserChallenge;
					break;
				}
			}
			else
			{
				TableData = m_kRecommand[i];
				UserData = UserChallenge;
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns the recommend entry placed just before the given unique in sequence order. The first
	/// entry gives null. A unique that is not in the list gives the last entry, because the loop
	/// runs to the end while updating prevTableData. For example, in the order 1550, 1551, 1552,
	/// passing 1551 gives 1550.
	/// </summary>
	public ChallengeTable GetRecommandBeforQuest( Int16 i16Unique )
	{
		ChallengeTable prevTableData = null;
		for( int i = 0; i < m_kRecommand.Count; ++i )
		{
			if( m_kRecommand[i].m_nUnique == i16Unique )
				break;
			prevTableData = m_kRecommand[i];
		}
		
		return prevTableData;
	}
	
	/// <summary>
	/// For each level milestone, calls SendSuccessPacket only when the player has no progress
	/// record for it, the character level reaches the threshold, and the preceding recommend step's
	/// reward has been taken (GetBeforChallengeCheck). For example, at level 35 with no records,
	/// LEVEL20 and LEVEL30 can qualify, but LEVEL50 cannot.
	/// </summary>
	public void GetLevelUpChallengeCheck( UserChallengeInfo userChalengeInfo, int nCharLevel )
	{
		Challenge_Data challengeData = null;
		
		challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)TYPE.CHALLENGE_RECOMMEND, (Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL20 );
		if( challengeData == null && nCharLevel >= 20 && NrTSingleton<ChallengeManager>.Instance.GetBeforChallengeCheck(userChalengeInfo, ((Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL20)))
			NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(eCHALLENGECODE.CHALLENGECODE_LEVEL20);
		
		challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)TYPE.CHALLENGE_RECOMMEND, (Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL30 );
		if( challengeData == null && nCharLevel >= 30 && NrTSingleton<ChallengeManager>.Instance.GetBeforChallengeCheck(userChalengeInfo, ((Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL30)))
			NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(eCHALLENGECODE.CHALLENGECODE_LEVEL30);
		
		challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)TYPE.CHALLENGE_RECOMMEND, (Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL50 );
		if( challengeData == null && nCharLevel >= 50 && NrTSingleton<ChallengeManager>.Instance.GetBeforChallengeCheck(userChalengeInfo, ((Int16)eCHALLENGECODE.CHALLENGECODE_LEVEL50)))
			NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(eCHALLENGECODE.CHALLENGECODE_LEVEL50);
	}
	
	/// <summary>
	/// Only for continue-type challenges: returns the condition count of the last reward tier in
	/// load order whose count is above 0, or 0 when there is none or the type differs. For example,
	/// tiers 1, 5, 0 and 10 give 10, and tiers 1, 5 and 0 give 5. The result is the last positive
	/// tier, not the largest.
	/// </summary>
	public int GetMaxRewardChallengeCheck( Int16 i16Unique )
	{
		int nRewardVliad = 0;
		ChallengeTable pChallengeTable = GetChallengeTable(i16Unique);
		if( pChallengeTable == null )	return nRewardVliad;
		if( pChallengeTable.m_nType != (int)ChallengeManager.TYPE.CHALLENGE_CONTINUE)		return nRewardVliad;
		
		for( int i = 0 ; i < pChallengeTable.m_kRewardInfo.Count; ++i )
		{
			if(  0 >= pChallengeTable.m_kRewardInfo[i].m_nConditionCount )			continue;
			
			nRewardVliad = pChallengeTable.m_kRewardInfo[i].m_nConditionCount;
		}
		return nRewardVliad;
	}
	
	/// <summary>
	/// True only when the recommend step before this unique exists and the player's record for it
	/// has ui8GetReward equal to 1. The first step in sequence, with no predecessor, always gives
	/// false.
	/// </summary>
	public bool GetBeforChallengeCheck( UserChallengeInfo userChalengeInfo, Int16 i16Unique )
	{
		bool bComplete = false;
		Challenge_Data challengeData = null;
		ChallengeTable prevTable = GetRecommandBeforQuest(i16Unique);
		if( prevTable == null )	return bComplete;
		
		challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)TYPE.CHALLENGE_RECOMMEND,prevTable.m_nUnique );
		if ( challengeData != null && challengeData.ui8GetReward == 1 )
			bComplete = true;
		
		return bComplete;
	}
	
	/// <summary>
	/// Opens the challenge dialog on the requested tab only when it is not already showing. If it
	/// is already open, the tab is left as it is.
	/// </summary>
	public void GetChallengeOpenReward( ChallengeManager.TYPE type )
	{
		if( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHALLENGE_RENEWAL_DLG) == false )
		{
			Challenge_Renewal_DLG pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
			if(pForm != null)
				pForm.ChangeTab(type);
		}
	}
	
	/// <summary>
	/// Dispatches a challenge's UI string to the matching content. The comparison is exact and
	/// case-sensitive: "e" is prefixed to the string and compared against the member names of
	/// GAME.eChallenge_OpenUi. Before dispatch, the challenge's event trigger is shown if its table
	/// entry exists. A string that matches no name falls through to the shared tail steps.
	/// </summary>
	public void GetChallengeOpenUi( string OpenUi, Int16 unique )
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( charInfo == null )	return;

		bool bReceive = false;
		// nLevel carries the unlock level that is put into the level-requirement message by
		// several branches.
		int nLevel = 0; // 기타로 사용
		string str = string.Empty;
		string OpenUiTemp = "e" + OpenUi;

		TsLog.LogError("OpenUi ={0}  temp = {1} unique={2}",OpenUi, OpenUiTemp, unique);
		ChallengeTable pChallenge = GetChallengeTable(unique);
		if( pChallenge != null )
		{
			EventTriggerMapManager.Instance.ShowChallengeTrigger( pChallenge.m_szOpenEventTrigger );
		}


		if ( OpenUiTemp == "0"	)
			return;

		if ( OpenUiTemp == GAME.eChallenge_OpenUi.Mount.ToString() )
		{
			bReceive = false;
			bReceive = !NrTSingleton<ContentsLimitManager>.Instance.IsInfiBattle();

			// Shared lock pattern used by most branches below: when the content is limited or the
			// achievement unlock is not yet reached, the required level from GetCanContentsLevel
			// is substituted for the "level" parameter of an interface text and shown as an
			// important system message. The method then returns, so the trigger handler and
			// NPC-talk cleanup at the end do not run.
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_COLOSSEUM))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_COLOSSEUM);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}
			
			// Works as a toggle: if the rank dialog is closed, a rank request for the player's own
			// person ID is sent; if it is open, it is closed.
			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INFIBATTLERANK_DLG) == false )
			{
				PROTOCOL.GAME.GS_INFIBATTLE_RANK_GET_REQ sendpacket = new PROTOCOL.GAME.GS_INFIBATTLE_RANK_GET_REQ();
				sendpacket.i64PersonID = charInfo.m_PersonID;

				SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_INFIBATTLE_RANK_GET_REQ, sendpacket );
			}
			else
			{
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INFIBATTLERANK_DLG);
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Bounty.ToString() )
		{
			bReceive = NrTSingleton<ContentsLimitManager>.Instance.IsBountyHunt();
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_BOUNTYHUNT))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_BOUNTYHUNT);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			// The limit flag chooses between two bounty dialogs. Each is only loaded when not
			// already showing, and it is not closed when already open.
			bool bBountyHunt = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();

			if (bBountyHunt)
			{
				if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BOUNTYHUNTING_DLG))
				{
					BountyHuntingDlg bountyHuntingDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BOUNTYHUNTING_DLG) as BountyHuntingDlg;

					if (bountyHuntingDlg != null)
					{
						bountyHuntingDlg.SetData();
					}
				}
			}
			else
			{
				if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWBOUNTY_DLG))
				{
					NewBountyMain bounty = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
					if (bounty != null)
					{
						bounty.RequestBountyInfo();
					}
				}
			}

		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Babel.ToString() )
		{
			// bReceive still holds its initial false here, so only the scenario unlock decides
			// this check.
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			int nRecommandLevel = charInfo.GetLevel();
			int nBabelLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_ENTER_LEVEL);
			// A second gate compares the character level with the configured Babel entry level.
			// Falling short shows a different notify message, with the required level substituted.
			if ( nRecommandLevel < nBabelLevel )
			{
				string strLevel = string.Empty;
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel, strMessage, "level", nBabelLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(strLevel, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABELTOWER_MAIN_DLG) == false )
			{
				int nBabelCheckLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_SHOP_ENTER_LEVEL);
				// A second, separate threshold decides between the direction guide and the Babel
				// tower itself.
				if ( nRecommandLevel < nBabelCheckLevel )
				{
					DirectionDLG directionDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
					if ( directionDlg != null )
						directionDlg.ShowDirection( DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, 1 );
				}
				else
				{
					NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.BABELTOWER_MAIN_DLG);
				}
			}
			else
			{
				// When the Babel main dialog is already showing, this branch closes it instead.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELTOWER_MAIN_DLG);
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Mythraid.ToString() )
		{
			if( charInfo != null )
			{
				bReceive = false;
				bReceive = !NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn();

				if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_MYTHRAID))
				{
					nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_MYTHRAID);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
					Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
					return;
				}

				// Once the myth raid checks pass, the direction guide is opened with step 0, not
				// the raid itself.
				DirectionDLG directionDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
				if ( directionDlg != null )
					directionDlg.ShowDirection( DirectionDLG.eDIRECTIONTYPE.eDIRECTION_MYTHRAID, 0 );
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Mine.ToString() )
		{
			/////광산에 가입여부자부터 판단해어함
			if(NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0 || false == NrTSingleton<ContentsLimitManager>.Instance.IsMineApply((short)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLevel()))
			{
				// Reached when the player has no guild ID above 0 or the level check for mine
				// entry fails. The same notify message covers both cases.
				string temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("763");
				Main_UI_SystemMessage.ADDMessage(temp, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			long pSubData = charInfo.GetCharSubData(eCHAR_SUBDATA.CHAR_SUBDATA_MINE_FIRST);

			// A first-visit marker of 1 in the character sub-data sends the player to the tutorial
			// at step 1. Any other value requests the guild's mine status from the server.
			if ( pSubData == 1 )
			{
				MineTutorialStepDlg tutorialDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_TUTORIAL_STEP_DLG) as MineTutorialStepDlg;
				if ( tutorialDlg != null )
					tutorialDlg.SetStep(1);
			}
			else
			{
				NrTSingleton<MineManager>.Instance.Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, 1, 0L);
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Everydaymind.ToString() )
		{
			bReceive = false;
			// bReceive is set to false just before this check, so only the achievement unlock
			// gates daily content; an open dialog is closed instead.
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_EVERYDAYMIND))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_EVERYDAYMIND);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVERYDAYMIND_DLG) == false )
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVERYDAYMIND_DLG);
			else
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVERYDAYMIND_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.GuildBoss.ToString() )	//군단장
		{
			// When the guild boss content is disabled, this branch returns with no message at all.
			// A player without a guild gets a message instead.
			if ( !NrTSingleton<ContentsLimitManager>.Instance.IsGuildBoss() )
				return;

			if ( NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0 )
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("545"), SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			BabelGuildBossDlg guildBossDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABEL_GUILDBOSS_DLG) as BabelGuildBossDlg;
			if ( guildBossDlg != null )
				guildBossDlg.Show();
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Reforge.ToString() )
		{
			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.REFORGE_MAIN_DLG) == false )
			{
				// The reforge selection dialog is closed before the main reforge dialog is loaded,
				// and nothing happens if the main dialog is already showing.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.REFORGESELECT_DLG);
				ReforgeMainDlg reforgeDlg = (ReforgeMainDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGE_MAIN_DLG);
				reforgeDlg.Show();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Buffup_ItemLevel.ToString() )
		{
			// Item-level buff, gold-shop buff, hero collection and ticket-buy strings all go to
			// the same toggle of the challenge-quest hero collection dialog.
			ToggleHeroCollectForm( unique );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Buff_goldshop.ToString() )
		{
			ToggleHeroCollectForm( unique );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.HeroCollect.ToString() )
		{
			ToggleHeroCollectForm( unique );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Npclevelup.ToString() ) //기사단 고용으로 이동
		{
			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLRECRUIT_DLG) == false )
			{
				SolRecruitDlg_ChallengeQuest recruitDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_DLG) as SolRecruitDlg_ChallengeQuest;
				recruitDlg.SetTicketList();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.TicketShop.ToString() )
		{
			// Only the ticket sale info request is sent here; no form is opened by this method.
			PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ();
			SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_REQ, sendPacket );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Playguide.ToString() )
		{
			if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLAYGUIDE_DLG) == false )
				NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.PLAYGUIDE_DLG);
			else
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.PLAYGUIDE_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DailyDungeon.ToString() )
		{
			bReceive = NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit();
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_DAILYDUNGEON))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_DAILYDUNGEON);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_REQ sendPacket = new PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_REQ();
			SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_REQ, sendPacket );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.NewExploration.ToString() )
		{
			bReceive = false;
			bReceive = NrTSingleton<ContentsLimitManager>.Instance.IsNewExplorationLimit();

			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_NEWEXPLORATION))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_NEWEXPLORATION);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
			if (dlg != null)
			{
				dlg.SetInfo();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Systempush.ToString() )
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SYSTEMPUSH_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Re_Invitemember.ToString() )
		{
			Inventory_Dlg_ChallengeQuest pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_DLG) as Inventory_Dlg_ChallengeQuest;
			if(pForm != null)
			{
				pForm.ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
				pForm.Show();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.MenuIcon.ToString() )
		{
			MenuIconDlg pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MENUICON_DLG) as MenuIconDlg;
			if( pForm != null)
				pForm.ChallengeQuestUnique = unique;
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.PremiumTicket.ToString() )	//초월티켓창
		{
			// PremiumTicket and Transcendence both load and show the hero collection dialog
			// without the toggle, so an open dialog stays open and is set up again.
			HeroCollect_DLG_challengequest pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG) as HeroCollect_DLG_challengequest;
			if( pForm != null )
			{
				pForm._ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
				pForm.Show();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Transcendence.ToString() )	//초월창으로 넘어가
		{
			HeroCollect_DLG_challengequest pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG) as HeroCollect_DLG_challengequest;
			if( pForm != null )
			{
				pForm._ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
				pForm.Show();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.TimeShop.ToString() )
		{
			TimeShop_DLG_ChallengeQuest pForm = (TimeShop_DLG_ChallengeQuest)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMESHOP_CHALLENGEQUEST_DLG);
			if( pForm != null )
			{
				pForm.ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.CostumeGuide.ToString() )
		{
			CostumeGuide_Dlg_ChallengeQuest pForm = (CostumeGuide_Dlg_ChallengeQuest)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHALLENGEQUEST_COSTUMEGUIDE_DLG);
			if( pForm != null )
				pForm.InitDummyUI();
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Colloseum.ToString() ) // 투기장
		{
			bReceive = false;
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_ARENA))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_ARENA);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ sendpacket = new PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ();
			// Unlike the Mount branch, this rank request sends person ID 0.
			sendpacket.i64PersonID = 0;

			SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, sendpacket );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Guild.ToString()	 ) //길드가입 가입
		{
			NrTSingleton<NewGuildManager>.Instance.Send_GS_NEWGUILD_INFO_REQ(1);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Gotothe_timeshop.ToString() ) //타임샵으로 이동
		{
			// When the time shop is not enabled, the branch does nothing and shows no message.
			if ( NrTSingleton<ContentsLimitManager>.Instance.IsTimeShop() )
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMESHOPEXCHANGE_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.TicketBuy.ToString() )
		{
			ToggleHeroCollectForm( unique );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionInfiniseAdventure.ToString() )
		{
			// The adventure dialog is loaded and drawn only when not already showing; there is no
			// closing branch.
			if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ADVENTURE_DLG) == false)
			{
				AdventureDlg pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
				if(pForm != null)
					pForm.DrawAdventure();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionBabelTower.ToString() )
		{
			// Same gates as the Babel branch (scenario unlock, then entry level), but the main
			// dialog is always loaded and shown, with no guide and no toggle.
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			int nRecommandLevel = charInfo.GetLevel();
			int nBabelLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_ENTER_LEVEL);

			if ( nRecommandLevel < nBabelLevel )
			{
				string strLevel = string.Empty;
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel, strMessage, "level", nBabelLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(strLevel, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			BabelTowerMainDlg pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
			if( pForm != null ) pForm.Show();
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionBabelTower2.ToString() )
		{
			if (bReceive || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_SCENARIO);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			int nRecommandLevel = charInfo.GetLevel();
			int nBabelLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_ENTER_LEVEL);

			if ( nRecommandLevel < nBabelLevel )
			{
				string strLevel = string.Empty;
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel, strMessage, "level", nBabelLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(strLevel, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			// Same gates again, then the Babel direction guide is opened at step 2 instead of the
			// tower.
			DirectionDLG directionDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
			if ( directionDlg != null )
				directionDlg.ShowDirection( DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, 2 );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionWildHopper.ToString() )
		{
			// The NPC ID passed here is one of the three whose talk is deleted at the end of this
			// method. This branch also closes the challenge dialog, while the knight branch below
			// does not.
			NrTSingleton<NkQuestManager>.Instance.NPCAutoMove( 125 );
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionKnight.ToString() )
		{
			NrTSingleton<NkQuestManager>.Instance.NPCAutoMove( 109 );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionWildEvolution.ToString() )
		{
			// The element type and character kind are fixed values sent with the guide request.
			// The challenge dialog is closed afterwards.
			PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
			sendPacket.i8ElementType = 1;
			sendPacket.i32CharKind = 1053;
			SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket );

			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.MissionDimond.ToString() )
		{
			// The item mall challenge-quest dialog gets the unique, is switched to hero voucher
			// mode without the second option, and is set up before the challenge dialog is closed.
			ItemMallDlg_ChallengeQuest pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_CHALLENGEQUEST_DLG) as ItemMallDlg_ChallengeQuest;
			if( pForm != null )
			{
				pForm._ChallengeQuestUnique = unique;
				pForm.SetShowMode( ItemMallDlg.eMODE.eMODE_VOUCHER_HERO, false );
				pForm.InitDummyUI();
			}

			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.Myth_evolution_1.ToString() )
		{
			Myth_Evolution_Main_DLG_ChallengeQuest pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_EVOLUTION_MAIN_CHALLENGEQUEST_DLG) as Myth_Evolution_Main_DLG_ChallengeQuest;
			if(pForm != null)
			{
				pForm.ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
			}
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionBabelShop.ToString())
		{
			NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ( ItemMallDlg.FirstTab, true, 0 );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.costumeShop.ToString())
		{
			NrTSingleton<FormsManager>.Instance.ShowForm( G_ID.COSTUME_SHOP_DLG );
		}
		else if ( OpenUiTemp == GAME.eChallenge_OpenUi.DirectionNewColiseum.ToString() )
		{
			// A limited new colosseum gets its own notify message rather than the level message.
			// Only after that is the achievement unlock checked.
			bReceive = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum();
			if (bReceive)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("208"), SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_NEWARENA))
			{
				nLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ePLAYERACHIEVEMENT_CONTENTTYPE_NEWARENA);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", nLevel.ToString());
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_TYPE);
				return;
			}

			PROTOCOL.GAME.GS_NEWCOLOSSEUM_INFO_REQ sendpacket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_INFO_REQ();

			SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_INFO_REQ, sendpacket );
		}

		// Runs for every branch that does not return early, and also when no name matched: the
		// challenge-open handler fires first, then NPC talk for the three fixed IDs is removed.
		OpenUIByChallenge(unique);
		// NPC가 가지고 이쓴 정보 삭제
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk( 109 );
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk( 68 );
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk( 125 );
	}

	/// <summary>
	/// Toggle used by four UI strings: a closed hero collection dialog is loaded, given the unique,
	/// set up and shown; an open one is closed.
	/// </summary>
	private void ToggleHeroCollectForm( Int16 unique )
	{
		if ( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG) == false )
		{
			HeroCollect_DLG_challengequest pForm = (HeroCollect_DLG_challengequest)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG);
			if( pForm != null )
			{
				pForm._ChallengeQuestUnique = unique;
				pForm.InitDummyUI();
				pForm.Show();
			}
		}
		else
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG);
		}
	}

	/// <summary>
	/// Does nothing while the event handler's OpenUIByChallenge is null. Otherwise it fires it with
	/// the unique, then closes the gossip dialog if it exists and the challenge dialog, so the
	/// opened content is not covered.
	/// </summary>
	private void OpenUIByChallenge(short unique)
	{

		if (NrTSingleton<EventConditionHandler>.Instance.OpenUIByChallenge != null)
		{
			NrTSingleton<EventConditionHandler>.Instance.OpenUIByChallenge.OnTrigger(unique);
			if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GOSSIP_DLG) != null)
			{
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.GOSSIP_DLG);
			}
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
	}

	/// <summary>
	/// Same exact "e"-prefixed name matching as GetChallengeOpenUi, but against
	/// eChallenge_RewardOpenUi, with no unlock checks and no shared tail steps. Unmatched names do
	/// nothing.
	/// </summary>
	public void GetChallengeRewardOpenUi( string szRewardOpenUI, Int16 unique )
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( charInfo == null )	return;

		string RewardOpenUiTemp = "e" + szRewardOpenUI;
		TsLog.LogError("RewardOpenUi ={0}  temp = {1} unique={2}",szRewardOpenUI, RewardOpenUiTemp, unique);

		if( RewardOpenUiTemp == "0"	)	return;

		if ( RewardOpenUiTemp == GAME.eChallenge_RewardOpenUi.Inventory5.ToString() )
		{
			if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INVENTORY_DLG) == false)
			{
				// The inventory is opened on tab 5 only when it is not already showing, and the
				// challenge dialog is closed in either case.
				Inventory_Dlg pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;
				pForm.SetTap(5);
				pForm.Show();
			}
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
		else if ( RewardOpenUiTemp == GAME.eChallenge_RewardOpenUi.ViewInfiniseShop.ToString() )
		{
			// The ticket sale request is sent only when the sale dialog is not showing. The
			// challenge dialog closes either way.
			if(NrTSingleton<FormsManager>.Instance.IsShow( G_ID.TICKET_SELL_DLG ) == false)
			{
				PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ();
				SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_REQ, sendPacket );
			}
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHALLENGE_RENEWAL_DLG);
		}
	}

	public void SendSuccessPacket( eCHALLENGECODE challengeCode )
	{
	}

	/// <summary>
	/// Defaults to the continue category. With no character info the answer is false. When progress
	/// data exists, a missing record gives false, and so does a reward flag other than 1, except in
	/// the guide category, where having any record is enough. When the character has no
	/// UserChallengeInfo at all, the method returns true.
	/// </summary>
	public bool IsChallengeQuestComplete( eCHALLENGECODE challengeCode, TYPE eType = TYPE.CHALLENGE_CONTINUE )
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( charInfo == null )	return false;

		UserChallengeInfo userChalengeInfo = charInfo.GetUserChallengeInfo();
		if( userChalengeInfo != null )
		{
			Challenge_Data challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)eType, (Int16)challengeCode );		
			if( challengeData == null || (challengeData.ui8GetReward != 1 && eType!=TYPE.CHALLENGE_GUIDE ) )
				return false;
		}

		return true;
	}

	/// <summary>
	/// True only when the category is loaded and non-empty and every entry in it has a player
	/// record with ui8GetReward equal to 1. For example, with three entries of which two are
	/// rewarded, the count of 2 does not equal 3, so the answer is false. An empty category leaves
	/// challengeData null and gives false.
	/// </summary>
	public bool IsAllSuccessChallenge( TYPE ChallengeType )	//  퀘스트보상 완료상태
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( charInfo == null )	return false;

		UserChallengeInfo userChalengeInfo = charInfo.GetUserChallengeInfo();
		if( userChalengeInfo == null )	return false;
		
		Dictionary< Int16, ChallengeTable > pTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeType( ChallengeType );
		if( pTable == null )	return false;
        
        int i32TotalCount =0;
        Challenge_Data challengeData = null;
		foreach( ChallengeTable pChallenge in pTable.Values )
		{
			challengeData = userChalengeInfo.GetUserChallengeInfo( (byte)ChallengeType, pChallenge.m_nUnique );
			if( challengeData != null && challengeData.ui8GetReward == 1 )
				i32TotalCount++;
		}
        
        if( challengeData == null )
            return false;
		
        if( i32TotalCount == pTable.Values.Count )
        {
            if( challengeData.ui8GetReward == 1 )
            {
                return true;
            }
        }
		return false;
	}

	public void ClearNotice()
	{
		// Removes every queued popup notice.
		if( m_kNotice.Count > 0 )
			m_kNotice.Clear();
	}

	public void DeleteNotice( Int16 unique )
	{
		// Removing a unique that is not queued is a no-op.
		if( !m_kNotice.ContainsKey( unique ) )	return;
		m_kNotice.Remove( unique );
	}

	public void InsertNotice( Int16 unique, Int16 index )
	{
		// A unique already queued keeps its first index, and the new index is dropped.
		if( m_kNotice.ContainsKey( unique ) )	return;

		m_kNotice.Add( unique, index );
	}

	public void ShowNotice()
	{
		// Popups are only shown in the stage scenes. Reserved dialogs and the costume selection
		// dialog also hold the queue back, so notices wait for a later call.
		if(Scene.CurScene != Scene.Type.STAGE && Scene.CurScene != Scene.Type.STAGE_INFO)	return;

		// 예약이 있는지 체크
		if( NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RESERVED_DLG) != null
			|| NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RESERVED_DLG_UI) != null )	
			return;
		if( NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUME_SELECT_DLG) != null )
			return;

		if( m_kNotice == null || m_kNotice.Count <= 0 )	return;

		// 다이얼로그를 열어야 할 조건을 갖췄는지 체크
		if( NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_POPUP_DLG) == null )
		{
			Int16 i16Unique = 0;
			Int16 i16Index = 0;
			// Takes only the first pair in the dictionary's enumeration order, which is not
			// guaranteed to be insertion order, so one popup is shown per call.
			foreach( KeyValuePair<Int16, Int16>iter in m_kNotice )
			{
				i16Unique = iter.Key;
				i16Index = iter.Value;
				break;
			}
			
			// A unique of 0 or below opens no popup.
			if( 0 < i16Unique )
			{
				ChallengePopupDlg pForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHALLENGE_POPUP_DLG) as ChallengePopupDlg;

				if( pForm != null )
				{
					pForm.SetPopupInfo(i16Unique, i16Index);
				}
			}
			
			// The taken entry is removed even when no popup was loaded. Nothing is dequeued while
			// a popup is already open, because this block is skipped.
			m_kNotice.Remove(i16Unique);
		}
	}
}
