using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL.WORLD.ID;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using Xunit;

public class NetworkTests : IDisposable
{
	private readonly TcpListener m_kListener;
	private Socket m_kServer;

	public NetworkTests()
	{
		// Registered before any packet can arrive, so received packet types have handlers to
		// dispatch to.
		NrReceiveGame.RegisterReceivePacketFunction();
		// Port 0 lets the system pick a free port, which Connect reads back from LocalEndpoint.
		m_kListener = new TcpListener(IPAddress.Loopback, 0);
		m_kListener.Start();
	}

	public void Dispose()
	{
		// The client is a singleton, so its connection is quit after each test before the next
		// test connects again.
		BaseNet_Game.GetInstance().Quit();
		if (m_kServer != null)
		{
			m_kServer.Close();
		}
		m_kListener.Stop();
	}

	private void Connect()
	{
		Assert.True(BaseNet_Game.GetInstance().ConnectGameServer("127.0.0.1", ((IPEndPoint)m_kListener.LocalEndpoint).Port));
		m_kServer = m_kListener.AcceptSocket();
	}

	/// <summary>Runs the client's network frames until done() holds (false after about 3 s).</summary>
	private static bool Pump(Func<bool> done, int frames = 300)
	{
		// 300 frames with a 10 ms sleep each give the roughly 3 s limit, and the condition is
		// checked right after each update.
		for (int i = 0; i < frames; i++)
		{
			NrTSingleton<NrUpdateProcessor>.Instance.Update();
			if (done())
			{
				return true;
			}
			Thread.Sleep(10);
		}
		return false;
	}

	private static byte[] MoneyPacket(long i64Money)
	{
		GS_GMCOMMAND_CMONEY_NFY packet = new GS_GMCOMMAND_CMONEY_NFY();
		packet.i64NewMoney = i64Money;
		// A complete packet, header plus body; its handler sets the own character's money, which
		// MyMoney reads.
		return SendPacket.MakePacket((int)eGAME_PACKET_ID.GS_GMCOMMAND_CMONEY_NFY, packet);
	}

	private static byte[] PingPacket()
	{
		// A ping ack with no body; its handler takes m_nWorldServerPingCount to 0, which these
		// tests use as a sign that a later packet in the same stream was handled.
		return SendPacket.MakePacket((int)eWORLD_PACKET_ID.WS_USER_PINGCOUNT_ACK, null);
	}

	private static long MyMoney
	{
		get { return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money; }
	}

	private static byte[] Join(params byte[][] parts)
	{
		MemoryStream stream = new MemoryStream();
		foreach (byte[] part in parts)
		{
			stream.Write(part, 0, part.Length);
		}
		return stream.ToArray();
	}

	[Fact]
	public void PacketFromTheServerIsAppliedByItsHandler()
	{
		Connect();
		m_kServer.Send(MoneyPacket(5000));
		Assert.True(Pump(() => MyMoney == 5000));
	}

	[Fact]
	public void PartlyReceivedPacketWaitsForItsRest()
	{
		Connect();
		byte[] packet = MoneyPacket(1100);
		// Only the first 11 bytes are sent, so the money must stay unapplied over 20 frames (about
		// 0.2 s) until the rest arrives.
		m_kServer.Send(packet, 0, 11, SocketFlags.None);
		Assert.False(Pump(() => MyMoney == 1100, 20));
		m_kServer.Send(packet, 11, packet.Length - 11, SocketFlags.None);
		Assert.True(Pump(() => MyMoney == 1100));
	}

	[Fact]
	public void TwoPacketsInOneReadAreBothHandled()
	{
		Connect();
		// Starting the ping count at 3 makes its drop to 0 prove that the second packet of the
		// combined send was read.
		NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPingCount = 3;
		m_kServer.Send(Join(MoneyPacket(1200), PingPacket()));
		Assert.True(Pump(() => NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPingCount == 0));
		Assert.Equal(1200, MyMoney);
	}

