// Stand-in for the web the phone reaches: each web host the code names is answered from a folder of files that
// Resources/Settings/Web.txt points it at (HOST=folder beside the program; the folders come from stubs/Web). A request for
// http://HOST/PATH gets the file folder/PATH (the query is not read), or 404 Not Found when there is none or the host has
// no folder. WWW reads the folders directly; HttpWebRequest reaches them through a plain HTTP server on 127.0.0.1 (a free
// port) that the process uses as its web proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	internal static class WebStandIn
	{
		private static Dictionary<string, string> s_Folders;
		private static TcpListener s_Listener;

		/// <summary>The file's bytes for an http URL, or null when its host's folder has none.</summary>
		internal static byte[] Get(string url)
		{
			if (s_Folders == null)
			{
				Dictionary<string, string> folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				TextAsset setting = Resources.Load("Settings/Web") as TextAsset;
				foreach (string line in setting == null ? new string[0] : setting.text.Split('\n'))
				{
					int sep = line.IndexOf('=');
					if (sep > 0)
					{
						folders[line.Substring(0, sep).Trim()] = Path.Combine(AppContext.BaseDirectory, line.Substring(sep + 1).Trim());
					}
				}
				s_Folders = folders;
			}
			Uri uri;
			string folder;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !s_Folders.TryGetValue(uri.Host, out folder))
			{
				return null;
			}
			string file = Path.Combine(folder, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}

		/// <summary>Starts the server on a free port of 127.0.0.1 and makes it the process's web proxy (once).</summary>
		internal static void Start()
		{
			if (s_Listener != null)
			{
				return;
			}
			s_Listener = new TcpListener(IPAddress.Loopback, 0);
			s_Listener.Start();
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)s_Listener.LocalEndpoint).Port + "/");
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Serve()
		{
			while (true)
			{
				try
				{
					using (TcpClient client = s_Listener.AcceptTcpClient())
					{
						Answer(client.GetStream());
					}
				}
				catch (IOException)
				{
				}
			}
		}

		/// <summary>Through a proxy the request line names the whole URL: "GET http://host/path HTTP/1.1".</summary>
		private static void Answer(NetworkStream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			byte[] body = request.Length > 1 ? Get(request[1]) : null;
			string status = body != null ? "200 OK" : "404 Not Found";
			body = body ?? Encoding.ASCII.GetBytes(status);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
