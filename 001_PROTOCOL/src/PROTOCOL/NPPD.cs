using System;

namespace PROTOCOL {

public class QUEST_REWARDdd
{
      public UInt32         u32RewardItem = 0;            /* 보상되는 아이템 고유 번호 */
      public UInt16         u16RewardItemNum = 0;         /* 보상되는 아이템 갯수 */
          public Int64 i64RewardMoney = 0;
          public Int64 i64RewardExp = 0;
};
public class BATTLE_SOLDIER_SUBDATA_INFO
{
    /// <summary>
    /// Twenty slots, all zero until filled; only indices 0 to 19 are valid.
    /// </summary>
    public Int64[]  SolSubData = new Int64[20];
    //BATTLE_SOLDIER_DATA
    public Int64 SolID = 0;     

};

public class BATTLE_MONSTER_INFO
{
    public Int16    CharUnique = 0;
    public Int16    BFMON_ID = 0;
    public byte     Ally = 0;
    public Int32      i32CHARKIND = 0;
    /// <summary>
    /// Starts at 1, unlike every other field in this record, which starts at 0.
    /// </summary>
    public short    Level = 1;                         //몬스터/소환 레벨
    public Int32    Status = 0;        //EffectStatus||liveStatus

    public Int16    Pos_x = 0;
    public Int16    Pos_y = 0;
    public Int16    LookAngle = 0;

