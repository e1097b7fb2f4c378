// Stand-in for the SmartFox game server: TCP on 127.0.0.1, one JSON object per line (the format is
// documented at the top of stubs/Plugins/Sfs2X.cs). Sessions, login by HTTP access token, users,
// rooms and user variables live here; the game's extension commands are in SfsGame.cs and
// SfsBetBattle.cs (partial class). Everything runs under State.Lock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace RENNETRA.Server.Sfs
{
	public enum RoomKind { Free, Trial, Bet }

	public class SfsUser
	{
		public int Id;
		public string Name;
		/// <summary>Null for a stand-in bot.</summary>
		public Account Account;
		/// <summary>Null for a stand-in bot.</summary>
		public Session Session;
		public bool IsBot { get { return Account == null; } }
		public SfsRoom Room;
		public int Pos = -1, Wpn = 1, Bet = 1;
		/// <summary>Coins of a bet battle (the `coin` variable inside a bet room).</summary>
		public int Purse;
		public string BotName;
		internal Dictionary<string, object> LastVars;

		public string DisplayName { get { return Account != null ? Account.DisplayName : BotName; } }
	}

	public class SfsRoom
	{
		public int Id;
		public string Name;
		public RoomKind Kind;
		public int Capacity;
		public readonly List<SfsUser> Users = new List<SfsUser>();
		public Season Season;
		// Bet rooms.
		public int Amount;
		public BattleState Battle;
		public double WaitSince, BeginTime, EndTime;

		public int HumanCount { get { return Users.FindAll(u => !u.IsBot).Count; } }
	}

	public enum BattleState { Waiting, Countdown, Playing, Ended }

	public class Session
	{
		private readonly TcpClient tcp;
		private readonly BlockingCollection<string> outbox = new BlockingCollection<string>();
		public SfsUser User;
		public bool Closed { get; private set; }

		public Session(TcpClient tcp)
		{
			this.tcp = tcp;
			new Thread(WriteLoop) { IsBackground = true, Name = "SFS writer" }.Start();
		}

		public void Send(JsonObject msg)
		{
			if (!outbox.IsAddingCompleted)
			{
				try { outbox.Add(msg.ToJsonString() + "\n"); } catch (InvalidOperationException) { }
			}
		}

		/// <summary>Sends {"op":"lost","reason":reason} (when given), then closes the socket.</summary>
		public void Close(string reason)
		{
			if (Closed)
			{
				return;
			}
			Closed = true;
			if (reason != null)
			{
				Send(new JsonObject { ["op"] = "lost", ["reason"] = reason });
			}
			outbox.CompleteAdding();
		}

		private void WriteLoop()
		{
			try
			{
				NetworkStream stream = tcp.GetStream();
				foreach (string line in outbox.GetConsumingEnumerable())
				{
					byte[] bytes = Encoding.UTF8.GetBytes(line);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (Exception) { }
			try { tcp.Close(); } catch (Exception) { }
		}
	}

	public partial class SfsServer
	{
		private readonly StandInServer server;
		private readonly State state;
		private TcpListener listener;
		private volatile bool running;
		private readonly List<Session> sessions = new List<Session>();
		private readonly Dictionary<string, Action<SfsUser, SfsObj>> commands = new Dictionary<string, Action<SfsUser, SfsObj>>();
		private int nextUserId = 1, nextRoomId = 1;

		/// <summary>Logged-in users and stand-in bots by SFS user id.</summary>
		public readonly Dictionary<int, SfsUser> Users = new Dictionary<int, SfsUser>();
		public readonly List<SfsRoom> Rooms = new List<SfsRoom>();

		public SfsServer(StandInServer server)
		{
			this.server = server;
			state = server.State;
			RegisterGameCommands();
			RegisterBetCommands();
			state.AccountChanged += account =>
			{
				SfsUser user = FindUser(account);
				if (user != null)
				{
					PushVars(user);
				}
			};
		}

		public int Port { get; private set; }

		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "SFS accept" }.Start();
			new Thread(TickLoop) { IsBackground = true, Name = "SFS tick" }.Start();
		}

		public void Stop()
		{
			running = false;
			try { listener?.Stop(); } catch (Exception) { }
			lock (state.Lock)
			{
				foreach (Session s in sessions.ToArray())
				{
					s.Close(null);
				}
			}
		}

		public SfsUser FindUser(Account account)
		{
			foreach (SfsUser u in Users.Values)
			{
				if (u.Account == account)
				{
					return u;
				}
			}
			return null;
		}

		/// <summary>Server-side drop of a player: CONNECTION_LOST with the reason ("kick", "ban", "idle").</summary>
		public bool Kick(Account account, string reason)
		{
			SfsUser user = FindUser(account);
			if (user == null)
			{
				return false;
			}
			Session session = user.Session;
			RemoveUser(user);
			session.Close(reason);
			return true;
		}

		#region Connections
		private void AcceptLoop()
		{
			while (running)
			{
				TcpClient tcp;
				try
				{
					tcp = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				tcp.NoDelay = true;
				var session = new Session(tcp);
				lock (state.Lock)
				{
					sessions.Add(session);
				}
				new Thread(() => ReadLoop(tcp, session)) { IsBackground = true, Name = "SFS reader" }.Start();
			}
		}

		private void ReadLoop(TcpClient tcp, Session session)
		{
			try
			{
				var reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length == 0)
					{
						continue;
					}
					JsonObject msg = null;
					try { msg = JsonNode.Parse(line) as JsonObject; } catch (Exception) { }
					if (msg == null)
					{
						Log("bad line: " + line);
						continue;
					}
					lock (state.Lock)
					{
						if (session.Closed)
						{
							break;
						}
						try
						{
							Handle(session, msg);
						}
						catch (Exception e)
						{
							Console.WriteLine("[SFS] error on " + line + ": " + e);
						}
					}
				}
			}
			catch (Exception) { }
			lock (state.Lock)
			{
				sessions.Remove(session);
				if (session.User != null)
				{
					RemoveUser(session.User);
				}
				session.Close(null);
			}
		}

		private void Handle(Session session, JsonObject msg)
		{
			switch ((string)msg["op"])
			{
				case "login":
					Login(session, (string)msg["user"]);
					break;
				case "logout":
					if (session.User != null)
					{
						RemoveUser(session.User);
					}
					session.Send(new JsonObject { ["op"] = "logout" });
					break;
				case "ext":
				{
					string cmd = (string)msg["cmd"];
					if (session.User == null)
					{
						Log("ext " + cmd + " before login");
						return;
					}
					if (server.Verbose && cmd != "RS" && cmd != "RST")
					{
						Log(session.User.Name + " " + cmd + " " + msg["params"]?.ToJsonString());
					}
					if (commands.TryGetValue(cmd, out var handler))
					{
						handler(session.User, new SfsObj(msg["params"] as JsonObject));
					}
					else
					{
						Log("unknown command " + cmd);
					}
					break;
				}
				default:
					Log("unknown op " + msg["op"]);
					break;
			}
		}

		private void Login(Session session, string token)
		{
			if (session.User != null)
			{
				session.Send(new JsonObject { ["op"] = "login", ["ok"] = false, ["code"] = 6, ["msg"] = "already logged in" });
				return;
			}
			Account account = state.FindByAccessToken(token);
			if (account == null)
			{
				session.Send(new JsonObject { ["op"] = "login", ["ok"] = false, ["code"] = 2, ["msg"] = "bad user name (invalid access token)" });
				return;
			}
			if (account.Banned)
			{
				session.Send(new JsonObject { ["op"] = "login", ["ok"] = false, ["code"] = 4, ["msg"] = "banned" });
				return;
			}
			// The same account on another connection: that one is kicked.
			Kick(account, "kick");
			var user = new SfsUser
			{
				Id = nextUserId++,
				Name = account.Username,
				Account = account,
				Session = session,
				Wpn = account.Weapon,
				Bet = state.Config.BetRates[0]
			};
			Users[user.Id] = user;
			session.User = user;
			user.LastVars = Vars(user);
			session.Send(new JsonObject { ["op"] = "login", ["ok"] = true, ["zone"] = state.GameServerZone, ["me"] = UserJson(user) });
			Log(account.Username + " logged in as user " + user.Id);
		}

		/// <summary>Logout, disconnect or kick: the user leaves its room and the zone.</summary>
		private void RemoveUser(SfsUser user)
		{
			if (user.Room != null)
			{
				LeaveRoom(user, false);
			}
			Users.Remove(user.Id);
			if (user.Session != null && user.Session.User == user)
			{
				user.Session.User = null;
			}
			UpdateWaitingBets();
		}
		#endregion

		#region Rooms and variables
		private SfsRoom NewRoom(RoomKind kind)
		{
			var room = new SfsRoom { Id = nextRoomId++, Kind = kind, Capacity = kind == RoomKind.Bet ? 2 : 4 };
			room.Name = kind.ToString().ToLowerInvariant() + "-" + room.Id;
			Rooms.Add(room);
			return room;
		}

		/// <summary>Seats the user on the first free seat and tells everyone: ROOM_JOIN to the user with
		/// the user list, USER_ENTER_ROOM to the others, then USER_VARIABLES_UPDATE of the user to all.</summary>
		private void JoinRoom(SfsUser user, SfsRoom room)
		{
			user.Room = room;
			user.Pos = FreeSeat(room);
			room.Users.Add(user);
			int[] rates = BetRates(room);
			if (Array.IndexOf(rates, user.Bet) < 0)
			{
				user.Bet = rates[0];
			}
			var list = new JsonArray();
			foreach (SfsUser u in room.Users)
			{
				list.Add(UserJson(u));
			}
			user.Session?.Send(new JsonObject { ["op"] = "join", ["room"] = new JsonObject { ["id"] = room.Id, ["name"] = room.Name, ["game"] = true, ["users"] = list } });
			SendToRoom(room, new JsonObject { ["op"] = "enter", ["room"] = room.Id, ["user"] = UserJson(user) }, user);
			// As the game server's extension does after a join: the new seat, coins... as a variables update.
			PushVars(user);
			Log(user.Name + " joined " + room.Name + " seat " + user.Pos);
		}

		/// <summary>USER_EXIT_ROOM to everyone in the room (the user too); the user's coin goes back to
		/// its account. An empty room is closed.</summary>
		private void LeaveRoom(SfsUser user, bool keepSession = true)
		{
			SfsRoom room = user.Room;
			if (room == null)
			{
				return;
			}
			if (room.Kind == RoomKind.Bet)
			{
				BeforeLeaveBetRoom(user, room);
			}
			var exit = new JsonObject { ["op"] = "exit", ["room"] = room.Id, ["user"] = user.Id };
			SendToRoom(room, exit, null);
			room.Users.Remove(user);
			user.Room = null;
			user.Pos = -1;
			if (room.HumanCount == 0)
			{
				foreach (SfsUser bot in room.Users)
				{
					Users.Remove(bot.Id);
				}
				room.Users.Clear();
				Rooms.Remove(room);
			}
			if (!user.IsBot && keepSession)
			{
				PushVars(user);
			}
			UpdateWaitingBets();
		}

		private static int FreeSeat(SfsRoom room)
		{
			for (int seat = 0; seat < room.Capacity; seat++)
			{
				if (!room.Users.Exists(u => u.Pos == seat))
				{
					return seat;
				}
			}
			return -1;
		}

		private int[] BetRates(SfsRoom room)
		{
			return room != null && room.Kind == RoomKind.Trial ? state.Config.TrialBetRates : state.Config.BetRates;
		}

		/// <summary>The `coin` variable: diamonds outside rooms and in free rooms, trial gold in trial
		/// rooms, the battle purse in bet rooms.</summary>
		public int Coins(SfsUser user)
		{
			if (user.IsBot || (user.Room != null && user.Room.Kind == RoomKind.Bet))
			{
				return user.Purse;
			}
			if (user.Room != null && user.Room.Kind == RoomKind.Trial)
			{
				return user.Account.TrialGold;
			}
			return user.Account.Diamond;
		}

		private void AddCoins(SfsUser user, int amount)
		{
			if (user.IsBot || (user.Room != null && user.Room.Kind == RoomKind.Bet))
			{
				user.Purse += amount;
			}
			else if (user.Room != null && user.Room.Kind == RoomKind.Trial)
			{
				user.Account.TrialGold += amount;
			}
			else
			{
				user.Account.Diamond += amount;
			}
		}

		/// <summary>The user variables (names agreed in notes/CONTRACTS.md).</summary>
		public Dictionary<string, object> Vars(SfsUser user)
		{
			return new Dictionary<string, object>
			{
				{ "pos", user.Pos }, { "wpn", user.Wpn }, { "bet", user.Bet }, { "coin", Coins(user) }, { "name", user.DisplayName ?? user.Name }
			};
		}

		private static SfsObj VarsObj(Dictionary<string, object> vars)
		{
			var o = new SfsObj();
			foreach (var pair in vars)
			{
				if (pair.Value is int i)
				{
					o.Int(pair.Key, i);
				}
				else
				{
					o.Utf(pair.Key, (string)pair.Value);
				}
			}
			return o;
		}

		private JsonObject UserJson(SfsUser user)
		{
			return new JsonObject { ["id"] = user.Id, ["name"] = user.Name, ["player"] = user.Room != null, ["vars"] = VarsObj(Vars(user)).Json };
		}

		/// <summary>USER_VARIABLES_UPDATE with all the user's variables to the user and its room.</summary>
		public void PushVars(SfsUser user)
		{
			Dictionary<string, object> vars = Vars(user);
			var changed = new JsonArray();
			foreach (var pair in vars)
			{
				if (user.LastVars == null || !user.LastVars.TryGetValue(pair.Key, out object old) || !Equals(old, pair.Value))
				{
					changed.Add(pair.Key);
				}
			}
			user.LastVars = vars;
			var msg = new JsonObject { ["op"] = "vars", ["user"] = UserJson(user), ["changed"] = changed };
			if (user.Room != null)
			{
				SendToRoom(user.Room, msg, null);
			}
			else
			{
				user.Session?.Send(msg);
			}
		}

		private void SendToRoom(SfsRoom room, JsonObject msg, SfsUser except)
		{
			foreach (SfsUser u in room.Users)
			{
				if (u != except && u.Session != null)
				{
					u.Session.Send((JsonObject)msg.DeepClone());
				}
			}
		}

		/// <summary>An extension response {"op":"ext","cmd":cmd,"params":...}.</summary>
		private static JsonObject Ext(string cmd, SfsObj p)
		{
			return new JsonObject { ["op"] = "ext", ["cmd"] = cmd, ["params"] = p.Json.DeepClone() };
		}

		private void SendExt(SfsUser user, string cmd, SfsObj p)
		{
			user.Session?.Send(Ext(cmd, p));
		}

		private void SendExtToRoom(SfsRoom room, string cmd, SfsObj p)
		{
			SendToRoom(room, Ext(cmd, p), null);
		}
		#endregion

		private void TickLoop()
		{
			while (running)
			{
				Thread.Sleep(50);
				lock (state.Lock)
				{
					try
					{
						foreach (SfsRoom room in Rooms.ToArray())
						{
							TickRoom(room);
						}
					}
					catch (Exception e)
					{
						Console.WriteLine("[SFS] tick error: " + e);
					}
				}
			}
		}

		private void TickRoom(SfsRoom room)
		{
			if (room.Kind == RoomKind.Bet)
			{
				TickBattle(room);
			}
			else
			{
				TickSeason(room);
			}
		}

		private void Log(string text)
		{
			if (server.Verbose)
			{
				Console.WriteLine("[SFS] " + text);
			}
		}
	}
}
