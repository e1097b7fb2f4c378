// Stand-in for the SmartFox client library (Sfs2X): the members the game calls, talking to the
// server stand-in (stubs/Server) over TCP with a plain line format of its own. A reader thread
// queues what arrives; ProcessEvents() applies it to the local model (me, rooms, users, user
// variables) and dispatches the events on the caller's thread, as SmartFox does in Unity.
//
// Line format: one JSON object per line (UTF-8, '\n'), with an "op" field.
//
// SFS data: an SFSObject is a JSON object whose every value is a pair [type, value]; an SFSArray
// is a JSON array of such pairs. Types: "n" null, "b" bool, "y" byte, "s" short, "i" int,
// "l" long, "f" float, "d" double, "u" string, "Y" byte array (base64 string), "B" bool[],
// "S" short[], "I" int[], "L" long[], "F" float[], "D" double[], "U" string[], "a" SFSArray,
// "o" SFSObject. Example: {"T":["d",1012.5],"A":["s",15708]}.
// USER = {"id":int,"name":string,"player":bool,"vars":SFSObject of user variables}
// ROOM = {"id":int,"name":string,"game":bool,"users":[USER...]}
//
// client -> server
//   {"op":"login","zone":Z,"user":U,"pwd":P}        LoginRequest (U = the HTTP access token)
//   {"op":"logout"}                                 LogoutRequest
//   {"op":"ext","cmd":C,"params":SFSObject}         ExtensionRequest ("room":id when one is given)
// server -> client
//   {"op":"login","ok":true,"zone":Z,"me":USER}     -> LOGIN {user, zone}
//   {"op":"login","ok":false,"code":N,"msg":M}      -> LOGIN_ERROR {errorCode (short), errorMessage}
//   {"op":"logout"}                                 -> LOGOUT {}
//   {"op":"ext","cmd":C,"params":SFSObject}         -> EXTENSION_RESPONSE {cmd, params (SFSObject)}
//   {"op":"join","room":ROOM}                       -> ROOM_JOIN {room}; the room's user list holds me too
//   {"op":"enter","room":id,"user":USER}            -> USER_ENTER_ROOM {user, room}
//   {"op":"exit","room":id,"user":id}               -> USER_EXIT_ROOM {user, room}
//   {"op":"vars","user":USER,"changed":[names]}     -> USER_VARIABLES_UPDATE {user, changedVars}
//   {"op":"lost","reason":R}                        the server is about to close the socket with
//                                                   reason R ("idle", "kick", "ban")
// Connecting gives CONNECTION {success}; a closed socket gives CONNECTION_LOST {reason}: the reason
// announced by "lost", "manual" after Disconnect(), else "unknown".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
	public class SmartFox
	{
		private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
		private readonly List<KeyValuePair<LogLevel, EventListenerDelegate>> logListeners = new List<KeyValuePair<LogLevel, EventListenerDelegate>>();
		private readonly Queue<JsonObject> inbox = new Queue<JsonObject>();
		private readonly object sendLock = new object();
		private readonly Dictionary<int, User> users = new Dictionary<int, User>();
		private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
		private TcpClient tcp;
		private StreamWriter writer;
		private int generation;
		private bool manualDisconnect;
		private string lostReason;

		public SmartFox() { }
		/// <summary>
		/// The debug flag is ignored in this stub; SmartFox uses it to switch on its own debug
		/// logging.
		/// </summary>
		public SmartFox(bool debug) { }
		/// <summary>
		/// Both arguments are ignored and the stub always opens a plain TCP socket that carries the
		/// line format above, unlike SmartFox, which connects over WebSocket (WS or WSS) when built
		/// with this constructor.
		/// </summary>
		public SmartFox(UseWebSocket useWebSocket, bool debug) { }

		public bool IsConnected { get; private set; }
		public User MySelf { get; set; }
		public Room LastJoinedRoom { get; set; }
		public Sfs2X.Util.LagMonitor LagMonitor { get { return null; } }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			if (!listeners.TryGetValue(eventType, out var list))
			{
				list = new List<EventListenerDelegate>();
				listeners[eventType] = list;
			}
			list.Add(listener);
		}

		public void AddLogListener(LogLevel level, EventListenerDelegate listener)
		{
			logListeners.Add(new KeyValuePair<LogLevel, EventListenerDelegate>(level, listener));
		}

		/// <summary>
		/// Opens the socket on a background thread; CONNECTION {success} arrives through ProcessEvents.
		/// </summary>
		public void Connect(string host, int port)
		{
			if (IsConnected || tcp != null)
			{
				Log(LogLevel.WARN, "Connect ignored: already connected");
				return;
			}
			manualDisconnect = false;
			lostReason = null;
			int gen = ++generation;
			var client = new TcpClient();
			tcp = client;
			new Thread(() => ConnectAndRead(client, host, port, gen)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
		}

		/// <summary>
		/// Closes the socket; CONNECTION_LOST with reason "manual" follows through ProcessEvents.
		/// </summary>
		public void Disconnect()
		{
			TcpClient client = tcp;
			if (client == null)
			{
				return;
			}
			manualDisconnect = true;
			try { client.Close(); } catch (Exception) { }
		}

		public void Send(IRequest request)
		{
			if (request == null)
			{
				return;
			}
			JsonObject msg = request.ToMessage();
			lock (sendLock)
			{
				if (writer == null)
				{
					Log(LogLevel.WARN, "Send ignored, not connected: " + msg["op"]);
					return;
				}
				try
				{
					writer.Write(msg.ToJsonString() + "\n");
					writer.Flush();
				}
				catch (Exception e)
				{
					Log(LogLevel.WARN, "Send failed: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Applies everything received since the last call and dispatches its events, in order.
		/// </summary>
		public void ProcessEvents()
		{
			while (true)
			{
				JsonObject msg;
				lock (inbox)
				{
					if (inbox.Count == 0)
					{
						return;
					}
					msg = inbox.Dequeue();
				}
				Apply(msg);
			}
		}

		#region Socket thread
		private void Enqueue(JsonObject msg)
		{
			lock (inbox)
			{
				inbox.Enqueue(msg);
			}
		}

		private void ConnectAndRead(TcpClient client, string host, int port, int gen)
		{
			try
			{
				client.Connect(host, port);
				client.NoDelay = true;
			}
			catch (Exception e)
			{
				Enqueue(new JsonObject { ["op"] = "@connect", ["ok"] = false, ["gen"] = gen, ["msg"] = e.Message });
				return;
			}
			NetworkStream stream = client.GetStream();
			lock (sendLock)
			{
				writer = new StreamWriter(stream, new UTF8Encoding(false));
			}
			Enqueue(new JsonObject { ["op"] = "@connect", ["ok"] = true, ["gen"] = gen });
			try
			{
				var reader = new StreamReader(stream, new UTF8Encoding(false));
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
						Enqueue(new JsonObject { ["op"] = "@log", ["msg"] = "Bad line from server: " + line });
						continue;
					}
					if ((string)msg["op"] == "lost")
					{
						lostReason = (string)msg["reason"];
					}
					Enqueue(msg);
				}
			}
			catch (Exception) { }
			lock (sendLock)
			{
				writer = null;
			}
			try { client.Close(); } catch (Exception) { }
			Enqueue(new JsonObject { ["op"] = "@closed", ["gen"] = gen });
		}
		#endregion

		#region Applying messages on the caller's thread
		private void Apply(JsonObject msg)
		{
			switch ((string)msg["op"])
			{
				case "@connect":
					if ((int)msg["gen"] != generation)
					{
						return;
					}
					bool ok = (bool)msg["ok"];
					IsConnected = ok;
					if (!ok)
					{
						tcp = null;
						Log(LogLevel.WARN, "Connection failed: " + (string)msg["msg"]);
					}
					Dispatch(SFSEvent.CONNECTION, "success", ok);
					break;
				case "@closed":
					if ((int)msg["gen"] != generation)
					{
						return;
					}
					string reason = manualDisconnect ? ClientDisconnectionReason.MANUAL : (lostReason ?? ClientDisconnectionReason.UNKNOWN);
					bool wasConnected = IsConnected;
					IsConnected = false;
					tcp = null;
					ResetModel();
					if (wasConnected)
					{
						Dispatch(SFSEvent.CONNECTION_LOST, "reason", reason);
					}
					break;
				case "@log":
					Log(LogLevel.WARN, (string)msg["msg"]);
					break;
				case "lost":
					break;
				case "login":
					if ((bool)msg["ok"])
					{
						MySelf = ReadUser((JsonObject)msg["me"], true);
						// The "data" parameter is always an empty SFSObject in this stub, whereas
						// SmartFox passes the custom data that the Zone Extension returns on
						// login.
						Dispatch(SFSEvent.LOGIN, "user", MySelf, "zone", (string)msg["zone"], "data", new SFSObject());
					}
					else
					{
						Dispatch(SFSEvent.LOGIN_ERROR, "errorCode", (short)(int)msg["code"], "errorMessage", (string)msg["msg"]);
					}
					break;
				case "logout":
					ResetModel();
					Dispatch(SFSEvent.LOGOUT);
					break;
				case "ext":
					Dispatch(SFSEvent.EXTENSION_RESPONSE, "cmd", (string)msg["cmd"], "params", SFSObject.FromJson(msg["params"] as JsonObject));
					break;
				case "join":
				{
					JsonObject r = (JsonObject)msg["room"];
					var room = new Room((int)r["id"], (string)r["name"], (bool)r["game"]);
					foreach (JsonNode u in (JsonArray)r["users"])
					{
						room.AddUser(ReadUser((JsonObject)u, false));
					}
					rooms[room.Id] = room;
					LastJoinedRoom = room;
					Dispatch(SFSEvent.ROOM_JOIN, "room", room);
					break;
				}
				case "enter":
				{
					Room room = FindRoom((int)msg["room"]);
					User user = ReadUser((JsonObject)msg["user"], false);
					room.AddUser(user);
					Dispatch(SFSEvent.USER_ENTER_ROOM, "user", user, "room", room);
					break;
				}
				case "exit":
				{
					Room room = FindRoom((int)msg["room"]);
					int id = (int)msg["user"];
					User user = room.GetUserById(id) ?? FindUser(id);
					room.RemoveUser(user);
					if (user == MySelf)
					{
						rooms.Remove(room.Id);
						if (LastJoinedRoom == room)
						{
							LastJoinedRoom = null;
						}
					}
					Dispatch(SFSEvent.USER_EXIT_ROOM, "user", user, "room", room);
					break;
				}
				case "vars":
				{
					User user = ReadUser((JsonObject)msg["user"], false);
					var changed = new List<string>();
					if (msg["changed"] is JsonArray names)
					{
						foreach (JsonNode n in names)
						{
							changed.Add((string)n);
						}
					}
					Dispatch(SFSEvent.USER_VARIABLES_UPDATE, "user", user, "changedVars", changed);
					break;
				}
				default:
					Log(LogLevel.WARN, "Unknown message: " + msg.ToJsonString());
					break;
			}
		}

		private void ResetModel()
		{
			MySelf = null;
			LastJoinedRoom = null;
			rooms.Clear();
			users.Clear();
		}

		private Room FindRoom(int id)
		{
			if (!rooms.TryGetValue(id, out Room room))
			{
				room = new Room(id, "room" + id, true);
				rooms[id] = room;
			}
			return room;
		}

		private User FindUser(int id)
		{
			if (MySelf != null && MySelf.Id == id)
			{
				return MySelf;
			}
			users.TryGetValue(id, out User user);
			return user ?? new User(id, "user" + id, false);
		}

		/// <summary>
		/// One User object per id, so references stay comparable; its variables are updated in place.
		/// </summary>
		private User ReadUser(JsonObject u, bool isMe)
		{
			int id = (int)u["id"];
			User user;
			if (MySelf != null && MySelf.Id == id)
			{
				user = MySelf;
			}
			else if (!users.TryGetValue(id, out user))
			{
				user = new User(id, (string)u["name"], isMe);
				users[id] = user;
			}
			if (u["player"] != null)
			{
				user.IsPlayer = (bool)u["player"];
			}
			if (u["vars"] is JsonObject vars)
			{
				SFSObject values = SFSObject.FromJson(vars);
				foreach (string key in values.GetKeys())
				{
					user.SetVariable(new SFSUserVariable(key, values.GetValue(key)));
				}
			}
			return user;
		}

		private void Dispatch(string type, params object[] args)
		{
			var evt = new SFSEvent(type);
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				evt.Params[(string)args[i]] = args[i + 1];
			}
			if (listeners.TryGetValue(type, out var list))
			{
				foreach (EventListenerDelegate listener in list.ToArray())
				{
					listener(evt);
				}
			}
		}

		private void Log(LogLevel level, string message)
		{
			foreach (var pair in logListeners.ToArray())
			{
				if (level >= pair.Key)
				{
					var evt = new LoggerEvent(level, message);
					pair.Value(evt);
				}
			}
		}
		#endregion
	}
}

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		/// <summary>
		/// The type argument is dropped and no Type property is kept here, unlike SmartFox's
		/// BaseEvent, which stores and exposes the event type; in this stub, listeners are picked
		/// only by the type string passed to Dispatch.
		/// </summary>
		public BaseEvent(string type)
		{
			Params = new Dictionary<string, object>();
		}

		public IDictionary<string, object> Params { get; set; }
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		/// <summary>
		/// This stub never dispatches this event because it has no reconnection, while SmartFox
		/// fires it after it restores a dropped connection.
		/// </summary>
		public const string CONNECTION_RESUME = "connectionResume";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string ROOM_JOIN = "roomJoin";
		public const string USER_ENTER_ROOM = "userEnterRoom";
		public const string USER_EXIT_ROOM = "userExitRoom";
		public const string USER_VARIABLES_UPDATE = "userVariablesUpdate";

		public SFSEvent(string type) : base(type) { }
	}

	public class LoggerEvent : BaseEvent
	{
		public LoggerEvent(LogLevel level, string message) : base("log" + level)
		{
			Params["message"] = message;
		}
	}
}

