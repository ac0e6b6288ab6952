/*
 * Declares the invite reward reply and INVITE_PERSONINFO, a record about an invited person that
 * also owns a list of that person's friend entries.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_INVITE_REWARD_ACK
	{
		public int Result;
	}

	public class INVITE_PERSONINFO
	{
		public long Invite_PersonID;
		public int Invite_PersonFaceCharKind;
		public int Invite_PersonLevel;
		/// <summary>
		/// ByValTStr keeps room for the terminating null. At SizeConst 21 at most 20 characters
		/// survive marshaling, and the message field below keeps 128.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Invite_UserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
		public string Invite_User_InfoMsg;
		public eFRIEND_INVITETYPE eInvte_type;
		public List<INIVITEPERSON_FRIENDINFO> list_InvitePerson_FriendList;

		public INVITE_PERSONINFO()
		{
			list_InvitePerson_FriendList = new List<INIVITEPERSON_FRIENDINFO>();
		}
	}
}
