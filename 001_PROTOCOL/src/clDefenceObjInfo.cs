/*
 * Pairs an object ID with a SolID and a battle position as plain public fields for guild defence.
 */
using UnityEngine;

//====================================================================================
// <summary>
// 길드 방어전
// </summary>
//====================================================================================
public class clDefenceObjInfo
{
    public byte m_nObjID;
    public long m_nSolID;
    public byte m_nBattlePos;
}