    public Int32  BattleCharATB = 0;     //char addon초기화에사용함
			 
};

public class ARENAPOINT_INFO
{
    public int WINCOUNT; 
    public int ADDPOINT;
};

public class ARENAMATCH_INFO
{
    public int INDEX;
    public int HIGH_MAXRATE;
    public int HIGH_MINRATE;
    public int MIDDLE_MAXRATE;
    public int MIDDLE_MINRATE;
    public int LOW_MAXRATE;
    public int LOW_MINRATE;
};

public class ARENAREWARD_INFO
{
    public int RANK;
    public int RANK_TYPE;
    public int MIN_RATE;
    public int MAX_RATE;
    /// <summary>
    /// Two reward slots. Each item unique pairs with the count in the REWARD_NUM field that has the
    /// same suffix.
    /// </summary>
    public int REWARD_UNIQUE_1;
    public int REWARD_NUM_1;
    public int REWARD_UNIQUE_2;
    public int REWARD_NUM_2;
};

public class ARENA_REWARD_DATA
{
    public int RANK;
    public int RANK_TYPE;
    public int MIN_RATE;
    public int MAX_RATE;
    public int REWARD_UNIQUE_1;
    public int REWARD_NUM_1;
    public int REWARD_UNIQUE_2;
    public int REWARD_NUM_2;
    public int POINT;
}
public class ARENAREWARD_BATTLE_INFO
{
    public int RANK;
    public int REWARD_UNIQUE;
    public int REWARD_NUM;
};

public class ARENARANK_INFO
{
    public int TEXTKEY;			//계급 텍스트
    public int POINT;
    public int START_POINT;		//승급 시작 포인트	
    public int MAX_TARGET_COUNT;		//승급 1회 진화치
};

public class ARENA_MATCH_POINT_INFO
{
    public int HIGH_MIN;
    public int HIGH_MAX;
    public int MIDDLE_MIN;
    public int MIDDLE_MAX;
    public int LOW_MIN;
    public int LOW_MAX;
};

public class ARENA_RECORDINFO
{
	public Int64		i64ArenaRecordID = 0;					/* 전적 16Byte */
	public Int64		i64AttackPersonID = 0;					/* 점령 주체 ID 16Byte */
	public Int64		i64DefencePersonID = 0;					/* 점령 당한 사람 ID 16Byte */
	public Int64		i64BattleTime = 0;						/* 점령 시간 Seconds 16Byte */
	public byte		ui8WinType         = 0 ;				//상승자 승리해서 17승, 승리했지만 포인트는 낮아져서 16승,패배해서 18패
	public Int32         i32WinPoint        = 0 ;
	public Int32       i32BonusPoint      = 0;
	/// <summary>
	/// Fixed-length buffers: the two character names hold 21 elements and the world name holds 11.
	/// Writes past the end throw.
	/// </summary>
	public char[]		szAttackCharName = new char[21];					/* 점령 주체 캐릭터명 */
	public char[]		szDefenceCharName = new char[21];					/* 점령 당한 사람 캐릭터명 */
	public char[]		szDefenseWorldName = new char[11];			/* 점령 당한 세계명 */
};

public class BATTLE_UNIT_INFO
{
    public Int16 i16BUID = 0;
        /// <summary>
        /// These two fields have no initializer, but as C# fields they still start at 0.
        /// </summary>
        public Int16 Pos_x;
        public Int16 Pos_y;
};

public class PRODUCTION_COMMISSION_INFO
{
    public Int16 i16Type = 0;
        public Int32 i32ItemUnique = 0;
        /// <summary>
        /// Declared Int64, so it holds amounts beyond the Int32 range.
        /// </summary>
        public Int64 i32Money = 0;
        public Int32 i32Param1 = 0;
        public char[] szCharName = new char[21];		//제작스텍이라서 필요없지만 융통성을위해특별히넣어줌
} ;

public class INIVITEPERSON_FRIENDINFO
{
    public char[] InviteName = new char[21];
};


#region -  PLUNDER
//약탈전투 전적정보구조체
public class PLUNDER_RECORDINFO
{
    public Int64          PlunderUnique = 0 ;           /* 유니크번호기능을쓸지난형식을덧안쓰게되면다날린다고보시면빠름 */
    public Int64          i64AttackPersonID = 0 ;      /* 약탈공격한캐릭터의고유번호 */
    public Int16          i16AttackCharLevel = 0 ;      /* 약탈을공격한캐릭터의레벨 */
    public Int64          i64DefencePersonID = 0 ;      /* 약탈을당한캐릭터의고유번호 */
    public Int16          i16DefenceCharLevel = 0 ;     /* 약탈을당한캐릭터의레벨 */
    public Int64         	i64BattleTime = 0;						/* 약탈시간Seconds */
    public Int64         i64PlunderMoney = 0 ;         /* 약탈한금액 */
    public byte          byWinType = 0 ;               /* 승패구분 16승리풍선, 17승리, 18패배 */
    public char[]		szAttackCharName = new char[21];					/* 약탈을공격한캐릭터이름 */
    public char[]		szDefenceCharName = new char[21];					/* 약탈을당한캐릭터이름 */

};

//약탈전투 전적정보구조체
public class PLUNDER_RANKINFO
{
    public byte        	byRankAckType=0;					/* 불붙는 캐릭터 정보 요청 1일경우 up 2일경우 down */
    public Int32       i32Rank = 0;              /* 순위 */
    public Int16       iCharLevel = 0;           /* 약탈을신청한캐릭터의레벨 */
    public Int64       i64MatchPoint = 0 ;     /* 유저매치포인트  */
    public char[]		szCharName = new char[21];					/* 캐릭터이름 */

};

public class PLUNDER_FRIEND_RANKINFO
{
    public Int16		iCharLevel = 0 ;				/* 약탈을신청한캐릭터의레벨 */
    public Int64		i64MatchPoint= 0 ;			/* 유저매치포인트  */
    public char[]		szCharName = new char[21];					/* 캐릭터이름 */
} ;
#endregion

#region - COLOSSEUM

//유저그레이드점수측정정보구조체
public class COLOSSEUM_RANKINFO
{
        public Int16  iCharLevel = 0 ;                   /* 유저의레벨 */
        public Int64  i64MatchPoint = 0 ;              /* 유저매치포인트  */
        public Int64 i64GuildID=0;              /* 유저의길드id */
        public char[]		szCharName = new char[21];            	/* 캐릭터이름 */
        /// <summary>
        /// Guild names here use 11 elements, not the 21 used for character names.
        /// </summary>
        public char[]		szGuildName = new char[11];              /* 길드명 */
};


//콜로세움 전적정보구조체
public class COLOSSEUM_RECORDINFO
{
        public Int64         i64Colosseum_battleunique = 0 ;           /* 콜로세움 전투 고유 번호 */
        public Int64         i64BattleTime = 0;						/* 점령 시간 Seconds */
        public Int64         i64TargetPersonID = 0 ;     /* 상대방의캐릭고유정보 */
        public Int16          iTargetLevel = 0 ;          /* 상대방의캐릭레벨 */
        public Int64         	i64WinPersonID = 0 ;              /* 승리한캐릭터의정보 */
        public char[]		szTargetName = new char[21];					/* 캐릭터이름 */

};

//유저그레이드점수측정구조체
public class COLOSSEUM_MYGRADE_USERGRADEPOINT
{
        public Int64         i64PersonID=0;                /* 유저의고유ID */
        public int     i32GradePoint= 0;                /* 유저의순위 점수 */

};
#endregion
#region -INNROOM
public class CHANNEL_STATE_INFO
{
    public Int16 ChannelID = 0;	
	public byte State = 0;	
    public Int32   UserCount = 0;		
	public char[]		ChannelName = new char[51];			
};
public class WorldServer_INFO
{
	public Int32 i32SVID = 0;
	public Int32 i32CHID = 0;
	public Int32 i32_Port = 0;
	public byte byIsUnionServer = 0;
	/// <summary>
	/// szName and szIP are 51-element buffers; a write past index 50 throws.
	/// </summary>
	public char[] szName = new char[51];
	public char[] szIP = new char[51];
	/// <summary>
	/// Only two elements.
	/// </summary>
	public char[] szWorldType = new char[2];
};
#endregion
public class BATTLE_EVENT_INFO
{
    public Int16 i16Event_ID;
    public Int32 i32Title_text_id;
    public Int32 i32Context_text_id;
    public byte i8Active;
    public byte i8Show;
    public byte i8EventState;
};

public class TINY_ITEM_INFO
{
    public Int32   i32Item_idx = 0 ;											//멀티턴 아이템 인덱스.
    /// <summary>
    /// Int16, so counts stay within -32768 to 32767.
    /// </summary>
    public Int16   i16Count = 0 ;											    //아이템 카운트. (1개 소모/100개 이상 충전
};

public class SCENARIO_LOBBY_INFO
{
    public Int16 i16Lobby_idx;
    public Int32 i32Scenario_ID;
    public byte i8Difficulty;
    /// <summary>
    /// Byte fields, so the user maximum and the current user count both range from 0 to 255.
    /// </summary>
    public byte i8User_max;
    public byte i8User_count;
    public char[] szOwner_name = new char[21];
    public byte i8Status;
    public Int16 i16LimitTime;      // 로비 만료 시각.
    public Int64 i64StartTime;
};

public class SCENARIO_SOLDIER_INFO
{
    public Int32 i32Char_kind;
    public byte i8Type;    // SCENARIO_SOL_TYPE
    public byte i8Status;  // INSTANCE 시나리오 SCENARIO_SOL_STATUS
    public Int32 i32Level;
    public bool bExist;


};
// 예약 던전용 구조.
public class SCENARIO_USER_INFO
{
    public byte i8Ally;
    public byte i8User_num;
    public char[] szUser_name = new char[21];
	/// <summary>
	/// Fixed at six soldier entries per user; the constructor relies on this size.
	/// </summary>
	public SCENARIO_SOLDIER_INFO  [] general_infos = new SCENARIO_SOLDIER_INFO[6];

