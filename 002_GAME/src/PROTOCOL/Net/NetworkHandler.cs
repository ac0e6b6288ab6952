using PROTOCOL;
using PROTOCOL.GAME.ID;
using PROTOCOL.WORLD.ID;
using Teldetec.Framework.Stage;

namespace GameMessage.Private
{
	/// <summary>
	/// The login messages (MsgHandler names): connect to the world server from the settings, verify,
	/// log in, then join the game server with the chosen character.
	/// </summary>
	public static class NetworkHandler
	{
		private static long s_i64ConnectPersonID = 0;

		/// <summary>
		/// Connects to the world/game server named in Resources/Settings/Network.txt. The server then
		/// sends WS_ENCRYPTKEY_NFY, which goes on with Req_CLIENT_VERIFY_REQ.
		/// </summary>
		public static bool RequestLogin()
		{
			NrTSingleton<NrMainSystem>.Instance.m_strWorldServerIP = NetworkSettings.GameServerIP;
			NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPort = NetworkSettings.GameServerPort;
			return NrTSingleton<NrNetProcess>.Instance.RequestToGameServer(NetworkSettings.GameServerIP, NetworkSettings.GameServerPort);
		}

		public static void Req_CLIENT_VERIFY_REQ()
		{
			SendPacket.GetInstance().SendIDType((int)eWORLD_PACKET_ID.WS_CLIENT_VERIFY_REQ);
		}

		/// <summary>
		/// Logs in to the world server at ip:port, connecting first when the game connection is
		/// elsewhere (a world move); false when it can't be reached.
		/// </summary>
		public static bool RequestWorldLogin(string ip, int port)
		{
			if (!BaseNet_Game.GetInstance().IsConnectedTo(ip, port) && !BaseNet_Game.GetInstance().ConnectGameServer(ip, port))
			{
				return false;
			}
			SendPacket.GetInstance().SendIDType((int)eWORLD_PACKET_ID.WS_USER_LOGIN_REQ);
			return true;
		}

		public static void Req_CONNECT_GAMESERVER_REQ(long i64PersonID)
		{
			s_i64ConnectPersonID = i64PersonID;
			SendPacket.GetInstance().SendIDType((int)eWORLD_PACKET_ID.WS_CONNECT_GAMESERVER_REQ);
		}

		/// <summary>Asks the world server for a one-time key of the request type (SERVICE.eOTPRequestType); WS_OTPAUTH_ACK answers.</summary>
		public static void RequestOTPAuthKey(int iRequestType)
		{
			PROTOCOL.WORLD.WS_OTPAUTH_REQ sendPacket = new PROTOCOL.WORLD.WS_OTPAUTH_REQ();
			sendPacket.nOTPRequestType = iRequestType;
			SendPacket.GetInstance().SendObject((int)eWORLD_PACKET_ID.WS_OTPAUTH_REQ, sendPacket);
		}

		/// <summary>
		/// The world server let the character in: the game server session is opened for it, as
		/// WS_USER_LOGIN_ACK does for a known character.
		/// </summary>
		public static void Rcv_WS_CONNECT_GAMESERVER_ACK()
		{
			PROTOCOL.GAME.GS_AUTH_SESSION_REQ sendPacket = new PROTOCOL.GAME.GS_AUTH_SESSION_REQ();
			sendPacket.UID = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID;
			sendPacket.SessionKey = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_siAuthSessionKey;
			sendPacket.PersonID = s_i64ConnectPersonID;
			sendPacket.nMode = (int)NkClientLogic.GOTO_MODE.EM_200_LOGIN_KR;
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_AUTH_SESSION_REQ, sendPacket);
		}

		/// <summary>
		/// The game server took the session (GS_AUTH_SESSION_ACK); the character data follows, and the
		/// lobby is entered.
		/// </summary>
		public static void Rcv_GoToPrepareGameStage()
		{
			FacadeHandler.MoveStage(Scene.Type.LOBBY);
		}
	}
}
