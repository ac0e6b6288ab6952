/*
 * Default INrCharInfo used when there is no real character. The string getters return a fixed
 * placeholder text, the id is -1, and the character getters return null.
 */
using UnityEngine;

public class NrCharInfoDefault : INrCharInfo
{
    static readonly string s_nullDesc = "Null character information Object";

    public string GetCharName()
    {
        return s_nullDesc;
    }

    public string GetTerrainMaterial()
    {
        return s_nullDesc;
    }

    public int Get_Char_ID()
    {
        return -1;
    }

    public NrCharBase GetChar()
    {
        return null;
    }

    public NkBattleChar GetBattleChar()
    {
        return null;
    }

    public string GetWeapon()
    {
        return s_nullDesc;
    }
}