	public SCENARIO_USER_INFO() { for (int i = 0; i < 6; ++i) general_infos[i] = new SCENARIO_SOLDIER_INFO(); }
};
//몬스터AI용
public class BATTLE_AIINFO
{
    public Int16 i16MyBUID;
    public Int16 MyPos_x;
    public Int16 MyPos_y;
    public byte  i8MyCharTurn;
    public Int16 i16TargetBUID;
    public Int16 TargetPos_x;
    public Int16 TargetPos_y;
    public Int32 i32TargetAgro;
    /// <summary>
    /// Per the comment here, 21 elements hold a 20-character name plus its terminating null. The
    /// other 21-element name buffers in this file share that size.
    /// </summary>
    public char[] MyCharName = new char[21];						/* 캐릭터명 null 포함 */
    public char[] TargetCharName = new char[21];						/* 캐릭터명 null 포함 */
};


//대전전적정보 //INTERN_PROTOCOL::BATTLEMATCH_CHARACTER_REPORT
public class GS_BATTLEMATCH_CHARACTER_REPORT
{
    public Int16 		i16rMatchMode = 0;		/*대전매칭모드*/
		public Int16 		i16rSelectMode = 0;		/*대전선택모드*/
        public Int32        i32rWin = 0;  				/*승리횟수*/
        public Int32        i32rLose = 0;  				/* 패배횟수*/
        public Int32        i32rSuccessiveVictories = 0;  /* 연승승수 */
};


//11월19일추가 채팅매크로
public class CHATMACRO
{
    public Int32 i32ChatMacroIndex;
    /// <summary>
    /// 41-element buffer; a write past index 40 throws.
    /// </summary>
    public char[] szChatMacro = new char[41];
};

public class SOLDIER_COUNT_INFO
{
    public int Char_kind = 0;                  // 무장 종류
    public Int16 Sol_kind = 0;                  // SOL KIND (병과별)
    public Int32 Sol_Cnt = 0;                   // 인원수
};

public class WAITSOL_COUNT_INFO
{
    public Int16 Sol_Kind = 0;                  // SOL KIND (병과별)
    public Int32 Sol_Cnt = 0;                   // 인원수
};

// 11월19일추가
public class CONTENTSLIMIT_DATA
{
    public int i32ContentsLimitType;
    public Int64 [] i64Param = new Int64[10];
    public CONTENTSLIMIT_DATA()
    {
    }
    /// <summary>
    /// Copies each element into this object's own array rather than taking Data's array, so later
    /// changes to Data do not show up here. Data must be non-null and its i64Param must hold at
    /// least 10 elements, or this throws.
    /// </summary>
    private void Set (CONTENTSLIMIT_DATA Data)
    {
        i32ContentsLimitType = Data.i32ContentsLimitType ;
        for (int  i = 0; i < 10; i++)
        {
            i64Param[i] = Data.i64Param[i];
        }

    }
};
public class BABELTOWER_OPENROOMLIST
{
    public Int32 i32RoomIndex;
    public Int64 i64LeaderPersonID;
    public Int16 i16LeaderLevel;
    public Int16 i16Floor;
    public Int16 i16SubFloor;
    public byte byMaxUserNum;
    public byte byCurUserNum;
    public Int16 MinLevel;
    public Int16 MaxLevel;
    public char[] szLeaderName = new char[21];
    public Int16 i16FloorType;
};

//경매
public class AUCTION_REGISTER_INFO
{
	public Int64 i64AuctionID;			//Auction Unique
	public Int64 i64PersonID;
	public Int64 i64ItemID;			//0
	public Int64 i64SolID;
	public Int64 i64CostMoney;		//비용%%다이아도 비용으로 저장
	public Int64 i64DirectCostMoney;			// 즉시 구입 비용
	public Int32   i32CostHearts;			//하트도 저장
	public Int32   i32DirectCostHearts;		//하트도 저장
	public  Int64	tmRegisterTime;		//등록 시간% %남은시간 계산용도로도 사용
	public  Int64	tmExpireTime;		//Config.ini AUCTION_REGISTER_ENROLL_MAX_TIME_DAY	1			//경매 최대 시간 DAY 단위
	public Int64 i64TenderPersonID;		//입찰자
	public byte i8State;			//E_AUCTION_STATE 등록기간/입찰기간/정산/
};

public class AUCTION_REGISTER_ITEM_SUB
{
	public Int64 i64AuctionID;
	/// <summary>
	/// Each instance allocates its own ITEM, so the field is non-null after construction and no two
	/// records share one.
	/// </summary>
	public global::GAME.ITEM	Item = new global::GAME.ITEM();
};
public class AUCTION_REGISTER_ITEM
{
	/// <summary>
	/// Both members are allocated here, so a freshly built record never has a null RegisterInfo or
	/// Item.
	/// </summary>
	public AUCTION_REGISTER_INFO RegisterInfo = new AUCTION_REGISTER_INFO();
	public global::GAME.ITEM		Item = new global::GAME.ITEM();
};

//청동괴수전용.
public class MINE_BATCH_SOLINFO
{
	public Int32       i32Kind=0;
	public byte    ui8Grade=0;
	public Int16   i16Level=0;
	public byte    ui8BatchPos=0;
    public Int64  nFightPower = 0;
    public Int32 nCostumeUnique = 0;
    public Int64 i64DemiGodFightPower = 0;
};

public class MINE_BATTLE_RESULT_INFO
{
	public Int64 i64LegionActionID;			 	  /* 길드활동 고유번호 */
	public Int32 	 i32ItemUnique;				/* 아이템 지급 */
	public Int32 	 i32ItemNum;				/* 아이템 갯수 */

