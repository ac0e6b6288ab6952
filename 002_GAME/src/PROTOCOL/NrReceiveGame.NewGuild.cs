/*
 * Each handler reads its records with GetPacket in the order the packet holds them: first a
 * header, then any sub records the header counts. The invite list fills the open invite dialog.
 * The invite and join-condition replies send a nonzero result to
 * NewGuildInventory.ShowErrorMessage and otherwise post a system message. The member log hands a
 * new list to NewGuildManager, then refreshes the give dialog if it is open.
 */
using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
	/// <summary>
	/// The guild's replies to the invite list, an invite, the join condition and the member list.
	/// </summary>
	partial class NrReceiveGame
	{
		public static void GS_NEWGUILD_INVITE_LIST_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_INVITE_LIST_ACK kAck = kDeserializePacket.GetPacket<GS_NEWGUILD_INVITE_LIST_ACK>();
			NewGuildInviteListDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GUILD_INVITE_DLG) as NewGuildInviteListDlg;
			// Each of the i16Count sub records is read on every pass, and the dialog only decides
			// whether it is kept; a count of 0 or less reads none.
			for (int i = 0; i < kAck.i16Count; i++)
			{
				GS_NEWGUILD_INVITE_LIST_ACK_SUB kSub = kDeserializePacket.GetPacket<GS_NEWGUILD_INVITE_LIST_ACK_SUB>();
				if (kDlg != null)
				{
					kDlg.AddData(kSub);
				}
			}
			// An empty reply keeps the page: SetNewList with nothing in reserve would ask again.
			if (kDlg != null && kAck.i16Count > 0)
			{
				kDlg.SetNewList();
			}
		}

		public static void GS_NEWGUILD_INVITE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_INVITE_ACK kAck = kDeserializePacket.GetPacket<GS_NEWGUILD_INVITE_ACK>();
			// Any nonzero result goes to ShowErrorMessage and returns before the system message.
			if (kAck.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(kAck.i32Result);
				return;
			}
			string strMessage = string.Empty;
			// ReplaceParam fills the charname parameter of the notify text with the invited name,
			// converted by TKString.NEWString, and writes the result into strMessage.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("302"), "charname", TKString.NEWString(kAck.strCharName));
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
		}

		public static void GS_NEWGUILD_JOINCONDITION_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_JOINCONDITION_SET_ACK kAck = kDeserializePacket.GetPacket<GS_NEWGUILD_JOINCONDITION_SET_ACK>();
			if (kAck.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(kAck.i32Result);
				return;
			}
			// The stored join condition changes only on success, taking the auto-join flag and the
			// power limit from the reply.
			NrTSingleton<NewGuildManager>.Instance.SetJoinCondition(kAck.bIsAutoJoin, kAck.i64JoinLimitPower);
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("92"), SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
		}

		public static void GS_NEWGUILD_MEMBER_LOG_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_MEMBER_LOG_ACK kAck = kDeserializePacket.GetPacket<GS_NEWGUILD_MEMBER_LOG_ACK>();
			// A fresh list is built each time, so SetMemberList gets i16Count members, or an empty
			// list when the count is 0 or less.
			List<NEWGUILD_MEMBER_INFO> kList = new List<NEWGUILD_MEMBER_INFO>();
			for (int i = 0; i < kAck.i16Count; i++)
			{
				kList.Add(kDeserializePacket.GetPacket<NEWGUILD_MEMBER_INFO>());
			}
			NrTSingleton<NewGuildManager>.Instance.SetMemberList(kList);
			// The give dialog is refreshed only when GetForm finds it.
			NewGuildInventoryGiveDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_INVENTORY_GIVE) as NewGuildInventoryGiveDlg;
			if (kDlg != null)
			{
				kDlg.SetGuildMemberList();
			}
		}
	}
}
