/*
 * Defines the reply to a normal-event reward request, whose request carries no fields; the reply
 * holds two parallel five-slot item arrays.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class GS_NORMALEVENTREWARD_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] i32RewardItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] i32RewardItemUnique;

		/// <summary>
		/// Sizes both arrays to their SizeConst of 5 so their lengths match the marshaled layout.
		/// </summary>
		public GS_NORMALEVENTREWARD_ACK()
		{
			i32RewardItemNum = new int[5];
			i32RewardItemUnique = new int[5];
		}
	}

	public struct GS_NORMALEVENTREWARD_REQ
	{
	}
}
