/*
 * Runs a two-player betting match. StartGame resets the scene, then either bets at once with a
 * rate accepted earlier through the bet inviter or shows the bet selector, whose callback
 * OnBetSelected requests a fast bet or leaves the bet room. Server events drive the rest: my own
 * join and leave toggle myselfJoinedRoom and fire any pending leave callback, the begin event arms
 * the countdown from server times, and the end event shows a result panel whose close handler
 * leaves the room and calls StartGame again. Update feeds the countdown, scale and watch from
 * client.NetworkTime every frame.
 */
using UnityEngine;
using System.Collections;

public class BCDXVSModeController : RENNETRAGameController
{
	public BCDXUIVSModeCountdown countdown;
	public BCDXUIVSModeScale scale;
	public BCDXVSModeWatch watch;
	public GameObject settings;
	/// <summary>
	/// Set by UpdatePlayersStatus to the first active controller whose user is not me, or null;
	/// Update hands it to the scale with playerMe.
	/// </summary>
	private RENNETRAPlayerController playerOpponent;
	/// <summary>
	/// beginTime and endTime are server times from the begin event; subtracting client.NetworkTime
	/// gives the seconds left.
	/// </summary>
	private float beginTime;
	private float endTime;
	private float countdownTime;
	private float matchTime;
	/// <summary>
	/// Stake of the current battle; the result panel also shows it as the amount lost.
	/// </summary>
	private int currentBetValue;
	/// <summary>
	/// True between my own join and leave events; OnBetSelected uses it to decide whether the leave
	/// callback must wait for the server.
	/// </summary>
	private bool myselfJoinedRoom;
	/// <summary>
	/// Held until OnMyselfLeaveEvent runs it once and clears it.
	/// </summary>
	private System.Action leaveBetRoomCallback;
	/// <summary>
	/// Set by the begin event, cleared by a new fast-bet request or the end event; PollBeginBattle
	/// waits on it.
	/// </summary>
	private bool isBattleBegin;
	/// <summary>
	/// True when the bet was not picked in the selector, which makes RequestFastBet show a waiting
	/// panel and poll for the start.
	/// </summary>
	private bool isAutoSelect;
	private bool isConfirmBackToMMShowing;

	protected override void Start()
	{
		// client must be set before RegisterEvents hooks handlers on it, and players must be
		// placed by InitGameplay before StartGame resets them.
		client = RENNETRAGameClient.instance;
		RegisterEvents();
		InitGameplay();
		StartGame();
	}

	void OnBetSelected(int betValue, bool isNewBattle, bool isAutoSelect, System.Action leaveBetRoomCallback)
	{
		// Bet choices are ignored while the pre-match countdown runs.
		if (countdown.IsActive)
		{
			return;
		}
		this.isAutoSelect = isAutoSelect;
		// A callback kept from an earlier call is dropped; only a leave that waits for the server
		// stores a new one.
		this.leaveBetRoomCallback = null;
		if (isNewBattle)
		{
			// Restarting the named coroutine makes a repeated pick replace a pending request
			// instead of sending two.
			StopCoroutine("RequestFastBet");
			currentBetValue = betValue;
			StartCoroutine("RequestFastBet");
		}
		else
		{
			StopCoroutine("RequestFastBet");
			// Inside the room the callback waits for OnMyselfLeaveEvent to confirm the leave;
			// otherwise it runs at once.
			if (myselfJoinedRoom)
			{
				this.leaveBetRoomCallback = leaveBetRoomCallback;
				Debug.Log("RequestLeaveBetRoom");
				client.RequestLeaveBetRoom();
			}
			else
			{
				client.RequestLeaveBetRoom();
				if (leaveBetRoomCallback != null)
				{
					leaveBetRoomCallback();
				}
			}
		}
	}

