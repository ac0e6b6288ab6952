/*
 * Holds two notify messages: a code with two integer parameters, and a reply carrying a fixed
 * 33-char notify text.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_NOTIFY_NFY
	{
		public ushort nNotifyCode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] nPara;
	}

	public struct GS_NOTIFY_TEXT_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strNotify;
	}
}
