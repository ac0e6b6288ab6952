/*
 * Bundles a character-creation record with a distance, a reserved move target and shape info.
 */
using UnityEngine;

public class NrReservedCharMakeInfo
{
    public float Distance;
    public GAME.NEW_MAKECHAR_INFO MakeCharInfo;
    public GAME.POS3D ReservedMoveTo = new GAME.POS3D();
    public GAME.CHAR_SHAPE_INFO kShapeInfo = new GAME.CHAR_SHAPE_INFO();
    /// <summary>
    /// Sets only the distance and the creation record; the move target and shape info keep their
    /// fresh default objects.
    /// </summary>
    public NrReservedCharMakeInfo(float distance, GAME.NEW_MAKECHAR_INFO makecharinfo)
    {
        Distance = distance;
        MakeCharInfo = makecharinfo;
    }
}
