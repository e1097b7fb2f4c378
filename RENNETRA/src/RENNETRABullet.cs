/*
 * Moves a pooled bullet along a straight line worked out from the shared season time at which it
 * was fired. Because the line depends only on that time, every client places it at the same spot
 * for the same time. Setup must run after Awake and before the first Update. Each Update
 * recomputes the position, asks the owning gun to test the swept segment for fish hits, then
 * returns the bullet to the gun's pool once it leaves the screen bounds.
 */
using UnityEngine;
using RENNETRA;
using PathologicalGames;

public class RENNETRABullet : MonoBehaviour
{
    public float size;
    public float speed;
    public int betMultiplier; // for plus prize
    private float prevTime;
    public float elapsedTime;
    private RENNETRAGun gun;
    private Renderer _renderer;
    public GameObject particle;

    private Vector3 gunPosition;
    private float shootTime; // the time at system (not in client)
    private RENNETRAGameClient client;
    private bool isMyBullet;
    private float spawnTime; // the time at client -- for smoothing
    private float smoothTime;

    public Vector3 _prevPos { get; private set; }
    public Transform _transform { get; private set; }

    public void Setup(RENNETRAGun gun, float speed, Vector3 shootDirection, float shootTime, bool isItMe = false)
    {
        isMyBullet = isItMe;
        client = RENNETRAGameClient.instance;
        gunPosition = gun.gunAnchorTrans.position;

        this.speed = speed;
        this.gun = gun;
        this.shootTime = shootTime;
        spawnTime = client.SeasonTime;
        // This is the gap between the server shot time and the local setup time, capped at 0.2 s,
        // and only other players' bullets use it. Example: a bullet fired at 10.00 and set up here
        // at 10.15 gets a smoothTime of 0.15.
        smoothTime = Mathf.Clamp(spawnTime - this.shootTime, 0, 0.2f);

        _transform.forward = shootDirection;
        _transform.position = gunPosition;

        if (particle != null)
            Destroy(particle);
    }

    // use by fish manager to check if bullet hit the fish
    public Vector3 headPosition
    {
        // This is the tip of the bullet, size units ahead of its centre. Together with _prevPos it
        // forms the segment the gun tests each frame.
        get { return _transform.position + transform.forward * size; }
    }

    private void Awake()
    {
        _transform = transform;
        _renderer = GetComponentInChildren<Renderer>();
    }

    private void OnSpawned()
    {
        prevTime = Time.realtimeSinceStartup;
        elapsedTime = 0;
    }

    private void Update()
    {
        var timeSinceShoot = client.SeasonTime - shootTime;
        var timeSinceSpawn = client.SeasonTime - spawnTime;

        // A shot time still in the future keeps the bullet at the gun position set in Setup, and
        // leaves _prevPos unchanged.
        if (timeSinceShoot < 0)
            return;

        // calculate bullet distance (since time pass)
        float distance = speed * timeSinceShoot;

        // update position
        _prevPos = _transform.position;

        // interpolation on first spawm (before visual shoot)
        if (!isMyBullet && smoothTime > 0 && timeSinceSpawn < smoothTime)
            distance = Mathf.Lerp(0, distance, timeSinceSpawn / smoothTime);

        // Position comes from elapsed time, not from adding per-frame steps, and the barrel offset
        // starts the path at the muzzle. Continuing the example above, at client time 10.225 the
        // eased distance is half of speed × 0.225; it reaches the true distance at 10.30.
        _transform.position = gunPosition + _transform.forward * (gun.barrelDistance + distance);

        // collision detection
        if (gun != null)
            gun.CheckBulletImpact(this);

        // kill myself when go out of screen
        CheckVisible();
    }

    public void CheckVisible()
    {
        // CollectBullet ignores an inactive object, so a bullet already collected by an impact
        // earlier in this Update is not despawned twice.
        if (!IsVisible())
            gun.CollectBullet(_transform);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        var d = transform.forward * size;
        // Draws a red line twice size long, centred on the bullet.
        Gizmos.DrawLine(transform.position - d, transform.position + d);
    }

    private bool IsVisible()
    {
        // The bounds lie on the x–z plane, so a z above boundTop or below boundBottom is off
        // screen.
        if (_transform.position.x < SingletonMono<RENNETRAScreenManager>.instance.boundLeft || _transform.position.x > SingletonMono<RENNETRAScreenManager>.instance.boundRight)
            return false;

        if (_transform.position.z > SingletonMono<RENNETRAScreenManager>.instance.boundTop || _transform.position.z < SingletonMono<RENNETRAScreenManager>.instance.boundBottom)
            return false;

        return true;
    }
}
