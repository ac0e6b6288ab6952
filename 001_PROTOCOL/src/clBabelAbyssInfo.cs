/*
 * Keeps a Babel Abyss floor, room index and restricted weapon group together with an
 * auto-placement error flag. SetBabelAbyssInfo fills only the three position values, and
 * SetBatchError sets the flag on its own. BatchInit resets all four to zero and false.
 */
using UnityEngine;

//====================================================================================
// <summary>
// 바벨 어비스
// </summary>
//====================================================================================
public class clBabelAbyssInfo
{
    private short m_i16Floor = 0;                          // 바벨탑 층수 
    private int m_i32RoomIndex = 0;                        // 바벨탑 방번호
    private int m_i32LimitWeaponType = 0;                  // 출전 제한 무기군

    private bool m_bBatchError = false;                    // 자동배치 에러체크

    public clBabelAbyssInfo() { }

    public void BatchInit()
    {
        m_i16Floor = 0;
        m_i32RoomIndex = 0;
        m_i32LimitWeaponType = 0;

        m_bBatchError = false;
    }

    /// <summary>
    /// Leaves the batch error flag untouched, so an earlier error stays set until BatchInit or
    /// SetBatchError clears it.
    /// </summary>
    public void SetBabelAbyssInfo(short i16Floor, int i32RoomIndex, int i32LimitWeaponType)
    {
        m_i16Floor = i16Floor;
        m_i32RoomIndex = i32RoomIndex;
        m_i32LimitWeaponType = i32LimitWeaponType;
    }

    public void SetBatchError(bool bBatchError)
    {
        m_bBatchError = bBatchError;
    }

    public short GetFloor()             { return m_i16Floor; }
    public int GetRoomIndex()           { return m_i32RoomIndex; }
    public int GetLimitWeaponType()     { return m_i32LimitWeaponType; }
    public bool GetBatchError()         { return m_bBatchError; }
}