	System.Collections.IEnumerator RequestFastBet()
	{
		// The zero-second wait still defers the request to a later frame.
		yield return new WaitForSeconds(0f);
		isBattleBegin = false;
		client.RequestFastBet(currentBetValue);
		if (isAutoSelect)
		{
			RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiWaiting);
			StopCoroutine("PollBeginBattle");
			StartCoroutine("PollBeginBattle");
		}
	}

	System.Collections.IEnumerator PollBeginBattle()
	{
		float elapsedTime = 0;
		// Waits up to about 3 s of frame time, e.g. roughly 180 frames at 60 fps, unless the begin
		// event arrives first.
		while (!isBattleBegin && elapsedTime <= 3)
		{
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiWaiting);
		// No battle began in time: leave the room and hand the choice back to the player through
		// the selector.
		if (!isBattleBegin)
		{
			client.RequestLeaveBetRoom();
			RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiBetSelector, new BCDXUIBetSelectorParams()
			{
				callback = OnBetSelected
			});
		}
		isAutoSelect = false;
	}

	protected override void InitGameplay()
	{
		base.InitGameplay();
		this.elapsedSessionTime = Time.realtimeSinceStartup;
		// Puts the players face to face at z = -7.5 and z = 7.5, flipping the sign each pass;
		// index i also becomes the panel's PositionId.
		var z = -1f;
		for (int i = 0; i < 2; i++)
		{
			playerControllers[i].transform.position = new Vector3(0, 0, 7.5f * z);
			playerControllers[i].Init(i, playerPanels[i]);
			playerPanels[i].PositionId = i;
			z = -z;
		}
	}

	protected override void StartGame()
	{
		ResetGame();
		countdown.gameObject.SetActive(false);
		scale.gameObject.SetActive(false);
		watch.gameObject.SetActive(false);
		settings.SetActive(false);
		isAutoSelect = false;
		// An accepted invitation rate starts an auto-selected new battle; zeroing it makes the
		// next StartGame show the selector instead.
		if (SingletonMono<RENNETRABetInviter>.instance.AcceptedBetRate > 0)
		{
			OnBetSelected(SingletonMono<RENNETRABetInviter>.instance.AcceptedBetRate, true, true, null);
			SingletonMono<RENNETRABetInviter>.instance.AcceptedBetRate = 0;
		}
		else
		{
			RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiBetSelector, new BCDXUIBetSelectorParams()
			{
				callback = OnBetSelected
			});
		}
		SingletonMono<RENNETRABetInviter>.instance.CurrentInviteBetRate = 0;
	}

	void ResetGame()
	{
		isMeFirstTimeUpdateGun = true;
		isMeFirstTimeUpdateBetRate = true;
		for (int i = 0; i < 2; i++)
		{
			playerControllers[i].SetEnable(false);
		}
		this.seasonManager.CleanAllActors();
	}

	protected override void RegisterEvents()
	{
		base.RegisterEvents();
		client.RegisterBeginBetBattleEvent(gameObject, OnBeginBetBattleEvent);
		client.RegisterEndBetBattleEvent(gameObject, OnEndBetBattleEvent);
		client.RegisterMyselfJoinEvent(gameObject, OnMyselfJoinEvent);
		client.RegisterMyselfLeaveEvent(gameObject, OnMyselfLeaveEvent);
	}

	void OnMyselfJoinEvent(RENNETRAUser user, System.Exception ex)
	{
		if (user == null || !user.IsItMe)
		{
			return;
		}
		myselfJoinedRoom = true;
		Debug.LogError("I join BET room!");
	}

	void OnMyselfLeaveEvent(RENNETRAUser user, System.Exception ex)
	{
		if (user == null || !user.IsItMe)
		{
			return;
		}
		Debug.LogError("I left BET room!");
		if (leaveBetRoomCallback != null)
		{
			leaveBetRoomCallback();
			leaveBetRoomCallback = null;
		}
		myselfJoinedRoom = false;
	}

	void OnBeginBetBattleEvent(NMBeginBetBattle rs, System.Exception ex)
	{
		isBattleBegin = true;
		RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiBetSelector);
		beginTime = (float)rs.BeginTime;
		endTime = (float)rs.EndTime;
		// Both are seconds left by the server clock, e.g. BeginTime 1005 with NetworkTime 1000
		// gives a 5 s countdown.
		countdownTime = beginTime - (float)client.NetworkTime;
		matchTime = endTime - (float)client.NetworkTime;
		Debug.LogError("Match countdown: " + countdownTime );
		Debug.LogError("Match duration: " + matchTime );
		countdown.Begin();
	}

	void OnEndBetBattleEvent(NMEndBetBattle rs, System.Exception ex)
	{
		Debug.LogError("Game over");
		if (countdown.IsActive)
		{
			countdown.Stop();
		}
		this.seasonManager.IsGameStarted = false;
		isBattleBegin = false;
		BCDXGUIMessageDialog.Hide();
		bool isWinner = false;
		bool isDeuce = false;
		// More than one winner id counts as a draw; otherwise the single id is compared with mine.
		if (rs.WinnerIds.Length > 1)
		{
			isDeuce = true;
		}
		else
		{
			isWinner = rs.WinnerIds[0] == playerMe.User.Id;
		}
		// A winner sees the prize less their own stake, e.g. prize 200 with bet 100 shows 100; a
		// loser, and also a draw, sees the bet value.
		int prize = rs.Prize;
		if (isWinner)
		{
			prize -= currentBetValue;
		}
		else
		{
			prize = currentBetValue;
		}

		GameObject coinAttractor = null;
		if (isWinner)
		{
			coinAttractor = ((BCDXVSModePlayerPanel)playerPanels[0]).coinAttractor;
		}
		else if (!isDeuce)
		{
			coinAttractor = ((BCDXVSModePlayerPanel)playerPanels[1]).coinAttractor;
		}
		RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiVSModeResult, new BCDXUIVSModeResultParams()
		{
			isWinner = isWinner,
			isDeuce = isDeuce,
			prize = prize,
			coinAttractor = coinAttractor,
			callback = OnResultClosed
		});
	}

	void OnResultClosed()
	{
		RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiVSModeResult);
		client.RequestLeaveBetRoom();
		StartGame();
	}

	public override void ReturnToMainMenu(bool hasNeedConfirm)
	{
		// Ignored once the scene is leaving or while a confirm dialog is open, so repeated presses
		// cannot stack dialogs.
		if (hasGameEnded || isConfirmBackToMMShowing)
		{
			return;
		}
		if (countdown.IsActive)
		{
			return;
		}
		// Mid-match, the player is warned that the bet is lost; Yes leaves the room, refreshes the
		// profile and shows a loss result, whose close restarts through OnResultClosed instead of
		// leaving the scene.
		if (this.seasonManager.IsGameStarted || countdown.IsActive)
		{
			if (hasNeedConfirm)
			{
				isConfirmBackToMMShowing = true;
				BCDXGUIMessageDialog.Show((RENNETRADialogResult result) => {
					isConfirmBackToMMShowing = false;
					if (result == RENNETRADialogResult.Yes)
					{
						this.seasonManager.IsGameStarted = false;
						client.RequestLeaveBetRoom();
						client.RequestRefreshProfile();
						if (countdown.IsActive)
						{
							countdown.Stop();
						}
						BCDXGUIMessageDialog.Hide();
						RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiVSModeResult, new BCDXUIVSModeResultParams()
						{
							isWinner = false,
							isDeuce = false,
							prize = currentBetValue,
							coinAttractor = ((BCDXVSModePlayerPanel)playerPanels[1]).coinAttractor,
							callback = OnResultClosed
						});
					}
					return true;
				}, string.Format(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.VS_MODE_CANCEL_BATTLE_CONFIRM), currentBetValue), string.Empty, RENNETRAMessageBoxButtons.YesNo);
				return;
			}
		}
		// Outside a match, or without a confirm, leave the room and load the main menu;
		// hasGameEnded blocks repeat calls.
		client.RequestLeaveBetRoom();
		hasGameEnded = true;
		RENNETRASceneManager.instance.LoadSceneWithLoading(RENNETRAScene.MainMenu);
	}

	public override void OnSeasonStart()
	{
		HideAllPlayers(false);
		settings.SetActive(true);
		countdown.Stop();
		scale.gameObject.SetActive(true);
		watch.gameObject.SetActive(true);
	}

	protected override void Update()
	{
		if (countdown.IsActive)
		{
			// Whole seconds left, truncated toward zero.
			countdown.UpdateCountdown((int)(beginTime - (float)client.NetworkTime));
		}
		base.Update();
		if (playerMe != null)
		{
			scale.UpdateStatus(playerMe, playerOpponent);
		}
		watch.UpdateTime((int)(endTime - (float)client.NetworkTime));
	}

	private void HideAllPlayers(bool hide)
	{
		for (int i = 0; i < playerControllers.Count; i++)
		{
			playerControllers[i].Hide(hide);
		}
	}

	protected override void CheckFlippingScreen(RENNETRAUser targetUser, int currentPosition, int targetPosition)
	{
		// Only my own move matters: position 1 needs the flipped view and position 0 the original,
		// so a flip is requested only when the current rotation does not match.
		if (targetUser.IsItMe)
		{
			// Flip the screen
			if (targetPosition == 1 && SingletonMono<RENNETRAScreenManager>.instance.IsOriginalRotation ||
				targetPosition == 0 && !SingletonMono<RENNETRAScreenManager>.instance.IsOriginalRotation)
			{
				SingletonMono<RENNETRAScreenManager>.instance.FlipVerticalScreen(delegate
				{
					//Align the rotation of gun camera
					SingletonMono<RENNETRAGuiManager>.instance.gunUICamera.transform.localEulerAngles = Vector3.zero;
					// After the turn, panel 0 goes to the controller at targetPosition and panel 1
					// to the other; e.g. targetPosition 1 gives controller 1 panel 0 and
					// controller 0 panel 1.
					var j = 0;
					for (int i = 0; i < playerControllers.Count; i++)
					{
						var newPosition = (i + targetPosition) % 2;
						playerPanels[j].SetEnable(false);
						playerControllers[newPosition].PlayerPanel = playerPanels[j];
						var user = playerControllers[newPosition].User;
						if (user != null)
						{
							playerControllers[newPosition].PlayerPanel.Refresh();
						}
						j = (j + 1) % 2;
					}
					// Players stay hidden unless the match is running.
					HideAllPlayers(!this.seasonManager.IsGameStarted);
				});
			}
		}
	}

	protected override void UpdatePlayersStatus()
	{
		base.UpdatePlayersStatus();
		playerOpponent = null;
		for (int i = 0; i < playerControllers.Count; i++)
		{
			if (playerControllers[i].IsActive && !playerControllers[i].User.IsItMe)
			{
				playerOpponent = playerControllers[i];
				break;
			}
		}
		HideAllPlayers(!this.seasonManager.IsGameStarted);
	}
}
