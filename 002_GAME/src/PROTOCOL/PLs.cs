/*
 * Login-server records: the encrypt keys the server sends, the login request with platform and
 * store types, and its reply with a result, serial number and auth key.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	public struct LS_ENCRYPTKEY_NFY
	{
		public byte ui8Key1_send;
		public byte ui8Key2_send;
	}

	public struct LS_LOGIN_USER_ACK
	{
		public int Result;
		public int nSerialNumber;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szAuthKey;
	}

	public struct LS_LOGIN_USER_REQ
	{
		public int nAuthPlatformType;
		public int nPlayerPlatformType;
		public int nStoreType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szEncAccountID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szPassword;

		/// <summary>
		/// Only new LS_LOGIN_USER_REQ() runs this constructor and sizes both arrays to their
		/// SizeConst; default(LS_LOGIN_USER_REQ) skips it and leaves them null.
		/// </summary>
		public LS_LOGIN_USER_REQ()
		{
			szEncAccountID = new char[65];
			szPassword = new char[33];
		}
	}
}
