/*
 * Message layouts for checking and setting an account's platform id; each array is allocated at
 * its marshaled size (5 bytes, 65 chars), which ByValArray marshaling expects.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.WORLD
{
	public class WS_PLATFORMID_CHECK_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] SyncPlatForm;

		public WS_PLATFORMID_CHECK_ACK()
		{
			SyncPlatForm = new byte[5];
		}
	}

	public struct WS_PLATFORMID_CHECK_REQ
	{
	}

	public class WS_PLATFORMID_SET_ACK
	{
		public int Result;
	}

	public struct WS_PLATFORMID_SET_REQ
	{
		public byte m_nPlatformType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] m_szPlatformID;

		public WS_PLATFORMID_SET_REQ()
		{
			// Runs only through new WS_PLATFORMID_SET_REQ(); default(WS_PLATFORMID_SET_REQ) leaves
			// this array null.
			m_szPlatformID = new char[65];
		}
	}
}
