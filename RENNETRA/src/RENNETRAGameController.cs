using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene controller of free and trial play: seats the room's users by their position, feeds the
/// touches to my gun, hands the server's shots, kills and user updates to the seats and fish, and
/// starts the season. BCDXVSModeController builds the bet battle on it.
/// </summary>
public class RENNETRAGameController : MonoBehaviour
{
	public static RENNETRAGameController instance;
	public bool hasGameEnded;
	/// <summary>Seconds an own shot is stamped ahead and held back, so the others replay it in time.</summary>
	public float delayShootTime = 0.1f;
	public bool isMeFirstTimeUpdateGun;
	public bool isMeFirstTimeUpdateBetRate;
	public bool isMeFirstTimeUpdateTrialBetRate;
	protected RENNETRAGameClient client;
	protected float elapsedSessionTime;
	[SerializeField]
	protected List<RENNETRAPlayerController> playerControllers;
	[SerializeField]
	protected List<RENNETRAPlayerPanel> playerPanels;
	protected RENNETRAPlayerController playerMe;
	[SerializeField]
	protected RENNETRASeasonManager seasonManager;

	protected virtual void Awake()
	{
		instance = this;
	}

	protected virtual void Start()
	{
		client = RENNETRAGameClient.instance;
		RegisterEvents();
		InitGameplay();
		StartGame();
	}

	protected virtual void InitGameplay()
	{
		seasonManager.Init();
		for (int i = 0; i < playerControllers.Count; i++)
		{
			playerControllers[i].Init(i, playerPanels[i]);
			playerPanels[i].PositionId = i;
		}
		isMeFirstTimeUpdateGun = true;
		isMeFirstTimeUpdateBetRate = true;
		isMeFirstTimeUpdateTrialBetRate = true;
	}

	protected virtual void StartGame()
	{
		seasonManager.StartSeason(SingletonMono<RENNETRASystem>.instance.CurrentGameMode);
	}

	protected virtual void RegisterEvents()
	{
		client.RegisterUserJoinEvent(gameObject, (user, e) => Seat(user));
		client.RegisterUserLeaveEvent(gameObject, OnUserLeave);
		client.RegisterUserInfoUpdateEvent(gameObject, OnUserInfoUpdate);
		client.RegisterShootEvent(gameObject, OnShoot);
		client.RegisterKillFishEvent(gameObject, OnKillFish);
		client.RegisterConnectionLostEvent(gameObject, (reason, e) => ReturnToMainMenu(false));
	}

	/// <summary>
	/// The left button is the finger on the play plane (y = 0) under the main camera.
	/// </summary>
	protected virtual void Update()
	{
		if (playerMe == null || hasGameEnded)
		{
			return;
		}
		Camera cam = Camera.main;
		Vector3 mouse = Input.mousePosition;
		Vector3 point = cam.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, cam.transform.position.y));
		point.y = 0;
		if (Input.GetMouseButtonDown(0))
		{
			playerMe.OnFingerDown(point);
		}
		else if (Input.GetMouseButton(0))
		{
			playerMe.OnFingerMove(point);
		}
		if (Input.GetMouseButtonUp(0))
		{
			playerMe.OnFingerUp();
		}
	}

	public virtual void OnSeasonStart()
	{
	}

	/// <summary>
	/// Asks first when hasNeedConfirm; then ends the game on the server and goes back to the menu.
	/// </summary>
	public virtual void ReturnToMainMenu(bool hasNeedConfirm = true)
	{
		if (hasGameEnded)
		{
			return;
		}
		if (hasNeedConfirm)
		{
			RENNETRALocalization texts = ManualSingletonMono<RENNETRALocalization>.instance;
			BCDXGUIMessageDialog.Show(result =>
			{
				if (result == RENNETRADialogResult.Yes)
				{
					ReturnToMainMenu(false);
				}
				return true;
			}, texts.GetString(RENNETRAStringConst.EXIT_CONFIRM_CONTENT), texts.GetString(RENNETRAStringConst.EXIT_CONFIRM_TITLE), RENNETRAMessageBoxButtons.YesNo);
			return;
		}
		hasGameEnded = true;
		client.RequestEndGame();
		SingletonMono<RENNETRASceneManager>.instance.BackToMM();
	}

	/// <summary>
	/// Seats 2 and 3 sit across the table: sitting there turns the view so that my seat is at the bottom.
	/// </summary>
	protected virtual void CheckFlippingScreen(RENNETRAUser targetUser, int currentPosition, int targetPosition)
	{
		RENNETRAScreenManager screen = SingletonMono<RENNETRAScreenManager>.instance;
		if (targetUser.IsItMe && (targetPosition > 1) == screen.IsOriginalRotation)
		{
			screen.FlipVerticalScreen(null);
		}
	}

	protected virtual void UpdatePlayersStatus()
	{
		playerMe = playerControllers.Find(c => c.IsActive && c.User != null && c.User.IsItMe);
	}

	public RENNETRAPlayerPanel GetPlayerPanel(RENNETRAUser user)
	{
		RENNETRAPlayerController seat = FindSeat(user);
		return seat == null ? null : seat.PlayerPanel;
	}

	private RENNETRAPlayerController FindSeat(RENNETRAUser user)
	{
		return user == null ? null : playerControllers.Find(c => c.IsActive && c.User == user);
	}

	/// <summary>
	/// Moves the user to the seat of its position (none while it is -1). My first seat also settles
	/// my saved gun and bet rate with the server's.
	/// </summary>
	private void Seat(RENNETRAUser user)
	{
		RENNETRAPlayerController from = FindSeat(user);
		int current = from == null ? -1 : from.positionId;
		if (current == user.Position)
		{
			return;
		}
		if (from != null)
		{
			from.SetEnable(false);
		}
		if (user.Position >= 0 && user.Position < playerControllers.Count)
		{
			RENNETRAPlayerController seat = playerControllers[user.Position];
			seat.SetUserInfo(user, true);
			if (user.IsItMe)
			{
				seat.UpdateUserInfo(new NMUserPropertyChanged() { ChangedProperty = RENNETRAUser.ChangedProperty.Weapon, User = user });
				seat.UpdateUserInfo(new NMUserPropertyChanged() { ChangedProperty = RENNETRAUser.ChangedProperty.BetRate, User = user });
			}
			CheckFlippingScreen(user, current, user.Position);
		}
		UpdatePlayersStatus();
	}

	private void OnUserLeave(RENNETRAUser user, Exception e)
	{
		RENNETRAPlayerController seat = FindSeat(user);
		if (seat != null)
		{
			seat.SetEnable(false);
		}
		UpdatePlayersStatus();
	}

	private void OnUserInfoUpdate(NMUserPropertyChanged rs, Exception e)
	{
		if (rs.ChangedProperty == RENNETRAUser.ChangedProperty.Position)
		{
			Seat(rs.User);
			return;
		}
		RENNETRAPlayerController seat = FindSeat(rs.User);
		if (seat != null)
		{
			seat.UpdateUserInfo(rs);
		}
	}

	/// <summary>
	/// My own shots come back too; they are already on screen.
	/// </summary>
	private void OnShoot(NMShoot rs, Exception e)
	{
		RENNETRAPlayerController seat = FindSeat(rs.User);
		if (!rs.User.IsItMe && seat != null && seat.CurrentGun != null)
		{
			seat.SetGunTargetAndFire(rs);
		}
	}

	private void OnKillFish(NMKillFish rs, Exception e)
	{
		if (seasonManager.IsGameStarted)
		{
			seasonManager.RouteManager.KillFishes(rs, rs.Time);
		}
	}
}
