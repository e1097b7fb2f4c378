// Stand-in for the game's two servers (the HTTP API server and the SmartFox game server) in one
// program sharing one in-memory State, on 127.0.0.1 only. Tests start it in-process:
//   var server = new StandInServer(); server.Start(18090, 19933); ... server.State ...; server.Stop();
using System;
using RENNETRA.Server.Sfs;

namespace RENNETRA.Server
{
	public class StandInServer
	{
		public const int DefaultHttpPort = 18090;
		public const int DefaultSfsPort = 19933;

		private HttpHost http;

		public StandInServer()
		{
			State = new State();
			World = new GameWorld();
			Router = new Router();
			Router.RegisterAreas(typeof(StandInServer).Assembly);
			Sfs = new SfsServer(this);
		}

		public State State { get; private set; }
		public GameWorld World { get; private set; }
		public Router Router { get; private set; }
		public SfsServer Sfs { get; private set; }
		/// <summary>Logs requests and game events to the console.</summary>
		public bool Verbose { get; set; }

		/// <summary>
		/// Loads the game world from resourcesDir (the client's Resources folder; null = look for
		/// RENNETRA/Resources), then listens: HTTP on http://127.0.0.1:httpPort/, SmartFox on
		/// 127.0.0.1:sfsPort.
		/// </summary>
		public void Start(int httpPort = DefaultHttpPort, int sfsPort = DefaultSfsPort, string resourcesDir = null)
		{
			string dir = GameWorld.FindResources(resourcesDir);
			if (dir == null)
			{
				Console.WriteLine("[Server] Warning: no " + GameWorld.GameWorldFile + " found (use --data <Resources dir>); games cannot begin.");
			}
			else if (!World.Loaded)
			{
				World.Load(dir);
			}
			lock (State.Lock)
			{
				State.HttpPort = httpPort;
				State.GameServerPort = sfsPort;
			}
			Sfs.Start(sfsPort);
			http = new HttpHost(this);
			http.Start(httpPort);
		}

		public void Stop()
		{
			http?.Stop();
			http = null;
			Sfs.Stop();
		}

		/// <summary>Drops the account's game-server connection with CONNECTION_LOST reason ("kick", "ban", "idle").</summary>
		public bool Kick(string username, string reason = "kick")
		{
			lock (State.Lock)
			{
				Account account = State.FindAccount(username);
				return account != null && Sfs.Kick(account, reason);
			}
		}

		/// <summary>Bans the account: later game-server logins fail and a live connection is dropped with "ban".</summary>
		public void Ban(string username)
		{
			lock (State.Lock)
			{
				Account account = State.FindAccount(username);
				if (account != null)
				{
					account.Banned = true;
					Sfs.Kick(account, "ban");
				}
			}
		}
	}
}
