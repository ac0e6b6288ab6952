/// <summary>
/// Holds the settings of one adventure battle room: the battle type, force-close, speed-battle and
/// friend-battle flags, a quest id, a battle count and a difficulty.
/// </summary>
public class ADVENTURE_ROOM_INFO
{
    public eADVENTURE_BATTLE_TYPE   eBattleType;
	public bool						bIsForceClose;
	public bool						bIsSpeedBattle;
	public bool						bIsFriendBattle;

	public int						i32QuestUnique;
	public int						i32BattleCount;
	public byte						ui8Difficulty;

	public ADVENTURE_ROOM_INFO()
	{
        eBattleType       = 0;
		bIsForceClose     = false;
        bIsSpeedBattle    = false;
        bIsFriendBattle   = false;
        i32QuestUnique    = 0 ;
        i32BattleCount    = 0;
		ui8Difficulty = 0;
    }

    /// <summary>
    /// Copies every field from _RoomInfo into this instance, which must not be null; all fields are
    /// value types, so later changes to _RoomInfo do not reach this copy.
    /// </summary>
    public void Set(ADVENTURE_ROOM_INFO _RoomInfo)
    {
		eBattleType			= _RoomInfo.eBattleType;
		bIsForceClose		= _RoomInfo.bIsForceClose;
		bIsSpeedBattle		= _RoomInfo.bIsSpeedBattle;
		bIsFriendBattle		= _RoomInfo.bIsFriendBattle;
		i32QuestUnique		= _RoomInfo.i32QuestUnique;
		i32BattleCount		= _RoomInfo.i32BattleCount;
		i32BattleCount		= _RoomInfo.i32BattleCount;
		ui8Difficulty		= _RoomInfo.ui8Difficulty;
    }
}
