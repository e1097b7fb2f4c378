/*
 * Replays a particle system at random intervals, drawing a fresh wait between minDelay and
 * maxDelay after each burst.
 */
using UnityEngine;

public class FHBubble : MonoBehaviour
{
    public float minDelay = 0.5f;
    public float maxDelay = 2f;
    public ParticleSystem particle;
    private float curDelay;

    void Awake()
    {
        curDelay = Random.Range(minDelay, maxDelay);
        // Falls back to the particle system on this object when the inspector leaves the field
        // empty.
        if (particle == null)
        {
            particle = GetComponent<ParticleSystem>();
        }
    }

    void Update()
    {
        curDelay -= Time.deltaTime;
        if (curDelay < 0)
        {
            particle.Play();
            curDelay = Random.Range(minDelay, maxDelay);
        }
    }
}
