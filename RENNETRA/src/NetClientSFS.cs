/*
 * Runs a single persistent SmartFox client and layers a status machine, a clock synchronised with
 * the server and listener dispatch on top of it. Connect, Login, Logout and Disconnect move the
 * status through Busy and keep one pending completion callback, which the matching event handler
 * takes and invokes once the result arrives. SmartFox handlers pass their results to UnityEvent
 * objects, and FixedUpdate runs ProcessEvents and then updates each of those objects. While logged
 * in, Update sends a time request every SYNC_TIME_INTERVAL seconds, and each reply sets
 * RealNetworkTime, a smoothed NetworkTime and a NetworkHealth figure from the measured delay.
 */
using System;
using System.Collections.Generic;
using RENNETRA.Common;
using RENNETRA.Network;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Logging;
using UnityEngine;

public class NetClientSFS : MonoBehaviour
{
	#region CONSTANT
	/// <summary>
	/// Seconds between time requests while logged in; SyncTimeUpdate counts it down with
	/// Time.deltaTime.
	/// </summary>
	public const int SYNC_TIME_INTERVAL = 10;
	/// <summary>
	/// Seconds past the later of the shown and corrected clock readings at which a smoothed
	/// NetworkTime meets RealNetworkTime.
	/// </summary>
	public const float SMOOTH_TIME_DURATION = 1.0f;
	/// <summary>
	/// One-way delay in seconds at or above which a health sample is 0; BEST_TIME_SHIFT is the
	/// delay at or below which it is 1, with a straight line in between.
	/// </summary>
	public const float WORST_TIME_SHIFT = 0.3f;
	public const float BEST_TIME_SHIFT = 0.05f;

	//RequestName
	private const string RN_SYNC_TIME = "RST";

	//EventName
	private const string EN_SYNC_TIME = "EST";

	//EventParams
	private const string EP_SYNC_TIME__TIME = "T";
	#endregion

	#region Variables
	/// <summary>
	/// Defaults used by the parameterless Connect, Login and ConnectAndLogin overloads; the
	/// property setters below change them at run time.
	/// </summary>
	[SerializeField] private string serverHost = "127.0.0.1";
	[SerializeField] private int serverPort = 9933;
	[SerializeField] private NetworkType networkType;
	[SerializeField] private LogLevel logLevel = LogLevel.DEBUG;
	[SerializeField] private string zoneName;
	[SerializeField] private string username;
	[SerializeField] private string password;

	/// <summary>
	/// Replaced by a new instance on each Connect from Disconnected, since InitSmartFox runs there.
	/// </summary>
	private SmartFox smartFox;
	/// <summary>
	/// Busy marks an operation in flight; Connect, Disconnect and Login refuse to start another
	/// while it holds.
	/// </summary>
	private Status status;
	/// <summary>
	/// Local and server clock readings taken at the same moment on the last time reply;
	/// RealNetworkTime extrapolates from this pair. A server stamp of 0 means no reply yet, and
	/// logout or connection loss sets it back to 0.
	/// </summary>
	private double syncLocalTimeStamp;
	private double syncNetworkTimeStamp;
	/// <summary>
	/// Average of up to three recent health samples between 0 and 1; recomputed on every time reply
	/// after the first.
	/// </summary>
	private float networkHealth = 1.0f;
	/// <summary>
	/// The one pending completion callback; each handler copies it to a local and clears the field
	/// before calling it.
	/// </summary>
	private Action<Exception> onCompleted;
	private Action<Exception> onCompletedOnMainThread;
	/// <summary>
	/// Copy of Time.realtimeSinceStartup, set in Awake and at the start of each FixedUpdate; all
	/// clock arithmetic here reads this copy.
	/// </summary>
	private double realtimeSinceStartup;

