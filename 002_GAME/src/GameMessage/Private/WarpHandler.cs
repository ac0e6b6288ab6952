using UnityForms;

namespace GameMessage.Private
{
	/// <summary>The messages of a warp that the character asks for (the request itself is GS_WARP_REQ).</summary>
	public static class WarpHandler
	{
		/// <summary>
		/// The character is about to leave by the gate (0: the world gate): it stops where it is and
		/// a talk with an NPC of this map ends.
		/// </summary>
		public static void CharWarpRequest(int iGateIndex)
		{
			NrCharBase kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
			if (kMyChar != null)
			{
				kMyChar.m_kCharMove.MoveStop(true, false);
			}
			NpcTalkUI_DLG kTalk = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
			if (kTalk != null)
			{
				kTalk.Clear();
				kTalk.Close();
			}
		}
	}
}
