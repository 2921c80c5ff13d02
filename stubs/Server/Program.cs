// Stand-in for the game's login and game servers, run as a program: `dotnet run --project stubs/Server
// [loginPort] [gamePort]` (defaults 8083 8084); prints each request and line until killed.
using System;
using System.Threading;

namespace StubServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int loginPort = args.Length > 0 ? int.Parse(args[0]) : 8083;
			int gamePort = args.Length > 1 ? int.Parse(args[1]) : 8084;
			using (Servers servers = Servers.Start(loginPort, gamePort))
			{
				Console.WriteLine("login server on http://127.0.0.1:" + loginPort + "/");
				Console.WriteLine("game server on 127.0.0.1:" + gamePort);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
