using System.Collections.Generic;
using UnityEngine;

// PLACEHOLDER: declarations only, to be written (issue 9).
public class RENNETRAGameController : MonoBehaviour
{
	public static RENNETRAGameController instance;
	public bool hasGameEnded;
	public float delayShootTime;
	public bool isMeFirstTimeUpdateGun;
	public bool isMeFirstTimeUpdateBetRate;
	public bool isMeFirstTimeUpdateTrialBetRate;
	protected RENNETRAGameClient client;
	protected float elapsedSessionTime;
	protected List<RENNETRAPlayerController> playerControllers;
	protected List<RENNETRAPlayerPanel> playerPanels;
	protected RENNETRAPlayerController playerMe;
	protected RENNETRASeasonManager seasonManager;

	protected virtual void Start() { }
	protected virtual void InitGameplay() { }
	protected virtual void StartGame() { }
	protected virtual void RegisterEvents() { }
	protected virtual void Update() { }
	public virtual void OnSeasonStart() { }
	public virtual void ReturnToMainMenu(bool hasNeedConfirm = true) { }
	protected virtual void CheckFlippingScreen(RENNETRAUser targetUser, int currentPosition, int targetPosition) { }
	protected virtual void UpdatePlayersStatus() { }
	public RENNETRAPlayerPanel GetPlayerPanel(RENNETRAUser user) { return null; }
}
