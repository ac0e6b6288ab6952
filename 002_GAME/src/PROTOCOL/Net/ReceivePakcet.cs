using System;

namespace PROTOCOL
{
	public static class ReceivePakcet
	{
		/// <summary>
		/// Reads a record of the given type at index; readSize gets the bytes it took.
		/// </summary>
		public static object DeserializePacket(byte[] btBuffer, int index, ref int readSize, Type type)
		{
			int offset = index;
			object kPacket = PacketSerializer.Deserialize(type, btBuffer, ref offset);
			readSize = offset - index;
			return kPacket;
		}
	}
}
