using System;
using UnityEngine;

/// <summary>
/// Bet invitations: when the game server tells that a player waits for a bet battle at some stake,
/// and invitations are switched on, the menu's invitation badge flicks. The badge opens the
/// invitation; accepting it starts VS mode, where that stake is picked at once.
/// </summary>
public class RENNETRABetInviter : SingletonMono<RENNETRABetInviter>
{
	public bool isShowingInviter;

	/// <summary>
	/// The stake of the invitation on offer, 0 when there is none.
	/// </summary>
	public int CurrentInviteBetRate { get; set; }

	/// <summary>
	/// The stake of an accepted invitation until VS mode has picked it, 0 when there is none.
	/// </summary>
	public int AcceptedBetRate { get; set; }

	private bool deniedUntilEndSession;

	void Awake()
	{
		RENNETRAGameClient.instance.RegisterChangeWaitingBetsEvent(gameObject, OnWaitingBets);
	}

	private void OnWaitingBets(int betAmount, Exception ex)
	{
		if (ex != null || betAmount <= 0 || deniedUntilEndSession || isShowingInviter
			|| !SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.BetInvitation)
		{
			return;
		}
		CurrentInviteBetRate = betAmount;
		BCDXUIBetInviterNotification notification = FindObjectOfType<BCDXUIBetInviterNotification>();
		if (notification != null)
		{
			notification.Flick();
		}
	}

	public void ShowInvitation()
	{
		if (CurrentInviteBetRate <= 0)
		{
			return;
		}
		isShowingInviter = true;
		RENNETRAGuiManager.ShowPanel(RENNETRAGuiManager.instance.guiBetInviter);
	}

	public void Accept(RENNETRABetInviterOption option)
	{
		deniedUntilEndSession = option.denyInviterUntilEndSession;
		AcceptedBetRate = CurrentInviteBetRate;
		CheckAutoPlay();
	}

	public void Deny(RENNETRABetInviterOption option)
	{
		deniedUntilEndSession = option.denyInviterUntilEndSession;
		CurrentInviteBetRate = 0;
	}

	/// <summary>
	/// An accepted invitation is played from the main menu: VS mode starts with its stake.
	/// </summary>
	public void CheckAutoPlay()
	{
		if (AcceptedBetRate > 0 && SingletonMono<RENNETRASceneManager>.instance.GetCurrentScene() == RENNETRAScene.MainMenu)
		{
			SingletonMono<RENNETRASystem>.instance.PlayVSMode();
		}
	}
}
