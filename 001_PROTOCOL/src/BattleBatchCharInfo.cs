using System;
using UnityEngine;
using PROTOCOL.GAME;

public class BattleBatchCharInfo
{
	public GameObject	m_goChar;
	public Int64		m_SolID;

	// 생성
	public BattleBatchCharInfo()
	{
	}

	// 초기화
	public void Init()
	{
		// 캐릭터 애님 미리보기 오브젝트 삭제
		if (null != m_goChar)
		{
			// The preview object is destroyed before the reference is cleared so the scene doesn't
			// keep it.
			GameObject.Destroy(m_goChar);
			m_goChar = null;
		}

		// 캐릭터 정보 삭제
		m_SolID = 0;
		
		// 출격 캐릭터 표시 초기화명령 삭제
		if ( Battle.BATTLE.REQUEST_ORDER == eBATTLE_ORDER.BACKGOURND_BACTH_SET )
			Battle.BATTLE.REQUEST_ORDER = eBATTLE_ORDER.BACKGROUND_SET;
	}

	// 솔ID 설정
	public void SetSolID(Int64 i64SolID)
	{
		m_SolID = i64SolID;
	}

	// 솔ID 얻기
	public Int64 GetSolID()
	{
		return m_SolID;
	}

}
