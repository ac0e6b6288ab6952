/*
 * Keeps the knights tables in memory: slot rows keyed by slot index, unity rows grouped by main
 * character kind, base rows grouped by season plus a combined TOTAL list, and per-level grade
 * values in a flat list. Each Clear_ method empties one collection and each Add_ method appends
 * one parsed row, skipping null rows. The query methods read those collections directly. Unity
 * lookups by position only reach the first three rows stored for a main character kind. The text
 * helpers map slot effect types to interface text keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class NrTableCharKnightsDataManager : NrTSingleton<NrTableCharKnightsDataManager>
{


	/// <summary>
	/// Keyed by m_i8SlotIndex; when two rows share an index, the first one added is kept.
	/// </summary>
	Dictionary<int, KNIGHT_SLOT_DATA>		m_dicKnightsSlotData = new Dictionary<int, KNIGHT_SLOT_DATA>();		//데이터 테이블 : NkCharKnightSlot
	/// <summary>
	/// Each list keeps rows in the order they were added, and the positional getters (0 to 2)
	/// depend on that order.
	/// </summary>
	Dictionary<int, List<KNIGHT_UNITY_DATA>>	m_dicKnightsUnityData = new Dictionary<int, List<KNIGHT_UNITY_DATA>>();	//데이터 테이블 : NkCharKnights
	/// <summary>
	/// Every accepted row goes into its own season's list and also into the list under
	/// eSEASON_LIST.TOTAL.
	/// </summary>
	Dictionary<byte, List<KNIGHT_BASE_DATA>> m_dicKnightsBaseData = new Dictionary<byte, List<KNIGHT_BASE_DATA>>(); //데이터 테이블 : NkCharKnightsBase
	/// <summary>
	/// Kept in the order added; GetKnightsPerData returns the first row whose level reaches the
	/// query, so rows are read as if sorted by ascending level.
	/// </summary>
	List<KNIGHT_PER_DATA>			m_lKnightsPerData = new List<KNIGHT_PER_DATA>(); //데이터 테이블 : NkCharKnightsPer

	NrTableCharKnightsDataManager()
	{
		Init();
	}
		/// <summary>
		/// Called once by the constructor to start with all four collections empty.
		/// </summary>
		void						Init(){ m_dicKnightsSlotData.Clear(); m_dicKnightsUnityData.Clear(); m_dicKnightsBaseData.Clear(); m_lKnightsPerData.Clear(); }
	public 	void						Clear_KnightsSlotValue(){ m_dicKnightsSlotData.Clear(); }
	public 	void						Clear_KnightsUnityValue(){ m_dicKnightsUnityData.Clear(); }
	public 	void						Clear_KnightsBaseValue() { m_dicKnightsBaseData.Clear(); }
	public 	void						Clear_KnightsPerValue(){ m_lKnightsPerData.Clear(); }
	public 	void							Add_KnightsSlotValue(KNIGHT_SLOT_DATA _Data){

		if( _Data == null )return;
		// A repeated slot index is ignored rather than overwriting the stored row.
		if( m_dicKnightsSlotData.ContainsKey(_Data.m_i8SlotIndex) == false )
			m_dicKnightsSlotData.Add(_Data.m_i8SlotIndex, _Data);
	}
	public 	void							Add_KnightsUnityValue(KNIGHT_UNITY_DATA _Data){

		if( _Data == null )return;
		// The list for a main character kind is created on its first row and appended to
		// afterwards.
		if( m_dicKnightsUnityData.ContainsKey(_Data.m_i32MainCharKind) == true )
		{
			m_dicKnightsUnityData[_Data.m_i32MainCharKind].Add(_Data);
		}
		else
		{
			m_dicKnightsUnityData.Add(_Data.m_i32MainCharKind, new List<KNIGHT_UNITY_DATA>() );

			m_dicKnightsUnityData[_Data.m_i32MainCharKind].Add(_Data);
		}

	}

	public 	void							Add_KnightsBaseValue(KNIGHT_BASE_DATA _Data)
	{
		if( _Data == null )return;

		// 캐릭 타입 확인 용 : 현재 캐릭터의 코드로 캐릭터 코드 찾기
		int nCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode( _Data.m_strMainCharCode );
		// A row whose main character code does not resolve to a positive kind is dropped, so it
		// appears in neither its season list nor the TOTAL list.
		if( nCharKind <= 0 )
			return;

		if( m_dicKnightsBaseData.ContainsKey(_Data.m_i8Season) == true )
		{
			m_dicKnightsBaseData[_Data.m_i8Season].Add(_Data);
		}
		else
		{
			m_dicKnightsBaseData.Add(_Data.m_i8Season, new List<KNIGHT_BASE_DATA>() );
			m_dicKnightsBaseData[_Data.m_i8Season].Add(_Data);
		}


		// Appending here as well lets callers of Get_KnightBaseList read every season from one
		// list.
		if( m_dicKnightsBaseData.ContainsKey((byte)eSEASON_LIST.TOTAL) == true )
		{
			m_dicKnightsBaseData[(byte)eSEASON_LIST.TOTAL].Add(_Data);
		}
		else
		{
			m_dicKnightsBaseData.Add((byte)eSEASON_LIST.TOTAL, new List<KNIGHT_BASE_DATA>() );
			m_dicKnightsBaseData[(byte)eSEASON_LIST.TOTAL].Add(_Data);
		}
	}

	public		void				Add_KnightsPerValue(KNIGHT_PER_DATA _Data){
		if( _Data == null )return;
		m_lKnightsPerData.Add(_Data);
	}
	/// <summary>
	/// Returns the live dictionary, not a copy, so changes made by a caller change the table
	/// itself.
	/// </summary>
	public		Dictionary<byte, List<KNIGHT_BASE_DATA>>	Get_KnightBaseList(){ return m_dicKnightsBaseData; }

	public 		int								GetKnightsPerData(int SolGrade, short SolLevel)
	{
		// Only grades 5 to 13 are accepted, and they map to array indexes 0 to 8. For example,
		// grade 7 at level 30 returns m_i32SolGradeValue[2] from the first row with m_i16SolLevel
		// >= 30.
		if( 14 <= SolGrade || 5 > SolGrade  )
			return 0;

		int i, nIndex = SolGrade - 5;
		if( nIndex < 0 )
			return 0;

		for(i = 0 ; i < m_lKnightsPerData.Count ; ++i )// 낮은 레벨부터 체크 해서 찾아간다.
		{
			if( m_lKnightsPerData[i].m_i16SolLevel < SolLevel)
				continue;

			return m_lKnightsPerData[i].m_i32SolGradeValue[nIndex];
		}
		// Reached when the list is empty or the level is above every row.
		return 0;
	}

	public	GAME.eKNIGHTS_SLOT_GRADE	Get_KnightsSlotGrade(int nSlotIndex)
	{
		// Valid slot indexes are 0 to 4; an index outside that range, or one with no row, yields
		// _Non.
		if( nSlotIndex < 0 || nSlotIndex > 4 )
			return GAME.eKNIGHTS_SLOT_GRADE._Non;

		if( m_dicKnightsSlotData.ContainsKey(nSlotIndex) == false )
			return GAME.eKNIGHTS_SLOT_GRADE._Non;

		return (GAME.eKNIGHTS_SLOT_GRADE) m_dicKnightsSlotData[nSlotIndex].m_i8SlotGrade;
	}
	public		List<KNIGHT_UNITY_DATA>		Get_KnightUnityList( NkSoldierInfo pMainSolInfo, GAME.SOLDIER_KNIGHTS_INFO pInfo )
	{
		if( pMainSolInfo == null || pInfo == null)
			return null;

		// While transformed, the base character kind is used for the lookup when it can be
		// resolved; otherwise the current kind is used.
		int nViewMainSolKind = pMainSolInfo.GetCharKind();

		// 현재 변신 상태 이고 본께(실제) 정보 있으면.
		if( pMainSolInfo.GetBaseAndDemiGodSolInfo() != null && pMainSolInfo.GetBaseAndDemiGodSolInfo().IsChangeDemiGod() == true )
		{
			NrCharKindInfo pCharInfo = pMainSolInfo.GetBaseAndDemiGodSolInfo().GetBaseCharKindInfo();
			if( pCharInfo != null )
				nViewMainSolKind = pCharInfo.GetCharKind();
		}

		// Returns null when the kind has no unity rows, and an empty list when it has rows but
		// none of them match.
		if( m_dicKnightsUnityData.ContainsKey(nViewMainSolKind) == false )
			return null;

		int i, j;
		int nCorrCount = 0;
		bool bCheck = false;
		int nCharKind = 0;
		List<KNIGHT_UNITY_DATA>		resList = new List<KNIGHT_UNITY_DATA>();
		KNIGHT_UNITY_DATA pUnityData = null;

		for( i = 0 ; i < m_dicKnightsUnityData[nViewMainSolKind].Count ; ++i )
		{
			bCheck = false;
			pUnityData = m_dicKnightsUnityData[nViewMainSolKind][i];
			if( pUnityData == null )
				continue;

			// A unity matches only if every non-empty knight code among its four resolves to a
			// kind that CheckKnightInfoByCharKind accepts. The first failure breaks out of the
			// loop. A row whose four codes are all empty leaves bCheck false and is skipped.
			for(j = 0; j < 4 ; ++j )
			{
				if( string.IsNullOrEmpty(pUnityData.m_strKnightCharCode[j] ) == false )
				{
					nCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode( pUnityData.m_strKnightCharCode[j] );
					if( pMainSolInfo.CheckKnightInfoByCharKind( nCharKind ) == true )
					{
						bCheck = true;
					}
					else
					{
						bCheck = false;
						break;
					}
				}
			}

			if( bCheck == true )
			{
				// Only the first three matching rows are kept, in table order.
				if( nCorrCount < 3 ) // 0, 1, 2 :  up to 3 item
					resList.Add( pUnityData );

				nCorrCount++;
			}
		}

		return resList;
	}
	public		GAME.eKNIGHTS_SLOT_EFFECTTYPE	Get_SlotEffetTypeBySlotIndex(int nSlotIndex)
	{
		// Indexes with no slot row also fall through to _Non at the key check below.
		if( nSlotIndex < 0 )
			return GAME.eKNIGHTS_SLOT_EFFECTTYPE._Non;

		if( m_dicKnightsSlotData.ContainsKey(nSlotIndex) == false )
			return GAME.eKNIGHTS_SLOT_EFFECTTYPE._Non;

		return (GAME.eKNIGHTS_SLOT_EFFECTTYPE) m_dicKnightsSlotData[nSlotIndex].m_i8SlotEffectType;
	}

	public		KNIGHT_UNITY_DATA			Get_KnightsUnityData(int i32MainCharKind, int nIndex)
	{
		if( m_dicKnightsUnityData.ContainsKey(i32MainCharKind) == false )
			return null;

		// Only positions 0 to 2 can be read, which is the three-unity limit the callers loop over.
		if( nIndex < 0 || nIndex >= 3 )
			return null;

		if( m_dicKnightsUnityData[i32MainCharKind].Count <= nIndex )
			return null;

		return m_dicKnightsUnityData[i32MainCharKind][nIndex];

	}

	/// <summary>
	/// Returns true if any of the first three unity rows has an effect column j with a positive
	/// percent and the requested effect type, and strKnightCharCode appears anywhere among that
	/// row's four knight codes, not only at position j.
	/// </summary>
	public		bool			Is_KnightsUnityEffect(int i32MainCharKind, string strKnightCharCode, GAME.eKNIGHTS_SLOT_EFFECTTYPE eEffect)
	{
		if( m_dicKnightsUnityData.ContainsKey(i32MainCharKind) == false )
			return false;

		int i,j;
		KNIGHT_UNITY_DATA pUnityData = null;
		for(i = 0; i < 3 ; ++i )// 정예 3개의 유니티만 봄
		{
			pUnityData = Get_KnightsUnityData(i32MainCharKind, i);
			if( pUnityData == null)
				continue;

			for(j = 0 ; j < 4 ; ++j ) // 적용 정예 갯수.
			{
				if(pUnityData.m_i32IncreasePercent[j] <= 0 )
					continue;

				if( pUnityData.m_i8SlotEffectType[j] == (byte)eEffect )
				{
					for(int k = 0 ; k < 4 ; ++k ) // 현재 정예의 유니티 체크
					{
						if( string.Equals( pUnityData.m_strKnightCharCode[k], strKnightCharCode ) == true )
							return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Effect types without a case return an empty string.
	/// </summary>
	public 		string			Get_KnightsSlotEffectTextInterface(GAME.eKNIGHTS_SLOT_EFFECTTYPE eEffect)
	{
		switch(eEffect){
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.HP_UP:			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3092"); // 체력
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.RECOVER_HP_UP:	return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3093"); // 재생력
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.DEF_UP:			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3094");
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.ATK_UP:			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3916");
		}
		return string.Empty;
	}

	/// <summary>
	/// Uses a different set of text keys from Get_KnightsSlotEffectTextInterface; an index with no
	/// slot row resolves to _Non, and _Non yields an empty title.
	/// </summary>
	public 		string		Get_KnightsSlotEffectTitle(byte nSlotIndex)
	{
		GAME.eKNIGHTS_SLOT_EFFECTTYPE eEffect = Get_SlotEffetTypeBySlotIndex(nSlotIndex);

		string strTitle = string.Empty;
		switch(eEffect)
		{
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.HP_UP:
			{
				strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3895"); // Hp
			} break;
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.RECOVER_HP_UP:
			{
				strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3896"); // 재생력
			} break;
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.DEF_UP:
			{
				strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3894"); // 방어력
			} break;
		case GAME.eKNIGHTS_SLOT_EFFECTTYPE.ATK_UP:
			{
				strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3897"); // 공격력
			} break;
		}

		return strTitle;
	}

	public string[]			Get_KnightsUnityTitleTextKeyList(int i32MainCharKind,string strCharCode)
	{
		if( i32MainCharKind <= 0 )
			return null;

		if( string.IsNullOrEmpty(strCharCode) == true )
			return null;

		if( m_dicKnightsUnityData.ContainsKey(i32MainCharKind) == false )
			return null;

		// Always has length 3. Entry i holds the text key of unity row i when strCharCode is one
		// of its knight codes, and is empty otherwise.
		string[] strTempList = new string[3];
		KNIGHT_UNITY_DATA pUnityData = null;
		for(int i = 0; i < 3 ; ++i )// 정예 3개의 유니티만 봄
		{
			pUnityData = Get_KnightsUnityData(i32MainCharKind, i);
			if( pUnityData == null)
			{
				strTempList[i] = string.Empty;
				continue;
			}

			for(int j = 0 ; j < 4 ; ++j ) // 현재 정예의 유니티 체크
			{
				if( pUnityData.m_strKnightCharCode[j] == strCharCode )
				{
					strTempList[i] = pUnityData.m_strTextKey;
					break;
				}
			}

			// Makes sure no entry is left null when the code was not found in that row.
			if( string.IsNullOrEmpty(strTempList[i]) == true )
				strTempList[i] = string.Empty;
		}

		return strTempList;
	}

	/// <summary>
	/// Uses the same search as Get_KnightsUnityTitleTextKeyList, but stops at the first unity row
	/// containing the code.
	/// </summary>
	public bool Is_KnightsHaveUnity(int i32MainCharKind, string strCharCode)
	{
		if( i32MainCharKind <= 0 )
			return false;

		if( string.IsNullOrEmpty(strCharCode) == true )
			return false;

		if( m_dicKnightsUnityData.ContainsKey(i32MainCharKind) == false )
			return false;

		bool bResult = false;
		KNIGHT_UNITY_DATA pUnityData = null;
		for(int i = 0; i < 3 ; ++i )// 정예 3개의 유니티만 봄
		{
			pUnityData = Get_KnightsUnityData(i32MainCharKind, i);
			if( pUnityData == null)
				continue;

			for(int j = 0 ; j < 4 ; ++j ) // 현재 정예의 유니티 체크
			{
				if( pUnityData.m_strKnightCharCode[j] == strCharCode )
				{
					bResult = true;
					break;
				}
			}

			if( bResult == true )
				break;
		}

		return bResult;
	}

	public bool Is_MainSoldier(int i32MainCharKind)
	{
		// True as soon as any unity row has been added for this kind.
		return m_dicKnightsUnityData.ContainsKey(i32MainCharKind);
	}
}
