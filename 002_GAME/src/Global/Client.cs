using PROTOCOL;

namespace Global
{
	/// <summary>The world servers the login listed and the one this client is on.</summary>
	public class Client
	{
		private static Client s_kInstance;

		public static int m_MyWS;
		public static int m_MyCH;
		public static int m_MyOriginWS;
		public static int m_WorldServer_Count;
		public static WorldServer_INFO[] m_WorldServer_Infos;

		private Client()
		{
		}

		public static Client GetInstance()
		{
			if (s_kInstance == null)
			{
				s_kInstance = new Client();
			}
			return s_kInstance;
		}

		/// <summary>Address of the union (shared) world server; false when none is listed.</summary>
		public bool Get_UnionWorldServer_Info(ref char[] szIP, ref int nPort)
		{
			if (m_WorldServer_Infos != null)
			{
				foreach (WorldServer_INFO kInfo in m_WorldServer_Infos)
				{
					if (kInfo != null && kInfo.byIsUnionServer != 0)
					{
						return CopyAddress(kInfo, ref szIP, ref nPort);
					}
				}
			}
			return false;
		}

		/// <summary>Address of the world server with the id; false when none is listed.</summary>
		public bool Get_WorldServer_InfoFromID(int i32SVID, ref char[] szIP, ref int nPort)
		{
			if (m_WorldServer_Infos != null)
			{
				foreach (WorldServer_INFO kInfo in m_WorldServer_Infos)
				{
					if (kInfo != null && kInfo.i32SVID == i32SVID)
					{
						return CopyAddress(kInfo, ref szIP, ref nPort);
					}
				}
			}
			return false;
		}

		private static bool CopyAddress(WorldServer_INFO kInfo, ref char[] szIP, ref int nPort)
		{
			System.Array.Clear(szIP, 0, szIP.Length);
			System.Array.Copy(kInfo.szIP, szIP, System.Math.Min(kInfo.szIP.Length, szIP.Length));
			nPort = kInfo.i32_Port;
			return true;
		}
	}
}
