/*
 * Backup placement record holding a SolID, its battle position and a character kind, all as plain
 * public fields.
 */
using UnityEngine;

//====================================================================================
// <summary>
// 백업용 배치 정보
// </summary>
//====================================================================================
public class clTempBattlePos
{
    public long m_nSolID;
    public byte m_nBattlePos;

    public int m_nCharKind;
}
