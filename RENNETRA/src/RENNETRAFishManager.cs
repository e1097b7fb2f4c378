/*
 * Keeps a pool-backed registry of the fish in play. Init loads one prefab and its sprite draw
 * layer per configured fish ID, and Spawn takes an instance from the "fishes" pool and records it.
 * UpdateEx ticks every recorded fish with the shared season time. Fish remove themselves through
 * Despawn, which keeps the active list and the pool in step. Init must run before any other call.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using RENNETRA;
using System;

public class RENNETRAFishManager : SingletonMono<RENNETRAFishManager>
{
    private Dictionary<int, GameObject> fishPrefabs = new Dictionary<int, GameObject>();
    private SpawnPool fishPool;
    private List<RENNETRAFishClient> activeFishes;
    public Action<float, List<RENNETRAFishClient>> exportHandler;

    private Dictionary<int, int> drawLayers = new Dictionary<int, int>();

    public void Init()
    {
        fishPool = PoolManager.Pools["fishes"];
        activeFishes = new List<RENNETRAFishClient>();

        CacheFishPrefabs();
    }

    private void CacheFishPrefabs()
    {
        var fishConfigs = RENNETRAConfigManager.configFish.Records;
        foreach (var fishConfig in fishConfigs)
        {
            // When config IDs repeat, the first record's prefab and layer are kept.
            if (!fishPrefabs.ContainsKey(fishConfig.id))
            {
                var prefab = (GameObject)Resources.Load("RENNETRA/Fish/" + fishConfig.name, typeof(GameObject));
                prefab.name = fishConfig.name;
                fishPrefabs.Add(fishConfig.id, prefab);
                
                var spr = prefab.GetComponent<PackedSprite>();
                drawLayers.Add(fishConfig.id, spr.drawLayer);
            }
        }
    }

    public RENNETRAFishClient Spawn(int fishID)
    {
        // An ID that Init did not cache throws here.
        var obj = fishPool.Spawn(fishPrefabs[fishID].transform);
        var fish = obj.GetComponent<RENNETRAFishClient>();
        fish.SetManager(this);
        activeFishes.Add(fish);

        return fish;
    }

    public void Despawn(RENNETRAFishClient fish)
    {
        // Only an active object is handed back to the pool, so a fish the pool already took back
        // is not despawned again. Either way it is dropped from the list.
        if (fish.gameObject.activeSelf)
            fishPool.Despawn(fish.transform);
        activeFishes.Remove(fish);
    }

    public void UpdateEx(float seasonTime)
    {
        // Backwards, so a fish that despawns during its update does not skip the next one.
        for (int i = activeFishes.Count - 1; i >= 0; i--)
            activeFishes[i].UpdateEx(seasonTime);        
    }

    public List<RENNETRAFishClient> GetActiveFishes()
    {
        // This returns the live list itself, so callers see any fish added or removed while they
        // hold it.
        return activeFishes;
    }

    public List<RENNETRAFishClient> GetActiveFishesInView()
    {
        var result = new List<RENNETRAFishClient>();

        foreach (var fish in activeFishes)
        {
            if (fish.IsVisible())
                result.Add(fish);
        }

        return result;
    }

    public int GetDrawLayer(int fishId) {
        return drawLayers[fishId];
    }

    public void DespawnAll() {
        // Each fish's Despawn removes it from the list through Despawn above, which is why the
        // loop runs backwards. The pool's DespawnAll and Clear then cover anything left over.
        for (int i = activeFishes.Count - 1; i >= 0; --i)
            activeFishes[i].Despawn();
        fishPool.DespawnAll();
        activeFishes.Clear();
    }
}
