/*
 * Keeps one persistent Unity component that wraps the shared NetClientSFS connection for a fish
 * game. It turns calls such as shoot, change weapon or fast bet into short-named server requests,
 * and turns server events into typed models for listeners registered per GameObject. Awake stores
 * the instance, keeps it across scene loads and registers every server handler, so it must have
 * run before events arrive. The handlers share the player's own user model, the opponent list with
 * its id map, and the season start time used to convert between absolute network time and season
 * time. Joining, leaving, logout and disconnect keep the opponent list and the property-change
 * subscriptions in step.
 */
using UnityEngine;
using System;
using Promises;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using RENNETRA.Network;
using RENNETRA.Common;
using System.Collections.Generic;
using System.Linq;

public class RENNETRAGameClient : MonoBehaviour
{
    #region Constant

    //Static request name
    private const string RN_BEGIN_GAME = "RBG";
    private const string RN_END_GAME = "REG";
    private const string RN_BEGIN_TRIAL = "RBT";
    private const string RN_SHOOT = "RS"; 
    private const string RP_SHOOT__TIME = "T";
    private const string RP_SHOOT__ANGLE = "A";
    private const string RN_CHANGE_POSITION = "RCP";
    private const string RP_CHANGE_POSITION__NEW_POSITION = "P";
    private const string RN_CHANGE_WEAPON = "RCW";
    private const string RP_CHANGE_WEAPON__NEW_WEAPON = "W";
    private const string RN_CHANGE_BET_RATE = "RCB";
    private const string RP_CHANGE_BET_RATE__NEW_BET_RATE = "B";
    private const string RN_REFRESH_PROFILE = "RRP";
    private const string RN_FAST_BET = "RFB";
    private const string RP_FAST_BET__AMOUNT = "A";
    private const string RN_LEAVE_BET_ROOM = "RLBR"; 
    private const string RN_JOIN_BET_ROOM = "RJBR";
    private const string RP_JOIN_BET_ROOM__ROOM_ID = "R";
    private const string RP_JOIN_BET_ROOM__RESULT = "S";
    
    //Static event params name
    private const string EN_BEGIN_SEASON = "EBS";
    /// <summary>
    /// EN_ names identify server events, and EP_ keys are read only from that event's parameter
    /// object, so the same letters are reused across events.
    /// </summary>
    private const string EP_BEGIN_SEASON__START_TIME = "ST";
    private const string EP_BEGIN_SEASON__ID = "ID";
    private const string EP_BEGIN_SEASON__NAME = "N";
    private const string EP_BEGIN_SEASON__FISH_STATE_TABLE = "FS";
    private const string EP_BEGIN_SEASON__SCHEDULE_ROUTES = "R";
    private const string EP_BEGIN_SEASON__SCHEDULE_TIMES = "T";
    
    private const string EN_SHOOT = "ES";
    private const string EP_SHOOT__TIME = "T";
    private const string EP_SHOOT__ANGLE = "A";
    
    private const string EN_KILL_FISH = "EKF";
    private const string EP_KILL_FISH__TIME = "T";

    private const string EN_RELOAD_CONFIG = "ERC";

    private const string EN_UPDATE_MEGA_PRIZE = "EUMP";
    private const string EP_UPDATE_MEGA_PRIZE_VALUE = "V";

    private const string EN_WIN_MEGA_PRIZE = "EWMP";
    private const string EP_WIN_MEGA_PRIZE_USER = "U";
	private const string EP_WIN_MEGA_PRIZE_VALUE = "V";
	private const string EP_WIN_MEGA_PRIZE_CASH_VALUE = "RV";	
	private const string EP_WIN_MEGA_PRIZE_RESET_VALUE = "R";

    private const string EN_BEGIN_BET_BATTLE = "EBBB";
    private const string EP_BEGIN_BET_BATTLE__BEGIN_TIME = "B";
    private const string EP_BEGIN_BET_BATTLE__END_TIME = "E";

    private const string EN_END_BET_BATTLE = "EEBB";
    private const string EP_END_BET_BATTLE__WIN_USERS = "U";
    private const string EP_END_BET_BATTLE__WIN_PRIZE = "M";

	private const string EN_UPDATE_WAITING_BETS = "EUWB";
	private const string EP_UPDATE_WAITING_BETS__AMOUNT = "A";

    #endregion

