/*
 * Holds one monster war entry as three values that SetInfo stores and the matching getters read
 * back. InitInfo sets all three to zero so the same instance can be reused.
 */
using UnityEngine;
//====================================================================================
// <summary>
// 몬스터 전쟁 정보
// </summary>
//====================================================================================

public class cMonsterWarInfo
{
    private long m_i64ContentID;
    private short m_i16ContentDataID;
    private byte m_i8MoveTime;

    public cMonsterWarInfo() { }

    public void InitInfo()
    {
        m_i64ContentID = 0;
        m_i16ContentDataID = 0;
        m_i8MoveTime = 0;
    }

    public void SetInfo(long i64ContentID, short i16ContentDataID, byte i8MoveTime)
    {
        m_i64ContentID = i64ContentID;
        m_i16ContentDataID = i16ContentDataID;
        m_i8MoveTime = i8MoveTime;
    }

    public long GetContentID() { return m_i64ContentID; }
    /// <summary>
    /// Returns the content data ID field itself, not a separate data object.
    /// </summary>
    public short GetContentData() { return m_i16ContentDataID; }
    public byte GetMoveTime() { return m_i8MoveTime; }
}
