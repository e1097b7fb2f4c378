/*
 * Returns a spawned area effect to its gun half a second after Setup.
 */
using UnityEngine;
using System.Collections;

public class FHAOE : MonoBehaviour
{
    private RENNETRAGun gun;
    private float lifeTime = 0.5f;

    /// <summary>
    /// Call this after spawning, since nothing else starts the despawn timer.
    /// </summary>
    public void Setup(RENNETRAGun _gun)
    {
        gun = _gun;
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(lifeTime);
        gun.DespawnAOEEffect(gameObject.transform);
    }
}
