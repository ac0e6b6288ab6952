/*
 * Plain data holders for game protocol messages: soldier battle skills, knight slots, character
 * appearance, arena line-ups, nature updates, initiative, leader skills and adventure play state.
 * Most classes follow one pattern. The constructor allocates any fixed-size arrays and fills them
 * with fresh elements, Init resets the values, and Set copies field by field from another instance
 * of the same type. Elements must exist before Init runs, because Init calls into each of them.
 */
namespace GAME
{
	public class NrCharPartInfo
	{
		public NrCharBasePart m_kBasePart;
		public NrCharEquipPart m_kEquipPart;

		public NrCharPartInfo()
		{
			m_kBasePart	= new NrCharBasePart();
			m_kEquipPart = new NrCharEquipPart();
			// Init must run after both assignments above, because it calls Init on each part and
			// would throw on a null field.
			Init();
		}

		public void Init()
		{
			m_kBasePart.Init();
			m_kEquipPart.Init();
		}


		/// <summary>
		/// Copies through SetData into this object's own part objects rather than replacing them;
		/// pkInfo must be non-null.
		/// </summary>
		public void Set(NrCharPartInfo pkInfo)
		{
			m_kBasePart.SetData(pkInfo.m_kBasePart);
			m_kEquipPart.SetData(pkInfo.m_kEquipPart);
		}
	}
	
	/// <summary>
	/// The slot count 6 is written into the array size and into each of the three loops, so
	/// changing it means editing all four places together.
	/// </summary>
	public class SOLDIER_BATTLESKILL_INFO
	{
		public long SolID;
		public PROTOCOL.GAME.BATTLESKILL_DATA[] BattleSkillData = new PROTOCOL.GAME.BATTLESKILL_DATA[6];

		public SOLDIER_BATTLESKILL_INFO()
		{
			// Every slot is created before Init is called, since Init invokes Init on each
			// element.
			for (int i = 0; i < 6; i++)
				BattleSkillData[i] = new PROTOCOL.GAME.BATTLESKILL_DATA();
			Init();
		}

		public void Init()
		{
			for (int i = 0; i < 6; i++)
				BattleSkillData[i].Init();	
		}

		/// <summary>
		/// Copies SolID, then each of the six slots one by one into the existing elements; the
		/// source array needs at least six entries or the loop throws.
		/// </summary>
		public void Set(SOLDIER_BATTLESKILL_INFO pkBattleSkill)
		{
			SolID = pkBattleSkill.SolID;
			for (int i = 0; i < 6; i++)
				BattleSkillData[i].Set(ref pkBattleSkill.BattleSkillData[i]);
		}
	};
	
	/// <summary>
	/// Carries a single BATTLESKILL_DATA together with a byte index instead of the full six-slot
	/// array.
	/// </summary>
	public class SOLDIER_SIMPLE_BATTLESKILL_INFO 
	{
		public long SolID;
		public byte SkillIndex;
		public PROTOCOL.GAME.BATTLESKILL_DATA BattleSkillData = new PROTOCOL.GAME.BATTLESKILL_DATA();
	};
	
	public class SOLDIER_KNIGHTS_INFO
	{
		public long SolID;
		public PROTOCOL.GAME.KNIGHTS_INFO[] KnightsData = new PROTOCOL.GAME.KNIGHTS_INFO[4];

		/// <summary>
		/// Same pattern as the battle-skill info, with four knight slots instead of six.
		/// </summary>
		public SOLDIER_KNIGHTS_INFO()
		{
			for (int i = 0; i < 4; ++i)
				KnightsData[i] = new PROTOCOL.GAME.KNIGHTS_INFO();
			Init();
		}

		public void Init()
		{
			for (int i = 0; i < 4; ++i)
				KnightsData[i].Init();
		}

