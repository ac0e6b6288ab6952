/*
 * Holds which time dungeon to enter and at what level, as two bytes. Init zeroes both fields, and
 * Set copies both from another instance so one object can be reused.
 */
using UnityEngine;
using GAME;

//------------------------------------------------------------------
// 타임 던전 입장 정보
//------------------------------------------------------------------
public class TIMEDUNGEON_ENTERINFO
{
    public byte i8TimeDungeionUnique;       //타임던전 고유번호
    public byte i8TimeDungeionLevel;        //타임던전 레벨

    public TIMEDUNGEON_ENTERINFO()
    {

    }

    public void Init()
    {
        i8TimeDungeionUnique = 0;
        i8TimeDungeionLevel = 0;
    }

    public void Set(TIMEDUNGEON_ENTERINFO f_cData)
    {
        // f_cData must be non-null because it is read without a check.
        i8TimeDungeionUnique = f_cData.i8TimeDungeionUnique;
        i8TimeDungeionLevel = f_cData.i8TimeDungeionLevel;
    }
}
