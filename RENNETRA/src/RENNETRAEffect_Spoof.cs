using PathologicalGames;
using UnityEngine;

/// <summary>
/// A burst of the jackpot winner's popup that goes back to its pool when its time is up.
/// </summary>
public class RENNETRAEffect_Spoof : MonoBehaviour
{
	public float lifeTime = 2f;
	private SpawnPool pool;

	public void Setup(SpawnPool pool)
	{
		this.pool = pool;
		Invoke("Despawn", lifeTime);
	}

	private void Despawn()
	{
		pool.Despawn(transform);
	}
}
