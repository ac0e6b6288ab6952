/*
 * Client-side store and helper logic for demigods. It holds three tables filled by Clear_/Add_
 * pairs (grade stat rows, advent icon rows, alchemy rows) and an integer array of constants
 * indexed by eDEMIGOD_CONSTANT, all reached through the NrTSingleton instance. The Add methods
 * resolve char codes to char kinds through NrCharKindInfoManager when each row is added, not when
 * it is read. The constants feed compose exp and cost, transcendence rate, cost and bonus, and
 * special element soldier selection. Alchemy checks filter the player's ready soldiers and post
 * system messages on failure. Knight set and release validate locally, then send request packets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PROTOCOL;
using GAME;
using PROTOCOL.GAME;
using UnityForms;

public class DemigodManager : NrTSingleton<DemigodManager>
{
	// List
	List<DEMIGOD_GRADEINFO_DATA> m_lstDemigodGradeInfoData = new List<DEMIGOD_GRADEINFO_DATA>();	// 데미신웨펀스탯
	List<DEMIGOD_ADVENT_ICON_DATA> m_lstDemigodAdventIconData = new List<DEMIGOD_ADVENT_ICON_DATA>();	// 데미신각성아이콘
	List<DEMIGOD_ALCHEMYINFO_DATA>  m_lstDemigod_AlchemyInfoData = new List<DEMIGOD_ALCHEMYINFO_DATA>(); // 데미신연금운용표

	/// <summary>
	/// Fixed grade and minimum level that Check_ElementSpecialEnable and
	/// Enable_AlchemySpecialElementSoldier pass as the special element soldier filter.
	/// </summary>
	private class ConstData
	{
		// Soldier
		public const byte ui8SpecialSoldierGrade = 13; // 13=소드마스터
		public const short i16SpecialSoldierLevel = 1; // 1
	}

	/// <summary>
	/// Sized to DC_END and written only through Add_DemigodConstant; every slot is 0 until loaded
	/// or after Clear_DemigodConstant.
	/// </summary>
	private int[] m_i32Demigod_Constant = new int[(int) GAME.eDEMIGOD_CONSTANT.DC_END]; // 데미신운영상수

	/// <summary>
	/// Private, so the instance comes only through NrTSingleton. Initialize clears only the alchemy
	/// table; the other lists and the constant array start empty or zeroed from their initializers.
	/// </summary>
	private DemigodManager()
	{
		Initialize();
	}

	private void Initialize()
	{
		m_lstDemigod_AlchemyInfoData.Clear();
	}

	public void Clear_Demigod_AlchemyInfoData()
	{
		m_lstDemigod_AlchemyInfoData.Clear();
	}

	/// <summary>
	/// Changes kData in place: it fills i32Demigod_CharKind and each of the MAX_ELEMENT
	/// i32Element_CharKind slots from their codes, then stores that same object. A row is skipped
	/// only when List.Contains already finds it. A code that resolves to 0 is still stored.
	/// </summary>
	public void Add_Demigod_AlchemyInfoData(DEMIGOD_ALCHEMYINFO_DATA kData)
	{
		if( m_lstDemigod_AlchemyInfoData.Contains(kData) == true )
			return;

		kData.i32Demigod_CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.strDemigod_CharCode);

		for (int i = 0; i < (int) eALCHEMY_TYPE.MAX_ELEMENT; i++)
			kData.i32Element_CharKind[i] = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.strElement_CharCode[i]);

		m_lstDemigod_AlchemyInfoData.Add(kData);
	}

	/// <summary>
	/// Returns null for any index outside 0..Count-1; pair it with Get_Demigod_AlchemyInfoCount to
	/// iterate.
	/// </summary>
	public DEMIGOD_ALCHEMYINFO_DATA Get_Demigod_AlchemyInfoDataByIndex(int i32Index)
	{
		if( i32Index < 0  || i32Index >= m_lstDemigod_AlchemyInfoData.Count )
		{
			return null;
		}

		return m_lstDemigod_AlchemyInfoData[i32Index];
	}

	public int Get_Demigod_AlchemyInfoCount()
	{
		return m_lstDemigod_AlchemyInfoData.Count;
	}

	/// <summary>
	/// Returns the first ready soldier of the local character that passes
	/// Enable_AlchemyElementSoldier, in the ready list's enumeration order. Returns null when none
	/// passes.
	/// </summary>
	public NkSoldierInfo Check_ElementEnable(eALCHEMY_TYPE eType, int i32LimitCharKind, byte i8LimitGrade, short i16LimitLevel = 0)
	{
		// The user person info (id 1) only gates the search here: without it, no soldier is
		// examined.
		NrPersonInfoUser PersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) as NrPersonInfoUser;
		if( PersonInfo == null )
		{
			return null;
		}

		NkReadySolList kMainReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		foreach(NkSoldierInfo kSolInfo in kMainReadySolList.GetList().Values)
		{
			if( NrTSingleton<DemigodManager>.Instance.Enable_AlchemyElementSoldier(eType, kSolInfo, i32LimitCharKind, i8LimitGrade, i16LimitLevel) == false )
				continue;

			return kSolInfo;
		}

		return null;
	}

	/// <summary>
	/// Searches for the special element soldier, whose char kind comes from the DC_ELEMENT_CHARKIND
	/// constant and whose grade and level floor come from ConstData.
	/// </summary>
	public NkSoldierInfo Check_ElementSpecialEnable()
	{
		int i32CharKind = NrTSingleton<DemigodManager>.Instance.Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_ELEMENT_CHARKIND);
		// When the content limit manager flags that char kind, it becomes 0, so only a soldier
		// whose GetCharKind() is 0 could match.
		if( NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(i32CharKind) == true )
		{
			i32CharKind = 0;
		}

 		return Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD, i32CharKind, DemigodManager.ConstData.ui8SpecialSoldierGrade, DemigodManager.ConstData.i16SpecialSoldierLevel);
	}

	/// <summary>
	/// Runs the filters in order and returns false at the first failure. It returns true only for a
	/// soldier with the exact char kind and grade that meets the level floor and is free of every
	/// listed use.
	/// </summary>
	public bool Enable_AlchemyElementSoldier(eALCHEMY_TYPE eType, NkSoldierInfo kSolInfo, int i32LimitCharKind, byte i8LimitGrade, short i16LimitLevel)
	{
		if( kSolInfo == null )
			return false;

		if( kSolInfo.GetCharKind() != i32LimitCharKind )
			return false;

		if( kSolInfo.GetGrade() != i8LimitGrade )
			return false;

		// A limit of 0 or less turns off the level floor; with ConstData's limit of 1, only
		// soldiers below level 1 fail.
		if( i16LimitLevel > 0 && kSolInfo.GetLevel() < i16LimitLevel )
			return false;

		// Only the demigod alchemy type also requires GetMaxSkillLevel() to be true.
		if( eType == eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD && kSolInfo.GetMaxSkillLevel() == false )
			return false;

		// The remaining checks reject the face soldier, any position type other than 0, the sell
		// flag, equipped items, a friend person id, arena batch placement, knight info, a costume,
		// and the nature update flag.
		if( kSolInfo.GetSolID() == NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetFaceSolID() )
			return false;

		if( kSolInfo.GetSolPosType() != 0 )
			return false;

		if( kSolInfo.IsAtbCommonFlag(_ATB_COMMON.ATB_COMMON_SELL) == true )
			return false;

		if( kSolInfo.IsEquipItem() == true )
			return false;

		if( kSolInfo.GetFriendPersonID() > 0 )
			return false;

		if( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsArenaBatchSoldier(kSolInfo.GetSolID()) == true ) 
			return false;

		if( kSolInfo.IsSetKnightInfo() == true )
			return false;

		if( kSolInfo.IsCostumeEquip() == true )
			return false;

		if( kSolInfo.IsAtbCommonFlag(_ATB_COMMON.ATB_COMMON_NATURE_UPDATE) == true )
			return false;

		return true;
	}

	/// <summary>
	/// Applies the same special-soldier rule as Check_ElementSpecialEnable to one given soldier
	/// instead of searching the ready list.
	/// </summary>
	public bool Enable_AlchemySpecialElementSoldier(eALCHEMY_TYPE eType, NkSoldierInfo kSolInfo)
	{
		int i32CharKind = NrTSingleton<DemigodManager>.Instance.Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_ELEMENT_CHARKIND);
		if( NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(i32CharKind) == true )
		{
			i32CharKind = 0;
		}

		return Enable_AlchemyElementSoldier(eType, kSolInfo, i32CharKind, DemigodManager.ConstData.ui8SpecialSoldierGrade, DemigodManager.ConstData.i16SpecialSoldierLevel);
	}

	/// <summary>
	/// A null kData fails with no message. Gold is checked before the material item, so at most one
	/// failure message is posted. A need of 0, or an item unique or count of 0, skips that check.
	/// </summary>
	public bool Check_DemigodAlchemy_NeedItem(DEMIGOD_ALCHEMYINFO_DATA kData)
	{
		if( kData == null )
		{
			return false;
		}

		// 골드 체크
		if( kData.i64NeedMoney > 0 && NrTSingleton<NkCharManager>.Instance.Is_Money(kData.i64NeedMoney) == false )
		{
			NrTSingleton<DemigodManager>.Instance.ShowNotify_AlchemyFail(eRESULT.R_FAIL_MONEY);
			return false;
		}

		// 재료 아이템 체크
		if( kData.i32NeedItemUnique > 0 && kData.i32NeedItemNum > 0 &&  NkUserInventory.instance.Get_First_ItemCnt(kData.i32NeedItemUnique) < kData.i32NeedItemNum )
		{
			// Passes the item unique so the message can name the missing material; for example, a
			// need of 5 against a first-item count of 3 lands here.
			NrTSingleton<DemigodManager>.Instance.ShowNotify_AlchemyFail(eRESULT.R_FAIL_ITEM, kData.i32NeedItemUnique);
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Maps the result to a notify or interface text and posts it as an important system message.
	/// For R_FAIL_ITEM, obj must be a boxed int item unique because it is unboxed with a cast.
	/// Unlisted results, and R_FAIL_ITEM with a null obj, post an empty string.
	/// </summary>
	public void ShowNotify_AlchemyFail(eRESULT eResult, object obj=null)
	{
		string strCommon = string.Empty;

		switch( eResult )
		{
		case eRESULT.R_FAIL :
			strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "270"); // 수행할 수 없습니다.
			break;
		case eRESULT.R_FAIL_MONEY :
			strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "89"); // 골드가 부족합니다.
			break;
		case eRESULT.R_FAIL_ITEM :
			if( obj != null )
			{
				int itemUnique = (int)obj;
				string itemName  = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(itemUnique);
				// ReplaceParam writes into strCommon by ref, substituting the item name for the
				// targetname parameter of the notify text.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCommon,
														NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168"),	// targetname 재료아이템이 부족합니다
														"targetname", itemName);
			}
			break;
		case eRESULT.R_FAIL_DEMIGOD_ELEMENT_FAIL:
			strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1649");	// 연성에 실패했습니다.
			break;
		default:
			break;
		}

		Main_UI_SystemMessage.ADDMessage(strCommon, SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
	}

	/// <summary>
	/// Zeroes every slot, so each Get_DemigodConstant call reads 0 until Add_DemigodConstant
	/// refills it.
	/// </summary>
	public void Clear_DemigodConstant()
	{
		for( int i = 0; i < (int)eDEMIGOD_CONSTANT.DC_END; ++i )
		{
			m_i32Demigod_Constant[i] = 0;
		}
	}

	public void Add_DemigodConstant(GAME.eDEMIGOD_CONSTANT eConstant, int i32Value)
	{
		// Keys outside the range from DC_DAMAGE up to, but not including, DC_END are ignored,
		// which keeps the index inside the array. A later Add for the same key overwrites the
		// earlier value.
		if( eConstant < GAME.eDEMIGOD_CONSTANT.DC_DAMAGE || eConstant >= GAME.eDEMIGOD_CONSTANT.DC_END )
		{
			return;
		}

		m_i32Demigod_Constant[(int)eConstant] = i32Value;
	}

	public int Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT eConstant)
	{
		// Out-of-range keys read as 0, which callers cannot tell apart from an unset slot. For an
		// int-backed enum, GetHashCode yields the numeric value, so it indexes the same slot as
		// the cast in Add.
		if( eConstant < GAME.eDEMIGOD_CONSTANT.DC_DAMAGE || eConstant >= GAME.eDEMIGOD_CONSTANT.DC_END )
		{
			return 0;
		}

		// .NET 4.0 미만 호환용.
		return m_i32Demigod_Constant[eConstant.GetHashCode()];
	}

	/// <summary>
	/// Overload for callers holding a raw integer key, with the same bounds and the same 0 outside
	/// them.
	/// </summary>
	public int Get_DemigodConstant(int nConstant)
	{
		if( nConstant < (int) GAME.eDEMIGOD_CONSTANT.DC_DAMAGE || nConstant >= (int) GAME.eDEMIGOD_CONSTANT.DC_END )
		{
			return 0;
		}

		return m_i32Demigod_Constant[nConstant];
	}

	// 데미신무기합성 연금술사의 돌 경험치
	public Int64 GetExp_DemigodCompose(NkSoldierInfo kSolInfo)
	{
		if( kSolInfo == null )
		{
			return 0;
		}

		// A soldier of the stone char kind returns DC_STONE_EXP directly. Every other soldier gets
		// the DS_COMPOSE_ constant its eSOLGRADE selects, and grades missing from the switch use
		// DS_COMPOSE_OTHER. The int constant widens to Int64.
		int i32StoneExp = 0;
		if( kSolInfo.GetCharKind() == Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_STONE_CHARKIND) ) // 연금술사의 돌이면
		{
			return Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_STONE_EXP);
		}

		// The grade byte is cast straight to eSOLGRADE. Each case reads its own constant slot, so
		// editing a case changes the exp for that grade only.
		GAME.eSOLGRADE eSolGrade = (GAME.eSOLGRADE)kSolInfo.GetGrade();
		switch( eSolGrade )
		{
		case GAME.eSOLGRADE.SG_C :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_C);
			break;
		case GAME.eSOLGRADE.SG_C_RESERVE :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_B);
			break;
		case GAME.eSOLGRADE.SG_B :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_A);
			break;
		case GAME.eSOLGRADE.SG_B_RESERVE :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_S);
			break;
		case GAME.eSOLGRADE.SG_A :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_SS);
			break;
		case GAME.eSOLGRADE.SG_A_RESERVE :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_SSS);
			break;
		case GAME.eSOLGRADE.SG_S :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_SSAA);
			break;
		case GAME.eSOLGRADE.SG_S_RESERVE :
			i32StoneExp = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_SSA);
			break;
		default:
			i32StoneExp =  Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DS_COMPOSE_OTHER);
			break;
		}

		return i32StoneExp;
	}

	// 데미신무기합성 비용
	public Int64 GetCost_DemigodCompose()
	{
		// This getter and the two transcendence getters below each read one constant, so they
		// return 0 before constants are loaded.
		return Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_COMPOSE_COST);
	}

	// 무력제어 %
	public int GetRate_DemigodTranscendence()
	{
		return Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_TRANSCEDENCE_RATE);
	}

	// 무력제어 코스트
	public Int64 GetCost_DemigodTranscendence()
	{
		return Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_TRANSCEDENCE_COST);
	}

	// 무력제어 보너스%
	public float GetStatBonusRate_DemigodTranscendence(byte ui8Grade)
	{
		// Byte subtraction promotes to int, so grades at or below MAX_GRADE give 0 or less and
		// return 0. For example, a grade two above MAX_GRADE with a bonus rate constant of 5 gives
		// 5 * 2 * 0.01 = 0.1.
		int i32OverGrade = ui8Grade - (byte)GAME.eSOLGRADE.MAX_GRADE;
		if( i32OverGrade <= 0 )
		{
			return 0.0f;
		}

		float fBonusRate = Get_DemigodConstant(GAME.eDEMIGOD_CONSTANT.DC_TRANSCEDENCE_STAT_BONUS_RATE);
		if( fBonusRate <= 0 )
		{
			return 0.0f;
		}

		return fBonusRate * i32OverGrade  * 0.01f;
	}

	/// <summary>
	/// Maps knight-assignment failures to texts and posts them as warning messages. Four results
	/// share one text, and unlisted results post an empty string.
	/// </summary>
	public void ShowNotify_DemigodKnight(eRESULT eResult, object obj=null)
	{
		string strCommon = string.Empty;

		switch( eResult )
		{
		case eRESULT.R_FAIL_KNIGHT:
		case eRESULT.R_FAIL_KNIGHT_HAVE_KNIGHTS:
		case eRESULT.R_FAIL_KNIGHT_FRIENDHELP:
		case eRESULT.R_FAIL_EQUIPITEM:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350");	// 기사로 지정이 불가능한 캐릭터입니다.
			}
			break;
		case eRESULT.R_FAIL_KNIGHT_MAIN_MINE_MILITARY:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021");
			}
			break;
		case eRESULT.R_FAIL_KNIGHT_MAIN_KINGSWAR_MILITARY:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023");
			}
			break;

		case eRESULT.R_FAIL_KNIGHT_MAIN_NEWEXPLORATION_DIE:	// NewExploration_Death
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1109");
			}
			break;
		case eRESULT.R_FAIL_KNIGHT_WAREHOUSE:
		{
			strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4071");
		}
		break;
		case eRESULT.R_FAIL_KNIGHT_MILITARY:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4070");
			}
			break;
		case eRESULT.R_FAIL_KNIGHT_LOCK:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("724");
			}
			break;
		case eRESULT.R_FAIL_KNIGHT_AREA:
			{
				strCommon = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4374");
			}
			break;
		default :
			break;
		}
		
		Main_UI_SystemMessage.ADDMessage(strCommon, SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
	}

	/// <summary>
	/// Sends GS_DEMIGOD_KNIGHT_SET_REQ only if the id is positive, NrKnightsManager has a positive
	/// MainSolID that differs from it, and the user person info owns that soldier. Any failed check
	/// returns with no message and no packet.
	/// </summary>
	public void Request_DemigodKnightSet(long i64DemigodSolID)
	{
		if( i64DemigodSolID <= 0 )
		{
			return;
		}

		if( NrTSingleton<NrKnightsManager>.Instance.MainSolID <= 0 )
		{
			return;
		}

		if( NrTSingleton<NrKnightsManager>.Instance.MainSolID == i64DemigodSolID )
		{
			return;
		}

		NrPersonInfoUser PersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) as NrPersonInfoUser;
		if( PersonInfo == null )
		{
			return;
		}

		// 지정할 데미신 체크

		NkSoldierInfo kSolInfo = PersonInfo.GetSoldierInfoFromSolID(i64DemigodSolID);
		if( kSolInfo == null )
		{
			return;
		}

		// 패킷 전송
		GS_DEMIGOD_KNIGHT_SET_REQ kPacket = new GS_DEMIGOD_KNIGHT_SET_REQ();
		// The packet pairs the current main soldier with the chosen demigod; this method changes
		// no local state.
		kPacket.i64MainSolID = NrTSingleton<NrKnightsManager>.Instance.MainSolID;
		kPacket.i64DemigodSolID = i64DemigodSolID;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DEMIGOD_KNIGHT_SET_REQ, kPacket);
	}

	/// <summary>
	/// Sends the release request for the current MainSolID only when one is set; nothing else is
	/// checked.
	/// </summary>
	public void Request_DemigodKnightRelease()
	{
		if( NrTSingleton<NrKnightsManager>.Instance.MainSolID <= 0 )
		{
			return;
		}

		// 패킷 전송
		GS_DEMIGOD_KNIGHT_RELEASE_REQ kPacket = new GS_DEMIGOD_KNIGHT_RELEASE_REQ();
		kPacket.i64MainSolID = NrTSingleton<NrKnightsManager>.Instance.MainSolID;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DEMIGOD_KNIGHT_RELEASE_REQ, kPacket);
	}

	// 데이터 업로드
	public void Clear_DemigodGradeInfo()
	{
		m_lstDemigodGradeInfoData.Clear();
	}

	/// <summary>
	/// Rows whose char code resolves to 0 are dropped. ui8Grade is then decremented in place, so
	/// stored grades sit one below the source: only source grades 15 to 18 (stored 14 to 17) are
	/// kept. The passed object is changed even when it is rejected.
	/// </summary>
	public void Add_DemigodGradeInfo(DEMIGOD_GRADEINFO_DATA GradeInfoData)
	{
		int i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(GradeInfoData.strCharCode);
		if( i32CharKind == 0 )
		{
			return;
		}

		GradeInfoData.i32CharKind = i32CharKind;
		// In an unchecked context, a source grade of 0 wraps to 255 here and is then rejected by
		// the range test.
		GradeInfoData.ui8Grade--;
		if( GradeInfoData.ui8Grade < 14 || GradeInfoData.ui8Grade > 17 )
		{
			return;
		}

		// 충돌검사.
		DEMIGOD_GRADEINFO_DATA EquipItemData = m_lstDemigodGradeInfoData.Find(
			delegate(DEMIGOD_GRADEINFO_DATA Lhs)
			{
				return ( Lhs.i32CharKind == GradeInfoData.i32CharKind &&
				         Lhs.ui8Grade == GradeInfoData.ui8Grade
				         );
			}
			);

		// The first row added for a char kind and stored grade wins; later duplicates are
		// discarded.
		if( EquipItemData != null )
		{
			return;
		}

		// 데이터 추가
		m_lstDemigodGradeInfoData.Add(GradeInfoData);
	}

	/// <summary>
	/// Always returns a new object, never null and never a stored row. ui8Grade must be the stored,
	/// decremented grade. Without a match, the object stays as its constructor left it.
	/// </summary>
	public DEMIGOD_GRADEINFO_DATA Get_DemigodGradeInfo(int i32CharKind, short i16Level, byte ui8Grade)
	{
		DEMIGOD_GRADEINFO_DATA Info = new DEMIGOD_GRADEINFO_DATA();

		DEMIGOD_GRADEINFO_DATA EquipItemData = m_lstDemigodGradeInfoData.Find(
		delegate(DEMIGOD_GRADEINFO_DATA Lhs)
		{
			return ( Lhs.i32CharKind == i32CharKind &&
					 Lhs.ui8Grade == ui8Grade
					 );
		}
		);

		if( EquipItemData != null )
		{
			Info.i32BaseMinDamagePer		= EquipItemData.i32BaseMinDamagePer;
			Info.i32BaseMaxDamagePer		= EquipItemData.i32BaseMaxDamagePer;
			Info.i32BaseMagicDefensePer		= EquipItemData.i32BaseMagicDefensePer;
			Info.i32BaseCriticalRatePer		= EquipItemData.i32BaseCriticalRatePer;
			Info.i32BaseCriticalDamagePer	= EquipItemData.i32BaseCriticalDamagePer;
			Info.i32BasePhysicalDefensePer	= EquipItemData.i32BasePhysicalDefensePer;
			Info.i32BaseHpPer				= EquipItemData.i32BaseHpPer;
			Info.i32BaseStr					= EquipItemData.i32BaseStr;
			Info.i32BaseDex					= EquipItemData.i32BaseDex;
			Info.i32BaseInt					= EquipItemData.i32BaseInt;
			Info.i32BaseVit					= EquipItemData.i32BaseVit;

			// Per-level fields scale linearly with i16Level, while Base fields are copied
			// unchanged. For example, i32Str 3 at level 10 becomes 30 and i32BaseStr is copied as
			// it is. Level 0 zeroes every per-level value.
			Info.i32MinDamagePer			= EquipItemData.i32MinDamagePer * i16Level;
			Info.i32MaxDamagePer			= EquipItemData.i32MaxDamagePer * i16Level;
			Info.i32MagicDefensePer			= EquipItemData.i32MagicDefensePer * i16Level;
			Info.i32CriticalRatePer			= EquipItemData.i32CriticalRatePer * i16Level;
			Info.i32CriticalDamagePer		= EquipItemData.i32CriticalDamagePer * i16Level;
			Info.i32PhysicalDefensePer		= EquipItemData.i32PhysicalDefensePer * i16Level;
			Info.i32HpPer					= EquipItemData.i32HpPer * i16Level;
			Info.i32Str						= EquipItemData.i32Str * i16Level;
			Info.i32Dex						= EquipItemData.i32Dex * i16Level;
			Info.i32Int						= EquipItemData.i32Int * i16Level;
			Info.i32Vit						= EquipItemData.i32Vit * i16Level;
		}

		return Info;
	}

	public void Clear_AdventIconData()
	{
		m_lstDemigodAdventIconData.Clear();
	}

	/// <summary>
	/// Rows are deduplicated by icon unique before the char code is resolved. A duplicate, or a
	/// code that resolves to 0, is dropped. Rows with different icon uniques can share a char kind,
	/// and lookups by char kind then return the first one added.
	/// </summary>
	public void Add_AdventIconData(DEMIGOD_ADVENT_ICON_DATA AdventIconData)
	{
		// 충돌검사.
		DEMIGOD_ADVENT_ICON_DATA EquipItemData = m_lstDemigodAdventIconData.Find(
			delegate(DEMIGOD_ADVENT_ICON_DATA Lhs)
			{
				return ( Lhs.i32IconUnique == AdventIconData.i32IconUnique );
			}
			);
		
		if( EquipItemData != null )
		{
			return;
		}
		
		AdventIconData.i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(AdventIconData.strCharCode);
		if( AdventIconData.i32CharKind == 0 )
		{
			return;
		}

		// 데이터 추가
		m_lstDemigodAdventIconData.Add(AdventIconData);
	}

	/// <summary>
	/// Finds the first icon row for the char kind and builds a 1x1 loader on the BattleSkill_Icon
	/// material named by that skill icon's file. Returns null when the row or the battle skill icon
	/// is missing.
	/// </summary>
	public UIBaseInfoLoader Get_AdventIconTexture(int i32CharKind)
	{
		DEMIGOD_ADVENT_ICON_DATA EquipItemData = m_lstDemigodAdventIconData.Find(
			delegate(DEMIGOD_ADVENT_ICON_DATA Lhs)
			{
				return ( Lhs.i32CharKind == i32CharKind );
			}
		);

		if( EquipItemData == null )
		{
			return null;
		}

		BATTLESKILL_ICON data = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIcon(EquipItemData.i32IconUnique);
		if( data == null )
		{
			return null;
		}

		int index = data.m_nSkillIconIndex;
		string strSkillIconFile = data.m_strSkillIconFile;
		
		UIBaseInfoLoader loader = new UIBaseInfoLoader();
		loader.Tile = SpriteTile.SPRITE_TILE_MODE._1X1;
		loader.Material = NrTSingleton<UIDataManager>.Instance.GetString(NrTSingleton<UIDataManager>.Instance.FilePath, "Material/BattleSkill_Icon/", strSkillIconFile + NrTSingleton<UIDataManager>.Instance.AddFilePath);

		// The atlas is read as 20 columns with a 51-pixel pitch and 50-pixel cells. For example,
		// index 45 gives column 5 and row 2, so Ux is 255, Uy is 102 and the rect is
		// 255,102,50,50.
		float Ux	= (index % 20) * 51;
		float Uy	= (index / 20) * 51;
		float Usize = 50;

		loader.UVs = new Rect(Ux, Uy, Usize, Usize);

		return loader;
	}

	/// <summary>
	/// The icon comes from the soldier's linked demigod knight, and the knight's char kind, not the
	/// soldier's, picks it. Returns null when the link id is 0 or the knight is missing from the
	/// local character info.
	/// </summary>
	public UIBaseInfoLoader Get_NatureUpdateIconTexture(NkSoldierInfo SoldierInfo)
	{
		if( SoldierInfo == null )
		{
			return null;
		}

		Int64 i64KnightSolID = SoldierInfo.GetDemigodKnight_KnightSolID();
		if( i64KnightSolID == 0 )
		{
			return null;
		}

		NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( MyCharInfo == null )
		{
			return null;
		}

		NkSoldierInfo kKnightSolInfo = MyCharInfo.Get_DemigodKnights(i64KnightSolID);
		if( kKnightSolInfo == null )
		{
			return null;
		}

		return Get_NatureUpdateIconTexture(kKnightSolInfo.GetCharKind());
	}

	/// <summary>
	/// Returns the UI image registered under the row's strNatureUpdateIcon name, or null when no
	/// icon row has that char kind.
	/// </summary>
	public UIBaseInfoLoader Get_NatureUpdateIconTexture(int i32CharKind)
	{
		DEMIGOD_ADVENT_ICON_DATA EquipItemData = m_lstDemigodAdventIconData.Find(
			delegate(DEMIGOD_ADVENT_ICON_DATA Lhs)
			{
				return ( Lhs.i32CharKind == i32CharKind );
			}
			);
		
		if( EquipItemData == null )
		{
			return null;
		}
		
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(EquipItemData.strNatureUpdateIcon);
	}

}
