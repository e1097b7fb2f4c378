/*
 * Turns a season's route schedule into a table of fish entries and spawns them as season time
 * passes. Init loads the game-world config and builds lookups: routes by season name and route id,
 * and fish groups by id. Reset must be called with a season before UpdateEx spawns anything.
 * BuildFishData expands grouped routes into one entry per polyline and numbers the entries in
 * build order, so each number indexes both fishState and the kill messages. UpdateEx walks a
 * time-sorted copy with a cursor, while KillFishes disables entries by id and kills any fish
 * already spawned for them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using RENNETRA;
using RENNETRA.Models.WebApi;

public class RENNETRARouteManager
{
    /// <summary>
    /// One scheduled fish. Id is its index in fishDataTable; Fish stays null until spawned, and is
    /// never set if the entry is disabled.
    /// </summary>
    public class FishData
    {
        public int Id { get; set; }
        public float SpawnTime { get; set; }
        public int FishId { get; set; }
        public DORTAVIOPolyLineData Polyline { get; set; }
        public bool Enabled { get; set; }
        public RENNETRAFishClient Fish { get; set; }
    }

    // データ操作
    private FishData[] fishDataTable;
    /// <summary>
    /// The same FishData objects as fishDataTable, sorted by SpawnTime, so setting Fish through
    /// this array is visible through the table; spawnIdx points past the entries already handled.
    /// </summary>
    private FishData[] fishDataToSpawn;
    private int spawnIdx;

    // ゲームワールドデータ情報
    private LanveNorClient gameWorldData;

    // 計算量保持用
    private Dictionary<string, Dictionary<int, RENNETRARouteData>> routeGroupHash;
    private Dictionary<int, RENNETRAFishGroupData> fishGroupHash;

    private Dictionary<int, List<int>> routeSchedules;
    private Dictionary<int, bool> routeSpawned;
    private int lastSpawningTime;

    #region 初期化

    public RENNETRARouteManager()
    {
    }

    /// <summary>
    /// Must run before Reset, which needs the hashes built here.
    /// </summary>
    public void Init()
    {
        gameWorldData = SingletonMono<RENNETRAConfigManager>.instance.ConfigGameWorld;
        GenerateGameWorldDataHashes();

        routeSchedules = new Dictionary<int, List<int>> ();
        routeSpawned = new Dictionary<int, bool> ();
    }

    /// <summary>
    /// GameWorldDataからHashを生成する
    /// </summary>
    private void GenerateGameWorldDataHashes()
    {
        // Dictionary<シーズン名, <ID, データ>>
        routeGroupHash = new Dictionary<string, Dictionary<int, RENNETRARouteData>> ();
        for (int i = 0; i < gameWorldData.routeGroups.Count; i++) {
            var routeGroup = gameWorldData.routeGroups [i];
            var routesById = new Dictionary<int, RENNETRARouteData> ();
            for (int j = 0; j < routeGroup.routes.Count; j++) {
                // A duplicate route id within a group overwrites the earlier route; the same holds
                // for group names and fish group ids below.
                routesById [routeGroup.routes [j].id] = routeGroup.routes [j];
            }
            routeGroupHash [routeGroup.routeGroupName] = routesById;
        }

        // Dictionary<ID, データ>
        fishGroupHash = new Dictionary<int, RENNETRAFishGroupData>();
        for (int i = 0; i < gameWorldData.fishGroups.Count; i++)
        {
            fishGroupHash[gameWorldData.fishGroups[i].id] = gameWorldData.fishGroups[i];
        }
    }

    #endregion
    #region リセット

    public void Reset(string seasonName, bool[] fishState, NMScheduleRoute[] scheduleRoutes)
    {
        BuildFishData(seasonName, fishState, scheduleRoutes);
        spawnIdx = 0;
    }

    /// <summary>
    /// シーズン切り替え時に対象データ生成する
    /// </summary>
    /// <param name="seasonName"></param>
    /// <param name="fishState"></param>
    /// <param name="scheduleRoutes">NM schedule routes.</param>
    private void BuildFishData(string seasonName, bool[] fishState, NMScheduleRoute[] scheduleRoutes)
    {
        // An unknown season name, route id or fish group id makes the dictionary indexer throw.
        var routeGroup = routeGroupHash[seasonName];
        var fishDataList = new List<FishData>();

        foreach (var scheduleRoute in scheduleRoutes) {
            foreach (short routeId in scheduleRoute.routes) {
                var route = routeGroup[routeId];

                if (route.isGroup) {
                    // 魚群の場合は個々の魚に分解する
                    var group = fishGroupHash [route.fishGroupId];

                    // One entry per polyline, each offset by that fish's appear time; e.g.
                    // schedule time 30 with appearTimes {0, 0.5} gives 30 and 30.5. appearTimes
                    // needs at least as many items as there are polylines.
                    for (int j = 0; j < route.polyLines.Count; j++) {
                        var item = new FishData ();
                        // Ids run 0, 1, 2... in schedule order, so fishState must hold an element
                        // for every entry built.
                        item.Id = fishDataList.Count;
                        item.SpawnTime = scheduleRoute.time + group.appearTimes [j];
                        item.Enabled = fishState [item.Id];
                        item.Polyline = route.polyLines [j];
                        item.FishId = group.fishId;
                        fishDataList.Add (item);
                    }
                } else {
                    // 1匹の魚はそのまま追加する
                    var item = new FishData ();
                    item.Id = fishDataList.Count;

                    item.SpawnTime = scheduleRoute.time;
                    item.Enabled = fishState[item.Id];
                    // A single fish follows only its first polyline.
                    item.Polyline = route.polyLines[0];
                    item.FishId = route.fishId;
                    fishDataList.Add(item);
                }
            }
        }

        fishDataTable = fishDataList.ToArray();
        // OrderBy is stable, so fish with equal spawn times keep their build order.
        fishDataToSpawn = fishDataList.OrderBy(
        	o => o.SpawnTime).ToArray();
    }

    #endregion

    /// <summary>
    /// Spawns every entry that is due, so a large time jump spawns the whole backlog in one call;
    /// disabled entries are passed over without spawning. E.g. spawn times {1, 2, 5} at seasonTime
    /// 3 handles the first two and leaves spawnIdx at 2.
    /// </summary>
    public void UpdateEx(float seasonTime)
    {
        // Nothing is scheduled before the first Reset.
        if (fishDataTable == null) {
            return;
        }
        while (spawnIdx < fishDataToSpawn.Length) {
            var fish = fishDataToSpawn[spawnIdx];
            if (fish.SpawnTime > seasonTime) {
                break;
            }
            if (fish.Enabled) {
                var spawnedFish = SingletonMono<RENNETRAFishManager>.instance.Spawn(fish.FishId);
                spawnedFish.Setup(fish.FishId,
                             fish.Id, fish.Polyline, fish.SpawnTime);
                fish.Fish = spawnedFish;
            }
            spawnIdx++;
        }
    }

    /// <summary>
    /// Kill ids index fishDataTable directly. A disabled entry is skipped, so a repeated kill does
    /// nothing, and an entry killed before it spawns will then never spawn.
    /// </summary>
    public void KillFishes(NMKillFish rsModel, float killedTime)
    {
        var fishes = rsModel.Fishes;
        foreach (var killFish in fishes) {
            var id = killFish.Id;
            if (fishDataTable [id].Enabled) {
                if (fishDataTable [id].Fish != null) {
                    fishDataTable [id].Fish.Kill (null, killedTime, rsModel.User, killFish);
                }
                fishDataTable[id].Enabled = false;
            }
        }
    }
}
