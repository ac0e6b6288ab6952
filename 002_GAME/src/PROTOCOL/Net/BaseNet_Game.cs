namespace PROTOCOL
{
	/// <summary>
	/// The connection to the world/game server; its packets go to NrReceiveGame.Receive_GamePacket.
	/// </summary>
	public class BaseNet_Game : BaseNet
	{
		private static BaseNet_Game s_kInstance = null;

		public static BaseNet_Game GetInstance()
		{
			if (s_kInstance == null)
			{
				s_kInstance = new BaseNet_Game();
			}
			return s_kInstance;
		}

		public bool ConnectGameServer(string ip, int port)
		{
			return Connect(ip, port);
		}
	}
}