	public Int16 		i16MineDataID;	//채집지DataID
	public Int64			i64BattleTime;						/* 점령 시간 Seconds */
	public bool				bWin;
	public bool				bAttack;
	public bool				bMeveBack;			//귀환됐는지
	public bool				bIsHiddenName;			//적길드 비공개 여부
	public char[]		szEnemyGuildName = new char[11];					/* 점령 당한 길드 이름 */
};

//청동괴수전용.
public class MINE_BATTLE_RESULT_GUILDWAR_INFO
{
	public Int64 i64LegionActionID;			 	  /* 길드활동 고유번호 */
	public Int32 	 i32GildWarPoint;				/* 아이템 갯수 */

	public Int16		i16MineDataID;	//채집지DataID
	public Int64			i64BattleTime;						/* 점령 시간 Seconds */
	public bool				bWin;
	public bool				bAttack;
};

//청동괴수전용.
public class MINE_REPORT_CONTRANK_USER_INFO
{
	public byte	ContributionRank;                  	/* 유저 등수 */
	public char[]			szCharName = new char[21];		 	 	/* 캐릭명 */
};

//킹스워전용.
public class KINGSWAR_REPORT_CONTRANK_USER_INFO
{
	public byte	ContributionRank;                  	/* 유저 등수 */
	public Int64 Contribution;	//기여도
	public char[]			szCharName = new char[21];		 	 	/* 캐릭명 */
};



public class KINGSWAR_GUILD_CURRENTSTATUS_INFO
{
	public Int64 i64CastleID;
	public byte byMilitaryState;                          			/* 진행 상태 : NOTOPENED/PLAY/WIN/MEETFINNISH/FINNISH */
	public byte byAttackMilitaryCount;                          	//공격부대수
	public byte byDefenceMilitaryCount;	                            //방어부대수
	public Int64 i64LeftTime;	                            //이벤트 남은 시간
	public byte byCurrentStatusType;	//0;공격 방어 운영 1 공격 지원 2 방어지원
	public Int64 i64LegionID;
	public bool bJoinMilitary;
	public bool bIsLeader;

