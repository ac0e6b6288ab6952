/*
 * Tracks which main soldier and knight slot the player is editing and sends the server requests to
 * set, release or delete a knight in that slot. It also keeps a client-side cache of knight
 * soldier records and a list of limited character kinds. MainSolID and SlotIndex must be assigned
 * before any of the three slot requests, or those requests return without sending. The remaining
 * helpers answer rule questions (slot open, max level, max grade, candidate exists) from game
 * tables and the player's soldier list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using GAME;

public class NrKnightsManager : NrTSingleton<NrKnightsManager>
{
	/// <summary>
	/// Zero or less means no main soldier is selected; each slot request returns early in that
	/// state.
	/// </summary>
	private long				m_i64MainSolID = 0;
	/// <summary>
	/// -1 marks no slot selected; any non-negative value is cast to a byte when sent, so it is
	/// expected to fit 0..255.
	/// </summary>
	private int					m_nSlotIndex = -1;
	/// <summary>
	/// Knight soldier records keyed by their own soldier ID, filled by Set_KnightsSoldierInfo and
	/// emptied by Clear_KnightsSoldierList.
	/// </summary>
	private Dictionary<long, NkSoldierInfo> m_dicKnightSoldierInfo = new Dictionary<long, NkSoldierInfo>();
	/// <summary>
	/// Character kinds with no duplicates, because Add_SoldierLimitInfo skips kinds already
	/// present.
	/// </summary>
	private List<int>			m_lstSolLimitData = new List<int>();

	private NrKnightsManager()
	{
		Init();
	}

	public long MainSolID
	{
		get{ return m_i64MainSolID; }
		set{ m_i64MainSolID = value; }
	}

	public int SlotIndex
	{
		get{ return m_nSlotIndex; }
		set{ m_nSlotIndex = value; }
	}

	/// <summary>
	/// Resets the selection and the limit list but leaves the knight soldier cache as it is.
	/// </summary>
	public void Init()
	{
		m_i64MainSolID = 0;
		m_nSlotIndex = -1;
		m_lstSolLimitData.Clear ();
	}

	public void Request_KnightsSet(long i64KnightSolID)
	{
		if( i64KnightSolID <= 0 )
			return;

		if( m_i64MainSolID <= 0 )
			return;

		if( m_nSlotIndex < 0 )
			return;

		// A soldier cannot be set as a knight of itself.
		if( m_i64MainSolID == i64KnightSolID )
			return;

		// 이미 이 보병에 장착한 기사가 존재하는가
		NrPersonInfoUser pkPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)eCHAR_TYPE.ME);
		if( pkPersonInfoUser == null )
			return;

		// If the soldier is not found locally, the request is still sent; only a soldier found
		// with a friend person ID above zero blocks it.
		NkSoldierInfo pknkSoldierInfo = pkPersonInfoUser.GetSoldierInfoFromSolID( i64KnightSolID );
		if( pknkSoldierInfo != null )
		{
			if( 0 < pknkSoldierInfo.GetFriendPersonID() )
				return;
		}
		
		GS_SOLDIER_KNIGHTS_SET_REQ kSolSend = new GS_SOLDIER_KNIGHTS_SET_REQ();
		kSolSend.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		kSolSend.i64MainSolID = m_i64MainSolID;
		kSolSend.i8SlotIndex = (byte)m_nSlotIndex;
		kSolSend.i64KnightSolID = i64KnightSolID;
		PROTOCOL.SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_SET_REQ , kSolSend );
	}

	public void Request_KnightsRelease(long i64KnightSolID)
	{
		if( i64KnightSolID <= 0 )
			return;

		if( m_i64MainSolID <= 0 )
			return;

		if( m_nSlotIndex < 0 )
			return;

		int nCallNinePoisonItemIdx = COMMON_CONSTANT_Manager.GetInstance().GetValue( eCOMMON_CONSTANT.CALLNINEPOISON_RELEASEKNIGHTS_USE_ITEM_IDX );
		int nUseItemCnt = COMMON_CONSTANT_Manager.GetInstance().GetValue( eCOMMON_CONSTANT.CALLNINEPOISON_RELEASEKNIGHTS_USE_ITEM_CNT );
		// Negative means too few items, e.g. needing 2 with 1 owned gives -1 and shows the
		// shortage message. Only the first stack's count is read.
		int nOwnItemCnt = NkUserInventory.GetInstance().Get_First_ItemCnt( nCallNinePoisonItemIdx ) - nUseItemCnt;
		if( nOwnItemCnt < 0 )
		{// 소환장이 부족
			string ErrStr = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref ErrStr, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1007" ), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nCallNinePoisonItemIdx) );
			Main_UI_SystemMessage.ADDMessage ( ErrStr , SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE );
			
			return;
		}

		NrMyCharInfo TempMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( TempMyCharInfo == null )
			return;

		// The release is refused once the ready soldier count reaches 100.
		if( TempMyCharInfo.GetReadySolCount() >= 100 )
		{// 대기 보병이 꽉 찼습니다
			Main_UI_SystemMessage.ADDMessage ( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1008" ) , SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE );

			return;
		}

		GS_SOLDIER_KNIGHTS_RELEASE_REQ kSolSend = new GS_SOLDIER_KNIGHTS_RELEASE_REQ();
		kSolSend.i64PersonID = TempMyCharInfo.m_PersonID;
		kSolSend.i64MainSolID = m_i64MainSolID;
		kSolSend.i8SlotIndex = (byte)m_nSlotIndex;
		kSolSend.i64KnightSolID = i64KnightSolID;
		PROTOCOL.SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_RELEASE_REQ , kSolSend );
	}

	public void Request_KnightsDelete(long i64KnightSolID)
	{
		if( i64KnightSolID <= 0 )
			return;

		if( m_i64MainSolID <= 0 )
			return;

		if( m_nSlotIndex < 0 )
			return;

		NrMyCharInfo TempMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( TempMyCharInfo == null )
			return;

		GS_SOLDIER_KNIGHTS_DELETE_REQ kSolSend = new GS_SOLDIER_KNIGHTS_DELETE_REQ();
		kSolSend.i64PersonID = TempMyCharInfo.m_PersonID;
		kSolSend.i64MainSolID = m_i64MainSolID;
		kSolSend.i8SlotIndex = (byte)m_nSlotIndex;
		kSolSend.i64KnightSolID = i64KnightSolID;
		PROTOCOL.SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_DELETE_REQ , kSolSend );
	}

	public void Request_KnightSoldierInfo(long i64KnightSolID)
	{
		if( i64KnightSolID <= 0 )
			return;

		GS_SOLDIER_LOAD_GET_REQ kSolSend = new GS_SOLDIER_LOAD_GET_REQ();
		kSolSend.i64SolID = i64KnightSolID;
		PROTOCOL.SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_SOLDIER_LOAD_GET_REQ , kSolSend );
	}

	// 기사 보병 리스트 초기화
	public void Clear_KnightsSoldierList()
	{
		// The local cache is emptied before the server is asked to reinitialise, so lookups return
		// null until records arrive again.
		m_dicKnightSoldierInfo.Clear();

		GS_SOLDIER_KNIGHTS_SOLDIERINFO_INIT_REQ kSolSend = new GS_SOLDIER_KNIGHTS_SOLDIERINFO_INIT_REQ();
		PROTOCOL.SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_SOLDIERINFO_INIT_REQ, kSolSend );
	}

	public void Set_KnightsSoldierInfo(NkSoldierInfo pSolInfo)
	{
		if( pSolInfo == null )
			return;

		// Adds or replaces, so a record received twice for the same soldier ID keeps only the
		// latest.
		if( m_dicKnightSoldierInfo.ContainsKey(pSolInfo.GetSolID()) )
		{
			m_dicKnightSoldierInfo[pSolInfo.GetSolID()] = pSolInfo;
		}
		else
		{
			m_dicKnightSoldierInfo.Add(pSolInfo.GetSolID(), pSolInfo);
		}
	}

	public NkSoldierInfo Get_KnightsSoldierInfoFromSolID(long i64SolID)
	{
		if( false == m_dicKnightSoldierInfo.ContainsKey(i64SolID) )
			return null;

		return m_dicKnightSoldierInfo[i64SolID];
	}

	public NkSoldierInfo Get_knightSoldierInfoFromSlotIndex(byte i8SlotIndex)
	{
		// Linear scan; if several records share a position index, whichever the dictionary
		// enumerates first is returned.
		foreach( NkSoldierInfo info in m_dicKnightSoldierInfo.Values )
		{
			if( info.GetSolPosIndex() == i8SlotIndex )
				return info;
		}

		return null;
	}

	public void Remove_KnightsSoldierInfo(long i64SolID)
	{
		if( false == m_dicKnightSoldierInfo.ContainsKey(i64SolID) )
			return;

		m_dicKnightSoldierInfo.Remove(i64SolID);
	}

	public bool Is_OpenKnightsSlot(byte nMainSolGrade, byte nSlotIndex)
	{
		// Slot indexes above 4 are never open.
		if( nSlotIndex < 0 || nSlotIndex > 4 )
			return false;

		// 이 슬롯이 장착 가능한가
		bool						bOpen		=	false;
		eSOLGRADE					eOpenGrade	=	eSOLGRADE.SOLGRADE_KNIGHTS_TRAINEE_T2;
		eSOLGRADE					eNextGrade	=	eSOLGRADE.SOLGRADE_LEGENDARY;
		eSOLGRADE					eMainGrade	=	(eSOLGRADE)nMainSolGrade;
		// The slot's grade from the knights table picks the two thresholds; NONE closes the slot
		// outright.
		eKNIGHTS_SLOT_GRADE			Grant_Grade =	NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightsSlotGrade(nSlotIndex);
		if( Grant_Grade ==  eKNIGHTS_SLOT_GRADE.NONE )
			return false;
		
		switch(Grant_Grade)
		{
		case eKNIGHTS_SLOT_GRADE.NORMAL:
			eOpenGrade		= eSOLGRADE.SOLGRADE_KNIGHTS_TRAINEE_T2;
			eNextGrade		= eSOLGRADE.SOLGRADE_LEGENDARY;
			break;
		case eKNIGHTS_SLOT_GRADE.BOSS:
			eOpenGrade		= eSOLGRADE.SOLGRADE_KNIGHTS_VETERAN_T2;
			eNextGrade		= eSOLGRADE.SOLGRADE_ADVANCE_LEGENDARY;
			break;
		case eKNIGHTS_SLOT_GRADE.ELITE:
			eOpenGrade		= eSOLGRADE.SOLGRADE_KNIGHTS_ELITE_T2;
			eNextGrade		= eSOLGRADE.SOLGRADE_TOP_LEGENDARY;
			break;
		case eKNIGHTS_SLOT_GRADE.MASTER:
			eOpenGrade		= eSOLGRADE.SOLGRADE_KNIGHTS_MASTER_T2;
			eNextGrade		= eSOLGRADE.SOLGRADE_ULTIMATE_LEGENDARY;
			break;
		default:
			break;
		}


		// Compares by enum order. Example for a BOSS slot: a main grade from KNIGHTS_VETERAN_T2 up
		// to KNIGHTS_MASTER_T2 opens it, a lower knights grade does not, and any grade at or above
		// ADVANCE_LEGENDARY opens it too.
		if ((eMainGrade <= eSOLGRADE.SOLGRADE_KNIGHTS_MASTER_T2 && eMainGrade >= eOpenGrade) || eMainGrade >= eNextGrade)
			bOpen = true;

		return bOpen;
	}

	public float Get_KnightUnityIncreasePerByEffectType(long i64MainSolID, byte i8EffectType)
	{
		// Effect types at or below NONE, and non-positive IDs, yield zero without a lookup.
		if( i64MainSolID <= 0 || i8EffectType <= (byte)eKNIGHTS_BOOST_EFFECT.NONE )
			return 0;

		NrPersonInfoUser pkPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)eCHAR_TYPE.ME);
		if( pkPersonInfoUser == null )
			return 0.0f;

		float fValue = 0.0f;

		// Reads the soldier given by the i64MainSolID argument.
		NkSoldierInfo pkMainSold = pkPersonInfoUser.GetSoldierInfoFromSolID(i64MainSolID);
		if( pkMainSold != null )
		{
			// Stays 0 when the main soldier is not in the player's list.
			fValue = pkMainSold.GetKnightsUnityIncreasePer(i8EffectType);
		}

		return fValue;
	}

	public bool Is_MaxLevel(KNIGHTS_INFO pInfo)
	{
		short limitLevel = NrTSingleton<NrCharKindInfoManager>.Instance.GetGradeMaxLevel(pInfo.CharKind, pInfo.Grade);
		// The limit-break bonus is added only when IsLimitBreak returns false and a table row
		// exists for the knight's limit-break level.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitBreak())
		{
			SolLimitBreakData kTableData = NrTSingleton<TableSolLimitBreak>.Instance.GetInfoByIDX(pInfo.i8LimitBreakLevel);
			if (null != kTableData)
			{
				// Example: grade max level 60 and limit-break level 3 with a table row give a
				// limit of 63, so level 63 or higher counts as max.
				limitLevel += (short)pInfo.i8LimitBreakLevel;
			}
		}

		// max level
		return (limitLevel <= pInfo.Level);
	}

	/// <summary>
	/// A grade is final if the kind and grade have a legend type above zero, or if the grade has
	/// reached the kind's max grade.
	/// </summary>
	public bool Is_MaxGrade(int i32KnightCharKind, byte i8Grade)
	{
		// 전설등급인가
		if( 0 < NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendType(i32KnightCharKind, i8Grade ) )
			return true;
		
		// 진화불가 캐릭터 
		if( i8Grade < NrTSingleton<NrCharKindInfoManager>.Instance.GetMaxGrade(i32KnightCharKind) )
			return false;

		return true;
	}

	/// <summary>
	/// Looks for at least one soldier of this character kind that could serve as a knight, stopping
	/// at the first match.
	/// </summary>
	public bool Is_ExistSoldierKnightsSet(int i32KnightCharKind)
	{
		if( i32KnightCharKind <= 0 )
			return false;

		if( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null )
			return false;

		List<NkSoldierInfo> plistSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList();
		if( plistSoldierInfo == null )
			return false;

		long i64MainSolID = 0;
		NrMyCharInfo TempMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( TempMyCharInfo != null )
			i64MainSolID = TempMyCharInfo.GetCharSubData((eCHAR_SUBDATA)eCHAR_SUBDATA.S_MAIN_SOLJER);

		bool bExist = false;
		for( int i=0 ; i<plistSoldierInfo.Count ; ++i )
		{
			if( plistSoldierInfo[i].IsLeader() == true )
				continue;
			
			if( plistSoldierInfo[i].GetCharKind() != i32KnightCharKind )
				continue;
		
			if( 0 < i64MainSolID && i64MainSolID == plistSoldierInfo[i].GetSolID() )
				continue;
			
			// Soldiers below grade 5 are not candidates.
			if( plistSoldierInfo[i].GetGrade() < 5 )
				continue;
			
			// Soldiers already set as knights, holding a demigod knight, or flagged married are
			// all excluded.
			if( plistSoldierInfo[i].IsSetKnightInfo() == true )
				continue;
			
			if( plistSoldierInfo[i].CheckHaveDemigodKnight() == true )
				continue;
			
			if( plistSoldierInfo[i].IsAtbCommonFlag((long)eCOMMON_FLAG.MARRIED) == true )
				continue;
			
			bExist = true;
			break;
		}

		return bExist;
	}

	public void Clear_SoldierLimitInfo()
	{
		m_lstSolLimitData.Clear();
	}

	public void Add_SoldierLimitInfo(SOLGUIDE_DATA pData)
	{
		if( pData == null )
			return;

		// Keeps the list duplicate-free, so Is_SoldierLimit is a plain membership test.
		if( m_lstSolLimitData.Contains(pData.i32CharKind) == true )
			return;
		
		m_lstSolLimitData.Add( pData.i32CharKind );
	}

	public bool Is_SoldierLimit(int i32CharKind)
	{
		return m_lstSolLimitData.Contains( i32CharKind );
	}

	// 영웅보병인가
	public bool Is_MainSoldier(int i32CharKind)
	{
		return NrTSingleton<NrTableCharKnightsDataManager>.Instance.Is_MainSoldier( i32CharKind );
	}

	/// <summary>
	/// Returns the dictionary's live value view, so later Set, Remove or Clear calls show through
	/// it and changing the cache while enumerating it throws.
	/// </summary>
	public Dictionary<long,NkSoldierInfo>.ValueCollection GetKnightSoldierList()
	{
		return m_dicKnightSoldierInfo.Values;
	}
}