namespace Sfs2X.Util
{
	public enum UseWebSocket
	{
		WS,
		WSS
	}

	/// <summary>
	/// Only two reason constants exist here, whereas SmartFox also defines IDLE, KICK and BAN. The
	/// "idle", "kick" and "ban" reasons still reach CONNECTION_LOST as the raw strings carried by
	/// the server's "lost" message.
	/// </summary>
	public static class ClientDisconnectionReason
	{
		public const string MANUAL = "manual";
		public const string UNKNOWN = "unknown";
	}

	/// <summary>Never enabled here: SmartFox.LagMonitor is always null.</summary>
	public class LagMonitor
	{
	}

	public class ByteArray
	{
		public ByteArray() : this(new byte[0]) { }
		public ByteArray(byte[] bytes) { Bytes = bytes ?? new byte[0]; }

		public byte[] Bytes { get; set; }
	}
}

namespace Sfs2X.Logging
{
	/// <summary>
	/// Only DEBUG and WARN are defined in this stub; SmartFox's LogLevel also has INFO (200) and
	/// ERROR (400).
	/// </summary>
	public enum LogLevel
	{
		DEBUG = 100,
		WARN = 300
	}
}

namespace Sfs2X.Entities
{
	public class User
	{
		private readonly Dictionary<string, UserVariable> variables = new Dictionary<string, UserVariable>();

