using System.Collections.Generic;
using UnityEngine;
using PROTOCOL.GAME;

/// <summary>Where an NPC stands: its map and position, under the position key of its kind.</summary>
public class NrNpcPos
{
	public string strPosKey = string.Empty;
	public int nCharKind;
	public int nMapIndex;
	public Vector3 kPos = Vector3.zero;
}

/// <summary>An NPC the client itself places on a map while a quest condition holds.</summary>
public class NrClientNpcInfo
{
	public string strCharCode = string.Empty;
	public int i32MapIndex;
	public float fFixPosX;
	public float fFixPosY;
	/// <summary>Quest condition from which the NPC is there.</summary>
	public int kStartCon;
	/// <summary>Quest condition from which the NPC is gone.</summary>
	public int kEndCon;
}

/// <summary>The client-placed NPCs of one map.</summary>
public class NrClientNpcPosList
{
	public List<NrClientNpcInfo> ClientNpcPosList = new List<NrClientNpcInfo>();
}

/// <summary>
/// NPC positions of the maps (filled from the NPC position table) and the areas of an instance
/// dungeon that are closed off for now.
/// </summary>
public class NrNpcPosManager
{
	private List<NrNpcPos> m_lstNpcPos = new List<NrNpcPos>();
	private List<GS_INDUN_EXCEPT_AREA_INFO> m_lstIndunExceptArea = new List<GS_INDUN_EXCEPT_AREA_INFO>();

	private NrNpcPosManager()
	{
	}

	/// <summary>The NPC's place on the map, found by position key, else by kind; null when it is not on that map.</summary>
	public NrNpcPos GetNpcPos(string strPosKey, int iCharKind, int iMapIndex)
	{
		NrNpcPos kByKind = null;
		foreach (NrNpcPos kNpcPos in m_lstNpcPos)
		{
			if (kNpcPos.nMapIndex != iMapIndex)
			{
				continue;
			}
			if (!string.IsNullOrEmpty(strPosKey) && kNpcPos.strPosKey == strPosKey)
			{
				return kNpcPos;
			}
			if (kByKind == null && kNpcPos.nCharKind == iCharKind)
			{
				kByKind = kNpcPos;
			}
		}
		return kByKind;
	}

	public void AddIndunExceptArea(GS_INDUN_EXCEPT_AREA_INFO kArea)
	{
		m_lstIndunExceptArea.Add(kArea);
	}

	/// <summary>The area is open again: the closed area with the same index is dropped.</summary>
	public void DelIndunExceptArea(GS_INDUN_EXCEPT_AREA_INFO kArea)
	{
		m_lstIndunExceptArea.RemoveAll(x => x.m_nAreaIndex == kArea.m_nAreaIndex);
	}
}
