/// <summary>
/// Holds an end-turn mark and an ally mark, which default to -1 and NONE.
/// </summary>
public class GridBackupData
{
	public int i32MarkEndTurn = -1;

	public eBATTLE_ALLY eMarkAlly = eBATTLE_ALLY.NONE;
}
