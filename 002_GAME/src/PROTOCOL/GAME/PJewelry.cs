/*
 * Declares jewelry skill reinforce messages. The request names the soldier, item, position, jewel
 * and socket. The restore request adds i32RestoreItem_Unique to that same selection. The reply
 * echoes the selection with its result and the money left.
 */
namespace PROTOCOL.GAME
{
	public class GS_JEWELRY_SKILLREINFORCE_ACK
	{
		public int i32ResultItem_Unique;
		public short i16Result;
		public long i64SelectSolID;
		public int i32SelectItem_ItemPos;
		public int i32SelectItem_PosType;
		public byte i8SelectItem_SocketIndex;
		public long i64LeftMoney;
	}

	public struct GS_JEWELRY_SKILLREINFORCE_REQ
	{
		public long i64SelectSolID;
		public int i32SelectItemUnique;
		public int i32SelectItem_ItemPos;
		public int i32SelectItem_JewelryUnique;
		public int i32SelectItem_PosType;
		public byte i8SelectItem_SocketIndex;
	}

	public struct GS_JEWELRY_SKILLREINFORCE_RESTORE_REQ
	{
		public long i64SelectSolID;
		public int i32RestoreItem_Unique;
		public int i32SelectItemUnique;
		public int i32SelectItem_ItemPos;
		public int i32SelectItem_JewelryUnique;
		public int i32SelectItem_PosType;
		public byte i8SelectItem_SocketIndex;
	}
}