	/// <summary>
	/// Each instance gets its own pair of name objects, so neither is null after construction.
	/// </summary>
	public global::GAME.GUILD_NAME_INFO AttackNameInfo = new global::GAME.GUILD_NAME_INFO();
	public global::GAME.GUILD_NAME_INFO DefenceNameInfo = new global::GAME.GUILD_NAME_INFO();
	/// <summary>
	/// Holds 50 elements, one fewer than the 51-element buffers used for channel and server names.
	/// </summary>
	public char[] szComment = new char[50];
};

//청동괴수전용.
public class KINGSWAR_BATTLE_RESULT_INFO
{
	public Int64 i64MilitaryResultID;			 	  /* 부대점령 전투 고유번호*/
	public Int64 i64LegionActionID;			 	  /* 길드활동 고유번호 */
	public Int16 i16CastleID;
	public byte ui8MilitaryUnique;		/* 원정군 ID (Unique) */

	public Int64			i64BattleTime;						/* 점령 시간 (Seconds) */
	public bool				bWin;								/* 승리/패배	*/
	public bool				bAttack;							/* 공격여부	*/
	public bool  				bMeveBack;							/* 귀환했는지*/

	public char[]		szEnemyGuildName = new char[11];					/* 점령 당한 길드 이름 */

};

//킹스워전용.
public class KINGSWAR_MILITARY_SOLINFO
{
	public Int64       i64PersonID;
	public byte    ui8MilitaryUnique;

	public Int32       i32Kind;
	public byte    ui8Grade;
	public Int16   i16Level;
	public byte    ui8BatchPos;
	public Int64  nFightPower;

	public Int32 nCostumeUnique;
	public Int64 i64DemiGodFightPower;
};

//킹스워전용.
public class KINGSWAR_MILITARY_USERINFO         /* 부대유저정보 */
{
	public Int64 i64PersonID;	//8
	public byte ui8MilitaryUnique;       /* 원정군 고유번호 */
	public Int16 i16CharLevel;            /* 캐릭터 레벨 */
	public byte ui8BatchIndex;            /* 소속 부대 인덱스 */
	public char[]	szCharName = new char[21];		   /* 캐릭명 */
	public Int32 i32GetItemNum;
	/// <summary>
	/// nItemUnique and nItemNum are parallel arrays: entry i of one pairs with entry i of the
	/// other, and each holds only two entries.
	/// </summary>
	public Int32[]	nItemUnique = new Int32[2];
	public Int32[]  nItemNum = new Int32[2];

	public byte	nLeaderMilitary;/* - 0 = 용병 1 = 5700만자산군 2 = 8700만자산군*/	/* 연맹 군단장 인지 여부 */
	public byte	nMilitaryState;/* - 0 = ldle 1 = assualt 2 = assist 3 = ready 4 = retreat */	/* 원정군 상태 */
};

}