		public void Set(SOLDIER_KNIGHTS_INFO pKnightsData)
		{
			SolID = pKnightsData.SolID;
			for (int i = 0; i < 4; ++i)
				KnightsData[i].Set(ref pKnightsData.KnightsData[i]);
		}
	};
	
	/// <summary>
	/// Adds an int index; the inherited constructor still creates and initialises all four knight
	/// slots.
	/// </summary>
	public class SOLDIER_KNIGHTS_INFO_INDEX : SOLDIER_KNIGHTS_INFO
	{
		public int index;
	};
	
	public class SOLDIER_SIMPLE_KNIGHTS_INFO 
	{
		public long SolID;
		public byte SlotIndex;
		public PROTOCOL.GAME.KNIGHTS_INFO KnightData = new PROTOCOL.GAME.KNIGHTS_INFO();
	};

	/// <summary>
	/// Both members are created by field initialisers, so a new instance never holds null here.
	/// </summary>
	public class SOLDIER_TOTAL_INFO
	{
		public SOLDIER_INFO SOLINFO = new  SOLDIER_INFO();
		public SOLDIER_BATTLESKILL_INFO BATTLESKILLINFO = new SOLDIER_BATTLESKILL_INFO();
	};

	public class CHAR_SHAPE_INFO
	{
		public int nFaceCharKind;
		public byte nFaceGrade;
		public NrCharPartInfo kPartInfo;
		public long nFaceCharSolID;
		public int nFaceCostumeUnique;
		public int nFaceFlyLevel;
		/// <summary>
		/// Defaults to true, while the constructor leaves every other scalar at zero, so a fresh
		/// shape starts with the costume on.
		/// </summary>
		public bool bFaceCostumeOn = true;
		public byte nArtifactParam;

		public CHAR_SHAPE_INFO()
		{
			nFaceCharKind = 0;
			nFaceGrade = 0;
			kPartInfo = new NrCharPartInfo();
			nFaceCharSolID = 0;
			nFaceCostumeUnique = 0;
			nFaceFlyLevel = 0;
			nArtifactParam = 0;
		}
	}

	// 유저 스킬 구조체
	public class USER_PLAYERSKILL
	{
		public int		 i32SkillUnique; 	// 스킬 유니크
		public int		 i32SkillLevel;  	// 스킬 레벨
		
		public USER_PLAYERSKILL()
		{
			i32SkillUnique = 0;
			i32SkillLevel = 0;
		}
	
		/// <summary>
		/// Resets both fields to the constructor's zero values so an instance can be reused.
		/// </summary>
		public void init()
		{
			i32SkillUnique = 0;
			i32SkillLevel = 0;			
		}

		public void Set( int SkillUnique, int SkillLevel )
		{
			i32SkillUnique = SkillUnique;
			i32SkillLevel = SkillLevel;
		}
	}
	
	public class ARENA_SOLDATA
	{
		/// <summary>
		/// Formatters that honour NonSerialized skip this field, so a deserialised copy carries
		/// only the ID, order, skill and position bytes.
		/// </summary>
		[System.NonSerialized]
		public global::NkSoldierInfo kSolData;			// 등록 용병 지참 무기스킬까지 정보
		public long			i64SolID;					// 용병 ID
		public byte			ui8AttackOrder;				// 용병 선공 우선권
		public byte			ui8UseSkill;				// 용병의 스킬사용 유형
		public byte			ui8Position;				// 용병의 진영 (ARENA_BATTLE_POSITION 참고)
	}
	
	public class ARENA_SOL_BATCH_DATA
	{
		public int COMBINATION_UNIQUE;                      // table set_combinations의 유닛 번호
		public ARENA_SOLDATA[] SOLDIER_DATA = new ARENA_SOLDATA[10];
		
		public ARENA_SOL_BATCH_DATA()
		{
			// All ten entries are created up front, so callers can index any slot without a null
			// check.
			for( int i=0; i<10; ++i )
				SOLDIER_DATA[i] = new ARENA_SOLDATA();
		}
	}
	
