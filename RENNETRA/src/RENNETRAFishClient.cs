/*
 * Drives one pooled fish along a route sampled every 0.1 s of season time, placing it each tick
 * from the time since it spawned rather than by stepping. The manager calls Setup after spawning
 * and UpdateEx every tick. Kill only records a death time, and a later UpdateEx turns it into Die,
 * which plays the dead animation, sends a diamond to the killer's panel and starts a one-second
 * fade. The fish ends through Despawn, after which isStop makes UpdateEx do nothing. Bullets
 * report hits through OnBulletHit, and the hit time decides how soon a pending kill takes effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNETRA;
using UnityEngine;

public class RENNETRAFishClient : MonoBehaviour
{
    private RENNETRAFishManager manager;

    // cached values
    private DORTAVIOPolyLineData route;
    private int fishID;
    private int fishUID;
    private float spawningTime;
    private float maxLiveTime;
    private float totalTime;
    private float elapsedTime;
    private bool isStop;
    private Transform cachedTransform;
    private float fishDepthOffset;

    public int FishID
    {
        get { return fishID; }
    }

    public int FishUID
    {
        get { return fishUID; }
    }

    public Vector3 direction { get; private set; }

    public RENNETRAVector2 nextPosition { get; private set; }

    public FastCollider fastCollider { get; private set; }

    private float killedTime = 0;
    private Action onDie;
    private RENNETRAUser killer;
    private NMFish killedFishData;

    private void Awake() {
        cachedTransform = transform;
        sprite = GetComponent<PackedSprite>();
        var shadow = transform.FindChild("shadow");
        shadowSpr = shadow == null ? null : shadow.GetComponent<PackedSprite>();
        fastCollider = GetComponent<FastCollider>();
    }

    public void SetManager(RENNETRAFishManager _manager)
    {
        manager = _manager;
    }

    public void Setup(int _fishID, int _fishUID, DORTAVIOPolyLineData _route, float _spawningTime)
    {
        fishID = _fishID;
        fishUID = _fishUID;
        route = _route;
        spawningTime = _spawningTime;

        // Instances come back from the pool, so kill and hit state from a previous life is cleared
        // here.
        killedTime = 0;
        lastHitTime = 0;
        onDie = null;
        
        // Nodes are 0.1 s apart, so a route of 51 nodes lasts 5.0 s.
        totalTime = (route.nodes.Count - 1) * 0.1f;

        // The fish starts at the first node. The small y offset chosen below, 0 to 0.0009, is only
        // applied from UpdateEx.
        cachedTransform.position = route.nodes[0].ToVector3();

        // depth (for sorting 2d)
        fishDepthOffset = 0.0001f * SingletonMono<RENNETRASystem>.instance.randomGenerator.Next(10);        

        // sprite
        sprite.Color = Color.white;
        fadeOutTime = 0;
        isStop = false;
        state = RENNETRAFishState.Swim;

        // The draw layer is the prefab layer times 10000 plus a random 0–9999, which keeps fish of
        // one type inside their own band. The shadow, one layer lower, draws just beneath its
        // fish. Example: prefab layer 3 gives 30000–39999.
        int drawLayer = SingletonMono<RENNETRAFishManager>.instance.GetDrawLayer(fishID) * 10000 + SingletonMono<RENNETRASystem>.instance.randomGenerator.Next(10000);
        int startFrameIndex = UnityEngine.Random.Range(0, sprite.GetAnim("swim").GetFrameCount());

        sprite.SetDrawLayer(drawLayer);
        sprite.PlayAnim("swim", startFrameIndex);

        if (shadowSpr)
        {
            shadowSpr.SetDrawLayer(drawLayer - 1);
            shadowSpr.PlayAnim("swim", startFrameIndex);
        }

        // This same ID hides the jackpot panel again in Despawn.
        if (fishID == 17)
            BCDXUIMegaprize.instance.Show(JackpotType.Large);
    }

    public void UpdateEx(float seasonTime)
    {
        if (isStop)
            return;

        if (state == RENNETRAFishState.Swim)
        {
            // check to die
            if (killedTime > 0)
            {
                // A killed fish stops moving and waits. It dies at once if it was last hit within
                // 0.1 s of the kill time, and otherwise once season time reaches 0.1 s past it.
                // Example: a fish killed at 20.00 whose last hit was at 19.95 dies now; with no
                // such hit it dies at 20.10.
                if (Math.Abs(lastHitTime - killedTime) <= 0.1f || seasonTime >= killedTime + 0.1f)
                    Die(onDie);
                return;
            }

            // update position
            elapsedTime = seasonTime - spawningTime;

            // kill myself when route end
            if (elapsedTime >= totalTime)
            {
                // Reaching the route end removes the fish without the dying animation or payout.
                Despawn();
                return;
            }

            var currentPos = CalculatePosition(elapsedTime);
            var nextPos = CalculatePosition(elapsedTime + 0.01f);

            var cachedPos = currentPos.ToVector3();
            cachedPos.y += fishDepthOffset;
            cachedTransform.position = cachedPos;

            nextPosition = nextPos;

            // This vector points from the position 0.01 s ahead back to the current one, opposite
            // to travel, and the gun also passes it to the collider test. A zero vector, as at the
            // route ends, leaves the rotation unchanged.
            direction = (currentPos - nextPos).Normalize().ToVector3();
            if (direction.sqrMagnitude > 0)
                cachedTransform.right = direction;
        }
        else // Dying
        {
            // The fade runs on frame time, not season time. Alpha is 1 minus the elapsed fraction
            // of SPRITE_FADE_TIME, for example 0.75 after 0.25 s; after that the fish is marked
            // Dead and returned to the pool.
            fadeOutTime += Time.deltaTime;
            if (fadeOutTime > SPRITE_FADE_TIME) {
                state = RENNETRAFishState.Dead;
                Despawn();
            }

            else
                sprite.Color = new Color(1,1,1,1 - fadeOutTime / SPRITE_FADE_TIME);
        }
    }

    public void Despawn() {
        if (fishID == 17)
            BCDXUIMegaprize.instance.Hide(JackpotType.Large);
        // This flag is set before the manager call so that no later UpdateEx moves or kills a fish
        // that is already back in the pool.
        isStop = true;
        SingletonMono<RENNETRAFishManager>.instance.Despawn(this);
    }

    public void Kill(Action onComplete, float time, RENNETRAUser _killer, NMFish _killedFishData) {
        onDie = onComplete;
        // The values are only stored here; UpdateEx compares them with season time and lastHitTime
        // before calling Die with onComplete. A kill time of 0 or less is never acted on, because
        // UpdateEx checks killedTime > 0.
        killedTime = time;
        killedFishData = _killedFishData;
        killer = _killer;
    }

    public void Die(Action onComplete)
    {
        state = RENNETRAFishState.Dying;
        if (onComplete != null)
            onComplete();

        sprite.PlayAnim("dead");

        if (shadowSpr)
            shadowSpr.PlayAnim("dead");

        var killerPanel = RENNETRAGameController.instance.GetPlayerPanel(killer);
        if (killerPanel != null && killedFishData.Price > 0)
        {
            // A diamond is spawned only when the killer has a panel and the fish's price is above
            // zero, and it flies from the fish's current position.
            RENNETRACollectibleManager.instance.SpawnWorldDiamond(cachedTransform.position, killerPanel, killedFishData.Price, Vector3.up, killerPanel.PlayerController.User.IsItMe);
        }
    }

    public bool IsStop()
    {
        return isStop;
    }

    private RENNETRAVector2 CalculatePosition(float liveTime)
    {
        // if born after or died, it don't need to count more
        if (liveTime <= 0)
            return route.nodes[0];
        if (liveTime >= totalTime)
            return route.nodes[route.nodes.Count - 1];

        int numOfNodes = route.nodes.Count;

        if (numOfNodes < 1)
            return new RENNETRAVector2();

        if (numOfNodes < 2)
            return route.nodes[0];

        // Example: a liveTime of 0.25 gives a floatIndex of 2.5, so the result lies halfway
        // between nodes 2 and 3.
        float floatIndex = liveTime / 0.1f;
        // Keeps currentIndex + 1 inside the list; the last segment still runs to its end.
        floatIndex = Mathf.Clamp(floatIndex, 0, numOfNodes - 1);
        int currentIndex = Mathf.Min((int)floatIndex, numOfNodes - 2);
        return RENNETRAVector2.Lerp(route.nodes[currentIndex], route.nodes[currentIndex + 1], floatIndex - currentIndex);
    }


    private PackedSprite sprite;
    private PackedSprite shadowSpr;
    private float fadeOutTime = 0;
    private const float SPRITE_FADE_TIME = 1.0f;
    public Color hitColor;
    [NonSerialized]
    public RENNETRAFishState state;

    public void OnBulletHit() {
        // StopCoroutine by name only stops coroutines that were started by name, so both calls use
        // the string form. Each new hit restarts the flicker from its first step.
        StopCoroutine("FlickColor");
        StartCoroutine("FlickColor");
        // UpdateEx reads this to decide whether a pending kill can happen at once.
        lastHitTime = RENNETRAGameClient.instance.SeasonTime;
    }

    /// <summary>
    /// The sequence is half tint, full tint, half tint, then white, about 0.24 s in all.
    /// </summary>
    public IEnumerator FlickColor() {
        sprite.SetColor(Color.Lerp(Color.white, hitColor, 0.5f));
        yield return new WaitForSeconds(0.08f);
        sprite.SetColor(hitColor);
        yield return new WaitForSeconds(0.08f);
        sprite.SetColor(Color.Lerp(Color.white, hitColor, 0.5f));
        yield return new WaitForSeconds(0.08f);
        sprite.SetColor(Color.white);
    }

    public int GetFishUID() {
        return fishUID;
    }

    public Vector3 GetPosition() {
        return cachedTransform.position;
    }

    public bool IsVisible() {
        // These are the same x–z screen bounds that bullets use; the manager calls this to list
        // the fish in view.
        if (cachedTransform.position.x < SingletonMono<RENNETRAScreenManager>.instance.boundLeft || cachedTransform.position.x > SingletonMono<RENNETRAScreenManager>.instance.boundRight)
            return false;

        if (cachedTransform.position.z > SingletonMono<RENNETRAScreenManager>.instance.boundTop || cachedTransform.position.z < SingletonMono<RENNETRAScreenManager>.instance.boundBottom)
            return false;

        return true;
    }

    private float lastHitTime;
}
