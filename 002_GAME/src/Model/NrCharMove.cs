using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its character along a path of points. There is no walking over frames here: a move puts
/// the character on its destination at once, and a sit-down waiting for the end of the move
/// happens then.
/// </summary>
public class NrCharMove
{
	private NrCharBase m_kOwner;
	public List<Vector3> m_NavPath = new List<Vector3>();
	private Vector3 m_vTargetPos = Vector3.zero;
	private bool m_bSitDownReserved;

	public NrCharMove(NrCharBase kOwner)
	{
		m_kOwner = kOwner;
	}

	public void AddPath(Vector3 vPos)
	{
		m_NavPath.Add(vPos);
	}

	public void ClearPath()
	{
		m_NavPath.Clear();
	}

	public void ShowPath(bool bShow)
	{
	}

	/// <summary>
	/// Walks the stored path point by point; the character ends on the last point.
	/// </summary>
	public void ProcessCharMove(bool bForce)
	{
		if (m_NavPath.Count == 0)
			return;
		List<Vector3> kPath = new List<Vector3>(m_NavPath);
		m_NavPath.Clear();
		for (int i = 0; i < kPath.Count; i++)
			MoveTo(kPath[i]);
	}

	public void MoveTo(Vector3 vPos)
	{
		m_vTargetPos = vPos;
		m_kOwner.SetPosition(vPos);
		m_vTargetPos = Vector3.zero;
		if (m_bSitDownReserved)
		{
			m_bSitDownReserved = false;
			m_kOwner.SitDown(true, PosToLookAt(m_kOwner));
		}
	}

	private static GAME.POS3D PosToLookAt(NrCharBase kChar)
	{
		Vector3 vPos = kChar.GetPersonInfo().GetCharPos() + kChar.GetPersonInfo().GetDirection();
		GAME.POS3D kPos = new GAME.POS3D();
		kPos.x = vPos.x;
		kPos.y = vPos.y;
		kPos.z = vPos.z;
		return kPos;
	}

	public void MoveStop(bool bClearPath, bool bSendServer)
	{
		m_vTargetPos = Vector3.zero;
		if (bClearPath)
			m_NavPath.Clear();
	}

	public bool IsMoving()
	{
		return m_vTargetPos != Vector3.zero || m_NavPath.Count > 0;
	}

	public Vector3 GetTargetPos()
	{
		return m_vTargetPos;
	}

	public void SetSitDownReserved(bool bReserved)
	{
		m_bSitDownReserved = bReserved;
	}

	public void ClearReservedMoveTarget()
	{
		m_bSitDownReserved = false;
		m_NavPath.Clear();
	}

	/// <summary>
	/// The first point towards (x, y) on the map; the map's ground is flat here, so it is the
	/// destination itself.
	/// </summary>
	public Vector3 FindFirstPath(int nMapIndex, short x, short y, bool bAddPath)
	{
		Vector3 vPos = new Vector3(x, 0f, y);
		if (bAddPath)
			m_NavPath.Add(vPos);
		return vPos;
	}

	public void AutoMoveTo(int nMapIndex, short x, short y, bool bShowPath)
	{
		MoveTo(FindFirstPath(nMapIndex, x, y, false));
	}
}