    /// <summary>
    /// Shared network client taken from NetClientSFS.instance in Awake; every request and handler
    /// registration goes through it.
    /// </summary>
    private NetClientSFS client;
	/// <summary>
	/// Model of the logged-in user, built after login and set to null by MyselfLeave; handlers that
	/// read it assume login has happened.
	/// </summary>
	private RENNETRAUser mySelf;
	private List<RENNETRAUser> opponents = new List<RENNETRAUser>();
	/// <summary>
	/// Opponents keyed by SFS user id and kept in step with the opponents list, so the leave,
	/// update, shoot and kill handlers find a model without scanning the list.
	/// </summary>
	private Dictionary<int, RENNETRAUser> userOpponentMap = new Dictionary<int, RENNETRAUser>();

    /// <summary>
    /// Local event hubs: listeners register per GameObject and receive the model plus an exception,
    /// which the handlers below pass through from the network layer.
    /// </summary>
    private UnityEvent<RENNETRAUser> eventUserJoin = new UnityEvent<RENNETRAUser>();
    private UnityEvent<RENNETRAUser> eventUserLeave = new UnityEvent<RENNETRAUser>();
    private UnityEvent<RENNETRAUser> eventMyselfJoin = new UnityEvent<RENNETRAUser>();
    private UnityEvent<RENNETRAUser> eventMyselfLeave = new UnityEvent<RENNETRAUser>();
    private UnityEvent<NMUserPropertyChanged> eventUserInfoUpdate = new UnityEvent<NMUserPropertyChanged>();

    /// <summary>
    /// Network time at which the current season began, set by the begin-season event; it stays 0
    /// until then, so SeasonTime equals NetworkTime before the first season.
    /// </summary>
    private double beginSeasonTime;
    private UnityEvent<NMStartSeason> eventStartSeason = new UnityEvent<NMStartSeason>();
    private UnityEvent<NMShoot> eventShoot = new UnityEvent<NMShoot>();
    private UnityEvent<NMKillFish> eventKillFish = new UnityEvent<NMKillFish>();

    private UnityEvent<NetModel> eventReloadConfig = new UnityEvent<NetModel>();

    private UnityEvent<NMMegaPrize> eventUpdateMegaPrize = new UnityEvent<NMMegaPrize>();
    private UnityEvent<NMWinMegaPrize> eventWinMegaPrize = new UnityEvent<NMWinMegaPrize>();

    private UnityEvent<NMBeginBetBattle> eventBeginBetBattle = new UnityEvent<NMBeginBetBattle>();
    private UnityEvent<NMEndBetBattle> eventEndBetBattle = new UnityEvent<NMEndBetBattle>();

	private UnityEvent<int> eventChangeWaitingBets = new UnityEvent<int>();

	#region Public properties

	public double NetworkTime
	{
		get { return client.NetworkTime; }
	}

	public float SeasonTime
	{
		// Example: a season began at 1000.0 and network time is 1012.5, giving 12.5; the double
		// difference is cast to float.
		get { return (float)(NetworkTime - beginSeasonTime); }
	}

    public float AveragePingTime
    {
		// The client's average ping divided by 1000, so 250 becomes 0.25.
		get { return client.AveragePingTime / 1000f; }
	}

	public float NetworkHealth
	{
		get { return client.NetworkHealth; }
	}

	public NetClientSFS.Status Status {
		get { return client.CurrentStatus; }
	}

	public RENNETRAUser MySelf {
		get { return mySelf; }
	}

	public List<RENNETRAUser> Opponents {
		get { return opponents; }
	}

	#endregion
    #region Singleton

    private static RENNETRAGameClient _instance = null;

