using System.Runtime.InteropServices;

/// <summary>
/// Server notice of a treasure box's reward choice: the box, the choice made and up to three
/// offered rewards (item unique and count).
/// </summary>
public class GS_TREASUREBOX_REWARD_DLG_NFY
{
	public short i16TreasureUnique;

	public int i32SelectNum;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public int[] i32ItemUnique = new int[3];

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public int[] i32ItemNum = new int[3];
}
