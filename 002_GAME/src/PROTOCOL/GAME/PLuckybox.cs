/*
 * Declares lucky box messages. The entry request names the entering and opening persons along with
 * the entrant's 21-char name. The result carries the opener and winner names, and the notices
 * carry either a result code or the opener's ID.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_LUCKYBOX_ENTER_REQ
	{
		public long i64EnterPersonID;
		public long i64OpenPersonID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szEnterCharName;

		public GS_LUCKYBOX_ENTER_REQ()
		{
			szEnterCharName = new char[21];
		}
	}

	public struct GS_LUCKYBOX_NFY
	{
		public int i32Result;
	}

	public struct GS_LUCKYBOX_RESULT_NFY
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szOpenCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szWinCharName;
	}

	public struct GS_LUCKYBOX_SEND_NFY
	{
		public long i64OpenPersonID;
	}
}
