// Stand-in for the game's servers: console entry. Usage:
//   RENNETRA.Server [--http-port 18090] [--sfs-port 19933] [--data <Resources dir>] [--quiet]
//                   [--seed <file>] [--ban <username or fb:id>]
using System;
using System.Threading;

namespace RENNETRA.Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int httpPort = StandInServer.DefaultHttpPort;
			int sfsPort = StandInServer.DefaultSfsPort;
			string data = null;
			bool verbose = true;
			var setup = new System.Collections.Generic.List<Action<State>>();
			for (int i = 0; i < args.Length; i++)
			{
				string next = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--http-port": httpPort = int.Parse(next); i++; break;
					case "--sfs-port": sfsPort = int.Parse(next); i++; break;
					case "--data": data = next; i++; break;
					case "--quiet": verbose = false; break;
					case "--seed": setup.Add(s => s.LoadSeed(next)); i++; break;
					case "--ban": setup.Add(s => s.BannedNames.Add(next)); i++; break;
					default:
						Console.Error.WriteLine("usage: RENNETRA.Server [--http-port 18090] [--sfs-port 19933] [--data <Resources dir>] [--quiet] [--seed <file>] [--ban <username or fb:id>]");
						return 2;
				}
			}
			var server = new StandInServer { Verbose = verbose };
			setup.ForEach(apply => apply(server.State));
			server.Start(httpPort, sfsPort, data);
			Console.WriteLine("[Server] HTTP API on http://127.0.0.1:" + httpPort + "/, SmartFox on 127.0.0.1:" + sfsPort
				+ (server.World.Loaded ? ", game world from " + server.World.ResourcesDir : ""));
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
