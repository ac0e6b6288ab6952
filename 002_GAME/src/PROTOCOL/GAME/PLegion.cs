/*
 * Declares legion messages for setting a comment of up to 129 chars and for placing an item into a
 * military slot. The slot request names the previous item and count beside the item to use. The
 * reply returns the item count, item unique and slot number.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_LEGION_COMMENT_SET_REQ
	{
		public short i16DataID;
		public long i64LegionID;
		public byte i8LegionMode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szComment;

		public GS_LEGION_COMMENT_SET_REQ()
		{
			szComment = new char[129];
		}
	}

	public struct GS_LEGION_MILITARY_ITEM_SET_ACK
	{
		public int i32Result;
		public long i64LegionID;
		public int i32ItemNum;
		public int i32ItemUnique;
		public int i32SlotNum;
		public byte uiMilitaryUnique;
	}

	public struct GS_LEGION_MILITARY_ITEM_SET_REQ
	{
		public long i64LegionID;
		public int i32PrevItemNum;
		public int i32PrevItemUnique;
		public int i32SlotItemNum;
		public int i32SlotNum;
		public int i32UseItemUnique;
		public byte uiMilitaryUnique;
	}
}