	public class SOLDIER_NATUREUPDATE_INFO
	{
		public long		i64SolID;			// 용병 아이디
		public int		i32SlotID;			// 슬롯 아이디
		public int		i32NatureID;		// 변경된 성격 아이디
		public int		i32NatureLevel;		// 변경된 성격 레벨	0 이면 Unknown
		public bool		bValid;

		public void Init()
		{
			i64SolID = 0;
			i32SlotID = 0;
			i32NatureID = 0;
			i32NatureLevel = 0;
			bValid = false;
		}

		/// <summary>
		/// Marks the record valid. For example, Set(5, 1, 3, 0) stores level 0 (unknown) and sets
		/// bValid to true, whereas Init leaves bValid false.
		/// </summary>
		public void Set(long i64solid, int i32slotid, int i32natureid, int i32naturelevel)
		{
			i64SolID = i64solid;
			i32SlotID = i32slotid;
			i32NatureID = i32natureid;
			i32NatureLevel = i32naturelevel;
			bValid = true;
		}

		/// <summary>
		/// Takes bValid from the source, so copying a record that was only initialised keeps it
		/// invalid.
		/// </summary>
		public void Set(SOLDIER_NATUREUPDATE_INFO Info)
		{
			i64SolID = Info.i64SolID;
			i32SlotID = Info.i32SlotID;
			i32NatureID = Info.i32NatureID;
			i32NatureLevel = Info.i32NatureLevel;
			bValid = Info.bValid;
		}		
	}
	
	public class CONTENTS_INITIATIVE_INFO
	{
		public long		i64SolID;			// 용병 아이디
		public int		i32BattleRoomType;  // 방 타입
		public int		i32InitiativeValue;	// 우선권 값
		public byte		ui8OnlySkill;		// ON 이면 스킬만 적용, 나머지는 Do not care

		public void Init()
		{
			i64SolID = 0;
			i32BattleRoomType = 0;
			i32InitiativeValue = 0;
			ui8OnlySkill = 0;
		}

		public void Set(CONTENTS_INITIATIVE_INFO Info)
		{
			i64SolID = Info.i64SolID;			// 용병 아이디
			i32BattleRoomType = Info.i32BattleRoomType;  // 방 타입
			i32InitiativeValue = Info.i32InitiativeValue;	// 우선권 값
			ui8OnlySkill = Info.ui8OnlySkill;		// ON 이면 스킬만 적용, 나머지는 Do not care
		}
		
	}
	
	public class LEADER_SOLDIER_SKILL_DATA
	{
		public int		i32SkillUnq;			// 스킬 유니크
		public int		i32SkillLevel;			// 스킬 레벨
		public byte		u8IsUse;				// 봉인 여부

		/// <summary>
		/// After Init the skill reads as unique 0, level 0 and u8IsUse 0.
		/// </summary>
		public void Init()
		{
			i32SkillUnq = 0;
			i32SkillLevel = 0;
			u8IsUse = 0;
		}

		public void Set(LEADER_SOLDIER_SKILL_DATA Data)
		{
			i32SkillUnq = Data.i32SkillUnq;
			i32SkillLevel = Data.i32SkillLevel;
			u8IsUse = Data.u8IsUse;
		}
		
	}


	// 모험탐색 플레이 정보
	public class USER_ADVENTURE_PLAY_INFO
	{
		public int  i32QuestUnique;
		public byte ui8PlayCount;
		public byte ui8Difficulty;
		public byte ui8ResetCount;

		public void Set(USER_ADVENTURE_PLAY_INFO _PlayInfo)
		{
			i32QuestUnique = _PlayInfo.i32QuestUnique;
			ui8PlayCount = _PlayInfo.ui8PlayCount;
			ui8Difficulty = _PlayInfo.ui8Difficulty;
			ui8ResetCount = _PlayInfo.ui8ResetCount;
		}
	}
};
