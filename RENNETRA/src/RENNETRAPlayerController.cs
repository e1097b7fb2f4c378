/*
 * Drives one seat's player: it links to a panel, spawns and despawns the seat's gun through the
 * gun manager, and turns touch input into trigger pulls and a target point. Server events come in
 * through SetUserInfo and UpdateUserInfo, which set the user, enable the seat and apply weapon,
 * coin and bet-rate changes. Local requests to change gun, bet or seat go out through the shared
 * game client. Init must run first, because it sets the panel and client that later calls use. For
 * the local player, the first weapon and bet-rate updates reconcile saved user data with the
 * server's values, using one-time flags held on the game controller.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class RENNETRAPlayerController : MonoBehaviour {
    /// <summary>
    /// Anchor whose position sets the default aim point in SetEnable.
    /// </summary>
    public GameObject gunAnchor;
    protected RENNETRAPlayerPanel playerPanel;
    [System.NonSerialized]
    public int positionId;
    /// <summary>
    /// OnFingerDown ignores presses unless this is -1.
    /// </summary>
    protected int targetGunID = -1;

    protected RENNETRAUser user;
    protected bool isDragging;
    protected RENNETRAGun currentGun;
    protected int currentBetRate;
    protected Vector3 nextTarget;
    protected bool isActive;
    protected bool isFirstTimeUpdateGun;
    protected bool isFirstTimeBet;
    protected RENNETRAGameClient client;

    /// <summary>
    /// Setting also points the panel back at this controller, so the value must not be null.
    /// </summary>
    public RENNETRAPlayerPanel PlayerPanel {
        get { return playerPanel; }
        set {
            playerPanel = value;
            playerPanel.PlayerController = this;
        }
    }

    public RENNETRAUser User {
        get { return user; }
    }

    public bool IsDragging {
        get { return isDragging; }
    }

    public RENNETRAGun CurrentGun {
        get { return currentGun; }
    }

    public int CurrentBetRate {
        get { return currentBetRate; }
    }

    public Vector3 NextTarget {
        get { return nextTarget; }
        set { nextTarget = value; }
    }

    public bool IsActive {
        get { return isActive; }
    }

    public virtual void Init(int _positionId, RENNETRAPlayerPanel _playerPanel) {
        positionId = _positionId;
        playerPanel = _playerPanel;
        playerPanel.Init(this);
        // Starts the seat disabled with no user; this needs playerPanel assigned above, but not
        // client.
        SetEnable(false);
        client = RENNETRAGameClient.instance;
    }

    /// <summary>
    /// Unlike SetEnable, this only toggles visibility and keeps the user, gun and isActive as they
    /// are.
    /// </summary>
    public void Hide(bool hide) {
        playerPanel.SetEnable(!hide);
        gameObject.SetActive(!hide);
    }

    /// <summary>
    /// Enabling or disabling always despawns the current gun, so a gun must be set again
    /// afterwards; disabling also drops the user.
    /// </summary>
    public virtual void SetEnable(bool enable) {
        playerPanel.SetEnable(enable);
        gameObject.SetActive(enable);

        if (currentGun != null) {
            SingletonMono<RENNETRAGunManager>.instance.DespawnGun(currentGun);
        }
        currentGun = null;

        if (!enable) {
            user = null;
        }

        // Aims half a unit ahead of the anchor on z, e.g. an anchor at (1,2,3) gives (1,2,3.5).
        nextTarget = gunAnchor.transform.position + new Vector3(0, 0, 0.5f);
        isActive = enable;
    }

    public void SetUserInfo(RENNETRAUser _user) {
        SetUserInfo(_user, false);
    }

    /// <summary>
    /// Only the local player's seat keeps its collider enabled. The gun is rebuilt, without a
    /// server request, only when hasPositionChanged; otherwise SetEnable leaves it null until a
    /// weapon update arrives.
    /// </summary>
    public void SetUserInfo(RENNETRAUser _user, bool hasPositionChanged) {
        user = _user;
        SetEnable(true);
        if (user.IsItMe) {
            GetComponent<Collider>().enabled = true;
        } else {
            GetComponent<Collider>().enabled = false;
        }
        if (hasPositionChanged) {
            SetCurrentGun(user.Weapon, false);
        }
        playerPanel.Refresh();
    }

    /// <summary>
    /// Replaces the stored user with the event's user, then applies just the one property named by
    /// ChangedProperty; other values are not handled.
    /// </summary>
    public virtual void UpdateUserInfo(NMUserPropertyChanged rsModel)
    {
        user = rsModel.User;

        switch (rsModel.ChangedProperty) {
        case RENNETRAUser.ChangedProperty.Weapon:
            if (user.IsItMe) {
                // On the first weapon update for the local player, a locally saved gun that
                // differs from the server's and is in the gun config wins and is sent as a change
                // request; otherwise the server value is stored locally.
                if (RENNETRAGameController.instance.isMeFirstTimeUpdateGun && SingletonMono<RENNETRAUserData>.instance.CurrentGun != user.Weapon
                    && RENNETRAConfigManager.configGun.GetGunByID(SingletonMono<RENNETRAUserData>.instance.CurrentGun) != null) {
                    // Uses the broadcasting overload, so this sends a change request to the server
                    // instead of spawning the gun here.
                    SetCurrentGun(SingletonMono<RENNETRAUserData>.instance.CurrentGun);
                } else {
                    SetCurrentGun(user.Weapon, false);
                    SingletonMono<RENNETRAUserData>.instance.CurrentGun = user.Weapon;
                    SingletonMono<RENNETRAUserData>.instance.ForceSave();
                }
                // Cleared on either branch, so the saved-gun reconciliation happens at most once.
                RENNETRAGameController.instance.isMeFirstTimeUpdateGun = false;
            } else {
                SetCurrentGun(user.Weapon, false);
            }
            break;
        case RENNETRAUser.ChangedProperty.Coin:
            playerPanel.UpdateCoins(rsModel.User.Coins);
            break;
        case RENNETRAUser.ChangedProperty.BetRate:
            int latestBetRate = user.BetRate;
            if (user.IsItMe) {
                if (SingletonMono<RENNETRASystem>.instance.CurrentGameMode == RENNETRAGameMode.Trial) {
                    if (RENNETRAGameController.instance.isMeFirstTimeUpdateTrialBetRate) {
                        // Array.Find returns 0 when nothing matches, so 0 means the saved rate is
                        // not among BetRates; e.g. BetRates {1,5,10} with saved 3 gives 0, and the
                        // saved rate is replaced by the server's.
                        int confirmedTrialBetRate = System.Array.Find(SingletonMono<RENNETRASystem>.instance.BetRates, (int b) => b == SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate);

                        if (confirmedTrialBetRate == 0) {//ユーザデータにある体験モードのベット率が設定可能なものではない
                            SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate = latestBetRate;
                            SingletonMono<RENNETRAUserData>.instance.ForceSave();
                        }
                        // If the saved rate still differs from the server's, the panel shows the
                        // saved rate and a request is sent; e.g. saved 10, server 5 shows 10 and
                        // requests 10.
                        if (SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate != latestBetRate) {
                            playerPanel.UpdateBet(SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate);
                            client.RequestChangeBetRate(SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate);
                        } else {
                            playerPanel.UpdateBet(latestBetRate);
                        }
                    } else {
                        // After the first update, the server's rate is authoritative and is saved
                        // locally.
                        playerPanel.UpdateBet(latestBetRate);
                        SingletonMono<RENNETRAUserData>.instance.CurrentTrialBetRate = latestBetRate;
                        SingletonMono<RENNETRAUserData>.instance.ForceSave();
                    }
                    RENNETRAGameController.instance.isMeFirstTimeUpdateTrialBetRate = false;
                } else {
                    // Same reconciliation as the trial branch, but for the regular bet rate and
                    // its own first-time flag.
                    if (RENNETRAGameController.instance.isMeFirstTimeUpdateBetRate) {
                        int confirmedBetRate = System.Array.Find(SingletonMono<RENNETRASystem>.instance.BetRates, (int b) => b == SingletonMono<RENNETRAUserData>.instance.CurrentBetRate);

                        if (confirmedBetRate == 0) {//ユーザデータにあるベット率が設定可能なものではない
                            SingletonMono<RENNETRAUserData>.instance.CurrentBetRate = latestBetRate;
                            SingletonMono<RENNETRAUserData>.instance.ForceSave();
                        }
                        if (SingletonMono<RENNETRAUserData>.instance.CurrentBetRate != latestBetRate) {
                            playerPanel.UpdateBet(SingletonMono<RENNETRAUserData>.instance.CurrentBetRate);
                            client.RequestChangeBetRate(SingletonMono<RENNETRAUserData>.instance.CurrentBetRate);
                        } else {
                            playerPanel.UpdateBet(latestBetRate);
                        }
                    } else {
                        playerPanel.UpdateBet(latestBetRate);
                        SingletonMono<RENNETRAUserData>.instance.CurrentBetRate = latestBetRate;
                        SingletonMono<RENNETRAUserData>.instance.ForceSave();
                    }
                    RENNETRAGameController.instance.isMeFirstTimeUpdateBetRate = false;
                }
            } else {
                playerPanel.UpdateBet(latestBetRate);
            }
            break;
        }
    }

    /// <summary>
    /// Sets the aim to the touch point and pulls the trigger; isDragging stays true until
    /// OnFingerUp.
    /// </summary>
    public void OnFingerDown(Vector3 hitPoint) {

        if (targetGunID != -1) {
            return;
        }

        if (currentGun == null) {
            return;
        }
        isDragging = true;

        nextTarget = hitPoint;
        currentGun.PullTrigger();
    }

    public void OnFingerUp() {
        if (currentGun == null) {
            return;
        }
        isDragging = false;
        currentGun.ReleaseTrigger();
    }

    /// <summary>
    /// Moves the aim even when no press is in progress, since isDragging is not checked.
    /// </summary>
    public void OnFingerMove(Vector3 hitPoint) {
        if (currentGun == null) {
            return;
        }
        nextTarget = hitPoint;
    }

    public void SetCurrentGun(int ID) {
        SetCurrentGun(ID, true);
    }

    /// <summary>
    /// Does nothing if the requested gun is already equipped or the ID is not in the gun config.
    /// With hasNeedBroadcast, it only sends a request and leaves the local gun unchanged.
    /// </summary>
    private void SetCurrentGun(int ID, bool hasNeedBroadcast) {

        if (currentGun != null && currentGun.configGun.id == ID) {
            return;
        }

        RENNETRAConfigGunRecord configGun = RENNETRAConfigManager.configGun.GetGunByID(ID);
        if (configGun == null) {
            return;
        }

        if (hasNeedBroadcast) {
            client.RequestChangeWeapon(configGun.id);
        } else {
            _SetCurrentGun(configGun);
        }
    }

    /// <summary>
    /// Despawns the old gun before spawning the new one. The switch effect and sound play only when
    /// an existing gun is replaced, not for the first gun.
    /// </summary>
    private void _SetCurrentGun(RENNETRAConfigGunRecord configGun) {

        int oldGunId = -1;
        if (currentGun != null) {
            oldGunId = currentGun.configGun.id;
            SingletonMono<RENNETRAGunManager>.instance.DespawnGun(currentGun);
        }

        currentGun = SingletonMono<RENNETRAGunManager>.instance.SpawnGun(configGun, this);

        if (oldGunId != -1) {
            playerPanel.SpawnSwitchGunEffect();
            SingletonMono<RENNETRAAudioManager>.instance.PlaySound("sound_switch");
        }
    }

    /// <summary>
    /// currentGun must be set; a null gun would throw here.
    /// </summary>
    public void SetGunTargetAndFire(NMShoot rsModel) {
        currentGun.SetTarget_Opponent(rsModel);
    }

    /// <summary>
    /// Asks the server to move the local player to this seat's positionId.
    /// </summary>
    public void SwitchMeHere() {
        client.RequestChangePosition(positionId);
    }

    public void SetBetRate(int betRate) {
        client.RequestChangeBetRate(betRate);
    }

    protected void Update() {
        if (!isActive) {
            return;
        }
    }

    /// <summary>
    /// Needs coins of at least bulletPrice times the user's BetRate; e.g. price 2 at rate 10 needs
    /// 20 or more. The check uses user.BetRate, not currentBetRate.
    /// </summary>
    public bool CanFire() {
        if (user == null) {
            return false;
        }
        if (currentGun == null) {
            return false;
        }
        return user.Coins >= currentGun.configGun.bulletPrice * user.BetRate ? true : false;
    }

    public void NotifyOutOfDiamond() {
        playerPanel.NotifyOutOfDiamond();
    }

    /// <summary>
    /// Returns -1 for an empty seat, so it is not confused with zero coins.
    /// </summary>
    public int GetCoins() {
        if (user == null) {
            return -1;
        }
        return user.Coins;
    }
}
