/*
 * A friend entry with reward flags, face char, level and fixed-length name and intro buffers,
 * carrying its help soldier inline as FRIEND_HELPSOL_INFO.
 */
using System.Runtime.InteropServices;
using PROTOCOL.GAME;

namespace GAME
{
	public struct FRIEND_HELPSOL_INFO
	{
		public long i64HelpSolID;
		public int i32SolKind;
		public short iSolLevel;
		public byte bySolGrade;
		public int i32SolFightPower;
		public int i32SolFaceCostumeUnique;
		public byte bSolCostumeOn;
	}

	public class USER_FRIEND_INFO
	{
		public long nPersonID;
		public bool bIsGetReward;
		public bool bIsISendReward;
		public byte ui8UseFriendSolCount;
		public bool bIsFriendSendReward;
		public bool bUsedMySol;
		public int i32FaceCharKind;
		public long MyHelpSol;
		public bool bIsFriendGetReward;
		public short i16ColosseumGrade;
		public short i16Level;
		public int i32FaceCharCostumeUnique;
		public byte ui8UserPortrait;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szIntroMsg;
		public FRIEND_HELPSOL_INFO FriendHelpSolInfo;

		/// <summary>
		/// Keep these buffer lengths in step with the SizeConst values above, 21 and 129 chars.
		/// </summary>
		public USER_FRIEND_INFO()
		{
			szName = new char[21];
			szIntroMsg = new char[129];
		}
	}
}
