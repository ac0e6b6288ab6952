// Stand-in for the login and game (world) servers: replies to the client's login requests as the
// rules say, then plays a script of packets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Rules text: "on TRIGGER" starts the replies to a request of that id name (or to LOGIN_CONNECT /
	/// GAME_CONNECT, a new connection on that port); the lines below it are packet lines (PacketText)
	/// and "run script". Script text: packet lines, "wait ID_NAME" (until the client has sent that
	/// request) and "sleep MS".
	/// </summary>
	public class StandInServer
	{
		private readonly Dictionary<string, List<string>> m_kRules = new Dictionary<string, List<string>>();
		private readonly List<string> m_kScript;
		private readonly List<TcpListener> m_kListeners = new List<TcpListener>();
		private readonly List<Socket> m_kClients = new List<Socket>();
		private readonly TextWriter m_kLog;

		public StandInServer(string strRules, string strScript, TextWriter kLog)
		{
			List<string> block = null;
			foreach (string line in ReadLines(strRules))
			{
				if (line.StartsWith("on "))
				{
					block = new List<string>();
					m_kRules[line.Substring(3).Trim()] = block;
				}
				else if (block != null)
				{
					block.Add(line);
				}
			}
			m_kScript = ReadLines(strScript);
			m_kLog = kLog;
		}

		public void Start(string loginIP, int loginPort, string gameIP, int gamePort)
		{
			Listen(loginIP, loginPort, "LOGIN_CONNECT");
			Listen(gameIP, gamePort, "GAME_CONNECT");
		}

		public void Stop()
		{
			lock (m_kListeners)
			{
				foreach (TcpListener listener in m_kListeners)
				{
					listener.Stop();
				}
				foreach (Socket client in m_kClients)
				{
					client.Close();
				}
			}
		}

		private void Listen(string ip, int port, string connectRule)
		{
			TcpListener listener = new TcpListener(IPAddress.Parse(ip), port);
			listener.Start();
			lock (m_kListeners)
			{
				m_kListeners.Add(listener);
			}
			Log("listening on " + ip + ":" + port);
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						Socket client = listener.AcceptSocket();
						lock (m_kListeners)
						{
							m_kClients.Add(client);
						}
						new Thread(() => new Session(this, client).Run(connectRule)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}) { IsBackground = true }.Start();
		}

		private void Log(string text)
		{
			lock (m_kLog)
			{
				m_kLog.WriteLine(text);
				m_kLog.Flush();
			}
		}

		private static List<string> ReadLines(string text)
		{
			List<string> lines = new List<string>();
			foreach (string raw in (text ?? string.Empty).Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length > 0 && !line.StartsWith("#"))
				{
					lines.Add(line);
				}
			}
			return lines;
		}

		private class Session
		{
			private readonly StandInServer m_kServer;
			private readonly Socket m_kSocket;
			private readonly List<string> m_kReceived = new List<string>();

			public Session(StandInServer kServer, Socket kSocket)
			{
				m_kServer = kServer;
				m_kSocket = kSocket;
			}

			public void Run(string connectRule)
			{
				try
				{
					Reply(connectRule);
					byte[] header = new byte[PROTOCOL.SendPacket.HEADER_SIZE];
					while (ReadFull(header))
					{
						int size = BitConverter.ToInt32(header, 0);
						int id = BitConverter.ToInt32(header, 4);
						byte[] body = new byte[size];
						if (!ReadFull(body))
						{
							break;
						}
						string name = PacketText.GetIdName(id);
						m_kServer.Log("RECV " + PacketText.Describe(id, body));
						lock (m_kReceived)
						{
							m_kReceived.Add(name);
							Monitor.PulseAll(m_kReceived);
						}
						Reply(name);
					}
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
				m_kServer.Log("connection closed");
				lock (m_kReceived)
				{
					m_kReceived.Add(null);
					Monitor.PulseAll(m_kReceived);
				}
			}

			private void Reply(string trigger)
			{
				List<string> block;
				if (m_kServer.m_kRules.TryGetValue(trigger, out block))
				{
					Play(block);
				}
			}

			private void Play(List<string> lines)
			{
				int waitFrom = 0;
				for (int i = 0; i < lines.Count; i++)
				{
					string line = lines[i];
					if (line == "run script")
					{
						List<string> script = m_kServer.m_kScript;
						new Thread(() => Play(script)) { IsBackground = true }.Start();
						continue;
					}
					if (line.StartsWith("wait "))
					{
						if (!WaitFor(line.Substring(5).Trim(), ref waitFrom))
						{
							return;
						}
						continue;
					}
					if (line.StartsWith("sleep "))
					{
						Thread.Sleep(int.Parse(line.Substring(6).Trim()));
						continue;
					}
					List<string> records = new List<string>();
					while (i + 1 < lines.Count && lines[i + 1].StartsWith("+"))
					{
						records.Add(lines[++i]);
					}
					try
					{
						byte[] packet = PacketText.Build(line, records);
						lock (m_kSocket)
						{
							m_kSocket.Send(packet);
						}
						m_kServer.Log("SEND " + line + (records.Count > 0 ? " (+" + records.Count + " records)" : string.Empty));
					}
					catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException || e is OverflowException)
					{
						m_kServer.Log("BAD LINE " + line + ": " + e.Message);
					}
				}
			}

			/// <summary>
			/// Waits until the client has sent a request of that name after the last one waited for;
			/// false when the connection closed first.
			/// </summary>
			private bool WaitFor(string name, ref int from)
			{
				lock (m_kReceived)
				{
					while (true)
					{
						for (int i = from; i < m_kReceived.Count; i++)
						{
							if (m_kReceived[i] == null)
							{
								return false;
							}
							if (m_kReceived[i] == name)
							{
								from = i + 1;
								return true;
							}
						}
						Monitor.Wait(m_kReceived);
					}
				}
			}

			private bool ReadFull(byte[] buffer)
			{
				int read = 0;
				while (read < buffer.Length)
				{
					int n = m_kSocket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
					if (n == 0)
					{
						return false;
					}
					read += n;
				}
				return true;
			}
		}
	}
}