		public User(int id, string name, bool isItMe = false)
		{
			Id = id;
			Name = name;
			IsItMe = isItMe;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public bool IsItMe { get; private set; }
		public bool IsPlayer { get; set; }

		public UserVariable GetVariable(string name)
		{
			variables.TryGetValue(name, out UserVariable v);
			return v;
		}

		public bool ContainsVariable(string name)
		{
			return variables.ContainsKey(name);
		}

		public void SetVariable(UserVariable variable)
		{
			if (variable.IsNull())
			{
				variables.Remove(variable.Name);
			}
			else
			{
				variables[variable.Name] = variable;
			}
		}

		public override string ToString()
		{
			return "[User: " + Name + ", Id: " + Id + ", isMe: " + IsItMe + "]";
		}
	}

	public class Room
	{
		public Room(int id, string name, bool isGame)
		{
			Id = id;
			Name = name;
			IsGame = isGame;
			UserList = new List<User>();
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public bool IsGame { get; set; }
		public List<User> UserList { get; private set; }

		public User GetUserById(int id)
		{
			return UserList.Find(u => u.Id == id);
		}

		public void AddUser(User user)
		{
			if (!UserList.Contains(user))
			{
				UserList.Add(user);
			}
		}

		public void RemoveUser(User user)
		{
			UserList.Remove(user);
		}

		public override string ToString()
		{
			return "[Room: " + Name + ", Id: " + Id + "]";
		}
	}
}

namespace Sfs2X.Entities.Variables
{
	public interface UserVariable
	{
		string Name { get; }
		bool IsNull();
		int GetIntValue();
		string GetStringValue();
	}

