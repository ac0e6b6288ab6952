// Stand-in for the login and game servers (see StandInServer): run as
//   dotnet run --project stubs/GameServer [-- script.txt]
// It listens on the ports of Resources/Settings/Network.txt and prints every request it receives.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string rules = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "login.txt"));
			string script = (args.Length > 0) ? File.ReadAllText(args[0]) : string.Empty;
			StandInServer server = new StandInServer(rules, script, Console.Out);
			server.Start(NetworkSettings.LoginServerIP, NetworkSettings.LoginServerPort, NetworkSettings.GameServerIP, NetworkSettings.GameServerPort);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