    public static RENNETRAGameClient instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (RENNETRAGameClient)FindObjectOfType(typeof(RENNETRAGameClient));
                if (_instance == null)
                {
                    GameObject container = new GameObject("@RENNETRAGameClient");
                    _instance = container.AddComponent<RENNETRAGameClient>();
                }
            }

            return _instance;
        }
    }

    #endregion
	#region Monobehavior events

	void Awake ()
	{
		// A second component, for example from a reloaded scene, destroys its own GameObject so
		// that only the first instance keeps handlers registered.
		if(_instance != null && _instance != this){
			DestroyImmediate(gameObject);
			return;
		}

		_instance = this;

		// Survives scene loads, so the connection state and the registered listeners persist.
		DontDestroyOnLoad(gameObject);

		client = NetClientSFS.instance;

        // Handlers are registered once, here, on this GameObject; they receive events from the
        // shared client.
        RegisterEventListeners();
	}
	
	#endregion
	#region Public methods
	
	//Connect
	public IPromise Connect(string serverHost, int serverPort, NetClientSFS.NetworkType type)
   	{
        Promise promise = new Promise();

        // Adapts the callback to the promise: a non-null exception rejects it, otherwise it
        // resolves.
        client.Connect(serverHost, serverPort, type, (ex) =>
        {
            if (ex != null)
            {
                promise.Reject(ex);
                return;
            }

            promise.Resolve();
        });

        return promise;
    }

	//Disconnect
	public IPromise Disconnect()
   	{
        Promise promise = new Promise();

        client.Disconnect((ex) =>
        {
            if (ex != null)
            {
                promise.Reject(ex);
                return;
            }

            promise.Resolve();
        });

        return promise;
    }

    //Combie of connect and login
    public IPromise ConnectAndLogin(string serverHost, int serverPort, NetClientSFS.NetworkType type, string zoneName, string username, string password)
    {
        Promise promise = new Promise();

		// Connects and logs in when disconnected, or only logs in when already connected; in any
		// other state the promise is rejected.
		if (client.CurrentStatus == NetClientSFS.Status.Disconnected) {

			client.ConnectAndLogin (serverHost, serverPort, type, zoneName, username, password, (ex) => {
				// mySelf is rebuilt from client.MySelf before the error check, so it is assigned
				// even when login fails; its property changes are forwarded through
				// OnUserPropertyChangedHandler.
				mySelf = RENNETRAUser.FromSFSUser (client.MySelf, OnUserPropertyChangedHandler);

				if (ex != null) {
					promise.Reject (ex);
					return;
				}

				promise.Resolve();
			});
		} else if (client.CurrentStatus == NetClientSFS.Status.Connected) {

			client.Login(zoneName, username, password, (ex) => {
				mySelf = RENNETRAUser.FromSFSUser (client.MySelf, OnUserPropertyChangedHandler);

				if (ex != null) {
					promise.Reject (ex);
					return;
				}

				promise.Resolve();
			});
		} else {
			// Busy gives ServiceBusyException; any other status gives UnsuitableStatusException.
			promise.Reject (client.CurrentStatus == NetClientSFS.Status.Busy ? (Exception) new ServiceBusyException () : new UnsuitableStatusException ());
		}

        return promise;
    }

    //Logout
    public IPromise Logout()
    {
        Promise promise = new Promise();

		// Local user and opponent state is dropped before the server logout is sent, so it is
		// cleared even if the logout later fails.
		MyselfLeave ();

		client.Logout((ex) =>
        {
            if (ex != null)
            {
                promise.Reject(ex);
                return;
            }

            promise.Resolve();
        });

        return promise;
    }

	//Request begin game
	public void RequestBeginGame()
	{
		Debug.Log ("RequestBeginGame");

		// Requests with no parameters pass null.
		client.SendRequest (RN_BEGIN_GAME, null);
	}

	//Request begin trial
	public void RequestBeginTrial()
	{
		Debug.Log ("RequestBeginTrial");

		client.SendRequest (RN_BEGIN_TRIAL, null);
	}

    //Request end game
    public void RequestEndGame()
	{
		Debug.Log ("RequestEndGame");

		client.SendRequest (RN_END_GAME, null);
	}
	
    //Change position
	public void RequestChangePosition(int newPosition)
	{
		// Returns without sending when the seat is already ours or is held by any current
		// opponent; the position is sent as a single byte.
		if (mySelf.Position == newPosition) {
			return;
		}

		foreach (RENNETRAUser opp in opponents) {
			if (opp.Position == newPosition) {
				return;
			}
		}
		
		ISFSObject param = new SFSObject ();
		param.PutByte (RP_CHANGE_POSITION__NEW_POSITION, (byte)newPosition);

		client.SendRequest (RN_CHANGE_POSITION, param);

		Debug.LogWarning("Change position sent");
	}

    //Change weapon
	public void RequestChangeWeapon(int newWeapon)
	{
		// No request is sent when the weapon is unchanged.
		if (mySelf.Weapon == newWeapon) {
			return;
		}
		
		ISFSObject param = new SFSObject ();
		param.PutByte (RP_CHANGE_WEAPON__NEW_WEAPON, (byte)newWeapon);
		
		client.SendRequest (RN_CHANGE_WEAPON, param);
	}

    //Change bet
	public void RequestChangeBetRate(int newBetRate)
	{
		if (mySelf.BetRate == newBetRate) {
			return;
		}
        
        // Array.Find returns 0 when no rate matches, so an unknown rate falls back to the first
        // configured rate, or to 0 for an empty list. Example: with rates {1,2,5}, a request for 3
        // sends 1.
        int matchedRate = System.Array.Find(SingletonMono<RENNETRASystem>.instance.BetRates, (rate) => { return rate == newBetRate; });
        if (matchedRate == 0)
        {
           newBetRate = SingletonMono<RENNETRASystem>.instance.BetRates.FirstOrDefault();
        }

		ISFSObject param = new SFSObject ();
		// Sent as a byte, so only the low 8 bits of the rate reach the server.
		param.PutByte (RP_CHANGE_BET_RATE__NEW_BET_RATE, (byte)newBetRate);
		
		client.SendRequest (RN_CHANGE_BET_RATE, param);
	}

	public bool RequestRefreshProfile()
	{
		// Returns the client's send result, so callers can tell whether the request went out.
		return client.SendRequest (RN_REFRESH_PROFILE, null);
	}

	//Request shoot 
	public void RequestShoot(Vector3 shootDirection, float shootTime)
	{
		// The angle is encoded in ten-thousandths of a radian; for users at positions above 1 the
		// direction is negated first.
		short shortAngle = RENNETRAGameClientUtils.DirectionToAngle (shootDirection, MySelf.Position > 1);
		ISFSObject param = new SFSObject();
		// shootTime is season-relative; adding beginSeasonTime sends an absolute network time,
		// which the shoot event handler converts back.
		param.PutDouble(RP_SHOOT__TIME, beginSeasonTime + shootTime);
		param.PutShort(RP_SHOOT__ANGLE, shortAngle);
		client.SendRequest(RN_SHOOT, param);
	}

    //Request fast bet
    public void RequestFastBet(int betAmount)
    {
        // A bet above the current coin balance is dropped locally, and no request is sent.
        if(betAmount > MySelf.Coins)
        {
            return;
        }

        ISFSObject param = new SFSObject();
        param.PutInt(RP_FAST_BET__AMOUNT, betAmount);
        client.SendRequest(RN_FAST_BET, param);
    }

    public void RequestLeaveBetRoom()
    {
        Debug.LogError("RequestLeaveBet");
        client.SendRequest(RN_LEAVE_BET_ROOM, null);
    }

	#endregion
	#region Event registration
    /// <summary>
    /// Each Register/Unregister pair ties a handler to a listener GameObject and removes it by that
    /// same GameObject.
    /// </summary>
    public void RegisterUserJoinEvent(GameObject listener, Action<RENNETRAUser, Exception> eventHandler) {
        eventUserJoin.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterUserJoinEvent(GameObject listener) {
        eventUserJoin.UnregisterEventListener(listener);
    }

	public void RegisterUserLeaveEvent(GameObject listener, Action<RENNETRAUser, Exception> eventHandler) {
        eventUserLeave.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterUserLeaveEvent(GameObject listener) {
        eventUserLeave.UnregisterEventListener(listener);
    }

	public void RegisterMyselfJoinEvent(GameObject listener, Action<RENNETRAUser, Exception> eventHandler) {
        eventMyselfJoin.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterMyselfJoinEvent(GameObject listener) {
        eventMyselfJoin.UnregisterEventListener(listener);
    }

	public void RegisterMyselfLeaveEvent(GameObject listener, Action<RENNETRAUser, Exception> eventHandler) {
        eventMyselfLeave.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterMyselfLeaveEvent(GameObject listener) {
        eventMyselfLeave.UnregisterEventListener(listener);
    }

    public void RegisterUserInfoUpdateEvent(GameObject listener, Action<NMUserPropertyChanged, Exception> eventHandler) {
        eventUserInfoUpdate.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterUserInfoUpdateEvent(GameObject listener) {
        eventUserInfoUpdate.UnregisterEventListener(listener);
    }

	public void RegisterConnectionLostEvent(GameObject listener, Action<NetClientSFS.DisconnectReason, Exception> eventHandler) {
        // Connection-lost listeners go straight to the network client, not through a local event.
        client.RegisterConnectionLostEventListener(listener, eventHandler);
    }

    public void UnregisterConnectionLostEvent(GameObject listener) {
        client.UnregisterConnectionLostEventListener(listener);
    }

	public void RegisterStartSeasonEvent(GameObject listener, Action<NMStartSeason, Exception> eventHandler) {
        eventStartSeason.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterStartSeasonEvent(GameObject listener) {
        eventStartSeason.UnregisterEventListener(listener);
    }

	public void RegisterShootEvent(GameObject listener, Action<NMShoot, Exception> eventHandler) {
        eventShoot.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterShootEvent(GameObject listener) {
        eventShoot.UnregisterEventListener(listener);
    }

	public void RegisterKillFishEvent(GameObject listener, Action<NMKillFish, Exception> eventHandler) {
        eventKillFish.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterKillFishEvent(GameObject listener) {
        eventKillFish.UnregisterEventListener(listener);
    }
	

	public void RegisterReloadConfigEvent(GameObject listener, Action<NetModel, Exception> eventHandler) {
        eventReloadConfig.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterReloadConfigEvent(GameObject listener) {
        eventReloadConfig.UnregisterEventListener(listener);
    }


    public void RegisterUpdateMegaPrizeEvent(GameObject listener, Action<NMMegaPrize, Exception> eventHandler) {
        eventUpdateMegaPrize.RegisterEventListener(listener, eventHandler);
    }

    public void UnregisterUpdateMegaPrizeEvent(GameObject listener) {
        eventUpdateMegaPrize.UnregisterEventListener(listener);
    }

    public void RegisterWinMegaPrizeEvent(GameObject listener, Action<NMWinMegaPrize, Exception> eventHandler) {
        eventWinMegaPrize.RegisterEventListener(listener, eventHandler);
    }

	public void UnregisterWinMegaPrizeEvent(GameObject listener) {
        eventWinMegaPrize.UnregisterEventListener(listener);
    }

    public void RegisterBeginBetBattleEvent(GameObject listener, Action<NMBeginBetBattle, Exception> eventHandler) {
        eventBeginBetBattle.RegisterEventListener(listener, eventHandler);
    }

	public void UnregisterBeginBetBattleEvent(GameObject listener) {
        eventBeginBetBattle.UnregisterEventListener(listener);
    }

    public void RegisterEndBetBattleEvent(GameObject listener, Action<NMEndBetBattle, Exception> eventHandler) {
        eventEndBetBattle.RegisterEventListener(listener, eventHandler);
    }

	public void UnregisterEndBetBattleEvent(GameObject listener) {
        eventEndBetBattle.UnregisterEventListener(listener);
    }

    public void RegisterChangeWaitingBetsEvent(GameObject listener, Action<int, Exception> eventHandler)
    {
        eventChangeWaitingBets.RegisterEventListener(listener, eventHandler);
    }

	public void UnregisterChangeWaitingBetsEvent(GameObject listener)
    {
        eventChangeWaitingBets.UnregisterEventListener(listener);
    }

	private void RegisterEventListeners()
	{
		// User variable updates reach OnEventUserVariablesUpdateHandler, which updates the models;
		// the models' own change events then produce the user-info update event.
		client.RegisterUserVariablesUpdateEventListener (gameObject, OnEventUserVariablesUpdateHandler);
        client.RegisterUserJoinEventListener(gameObject, OnEventUserJoinHandler);
        client.RegisterUserLeaveEventListener(gameObject, OnEventUserLeaveHandler);
        // A lost connection runs MyselfLeave, which clears the local user state.
        client.RegisterConnectionLostEventListener(gameObject, OnEventUserDisconnect);

		client.RegisterEventListener (EN_BEGIN_SEASON, gameObject, OnEventBeginSeasonHandler);
        client.RegisterEventListener(EN_SHOOT, gameObject, OnEventShootHandler);
		client.RegisterEventListener (EN_KILL_FISH, gameObject, OnEventKillFishHandler);

        client.RegisterEventListener(EN_RELOAD_CONFIG, gameObject, OnEventReloadConfigHandler);

        client.RegisterEventListener(EN_UPDATE_MEGA_PRIZE, gameObject, OnEventUpdateMegaPrizeHandler);
        client.RegisterEventListener(EN_WIN_MEGA_PRIZE, gameObject, OnEventWinMegaPrizeHandler);
        
        client.RegisterEventListener(EN_BEGIN_BET_BATTLE, gameObject, OnEventBeginBetBattleHandler);
        client.RegisterEventListener(EN_END_BET_BATTLE, gameObject, OnEventEndBetBattleHandler);
		
		client.RegisterEventListener(EN_UPDATE_WAITING_BETS, gameObject, OnEventChangeWaitingBetsHandler);
	}

	#endregion
    #region Event handlers

    //User Event Handlers
    private void OnEventUserJoinHandler(EPSFSUserJoin eventParams, Exception exception) { 
        // Only game rooms are tracked; joins to other rooms are ignored.
        if (!eventParams.Room.IsGame) {
			return;
        }

        User user = eventParams.User;
		Room room = eventParams.Room;

		// When we join, every other player already in the client's user list is added first, then
		// the myself-join event fires, and last our own join is processed, which fires a user-join
		// event for us as well.
		if (user.IsItMe) { // Myself joined room, i need all the exist opponent 
			foreach (User u in client.Users) {
				if (u.IsItMe == false && u.IsPlayer) {
					Debug.LogError("User " + u.Name + " already in Room " + room.Name);
					ProcessUserJoinRoom(u);
				}
			}

			eventMyselfJoin.InvokeEventListener (MySelf, null);
		} 

		ProcessUserJoinRoom(user);
    }

	/// <summary>
	/// For another user a fresh model is built; an earlier model for the same id is removed from
	/// the list before the map entry is replaced, so a rejoin leaves no duplicate.
	/// </summary>
	private void ProcessUserJoinRoom(User user) {
		RENNETRAUser bcUser;

		if (user.IsItMe) {
			bcUser = mySelf;
		} else {
			bcUser = RENNETRAUser.FromSFSUser(user, OnUserPropertyChangedHandler);

			if(userOpponentMap.ContainsKey(user.Id)){
				opponents.Remove(userOpponentMap[user.Id]);
			}

			userOpponentMap[user.Id] = bcUser;
			opponents.Add(bcUser);
		}

		eventUserJoin.InvokeEventListener (bcUser, null);
	}

    private void OnEventUserLeaveHandler(EPSFSUserLeave eventParams, Exception exception)
    {
        if (!eventParams.Room.IsGame) {
			return;
        }

        User user = eventParams.User;

		// Our own leave clears all opponents and their subscriptions but keeps mySelf, unlike
		// MyselfLeave.
		if(user.IsItMe)
		{
			MyselfLeaveGameRoom();

			eventMyselfLeave.InvokeEventListener(MySelf, null);
		}else {
			// A user never added as an opponent (a non-player already here when we joined) is
			// skipped.
			RENNETRAUser opponent;
			if (!userOpponentMap.TryGetValue(user.Id, out opponent)) {
				return;
			}
			opponents.Remove(opponent);
			userOpponentMap.Remove(user.Id);

			// Unsubscribing stops the departed model from forwarding property changes.
			opponent.onPropertyChangedEvent -= OnUserPropertyChangedHandler;

			eventUserLeave.InvokeEventListener(opponent, null);
		}
    }

	private void OnEventUserDisconnect(NetClientSFS.DisconnectReason reason, Exception exception) {
		MyselfLeave ();
	}

	/// <summary>
	/// Called on logout and disconnect: unsubscribes and clears mySelf, then clears the opponents.
	/// </summary>
	private void MyselfLeave()
	{
		if (mySelf != null) {
			mySelf.onPropertyChangedEvent -= OnUserPropertyChangedHandler;
		} 

		mySelf = null;
		
		MyselfLeaveGameRoom ();	
	}

    private void MyselfLeaveGameRoom()
    {
		foreach (RENNETRAUser u in opponents)
		{
			u.onPropertyChangedEvent -= OnUserPropertyChangedHandler;
		}

        opponents.Clear();
		userOpponentMap.Clear ();
	}

    /// <summary>
    /// Updates the matching model from the SFS user; the model raises its own change event, which
    /// OnUserPropertyChangedHandler forwards. Users missing from the opponent map are ignored.
    /// </summary>
    private void OnEventUserVariablesUpdateHandler(User user, Exception exception) {
        RENNETRAUser bcUser;

		if (user.IsItMe) {
			mySelf.Update(user);
			
			bcUser = mySelf;
		} else {
			if (userOpponentMap.ContainsKey(user.Id)) {
				bcUser = userOpponentMap[user.Id];
				bcUser.Update(user);
			}
		}

		return;
    }

    private void OnUserPropertyChangedHandler(RENNETRAUser.ChangedProperty changedProperty, RENNETRAUser user) {
        // Wraps each model property change in an NMUserPropertyChanged for the info-update
        // listeners.
        eventUserInfoUpdate.InvokeEventListener(new NMUserPropertyChanged() { CmdName = "EvtUserInfoUpdate", ChangedProperty = changedProperty, User = user }, null);
    }
	
	private void OnEventBeginSeasonHandler(ISFSObject eventParams, Exception exception) {
		beginSeasonTime = eventParams.GetDouble(EP_BEGIN_SEASON__START_TIME);

        byte[] rawState = eventParams.GetByteArray(EP_BEGIN_SEASON__FISH_STATE_TABLE).Bytes;
        // The fish state table packs eight flags per byte, least significant bit first, and a set
        // bit maps to false. Example: byte 0x05 gives false, true, false for entries 0 to 2, then
        // true for entries 3 to 7.
        bool[] state = new bool[rawState.Length * 8];
        for(int i = 0; i < state.Length; i++)
        {
            int byteIndex = i / 8;
            int bitIndex = i % 8;
            int bit = 1 << bitIndex;
            state[i] = (rawState[byteIndex] & bit) == bit ? false : true;
        }

        short[] scheduleTimes = eventParams.GetShortArray(EP_BEGIN_SEASON__SCHEDULE_TIMES);
        ISFSArray scheduleRoutes = eventParams.GetSFSArray(EP_BEGIN_SEASON__SCHEDULE_ROUTES);
        // Schedule times and routes are parallel: entry i pairs times[i] with the short array at
        // index i of the routes array, and the list length follows the times array.
        NMScheduleRoute[] scheduleRouteList = new NMScheduleRoute[scheduleTimes.Length];
        for(int i = 0; i < scheduleTimes.Length; i++)
        {
            scheduleRouteList[i] = new NMScheduleRoute()
            {
                time = scheduleTimes[i],
                routes = scheduleRoutes.GetShortArray(i)
            };
        }

        eventStartSeason.InvokeEventListener(new NMStartSeason()
        {
            CmdName = "EvtStartSeason",
            SeasonId = eventParams.GetInt(EP_BEGIN_SEASON__ID),
            SeasonName = eventParams.GetUtfString(EP_BEGIN_SEASON__NAME),
            StartTime = beginSeasonTime,
            FishState = state,
            ScheduleRoutes = scheduleRouteList
        }, exception);
    }
	
	private void OnEventShootHandler(ISFSObject eventParams, Exception exception)
	{
        // Shots are keyed by user id as a string, each key holding an array of shots. Each shot's
        // absolute time becomes season time, and its angle becomes a direction based on the
        // shooter's position. Users other than us are looked up in the opponent map.
        foreach (User user in client.Users) {
            string key = user.Id.ToString();

            if (eventParams.ContainsKey(key))
            {
                RENNETRAUser bcUser;

                if (user.IsItMe)
                {
                    bcUser = mySelf;
                }
                else
                {
                    bcUser = userOpponentMap[user.Id];
                }

                ISFSArray shootArray = eventParams.GetSFSArray(key);
                for (int i = 0; i < shootArray.Count; i++)
                {
                    ISFSObject shootObject = shootArray.GetSFSObject(i);
                    // Converts back from the absolute time sent by RequestShoot: for a season
                    // begun at 1000.0, a shot at 1003.2 gives 3.2.
                    float time = (float)(shootObject.GetDouble(EP_SHOOT__TIME) - beginSeasonTime);
                    short angle = shootObject.GetShort(EP_SHOOT__ANGLE);
                    Vector3 direction = RENNETRAGameClientUtils.AngleToDirection(angle, bcUser.Position > 1);
					eventShoot.InvokeEventListener(new NMShoot()
					{
						CmdName = "EvtShoot",
						User = bcUser,
						Time = time,
						Direction = direction
					}, exception);
                }
            }
        }
	}
	
	private void OnEventKillFishHandler(ISFSObject eventParams, Exception exception)
	{
		float time = (float)(eventParams.GetDouble (EP_KILL_FISH__TIME) - beginSeasonTime);

		// Each user key holds the killed fish ids, and the key plus p holds their prices in the
		// same order. One kill event fires per user with all of that user's fish, and all share
		// one season-relative time.
		foreach (User user in client.Users) {
			string key = user.Id.ToString ();

            if (eventParams.ContainsKey (key)) {
				RENNETRAUser bcUser;

				if (user.IsItMe) {
					bcUser = mySelf;
				}
				else {
					bcUser = userOpponentMap[user.Id];
				}

				int[] fishTypes = RENNETRAGameClientUtils.ShortToInt (eventParams.GetShortArray (key));
                int[] fishPrices = RENNETRAGameClientUtils.ShortToInt(eventParams.GetShortArray(key + "p"));
                NMFish[] fishes = new NMFish[fishTypes.Length];
                for(int i = 0; i < fishes.Length; i++)
                {
                    fishes[i] = new NMFish()
                    {
                        Id = fishTypes[i],
                        Price = fishPrices[i]
                    };
                }
                eventKillFish.InvokeEventListener(new NMKillFish()
                {
                    CmdName = "EvtKillFish",
                    User = bcUser,
                    Time = time,
                    Fishes = fishes
                }, exception);
			}
		}
	}

    private void OnEventReloadConfigHandler(ISFSObject eventParams, Exception exception)
    {
        eventReloadConfig.InvokeEventListener(new NetModel()
        {
            CmdName = "EvtReloadConfig"
        }, exception);
    }

    private void OnEventUpdateMegaPrizeHandler(ISFSObject eventParams, Exception exception)
	{
        eventUpdateMegaPrize.InvokeEventListener(new NMMegaPrize()
        {
            CmdName = "EvtUpdateMegaPrize",
            Prize = eventParams.GetInt(EP_UPDATE_MEGA_PRIZE_VALUE)
        }, exception);
    }

    private void OnEventWinMegaPrizeHandler(ISFSObject eventParams, Exception exception)
	{
        // The win event is followed by a prize update carrying the reset value, so prize listeners
        // get the new pool without a separate server event.
        eventWinMegaPrize.InvokeEventListener(new NMWinMegaPrize()
        {
            CmdName = "EvtWinMegaPrize",
            WinUserDisplayName = eventParams.GetUtfString(EP_WIN_MEGA_PRIZE_USER),
            WinPrize = eventParams.GetInt(EP_WIN_MEGA_PRIZE_VALUE),
			WinCashPrize = eventParams.GetInt(EP_WIN_MEGA_PRIZE_CASH_VALUE)
        }, exception);
        eventUpdateMegaPrize.InvokeEventListener(new NMMegaPrize()
        {
            CmdName = "EvtUpdateMegaPrize",
            Prize = eventParams.GetInt(EP_WIN_MEGA_PRIZE_RESET_VALUE)
        }, exception);
        
    }

    private void OnEventBeginBetBattleHandler(ISFSObject eventParams, Exception exception)
    {
        // Begin and end times are passed on as received, as absolute values, with no conversion to
        // season time.
        eventBeginBetBattle.InvokeEventListener(new NMBeginBetBattle()
        {
            CmdName = "EvtBeginBetBattle",
            BeginTime = eventParams.GetDouble(EP_BEGIN_BET_BATTLE__BEGIN_TIME),
            EndTime = eventParams.GetDouble(EP_BEGIN_BET_BATTLE__END_TIME),
        }, exception);
    }

    private void OnEventEndBetBattleHandler(ISFSObject eventParams, Exception exception)
    {
        eventEndBetBattle.InvokeEventListener(new NMEndBetBattle()
        {
            CmdName = "EvtEndBetBattle",
            WinnerIds = eventParams.GetIntArray(EP_END_BET_BATTLE__WIN_USERS),
            Prize = eventParams.GetInt(EP_END_BET_BATTLE__WIN_PRIZE)
        }, exception);
    }

	private void OnEventChangeWaitingBetsHandler(ISFSObject eventParams, Exception exception)
	{
		int amount = eventParams.GetInt (EP_UPDATE_WAITING_BETS__AMOUNT);

		// Forwards the waiting-bets amount as a bare int instead of a model.
		eventChangeWaitingBets.InvokeEventListener(amount, exception);
	}

	#endregion
}