	public class SFSUserVariable : UserVariable
	{
		public SFSUserVariable(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }
		public object Value { get; private set; }

		public bool IsNull() { return Value == null; }
		public int GetIntValue() { return Convert.ToInt32(Value); }
		public string GetStringValue() { return Value == null ? null : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture); }

		public override string ToString()
		{
			return "[UVar: " + Name + ", value: " + Value + "]";
		}
	}
}

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		void PutByte(string key, byte val);
		void PutShort(string key, short val);
		void PutInt(string key, int val);
		void PutDouble(string key, double val);
		short GetShort(string key);
		int GetInt(string key);
		double GetDouble(string key);
		string GetUtfString(string key);
		ByteArray GetByteArray(string key);
		short[] GetShortArray(string key);
		int[] GetIntArray(string key);
		ISFSArray GetSFSArray(string key);
	}

	public interface ISFSArray
	{
		int Count { get; }
		short[] GetShortArray(int index);
		ISFSObject GetSFSObject(int index);
	}

	/// <summary>
	/// A typed value, the way it travels: the wire type code and the boxed value.
	/// </summary>
	internal struct SFSData
	{
		public string Type;
		public object Value;

		public SFSData(string type, object value)
		{
			Type = type;
			Value = value;
		}

		public JsonArray ToJson()
		{
			JsonNode v;
			switch (Type)
			{
				case "n": v = null; break;
				case "b": v = JsonValue.Create((bool)Value); break;
				case "y": v = JsonValue.Create((byte)Value); break;
				case "s": v = JsonValue.Create((short)Value); break;
				case "i": v = JsonValue.Create((int)Value); break;
				case "l": v = JsonValue.Create((long)Value); break;
				case "f": v = JsonValue.Create((float)Value); break;
				case "d": v = JsonValue.Create((double)Value); break;
				case "u": v = JsonValue.Create((string)Value); break;
				case "Y": v = JsonValue.Create(Convert.ToBase64String(((ByteArray)Value).Bytes)); break;
				case "a": v = ((SFSArray)Value).ToJson(); break;
				case "o": v = ((SFSObject)Value).ToJson(); break;
				default: v = System.Text.Json.JsonSerializer.SerializeToNode(Value, Value.GetType()); break;
			}
			return new JsonArray(JsonValue.Create(Type), v);
		}

		public static SFSData FromJson(JsonNode node)
		{
			var pair = (JsonArray)node;
			string type = (string)pair[0];
			JsonNode v = pair[1];
			switch (type)
			{
				case "n": return new SFSData(type, null);
				case "b": return new SFSData(type, (bool)v);
				case "y": return new SFSData(type, (byte)v);
				case "s": return new SFSData(type, (short)v);
				case "i": return new SFSData(type, (int)v);
				case "l": return new SFSData(type, (long)v);
				case "f": return new SFSData(type, (float)v);
				case "d": return new SFSData(type, (double)v);
				case "u": return new SFSData(type, (string)v);
				case "Y": return new SFSData(type, new ByteArray(Convert.FromBase64String((string)v)));
				case "B": return new SFSData(type, ReadArray(v, n => (bool)n));
				case "S": return new SFSData(type, ReadArray(v, n => (short)n));
				case "I": return new SFSData(type, ReadArray(v, n => (int)n));
				case "L": return new SFSData(type, ReadArray(v, n => (long)n));
				case "F": return new SFSData(type, ReadArray(v, n => (float)n));
				case "D": return new SFSData(type, ReadArray(v, n => (double)n));
				case "U": return new SFSData(type, ReadArray(v, n => (string)n));
				case "a": return new SFSData(type, SFSArray.FromJson((JsonArray)v));
				case "o": return new SFSData(type, SFSObject.FromJson((JsonObject)v));
				default: throw new InvalidDataException("Unknown SFS data type " + type);
			}
		}

		private static T[] ReadArray<T>(JsonNode v, Func<JsonNode, T> read)
		{
			var list = (JsonArray)v;
			var result = new T[list.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = read(list[i]);
			}
			return result;
		}
	}

	public class SFSObject : ISFSObject
	{
		private readonly Dictionary<string, SFSData> data = new Dictionary<string, SFSData>();

		public static SFSObject NewInstance() { return new SFSObject(); }

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public string[] GetKeys() { return new List<string>(data.Keys).ToArray(); }

		/// <summary>The boxed value under the key (null when absent).</summary>
		public object GetValue(string key)
		{
			return data.TryGetValue(key, out SFSData d) ? d.Value : null;
		}

		private void Put(string key, string type, object value)
		{
			data[key] = value == null ? new SFSData("n", null) : new SFSData(type, value);
		}

		private object Get(string key)
		{
			return GetValue(key);
		}

		public void PutByte(string key, byte val) { Put(key, "y", val); }
		public void PutShort(string key, short val) { Put(key, "s", val); }
		public void PutInt(string key, int val) { Put(key, "i", val); }
		public void PutDouble(string key, double val) { Put(key, "d", val); }
		public short GetShort(string key) { object v = Get(key); return v == null ? (short)0 : Convert.ToInt16(v); }
		public int GetInt(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt32(v); }
		public double GetDouble(string key) { object v = Get(key); return v == null ? 0.0 : Convert.ToDouble(v); }
		public string GetUtfString(string key) { return (string)Get(key); }
		public ByteArray GetByteArray(string key) { return (ByteArray)Get(key); }
		public short[] GetShortArray(string key) { return (short[])Get(key); }
		public int[] GetIntArray(string key) { return (int[])Get(key); }
		public ISFSArray GetSFSArray(string key) { return (ISFSArray)Get(key); }

		public string ToJsonString() { return ToJson().ToJsonString(); }

		internal JsonObject ToJson()
		{
			var o = new JsonObject();
			foreach (var pair in data)
			{
				o[pair.Key] = pair.Value.ToJson();
			}
			return o;
		}

		internal static SFSObject FromJson(JsonObject json)
		{
			var o = new SFSObject();
			if (json != null)
			{
				foreach (var pair in json)
				{
					o.data[pair.Key] = SFSData.FromJson(pair.Value);
				}
			}
			return o;
		}

		public override string ToString()
		{
			return ToJsonString();
		}
	}

	public class SFSArray : ISFSArray
	{
		private readonly List<SFSData> data = new List<SFSData>();

		public int Count { get { return data.Count; } }
		public short[] GetShortArray(int index) { return (short[])data[index].Value; }
		public ISFSObject GetSFSObject(int index) { return (ISFSObject)data[index].Value; }

		internal JsonArray ToJson()
		{
			var a = new JsonArray();
			foreach (SFSData d in data)
			{
				a.Add(d.ToJson());
			}
			return a;
		}

		internal static SFSArray FromJson(JsonArray json)
		{
			var a = new SFSArray();
			foreach (JsonNode n in json)
			{
				a.data.Add(SFSData.FromJson(n));
			}
			return a;
		}

		public override string ToString()
		{
			return ToJson().ToJsonString();
		}
	}
}

