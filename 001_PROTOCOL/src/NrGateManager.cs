/*
 * Stores the gates to other maps for each map index and looks up where on a map the gate to a
 * given next map sits.
 */
using System.Collections.Generic;
using UnityEngine;

public class GateData
{
	public int m_NextMapIdx = 0;
	public Vector2 m_vPos = Vector2.zero;

	public GateData()
	{
		m_NextMapIdx	= 0;
		m_vPos			= Vector2.zero;
	}

	public GateData(int nNextMapIdx, Vector2 vPos)
	{
		m_NextMapIdx	= nNextMapIdx;
		m_vPos			= vPos;
	}
}

public class NrGateManager
{
	private Dictionary<int, List<GateData>> m_dGateList = new Dictionary<int, List<GateData>>();

	public NrGateManager() {}


	public void Add(int MapIdx, List<GateData> _List)
	{
		if(!m_dGateList.ContainsKey(MapIdx))
		{
			m_dGateList.Add(MapIdx, new List<GateData>());
		}

		// This overload replaces a map's gates by clearing them before copying, while the
		// single-gate overload appends.
		m_dGateList[MapIdx].Clear();

		for(int i = 0; i < _List.Count; i++)
		{
			m_dGateList[MapIdx].Add(_List[i]);
		}
	}

	public void Add(int MapIdx, GateData _Gate)
	{
		if(!m_dGateList.ContainsKey(MapIdx))
		{
			m_dGateList.Add(MapIdx, new List<GateData>());
		}

		m_dGateList[MapIdx].Add(_Gate);
	}

	/// <summary>
	/// Returns the first gate matching NextMapIdx; an unknown map or no match gives Vector2.zero,
	/// which cannot be told apart from a gate at the origin.
	/// </summary>
	public Vector2 GetPos(int MapIdx, int NextMapIdx)
	{
		if(!m_dGateList.ContainsKey(MapIdx))
		{
			return Vector2.zero;
		}

		for(int i = 0; i < m_dGateList[MapIdx].Count; i++)
		{
			if(m_dGateList[MapIdx][i].m_NextMapIdx == NextMapIdx)
			{
				return m_dGateList[MapIdx][i].m_vPos;
			}
		}

		return Vector2.zero;
	}
}
