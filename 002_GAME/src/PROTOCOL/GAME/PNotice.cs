/*
 * Holds notice messages: an icon notice with one type value, and a text notice with three
 * fixed-length char buffers.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_NOTICE_ICON_NFY
	{
		public int Type;
	}

	public struct GS_NOTICE_NFY
	{
		public byte byChatOnly;
		/// <summary>
		/// With no CharSet given, each char in these buffers marshals as one ANSI byte.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] Msg;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szForWardText;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szTextColor;
	}
}
