using System.Net.Sockets;
using PROTOCOL;
using PROTOCOL.BASE;

/// <summary>
/// A second client inside the game (load/bot testing): it logs in with its own account over its
/// own sockets, which are updated under its socket id, and keeps its own account data.
/// </summary>
public class DummyChar
{
	/// <summary>What the dummy keeps of its game character: the account data the login gives.</summary>
	public class DummyGameChar
	{
		public NrCharAccountInfo m_kCharAccountInfo = new NrCharAccountInfo();
	}

	/// <summary>
	/// The dummy's game-server connection. The dummy has no game handlers: packets it receives are
	/// passed over whole.
	/// </summary>
	private class DummyGameNet : BaseNet
	{
		private DummyChar m_kOwner;

		public DummyGameNet(DummyChar kOwner)
		{
			m_kOwner = kOwner;
		}

		public bool ConnectGameServer(string ip, int port)
		{
			return Connect(ip, port);
		}

		protected override void AddUpdateFunc()
		{
			NrTSingleton<NrUpdateProcessor>.Instance.AddUpdateDummyChar(NetUpdate, m_kOwner.m_iSocketID);
		}

		protected override void DellUpdateFunc()
		{
			NrTSingleton<NrUpdateProcessor>.Instance.DellUpdateDummyChar(NetUpdate, m_kOwner.m_iSocketID);
		}

		protected override void SetSendSocket(Socket socket)
		{
			m_kOwner.PACKET_SENDER.SetSocket(socket);
		}

		protected override int ReceiveBuffer(byte[] btBuffer, int index, int totalSize)
		{
			while (totalSize - index >= HEADER_SIZE)
			{
				int nHeaderSize = 0;
				PacketHeader header = (PacketHeader)ReceivePakcet.DeserializePacket(btBuffer, index, ref nHeaderSize, typeof(PacketHeader));
				if (header.size < 0 || index + nHeaderSize + header.size > totalSize)
					break;
				index += nHeaderSize + header.size;
			}
			return index;
		}
	}

	public DummyGameChar m_DummyGameChar = new DummyGameChar();

	private int m_iSocketID;
	private string m_strUserID;
	private string m_strUserPassword;
	private SendPacket m_kPacketSender = new SendPacket();
	private BaseNet_Login_DummyChar m_kLoginNet = new BaseNet_Login_DummyChar();
	private DummyGameNet m_kGameNet;

	public DummyChar(int iSocketID, string strUserID, string strUserPassword)
	{
		m_iSocketID = iSocketID;
		m_strUserID = strUserID;
		m_strUserPassword = strUserPassword;
		m_kLoginNet.SocketID = iSocketID;
		m_kLoginNet.DUMMY_CHAR = this;
		m_kGameNet = new DummyGameNet(this);
	}

	/// <summary>The dummy's own sender; its socket is whichever of its connections opened last.</summary>
	public SendPacket PACKET_SENDER
	{
		get { return m_kPacketSender; }
	}

	public string USER_ID
	{
		get { return m_strUserID; }
	}

	public string USER_PASSWORD
	{
		get { return m_strUserPassword; }
	}

	/// <summary>Starts the login: the server answers with the encrypt key, then the login runs on.</summary>
	public bool ConnectLoginServer(string ip, int port)
	{
		return m_kLoginNet.ConnectLoginServer(ip, port);
	}

	public void QuitLoginNetwork()
	{
		m_kLoginNet.Quit();
	}

	/// <summary>Connects to the world server the main client uses.</summary>
	public bool ConnectGameServer()
	{
		NrMainSystem kMainSystem = NrTSingleton<NrMainSystem>.Instance;
		return m_kGameNet.ConnectGameServer(kMainSystem.m_strWorldServerIP, kMainSystem.m_nWorldServerPort);
	}
}