namespace Sfs2X.Requests
{
	public interface IRequest
	{
		JsonObject ToMessage();
	}

	public class LoginRequest : IRequest
	{
		private readonly string userName;
		private readonly string password;
		private readonly string zoneName;

		public LoginRequest(string userName, string password, string zoneName)
		{
			this.userName = userName;
			this.password = password;
			this.zoneName = zoneName;
		}

		public JsonObject ToMessage()
		{
			return new JsonObject { ["op"] = "login", ["zone"] = zoneName, ["user"] = userName, ["pwd"] = password ?? "" };
		}
	}

	public class LogoutRequest : IRequest
	{
		public JsonObject ToMessage()
		{
			return new JsonObject { ["op"] = "logout" };
		}
	}

	public class ExtensionRequest : IRequest
	{
		private readonly string extCmd;
		private readonly ISFSObject parameters;
		private readonly Room room;

		public ExtensionRequest(string extCmd, ISFSObject parameters, Room room)
		{
			this.extCmd = extCmd;
			this.parameters = parameters ?? new SFSObject();
			this.room = room;
		}

		public ExtensionRequest(string extCmd, ISFSObject parameters) : this(extCmd, parameters, null) { }

		public JsonObject ToMessage()
		{
			// Only SFSObject knows how to travel.
			SFSObject p = parameters as SFSObject;
			if (p == null)
			{
				throw new ArgumentException("ExtensionRequest needs an SFSObject");
			}
			var msg = new JsonObject { ["op"] = "ext", ["cmd"] = extCmd, ["params"] = p.ToJson() };
			if (room != null)
			{
				msg["room"] = room.Id;
			}
			return msg;
		}
	}
}
