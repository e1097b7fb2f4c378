using PathologicalGames;
using UnityEngine;

/// <summary>
/// The diamond and the "+N" text that fly from a killed fish to the killer's panel, spawned from
/// the pool "collectibles" (prefabs under Resources RENNETRA/Effect). My own gains are yellow.
/// </summary>
public class RENNETRACollectibleManager : MonoBehaviour
{
	public static RENNETRACollectibleManager instance;
	public Color myColor = Color.yellow;
	public Color otherColor = Color.white;
	private SpawnPool pool;

	void Awake()
	{
		instance = this;
	}

	public void SpawnWorldDiamond(Vector3 position, RENNETRAPlayerPanel target, int amount, Vector3 direction, bool isItMe)
	{
		pool = PoolManager.Pools["collectibles"];
		Transform diamond = Spawn("id_eff_collecting_diamond", position);
		diamond.GetComponent<RENNETRAEffect_CollectingDiamond>().Setup(target);
		Transform text = Spawn("id_eff_text_diamond", position);
		text.GetComponent<RENNETRAEffect_TextDiamond>().Setup(amount, direction, target, isItMe ? myColor : otherColor);
	}

	private Transform Spawn(string prefab, Vector3 position)
	{
		Transform t = pool.Spawn(((GameObject)Resources.Load("RENNETRA/Effect/" + prefab, typeof(GameObject))).transform);
		t.position = position;
		return t;
	}

	public void Collect(Transform collectible)
	{
		pool.Despawn(collectible);
	}
}
