using System.Collections.Generic;


// 군단 공격팀 정보를 위한 클래스
// 같은 공간에 있다는 가정으로,
// 싱글톤이 아닌 NewLegion.cs 안에 클래스 변수로 넣어가지고 관리하는 방법도 있겠으나
// 나중에 다른 유저의 군단 공격팀을 볼 가능성이 있어서 싱글톤으로 처리함.
public class NewLegionUserInfo : NrTSingleton<NewLegionUserInfo>
{
    private Dictionary<long, List<NewLegionSolInfo>>	m_mapSol = new Dictionary<long, List<NewLegionSolInfo>>();		// 장군 아이디를 키로, 장군공격팀 리스트를 밸류로, 한 군단 공격팀에서 장군이 중복으로 등록되는 것을 방지하기 위해 맵으로 처리했음.

	private NewLegionUserInfo()
	{

	}

	public void Init()
	{
		m_mapSol.Clear();
	}

	public void AddInfo(NewLegionSolInfo info)
	{
		// A soldier may be listed under several units; only a repeat of the same soldier and
		// military ID pair is ignored.
		if( m_mapSol.ContainsKey(info.i64SolID) )
		{
			List<NewLegionSolInfo> pList = m_mapSol[info.i64SolID];

			foreach( NewLegionSolInfo solInfo in pList )
			{
				if( solInfo.i64MilitaryID == info.i64MilitaryID &&
					solInfo.i64SolID == info.i64SolID )
				{
					return;
				}
			}

			pList.Add(info);
		}
		else
		{
			List<NewLegionSolInfo> pList = new List<NewLegionSolInfo>();

			pList.Add(info);

			m_mapSol.Add(info.i64SolID, pList);
		}
	}

	public NewLegionSolInfo GetSolInfo(long solID)
	{
		if( m_mapSol.ContainsKey(solID) == false )
			return null;

		List<NewLegionSolInfo>	pInfoList = m_mapSol[solID];

		// Only the first assignment is returned, even when the soldier is in several units.
		if(pInfoList.Count <= 0)
			return null;

		return pInfoList[0];
	}

	public void DelInfo_ByMilitaryID(long i64MilitaryID)
	{
		// Emptied soldier keys are gathered here and removed after the loop, since removing from
		// the dictionary during the foreach would throw.
		List<long>	pDelSolIDList = new List<long>();

		foreach(List<NewLegionSolInfo> solInfoList in m_mapSol.Values)
		{
			long i64SolID = 0;

			for(int i = 0; i < solInfoList.Count; ++i)
			{
				if(solInfoList[i].i64MilitaryID == i64MilitaryID)
				{
					i64SolID = solInfoList[i].i64SolID;
					solInfoList.Remove(solInfoList[i]);
					// Removing shifts later entries down, so the index steps back to recheck the
					// same slot.
					--i;
				}
			}

			if(solInfoList.Count == 0)
			{
				pDelSolIDList.Add(i64SolID);
			}
		}

		// Del Solider ID
		for(int i = 0; i < pDelSolIDList.Count; ++i)
		{
			m_mapSol.Remove(pDelSolIDList[i]);
		}
	}

    public bool IsExistSolID(long i64SolID)
    {
        return m_mapSol.ContainsKey(i64SolID);
    }

	public bool IsLegionIDUse(byte i8ContentType, long i64LegionID)
	{
		foreach(List<NewLegionSolInfo> solInfoList in m_mapSol.Values)
		{
			for(int i = 0; i < solInfoList.Count; ++i)
			{
				if((int)solInfoList[i].eContentType == i8ContentType &&
					solInfoList[i].i64LegionID == i64LegionID)
				{
					return true;
				}
			}
		}

		return false;
	}
}