	[Fact]
	public void HeaderSizeDecidesWhereTheNextPacketStarts()
	{
		Connect();
		NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPingCount = 3;
		// The body is 4 bytes longer than the struct its handler reads.
		byte[] longer = Join(MoneyPacket(1300), new byte[4]);
		// Rewrites the size field at offset 0 to the real body length (the packet's length minus
		// HEADER_SIZE), which now counts the 4 padding bytes; the ping is handled only if the
		// client skips to the next packet by this size and not by what the money handler read.
		BitConverter.GetBytes(longer.Length - SendPacket.HEADER_SIZE).CopyTo(longer, 0);
		m_kServer.Send(Join(longer, PingPacket()));
		Assert.True(Pump(() => NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPingCount == 0));
		Assert.Equal(1300, MyMoney);
	}

	/// <summary>Runs the program's frames (as the player host does) until done() holds.</summary>
	private static bool Frames(Func<bool> done)
	{
		// Polls the same way as Pump, but each step runs a whole 0.03 s program frame through
		// EngineHost rather than only the network update.
		for (int i = 0; i < 300; i++)
		{
			EngineHost.Frame(0.03f);
			if (done())
			{
				return true;
			}
			Thread.Sleep(10);
		}
		return false;
	}

	[Fact]
	public void PlayerLogsInThroughTheServerStandInAndEntersTheLobby()
	{
		string strDir = Path.Combine(Path.GetTempPath(), "NetworkTests");
		Directory.CreateDirectory(strDir);
		PlayerPrefs.FilePath = Path.Combine(strDir, "PlayerPrefs.txt");
		Application.persistentDataPath = strDir;
		StringWriter log = new StringWriter();
		GameServer.StandInServer server = new GameServer.StandInServer(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "login.txt")), "wait GS_LOAD_COMPLETED_REQ\nGS_GMCOMMAND_CMONEY_NFY i64NewMoney=1400", log);
		// The stand-in on free ports of its own (other runs on the machine may hold Network.txt's), given to the
		// client's settings.
		TcpListener kLogin = new TcpListener(IPAddress.Loopback, 0), kGame = new TcpListener(IPAddress.Loopback, 0);
		kLogin.Start();
		kGame.Start();
		Dictionary<string, string> kPorts = new Dictionary<string, string>();
		kPorts["LoginServerIP"] = kPorts["GameServerIP"] = "127.0.0.1";
		kPorts["LoginServerPort"] = ((IPEndPoint)kLogin.LocalEndpoint).Port.ToString();
		kPorts["GameServerPort"] = ((IPEndPoint)kGame.LocalEndpoint).Port.ToString();
		kLogin.Stop();
		kGame.Stop();
		NetworkSettings.Use("Network", kPorts);
		server.Start(NetworkSettings.LoginServerIP, NetworkSettings.LoginServerPort, NetworkSettings.GameServerIP, NetworkSettings.GameServerPort);
		StageSystem.Clear();
		GameObject goMain = new GameObject("NmMainFrameWork");
		goMain.AddComponent<NmMainFrameWork>();
		try
		{
			// On the phone the first start asks for the permission the device lacks: OK grants it.
			Assert.True(Frames(() =>
			{
				// Each frame clicks OK if it is there and then tries the start button; the check
				// holds once the start button was clicked.
				NrTSingleton<FormsManager>.Instance.ClickControl("BT_OK");
				return NrTSingleton<FormsManager>.Instance.ClickControl("Button_GameStart");
			}));
			Assert.True(Frames(() => StageSystem.CurrentStage is StageLogin));
			Assert.True(NrTSingleton<FormsManager>.Instance.ClickControl("Btn_Guest"));
			Assert.True(Frames(() => StageSystem.CurrentStage is StageLobby));
			Assert.True(Frames(() => NrTSingleton<FormsManager>.Instance.IsShow(G_ID.LOBBY_DLG)));
			Assert.True(Frames(() => MyMoney == 1400));
			lock (log)
			{
				Assert.Contains("RECV GS_AUTH_SESSION_REQ", log.ToString());
			}
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(goMain);
			server.Stop();
			NetworkSettings.Use("Network", null);
		}
	}
}
