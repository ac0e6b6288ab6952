/*
 * Plain data holders: a castle with its ID, detail record and list of short link values, and a
 * battle-log entry with an index, a castle ID and an 11-char guild-name buffer.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;

public class KingsWarCastleInfo
{
    public short i16CastleID;
    public KINGSWAR_DETAIL_DATA DetailData;
    public List<short> listLInkData;

    public KingsWarCastleInfo()
    {
        i16CastleID = 0;
        DetailData = new KINGSWAR_DETAIL_DATA();
        listLInkData = new List<short>();
    }
}

public class KINGSWAR_BATTLE_LOG
{
    public int i32Index;
    public short i16CastleID;

    public char[] m_szGuildName = new char[11];

    public KINGSWAR_BATTLE_LOG()
    {
    }
}