	/// <summary>
	/// One listener collection per extension command name, created on first registration;
	/// FixedUpdate updates each of them.
	/// </summary>
	private Dictionary<string, UnityEvent<ISFSObject>> eventRegisters = new Dictionary<string, UnityEvent<ISFSObject>>();
	private UnityEvent<bool> eventConnect = new UnityEvent<bool>();
	private UnityEvent<bool> eventLogin = new UnityEvent<bool>();
	private UnityEvent<bool> eventLogout = new UnityEvent<bool>();
	private UnityEvent<EPSFSUserJoin> eventUserJoin = new UnityEvent<EPSFSUserJoin>();
	private UnityEvent<EPSFSUserLeave> eventUserLeave = new UnityEvent<EPSFSUserLeave>();
	private UnityEvent<User> eventUserVariablesUpdate = new UnityEvent<User>();
	private UnityEvent<DisconnectReason> eventConnectionLost = new UnityEvent<DisconnectReason>();
	#endregion

	#region Properties
	public string ServerHost
	{
		get { return serverHost; }
		set { serverHost = value; }
	}
	public int ServerPort
	{
		get { return serverPort; }
		set { serverPort = value; }
	}
	public LogLevel LogLevel
	{
		get { return logLevel; }
		set { logLevel = value; }
	}
	public string ZoneName
	{
		get { return zoneName; }
		set { zoneName = value; }
	}
	public string Username
	{
		get { return username; }
		set { username = value; }
	}
	public string Password
	{
		get { return password; }
		set { password = value; }
	}
	public Status CurrentStatus
	{
		get { return status; }
	}
	public List<User> Users
	{
		// An empty list is returned while no room has been joined.
		get { return SmartFox.LastJoinedRoom == null ? new List<User>() : SmartFox.LastJoinedRoom.UserList; }
	}
	public User MySelf
	{
		get { return SmartFox.MySelf; }
	}
	public double NetworkTime
	{
		get
		{
			var realTime = RealNetworkTime;

			// NetworkTime moves linearly from the reading shown when the last reply came in to
			// RealNetworkTime, meeting it at smoothDoneTimeStamp. Example: shown 100.0 and
			// corrected server time 100.4 give done 101.4, shiftNew 1.0, shiftOld 1.4; at real
			// 100.4 it returns 100.0, at 100.9 it returns 100.7, at 101.4 it returns 101.4.
			// shiftNew is 0 before any smoothing and after a snap.
			if(realTime < smoothDoneTimeStamp && shiftNew != 0.0)
			{
				//Still smooth time
				return smoothDoneTimeStamp - shiftOld * ((smoothDoneTimeStamp - realTime) / shiftNew);
			}

			//Can't smooth time or smooth has completed
			return realTime;
		}
	}
	public double RealNetworkTime
	{
		get
		{
			// Server time at the last reply plus local seconds elapsed since; e.g. 500.0 received
			// at local 20.0 gives 503.5 at local 23.5.
			return syncNetworkTimeStamp + realtimeSinceStartup - syncLocalTimeStamp;
		}
	}
	public int AveragePingTime
	{
		get { return status != Status.LoggedIn || SmartFox.LagMonitor == null ? 0 : 0; }
	}
	public float NetworkHealth
	{
		get { return status != Status.LoggedIn ? 0.0f : networkHealth; }
	}

	private double NetworkTimeShift
	{
		// Half the local time elapsed since the last time request was sent, taken as the one-way
		// delay; e.g. sent at 50.0 and handled at 50.2 gives 0.1.
		get { return (realtimeSinceStartup - timeSendSyncRequest) * 0.5; }
	}

	public SmartFox SmartFox
	{
		get { return smartFox; }
		set { smartFox = value; }
	}
	#endregion

	#region Unity callbacks
	// A reference to our connection singleton instance to ensure
	// this class is a singleton.
	private static NetClientSFS _instance = null;

