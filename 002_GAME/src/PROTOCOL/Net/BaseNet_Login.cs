namespace PROTOCOL
{
	/// <summary>
	/// The connection to the login server.
	/// </summary>
	public class BaseNet_Login : BaseNet
	{
		private static BaseNet_Login s_kInstance = null;

		public static BaseNet_Login GetInstance()
		{
			if (s_kInstance == null)
			{
				s_kInstance = new BaseNet_Login();
			}
			return s_kInstance;
		}

		public bool ConnectLoginServer(string ip, int port)
		{
			return Connect(ip, port);
		}
	}
}
