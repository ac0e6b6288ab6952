/*
 * Tournament join, lobby, match-list, player-state and start messages.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_TOURNAMENT_JOIN_ACK
	{
		public int nResult;
	}

	public struct GS_TOURNAMENT_LOBBY_INFO_NFY
	{
		public int nLobbyIndex;
		public int nPlayerUnique1;
		public int nPlayerUnique2;
		public int nSoldierCount;
		/// <summary>
		/// Neither name array is initialized, so a new notification writes 33 zero chars (66 bytes)
		/// for each one, and the body is 148 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szPlayer1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szPlayer2;
	}

	public struct GS_TOURNAMENT_LOBBY_SET_ACK
	{
	}

	public struct GS_TOURNAMENT_LOBBY_STEP_NFY
	{
		public int eLobbyStep;
		public int nActiveAlly;
	}

	public struct GS_TOURNAMENT_MATCHLIST_ACK
	{
		public bool bStart;
		public int i32Count;
	}

	public struct GS_TOURNAMENT_MATCHLIST_INFO
	{
	}

	public struct GS_TOURNAMENT_PLAYER_STATE_NFY
	{
		public int nPlayerState;
	}

	public struct GS_TOURNAMENT_START_ACK
	{
		public bool bStart;
	}
}