	// public property to be used to access the instance of the
	// class
	public static NetClientSFS instance
	{
		// Creates a host GameObject with this component when none exists; AddComponent runs Awake
		// at once, which also sets _instance and keeps the object across scene loads.
		get {
			if(_instance == null) {
				GameObject client = new GameObject("@NetClientSFS2X");
				_instance = client.AddComponent<NetClientSFS>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Awake event.
	/// </summary>
	private void Awake() {
		// A second instance removes its own GameObject, so the first stays the only one.
		if ((_instance != null) && (_instance != this)) {
			DestroyImmediate (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		realtimeSinceStartup = Time.realtimeSinceStartup;
	}

	private void InitSmartFox(NetworkType type)
	{
		// BlueBox is off for all three transports.
		var useBlueBox = false;

		switch (type)
		{
			case NetworkType.Socket:smartFox = new SmartFox(useBlueBox);
				break;
			case NetworkType.WebSocket:smartFox = new SmartFox(UseWebSocket.WS, useBlueBox);
				break;
			case NetworkType.SecureWebSocket:smartFox = new SmartFox(UseWebSocket.WSS, useBlueBox);
				break;
		}

		// These handlers run when ProcessEvents is called in FixedUpdate; most of them only hand
		// their result to one of the UnityEvent fields.
		smartFox.AddEventListener(SFSEvent.CONNECTION,				OnConnection);
		smartFox.AddEventListener(SFSEvent.LOGIN,					OnLogin);
		smartFox.AddEventListener(SFSEvent.LOGIN_ERROR,				OnLoginError);
		smartFox.AddEventListener(SFSEvent.LOGOUT,					OnLogout);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST,			OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE,		OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN,				OnMySeltEnterRoom);
		smartFox.AddEventListener(SFSEvent.USER_ENTER_ROOM,			OnUserEnterRoom);
		smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM,			OnUserExitRoom);
		smartFox.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE,	OnUserVariablesUpdate);

		//It's for resume connection, not login
		smartFox.AddEventListener(SFSEvent.CONNECTION_RESUME,		OnLogin);

		// Connect, login and logout results reach these handlers, which update status and finish
		// the pending callback.
		eventConnect.RegisterEventListener(gameObject, OnConnectionOnMainThread);
		eventLogin.RegisterEventListener(gameObject, OnLoginOnMainThread);
		eventLogout.RegisterEventListener(gameObject, OnLogoutOnMainThread);

		//Debug logs
		smartFox.AddLogListener(logLevel, OnDebugMessage);
		Debug.LogWarning("Smartfox init");
	}

	private void FixedUpdate()
	{
		// Refreshed before ProcessEvents, so handlers run in this step, the time reply included,
		// read the current time.
		realtimeSinceStartup = Time.realtimeSinceStartup;

		//Sustain smartfox
		if(smartFox != null)
			smartFox.ProcessEvents();

		// Updated after ProcessEvents, so results that SmartFox handlers passed on during this
		// step reach these objects before their Update runs.
		eventConnect.Update();
		eventLogin.Update();
		eventLogout.Update();
		eventUserJoin.Update();
		eventUserLeave.Update();
		eventUserVariablesUpdate.Update();
		eventConnectionLost.Update();

		// Covers every extension command that has had a listener registered.
		foreach(var eventRegister in eventRegisters.Values)
		{
			eventRegister.Update();
		}
	}

	private void Update()
	{
		SyncTimeUpdate();
	}

	private void OnApplicationQuit()
	{
		if(SmartFox != null)
		{
			// Status becomes Disconnected at once, without waiting for the connection-lost event.
			SmartFox.Disconnect();
		}

		status = Status.Disconnected;
	}
	#endregion

	#region Public methods
	public void Connect(Action<Exception> onCompleted = null)
	{
		Connect(serverHost, serverPort, networkType, onCompleted);
	}

	public void Connect(string serverHost, int serverPort, NetworkType type, Action<Exception> onCompleted = null)
	{
		// Only a Disconnected client starts connecting, and OnConnectionOnMainThread finishes the
		// callback later. Busy reports ServiceBusyException and Connected or LoggedIn reports
		// UnsuitableStatusException, both called synchronously here.
		if(status == Status.Disconnected)
		{
			// Runs before status changes, so each attempt gets its own SmartFox instance and
			// listeners.
			InitSmartFox(type);

			status = Status.Busy;
			this.onCompleted = onCompleted;

			SmartFox.Connect(serverHost, serverPort);
		}
		else if(status == Status.Busy)
		{
			if(onCompleted != null)
			{
				onCompleted(new ServiceBusyException());
			}
		}
		else
		{
			if(onCompleted != null)
			{
				onCompleted(new UnsuitableStatusException());
			}
		}
	}

	public void Disconnect(Action<Exception> onCompleted = null)
	{
		// Only Connected or LoggedIn proceed; the callback then finishes in OnConnectionLost,
		// which SmartFox raises for a requested disconnect too. Disconnected gives
		// UnsuitableStatusException and Busy gives ServiceBusyException.
		if(status == Status.Disconnected)
		{
			if(onCompleted != null)
			{
				onCompleted(new UnsuitableStatusException());
			}
		}
		else if(status == Status.Busy)
		{
			if(onCompleted != null)
			{
				onCompleted(new ServiceBusyException());
			}
		}
		else
		{
			status = Status.Busy;
			this.onCompleted = onCompleted;
			SmartFox.Disconnect();
		}
	}

	public void Login(Action<Exception> onCompleted = null)
	{
		Login(zoneName, username, password, onCompleted);
	}

	public void Login(string zoneName, string username, string password, Action<Exception> onCompleted = null)
	{
		// Login is only sent from Connected; OnLoginOnMainThread then sets LoggedIn on success or
		// Connected on error and finishes the callback.
		if(status == Status.Connected)
		{
			status = Status.Busy;
			this.onCompleted = onCompleted;
			SmartFox.Send(new LoginRequest(username, password, zoneName));
		}
		else if(status == Status.Busy)
		{
			if(onCompleted != null)
			{
				onCompleted(new ServiceBusyException());
			}
		}
		else
		{
			if(onCompleted != null)
			{
				onCompleted(new UnsuitableStatusException());
			}
		}
	}

	public void ConnectAndLogin(Action<Exception> onCompleted = null)
	{
		ConnectAndLogin(serverHost, serverPort, networkType, zoneName, username, password, onCompleted);
	}

	public void ConnectAndLogin(string serverHost, int serverPort, NetworkType type, string zoneName, string username, string password, Action<Exception> onCompleted = null)
	{
		// Login starts from inside the connect callback, when status is already Connected, so its
		// status check passes. A connect error goes straight to onCompleted and Login is skipped.
		Connect(serverHost, serverPort, type, (ex) => 
			{
				if(ex == null)
				{
					Login(zoneName, username, password, onCompleted);
				}
				else
				{
					if(onCompleted != null)
					{
						onCompleted(ex);
					}
				}
			});
	}

	public bool SendRequest(string requestName, ISFSObject requestParams = null)
	{
		// Returns false and sends nothing unless logged in with a non-null name; a null params
		// object is sent as an empty SFSObject.
		if(status != Status.LoggedIn || requestName == null)
			return false;

		if(requestParams == null)
			requestParams = new SFSObject();

		SmartFox.Send(new ExtensionRequest(requestName, requestParams));

		return true;
	}

	public void Logout(Action<Exception> onCompleted = null)
	{
		// From any other status nothing is sent and onCompleted is never called.
		if(status == Status.LoggedIn)
		{
			status = Status.Busy;
			this.onCompleted = onCompleted;
			SmartFox.Send(new LogoutRequest());
		}
	}

	public void RegisterEventListener(string eventName, GameObject listener, Action<ISFSObject, Exception> eventHandler)
	{
		if(eventName == null)
			return;

		UnityEvent<ISFSObject> eventRegister;

		// The collection for a name is created on first use and reused for later listeners of that
		// name.
		if(!eventRegisters.ContainsKey(eventName))
		{
			eventRegister = new UnityEvent<ISFSObject>();
			eventRegisters.Add(eventName, eventRegister);
		}
		else
		{
			eventRegister = eventRegisters[eventName];
		}

		eventRegister.RegisterEventListener(listener, eventHandler);
	}

	public void UnregisterEventListener(string eventName, GameObject listener)
	{
		// Null arguments or a name never registered are ignored.
		if(eventName == null || listener == null || !eventRegisters.ContainsKey(eventName))
			return;

		eventRegisters[eventName].UnregisterEventListener(listener);
	}

	public void RegisterUserJoinEventListener(GameObject listener, Action<EPSFSUserJoin, Exception> eventHandler)
	{
		eventUserJoin.RegisterEventListener(listener, eventHandler);
	}

	public void UnregisterUserJoinEventListener(GameObject listener)
	{
		if(listener == null)
			return;

		eventUserJoin.UnregisterEventListener(listener);
	}

	public void RegisterUserLeaveEventListener(GameObject listener, Action<EPSFSUserLeave, Exception> eventHandler)
	{
		eventUserLeave.RegisterEventListener(listener, eventHandler);
	}

	public void UnregisterUserLeaveEventListener(GameObject listener)
	{
		if(listener == null)
			return;

		eventUserLeave.UnregisterEventListener(listener);
	}

	public void RegisterUserVariablesUpdateEventListener(GameObject listener, Action<User, Exception> eventHandler)
	{
		eventUserVariablesUpdate.RegisterEventListener(listener, eventHandler);
	}

	public void UnregisterUserVariablesUpdateEventListener(GameObject listener)
	{
		if(listener == null)
			return;
		
		eventUserVariablesUpdate.UnregisterEventListener(listener);
	}

	public void RegisterConnectionLostEventListener(GameObject listener, Action<DisconnectReason, Exception> eventHandler)
	{
		eventConnectionLost.RegisterEventListener(listener, eventHandler);
	}

	public void UnregisterConnectionLostEventListener(GameObject listener)
	{
		if(listener == null)
			return;
		
		eventConnectionLost.UnregisterEventListener(listener);
	}
	#endregion

	#region Event handlers
	private void OnConnection(BaseEvent evt)
	{
		// SmartFox reports the connect result as a bool under "success"; OnConnectionOnMainThread
		// applies it.
		var success = (bool)evt.Params["success"];
		eventConnect.InvokeEventListenerOnUnityThread(success, null);
	}

	private void OnConnectionOnMainThread(bool isSuccess, Exception exception)
	{
		// Taken and cleared before invocation, so the ConnectAndLogin callback can call Login and
		// store a new callback without it being wiped here.
		var onCompleted = this.onCompleted;
		this.onCompleted = null;

		if(isSuccess)
		{
			Debug.LogWarning("Connection successful!");
			// Status is set before the callback, so a Login from inside it is accepted.
			status = Status.Connected;

			if(onCompleted != null)
			{
				onCompleted(null);
			}
		}
		else
		{
			Debug.LogError("Can't connect to server!");
			// Back to Disconnected, so Connect can be tried again.
			status = Status.Disconnected;

			if(onCompleted != null)
			{
				onCompleted(new ConnectErrorException());
			}
		}
	}

	private void OnLogin(BaseEvent evt)
	{
		eventLogin.InvokeEventListenerOnUnityThread(true, null);
	}

	private void OnLoginError(BaseEvent evt)
	{
		Exception ex = null;
		// Code 6 (LOGIN_ALREADY_LOGGED) becomes AlreadyLoggedException; every other code becomes
		// LoginErrorException.
		var code = (short)evt.Params["errorCode"];

		if(code == (short)ErrorCode.LOGIN_ALREADY_LOGGED)
		{
			ex = new AlreadyLoggedException();
		}
		else
		{
			ex = new LoginErrorException();
		}

		Debug.LogError("SFS Login Error. Code: " + code + ", Message: " + evt.Params["errorMessage"]);
		// A failure goes through the same eventLogin path as a success, with isSuccess false and
		// the exception attached.
		eventLogin.InvokeEventListenerOnUnityThread(false, ex);
	}

	private void OnLoginOnMainThread(bool isSuccess, Exception exception)
	{
		if(isSuccess)
		{
			Debug.LogWarning("Login successful!");
			status = Status.LoggedIn;
			// The first sync goes out at once, so that the clock is right before a season begins.
			syncTimeCountdown = 0;
			
			var onCompleted = this.onCompleted;
			this.onCompleted = null;
			
			if(onCompleted != null)
			{
				onCompleted(null);
			}
		}
		else
		{
			Debug.LogError("Can't login to zone!");
			// A failed login leaves the connection open, so Login can be retried without
			// reconnecting.
			status = Status.Connected;

			var onCompleted = this.onCompleted;
			this.onCompleted = null;

			if(onCompleted != null)
			{
				onCompleted(exception);
			}
		}
	}

	private void OnLogout(BaseEvent evt)
	{
		eventLogout.InvokeEventListenerOnUnityThread(true, null);
	}

	private void OnLogoutOnMainThread(bool isSuccess, Exception exception)
	{
		Debug.LogWarning("Logout successful!");
		// Logout keeps the connection; clearing the server stamp makes the first reply after a new
		// login count as the first again.
		status = Status.Connected;
		syncNetworkTimeStamp = 0.0;

		var onCompleted = this.onCompleted;
		this.onCompleted = null;

		if(onCompleted != null)
		{
			onCompleted(null);
		}
	}

	private void OnConnectionLost(BaseEvent evt)
	{
		var reason = (string)evt.Params["reason"];
		// Status and clock are reset here directly, not through an event object. Any pending
		// callback gets null, which is how Disconnect completes.
		status = Status.Disconnected;
		syncNetworkTimeStamp = 0.0;

		var onCompleted = this.onCompleted;
		this.onCompleted = null;
		
		if(onCompleted != null)
		{
			onCompleted(null);
		}

		var disconnectReason = DisconnectReason.Unknown;

		// Upper-casing makes the match case-insensitive; e.g. "idle" gives Timeout, and any reason
		// not listed gives Unknown.
		switch(reason.ToUpper())
		{
			case "IDLE":
				disconnectReason = DisconnectReason.Timeout; break;
			case "MANUAL":
				disconnectReason = DisconnectReason.Manual; break;
			case "KICK":
				disconnectReason = DisconnectReason.Kicked; break;
			case "BAN":
				disconnectReason = DisconnectReason.Banned; break;
			default:
				break;
		}
		
		eventConnectionLost.InvokeEventListenerOnUnityThread(disconnectReason, null);
	}

	private void OnDebugMessage(BaseEvent evt)
	{
		var message = (string)evt.Params["message"];
		Debug.Log("[SFS DEBUG] " + message);
	}

	private void OnExtensionResponse(BaseEvent evt)
	{
		// Time replies are handled here; every other command goes to listeners registered under
		// its name, and a command with no listeners is dropped.
		var cmd = (string)evt.Params["cmd"];
		var param = (SFSObject)evt.Params["params"];

		switch (cmd)
		{
		case EN_SYNC_TIME:
			OnSyncTimeEventReceived(param.GetDouble(EP_SYNC_TIME__TIME));
			break;
		default:
			InvokeEventListener(cmd, param, null);
			break;
		}
	}

	private void OnMySeltEnterRoom(BaseEvent evt) 
	{
		var room = (Room)evt.Params["room"];

		// Only game rooms raise join events; joining any other room raises nothing.
		if(!room.IsGame)
			return;

		Debug.Log("I just joined Room " + room.Name);
		// My own join raises the same event as another user's, with MySelf as the user.
		eventUserJoin.InvokeEventListenerOnUnityThread(new EPSFSUserJoin() { User = SmartFox.MySelf, Room = room }, null);
	}

	private void OnUserEnterRoom(BaseEvent evt) 
	{
		var room = (Room)evt.Params["room"];

		if(!room.IsGame)
			return;

		var user = (User)evt.Params["user"];

		Debug.Log("User " + user.Name + " just joined Room " + room.Name);
		eventUserJoin.InvokeEventListenerOnUnityThread(new EPSFSUserJoin() { User = user, Room = room }, null);
	}

	private void OnUserExitRoom(BaseEvent evt)
	{
		var room = (Room)evt.Params["room"];

		if(!room.IsGame)
			return;

		var user = (User)evt.Params["user"];

		// Self and others raise the same leave event; only the log line differs.
		if(user == SmartFox.MySelf)
		{
			Debug.Log("I just left Room " + room.Name);
		}
		else
		{
			Debug.Log("User " + user.Name + " just left Room " + room.Name);
		}

		eventUserLeave.InvokeEventListenerOnUnityThread(new EPSFSUserLeave() { User = user, Room = room }, null);
	}

	private void OnUserVariablesUpdate(BaseEvent evt)
	{
		// Raised for users in any room, with no game-room filter.
		var user = (User)evt.Params["user"];
		eventUserVariablesUpdate.InvokeEventListenerOnUnityThread(user, null);
	}
	#endregion

	#region Event invokers
	protected void InvokeEventListener(string eventName, SFSObject eventParams, Exception exception)
	{
		// Nothing happens for a null name or one with no listeners.
		if(eventName == null || !eventRegisters.ContainsKey(eventName))
			return;

		eventRegisters[eventName].InvokeEventListenerOnUnityThread(eventParams, exception);
	}
	#endregion

	#region Time sync
	/// <summary>
	/// Local clock reading when the last time request was sent; NetworkTimeShift measures from it.
	/// </summary>
	private double timeSendSyncRequest;
	/// <summary>
	/// Seconds until the next time request; at 0 or below, the next frame while logged in sends
	/// one.
	/// </summary>
	private double syncTimeCountdown;
	/// <summary>
	/// End of the current smoothing span and the two offsets NetworkTime blends with; shiftNew 0
	/// turns smoothing off.
	/// </summary>
	private double smoothDoneTimeStamp;
	private double shiftOld;
	private double shiftNew;
	/// <summary>
	/// The last three health samples, oldest first; -1 marks an empty slot, so early averages use
	/// fewer samples.
	/// </summary>
	private float[] healthSampleBuffer = new float[] { -1.0f, -1.0f, -1.0f };
	
	private void SendSyncTimeRequest()
	{
		// Stamped before sending, so the reply's delay is measured from the request.
		timeSendSyncRequest = realtimeSinceStartup;
		SendRequest(RN_SYNC_TIME, null);
	}

	private void SyncTimeUpdate()
	{

		if(CurrentStatus == Status.LoggedIn)
		{
			// E.g. right after login the countdown is 0, so a request goes out on the first frame,
			// then after each further SYNC_TIME_INTERVAL seconds of Time.deltaTime.
			if(syncTimeCountdown > 0.0)
			{
				syncTimeCountdown -= Time.deltaTime;
			}
			else
			{
				SendSyncTimeRequest();
				syncTimeCountdown = SYNC_TIME_INTERVAL;
			}
		}

	}

	private void OnSyncTimeEventReceived(double timeFromServer)
	{
		var correctedServerTime = timeFromServer;
		
		// The first reply after login, with the stamp at 0, is stored as sent, with no delay
		// correction, smoothing or health sample.
		if(syncNetworkTimeStamp > 0.0)
		{
			//Cancel shifting time caused by transferting from server to client
			correctedServerTime += NetworkTimeShift;

			// Read before the stamps below are replaced, so it is the clock the game shows right
			// now.
			var smoothAnchor = NetworkTime;

			// A gap over 5 seconds snaps: e.g. shown 100 and corrected 110 give
			// smoothDoneTimeStamp 110 and both shifts 0, so NetworkTime returns RealNetworkTime at
			// once.
			if(Math.Abs(correctedServerTime - smoothAnchor) > 5.0)
			{
				smoothDoneTimeStamp = correctedServerTime;
				shiftNew = shiftOld = 0.0;
			}
			else //Apply smooth time
			{
				// Taking the max keeps the shown clock from running backwards: a clock ahead of
				// the server slows down instead. E.g. shown 100.4 and corrected 100.0 give done
				// 101.4, shiftNew 1.4 and shiftOld 1.0, so NetworkTime advances at 1/1.4 of real
				// speed until 101.4.
				smoothDoneTimeStamp = Math.Max(correctedServerTime, smoothAnchor) + SMOOTH_TIME_DURATION;
				shiftNew = smoothDoneTimeStamp - correctedServerTime;
				shiftOld = smoothDoneTimeStamp - smoothAnchor;
			}

			UpdateNetworkHealth();
		}
		
		syncNetworkTimeStamp = correctedServerTime;
		syncLocalTimeStamp = realtimeSinceStartup;
	}

	private void UpdateNetworkHealth()
	{
		var sampleHealth = 0.0f;
		var timeShift = Mathf.Abs((float)NetworkTimeShift); //Network time include shifting caused by network delay

		//Calculate network health
		if(timeShift <= BEST_TIME_SHIFT)
		{
			sampleHealth = 1.0f;
		}
		else if(timeShift >= WORST_TIME_SHIFT)
		{
			sampleHealth = 0.0f;
		}
		else
		{
			// E.g. a delay of 0.175 s gives 1 - 0.125 / 0.25 = 0.5.
			sampleHealth = 1.0f - (timeShift - BEST_TIME_SHIFT) / (WORST_TIME_SHIFT - BEST_TIME_SHIFT);
		}

		//Calculate average health of the last buffered samples
		var networkHealthCount = 1;
		var networkTotalHealth = sampleHealth;

		// Starts at 1 because slot 0 is the oldest and is dropped by the left shift, so the
		// average covers this sample plus the two newest stored ones. E.g. buffer {-1, 0.5, 1.0}
		// with sample 0 gives (0 + 0.5 + 1.0) / 3 = 0.5 and leaves {0.5, 1.0, 0}.
		for(var i = 1; i < healthSampleBuffer.Length; ++i)
		{
			if(healthSampleBuffer[i] >= 0.0f)
			{
				networkTotalHealth += healthSampleBuffer[i];
				networkHealthCount++;
			}

			healthSampleBuffer[i - 1] = healthSampleBuffer[i];
		}

		healthSampleBuffer[healthSampleBuffer.Length - 1] = sampleHealth;
		this.networkHealth = networkTotalHealth / networkHealthCount;
	}
	#endregion

	#region Nested types
	public enum NetworkType
	{
		Socket,
		WebSocket,
		SecureWebSocket
	}

	/// <summary>
	/// Busy covers any Connect, Disconnect, Login or Logout in flight.
	/// </summary>
	public enum Status
	{
		Disconnected,
		Connected,
		LoggedIn,

		Busy = 9
	}

	/// <summary>
	/// Compared against the errorCode of a SmartFox login error; only LOGIN_ALREADY_LOGGED is
	/// checked here.
	/// </summary>
	public enum ErrorCode
	{
		LOGIN_BAD_USERNAME = 2,
		LOGIN_ALREADY_LOGGED = 6,
	}

	/// <summary>
	/// Set in OnConnectionLost from the reason string SmartFox supplies.
	/// </summary>
	public enum DisconnectReason
	{
		Timeout,
		Manual,
		Banned,
		Kicked,
		Unknown
	}
	#endregion
}
