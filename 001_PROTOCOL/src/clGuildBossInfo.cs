/*
 * Public fields holding a guild boss floor, current player and boss HP.
 */
using UnityEngine;

public class clGuildBossInfo
{
    public short m_i16Floor;
    public long m_i64CurPlayer;
    public long m_i64BossHP;
}
