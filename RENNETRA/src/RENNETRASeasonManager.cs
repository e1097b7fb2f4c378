/*
 * Runs the season loop. Init creates the route manager, initialises the fish manager and registers
 * for start-season events from the game client. StartSeason plays music and asks the server to
 * begin a free or trial game. The start-season event clears bullets and fish, loads the season
 * schedule into the route manager and notifies the game controller. Each frame, while the game is
 * started and not ended, the season time from the client goes first to the route manager to spawn
 * fish, then to the fish manager to move them.
 */
using UnityEngine;
using PathologicalGames;
using RENNETRA;
using RENNETRA.Models.WebApi;

public class RENNETRASeasonManager : MonoBehaviour
{
    protected RENNETRARouteManager routeManager;
    protected string currentRouteScheduleName;

    protected bool isGameStarted;

    protected RENNETRAGameClient client;

    public RENNETRARouteManager RouteManager{
        get { return routeManager; }
    }

    public bool IsGameStarted {
        get { return isGameStarted; }
        set { isGameStarted = value; }
    }

    /// <summary>
    /// The client must be fetched before registering the event handler below.
    /// </summary>
    public virtual void Init() {
        client = RENNETRAGameClient.instance;
        routeManager = new RENNETRARouteManager ();
        routeManager.Init ();
        SingletonMono<RENNETRAFishManager>.instance.Init ();

        client.RegisterStartSeasonEvent (gameObject, OnStartSeasonEventReceived);
    }

    public virtual void StartSeason(RENNETRAGameMode mode)
    {
        SingletonMono<RENNETRAAudioManager>.instance.PlayMusic("music_main");
        switch (mode) {
        case RENNETRAGameMode.Free:
            client.RequestBeginGame();
            break;
        case RENNETRAGameMode.Trial:
            client.RequestBeginTrial();
            break;
        case RENNETRAGameMode.VS:
            // VS mode throws; any mode value not listed does nothing.
            throw new System.Exception ("Not support in VS mode");
        }
    }

    protected virtual void Update()
    {
        if (!isGameStarted) {
            return;
        }

        if (RENNETRAGameController.instance.hasGameEnded) {
            return;
        }

        // シーズンタイムの同期をとる
        var seasonTime = client.SeasonTime;
        
        // 魚の更新・出現を処理させる
        routeManager.UpdateEx(seasonTime);
        
        // 魚の移動を処理させる
        SingletonMono<RENNETRAFishManager>.instance.UpdateEx(seasonTime);
    }

    protected virtual void OnStartSeasonEventReceived(NMStartSeason rsModel, System.Exception exception)
    {
        // An event with an error carries no season to start.
        if (exception != null) {
            return;
        }

        // シーズン変化
        Debug.LogError(string.Format("Start season {0} at {1}", rsModel.SeasonId, rsModel.StartTime));

        // Clears old actors and starts the Update loop before the new schedule is loaded.
        Reset();

        // シーズン情報を展開する
        routeManager.Reset(rsModel.SeasonName, rsModel.FishState, rsModel.ScheduleRoutes);

        RENNETRAGameController.instance.OnSeasonStart();
    }

    protected virtual void Reset()
    {
        // Clearing the ended flag lets Update pass its second check again.
        RENNETRAGameController.instance.hasGameEnded = false;
        isGameStarted = true;
        CleanAllActors();
    }

    public void CleanAllActors()
    {
        // Relies on a pool named "bullets" being registered with PoolManager.
        PoolManager.Pools["bullets"].DespawnAll();
        SingletonMono<RENNETRAFishManager>.instance.DespawnAll();
    }
}
