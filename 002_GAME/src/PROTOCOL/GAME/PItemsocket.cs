/*
 * Declares request and reply pairs for putting a jewel into an item socket, taking it out and
 * unlocking a socket. Each pair identifies the item by i64ItemID and i64SolID, together with
 * i8EquipType and i8SolItemPos. The equip and unequip replies return the socket index and socket
 * value that changed. These are classes, so instances are references and each new instance starts
 * with every field at zero.
 */
namespace PROTOCOL.GAME
{
	public class GS_ITEMSOCKET_EQUIP_ACK
	{
		public int i32Result;
		public long i64ItemID;
		public long i64SolID;
		public int i32SocketValue;
		public byte i8SocketIndex;
		public byte i8EquipType;
		public byte i8SolItemPos;
	}

	public class GS_ITEMSOCKET_EQUIP_REQ
	{
		public long i32JewelryItemID;
		public long i64ItemID;
		public long i64SolID;
		public byte i8EquipType;
		public byte i8SolItemPos;
	}

	public class GS_ITEMSOCKET_UNEQUIP_ACK
	{
		public int i32Result;
		public long i64ItemID;
		public long i64SolID;
		public int i32SocketValue;
		public byte i8SocketIndex;
		public byte i8EquipType;
		public byte i8SolItemPos;
	}

	public class GS_ITEMSOCKET_UNEQUIP_REQ
	{
		public long i64ItemID;
		public long i64SolID;
		public int i32JewelryUnique;
		public byte i8EquipType;
		public byte i8SocketIndex;
		public byte i8SolItemPos;
	}

	public class GS_ITEMSOCKET_UNLOCK_ACK
	{
		public int i32Result;
		public long i64ItemID;
		public long i64SolID;
		public byte i8EquipType;
		public byte i8SolItemPos;
	}

	public class GS_ITEMSOCKET_UNLOCK_REQ
	{
		public long i64ItemID;
		public long i64SolID;
		public byte i8EquipType;
		public byte i8SolItemPos;
	}
}
