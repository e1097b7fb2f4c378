/*
 * Aims a player's cannon, fires pooled bullets, and resolves those bullets' hits against the
 * active fish. For the local player, Update eases the barrel toward the current target. While the
 * trigger is held, FireBullet checks cooldown and funds, asks the server to shoot at a season time
 * one delay ahead, and spawns the bullet once that delay has passed. Opponent shots arrive as
 * messages, turn the barrel over 0.1 s and then spawn at the message's time. Bullets call
 * CheckBulletImpact every frame, which finds the first fish crossed, plays the impact, and
 * flickers nearby fish up to the gun's hit limit.
 */
using System;
using UnityEngine;
using System.Collections;
using RENNETRA;
using PathologicalGames;

public class RENNETRAGun : MonoBehaviour
{
    public RENNETRAPlayerController controller;
    public Transform barrelAnchor;
    public SpriteBase barrelSprite;
    public float angleRotate;

    public RENNETRAGunState state;
    public RENNETRAConfigGunRecord configGun { get; private set; }
    private float lastTimeFiring;

    public GameObject bulletPrefab;
    public GameObject impactEffectPrefab;
    protected SpawnPool bulletPool;
    protected SpawnPool effectPool;
    protected SpawnPool aoePool;
    protected RENNETRAGunManager manager;

    public Transform gunAnchorTrans;
    public Transform _transform { get; private set; }
    [HideInInspector]
    public float barrelDistance; // distance from gun to barrel

    // for rotating
    private Vector3 currentAngle;

    private RENNETRAGameClient client;
    private bool hasMoveToTarget_Opponent = false;

    private float smoothTime;
    private float smoothElapsed;
    private float smoothFromAngle;
    private float smoothToAngle;
    private bool isItMe;

    public SoundableObject _soundable { get; private set; }

    public int id
    {
        get { return configGun.id; }
    }

    public void SetManager(RENNETRAGunManager _manager)
    {
        manager = _manager;
    }

    public virtual void Setup(RENNETRAPlayerController controller, RENNETRAConfigGunRecord configGun)
    {
        _transform = transform;
        gunAnchorTrans = controller.gunAnchor.transform;
        barrelDistance = (barrelAnchor.position - gunAnchorTrans.position).magnitude;
        _soundable = GetComponent<SoundableObject>();

        bulletPool = PoolManager.Pools["bullets"];
        effectPool = PoolManager.Pools["effects"];
        aoePool = PoolManager.Pools["aoe"];
        // This uses the parameter, not the property, which is only assigned below. Setting the
        // last fire time one cooldown in the past lets the first FireBullet pass the cooldown
        // check.
        lastTimeFiring = -configGun.cooldown;
        this.controller = controller;
        this.configGun = configGun;

        bulletPrefab = (GameObject)Resources.Load("RENNETRA/Gun/" + configGun.bulletName, typeof(GameObject));
        impactEffectPrefab = (GameObject)Resources.Load("RENNETRA/Effect/" + configGun.impactEffectName, typeof(GameObject));

        isItMe = controller.User.IsItMe;
        hasMoveToTarget_Opponent = false;
        client = RENNETRAGameClient.instance;

        // The local aim eases over the same span that a local shot waits before its bullet
        // appears.
        smoothTime = RENNETRAGameController.instance.delayShootTime;
        smoothElapsed = 0;
        smoothFromAngle = ClampAngle(gunAnchorTrans.localEulerAngles.y);
        smoothToAngle = ClampAngle(GetAngleRotateFromTarget(controller.NextTarget));

        state = RENNETRAGunState.Idle;
    }

    private void Update()
    {
        // FireBullet is called every frame while Firing, and its cooldown check limits the actual
        // rate of fire.
        if (state == RENNETRAGunState.Firing)
            FireBullet();

        if (isItMe)
        {
            // A finished ease samples the new target angle, and only a change starts another ease.
            // Example: turning from 10° to 40° with a smoothTime of 0.2, the barrel is at 25°
            // after 0.1 s.
            if (smoothElapsed >= smoothTime)
            {
                smoothFromAngle = ClampAngle(gunAnchorTrans.localEulerAngles.y);
                smoothToAngle = ClampAngle(GetAngleRotateFromTarget(controller.NextTarget));

                // will lerp in next frame
                if (smoothFromAngle != smoothToAngle)
                    smoothElapsed = 0;

                // set angle immediately
                else
                    gunAnchorTrans.localEulerAngles = new Vector3(0, smoothToAngle, 0);
            }
            else
            {
                smoothElapsed += Time.deltaTime;
                var angle = Mathf.Lerp(smoothFromAngle, smoothToAngle, smoothElapsed / smoothTime);
                gunAnchorTrans.localEulerAngles = new Vector3(0, angle, 0);
            }
        }
    }

    public void FireBullet()
    {
        // check cooldown
        if (Time.realtimeSinceStartup - lastTimeFiring <= configGun.cooldown)
            return;

        //check player has money
        if (!controller.CanFire())
        {
            controller.NotifyOutOfDiamond();
            return;
        }

        var shootDirection = (controller.NextTarget - gunAnchorTrans.position);
        // The direction is flattened to the horizontal plane so bullets travel at the anchor's
        // height.
        shootDirection.y = 0;
        shootDirection.Normalize();

        StartCoroutine(OnFireBullet(true, shootDirection, client.SeasonTime));
        lastTimeFiring = Time.realtimeSinceStartup;
    }

    // fire without CD check
    protected IEnumerator OnFireBullet(bool isItMe, Vector3 shootDirection, float shootTime)
    {
        var delayToShoot = RENNETRAGameController.instance.delayShootTime;
        if (isItMe)
        {
            // The server is told a shot time one delay ahead, and the local bullet waits that same
            // delay. The bullet therefore appears at the same season time the other clients are
            // told about.
            shootTime += delayToShoot;
            client.RequestShoot(shootDirection, shootTime);
            yield return new WaitForSeconds(delayToShoot);
        }

        // Opponent shots skip the wait and keep the message time; the bullet's own smoothing
        // covers how late it arrived.
        var obj = bulletPool.Spawn(bulletPrefab.transform);
        var bullet = obj.GetComponent<RENNETRABullet>();
        bullet.Setup(this, configGun.bulletSpeed, shootDirection, shootTime, isItMe);

        // Gun IDs below 4, from 4 to 7, and 8 or more each choose one of the three fire sounds.
        if (configGun.id < 4)
            SingletonMono<RENNETRAAudioManager>.instance.PlaySound("sound_fire01");
        else if (configGun.id < 8)
            SingletonMono<RENNETRAAudioManager>.instance.PlaySound("sound_fire02");
        else
            SingletonMono<RENNETRAAudioManager>.instance.PlaySound("sound_fire03");

        barrelSprite.PlayAnim(0);
    }


    public void SetTarget_Opponent(NMShoot rsModel)
    {
        MoveToTarget_Opponent(rsModel);
    }

    private void MoveToTarget_Opponent(NMShoot rsModel)
    {
        // only allow one coroutine at a time
        if (hasMoveToTarget_Opponent)
            return;

        // While an opponent turn is running, further opponent shots are dropped, not queued.
        // FireBullet_Opponent clears the flag again.
        hasMoveToTarget_Opponent = true;

        StartCoroutine(_MoveToTargetAndFire_Opponent(rsModel));
    }

    private IEnumerator _MoveToTargetAndFire_Opponent(NMShoot rsModel)
    {
        // The message carries a direction, and adding it to the anchor gives a point to aim at.
        var target = gunAnchorTrans.position + rsModel.Direction;

        var currentAngle = ClampAngle(gunAnchorTrans.localEulerAngles.y);
        var targetAngle = ClampAngle(GetAngleRotateFromTarget(target));

        // smooth turning from bot shoot position to my shoot position
        const float movingSmoothTime = 0.1f;
        var elapsedTime = 0f;

        while (true)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime < movingSmoothTime)
            {
                // The turn is linear over 0.1 s, so going from 0° to 30° reaches 15° at 0.05 s;
                // after that the barrel snaps to the target angle and fires.
                var angle = Mathf.Lerp(currentAngle, targetAngle, elapsedTime / movingSmoothTime);
                gunAnchorTrans.localEulerAngles = new Vector3(0, angle, 0);
                yield return null;
            }
            else
            {
                gunAnchorTrans.localEulerAngles = new Vector3(0, targetAngle, 0);
                FireBullet_Opponent(rsModel);
                yield break;
            }
        }
    }

    private void FireBullet_Opponent(NMShoot rsModel)
    {
        StartCoroutine(OnFireBullet(false, rsModel.Direction, rsModel.Time));
        hasMoveToTarget_Opponent = false;
    }

    float ClampAngle(float angle)
    {
        // Unity reports angles from 0 to 360; this maps them to -180–180 and limits them to ±100.
        // Example: 350 becomes -10, while 200 becomes -160 and is then limited to -100.
        if (angle >= 180)
            angle -= 360;

        return Mathf.Clamp(angle, -100f, 100f);
    }

    private float GetAngleRotateFromTarget(Vector3 target)
    {
        var currentAngle = gunAnchorTrans.localEulerAngles;

        target.y = gunAnchorTrans.position.y;
        // The anchor is turned only long enough to read the yaw for the target, then restored, so
        // nothing visible moves. The returned angle is not clamped.
        gunAnchorTrans.forward = (target - gunAnchorTrans.position).normalized;
        var destAngle = gunAnchorTrans.localEulerAngles.y;

        gunAnchorTrans.localEulerAngles = currentAngle;
        return destAngle;
    }

    public void PullTrigger()
    {
        SetState(RENNETRAGunState.Firing);
    }

    public void ReleaseTrigger()
    {
        SetState(RENNETRAGunState.Idle);
    }


    public void CollectBullet(Transform bullet)
    {
        if (bullet.gameObject.activeSelf)
            bulletPool.Despawn(bullet);
    }

    public void SetState(RENNETRAGunState state)
    {
        // Setting the same state again does nothing.
        if (this.state == state)
            return;

        this.state = state;
    }

    // if not, return false
    // if hitting, check whether area damage
    public bool CheckBulletImpact(RENNETRABullet bullet)
    {
        RENNETRAFishClient _impactTarget = null;
        Vector3 _impactPosition = Vector3.zero;

        // The segment runs from last frame's position to the tip, so a step longer than a fish is
        // still tested along its whole length. The first matching fish in list order wins, and
        // dying and dead fish are skipped.
        _impactTarget = GetBulletHitTarget(bullet._prevPos, bullet.headPosition, out _impactPosition);

        if (_impactTarget == null)
            return false;

        SingletonMono<RENNETRAAudioManager>.instance.PlaySound("sound_hit01");

        // The bullet goes back to the pool before the effects play; its own Update then finds it
        // inactive when CheckVisible runs.
        CollectBullet(bullet._transform);
        SpawnImpactEffects(_impactPosition);
        CheckExplodeHitTargets(_impactPosition, _impactTarget);

        return true;
    }

    private RENNETRAFishClient GetBulletHitTarget(Vector3 bulletPosStart, Vector3 bulletPosEnd, out Vector3 hitPt)
    {
        var activeFishes = SingletonMono<RENNETRAFishManager>.instance.GetActiveFishes();

        foreach (var fish in activeFishes)
        {
            if (fish.state == RENNETRAFishState.Dead || fish.state == RENNETRAFishState.Dying)
                continue;

            if (fish.fastCollider.IsLineSegmentIntersect(fish.direction, bulletPosStart, bulletPosEnd, out hitPt))
                return fish;
        }

        hitPt = Vector3.zero;
        return null;
    }

    private void CheckExplodeHitTargets(Vector3 impactPosition, RENNETRAFishClient impactTarget)
    {
        var activeFishes = SingletonMono<RENNETRAFishManager>.instance.GetActiveFishes();

        // already checked its directly hit, so we need here fishesHit start from 1
        impactTarget.OnBulletHit();

        // check max hits
        var maxHits = configGun.maxHits; 

        // in range
        var aoeRadius = configGun.bulletAoe;

        // one fish was directly hit
        var fishesHit = 1;

        // The direct hit counts as one, so a maxHits of 1 or less gives no splash. Example: with
        // maxHits 3, the target and at most two more fish within bulletAoe of the impact flicker,
        // taken in list order.
        if (fishesHit < maxHits)
        {
            // select fishes in range
            foreach (var fish in activeFishes)
            {
                // if dying or dead, don't need to hit
                if (fish.state == RENNETRAFishState.Dead || fish.state == RENNETRAFishState.Dying)
                    continue;

                if (fish == impactTarget)
                    continue;

                if (fish.fastCollider.IsSphereOverlapped(impactPosition, aoeRadius))
                {
                    fish.OnBulletHit();
                    fishesHit += 1;
                }

                // enough fish to hit
                if (fishesHit >= maxHits)
                    break;
            }
        }
    }

    // spawn sfx start, bullet hit
    private void SpawnImpactEffects(Vector3 impactPosition)
    {
        var effectObj = effectPool.Spawn(impactEffectPrefab.transform);
        effectObj.position = impactPosition;

        var impactEffect = effectObj.gameObject.GetComponent<RENNETRAEffect_SimpleImpact>();
        // Passes this gun to the effect's Setup; DespawnImpactEffect returns effects to the same
        // pool.
        impactEffect.Setup(this);
    }

    public void DespawnImpactEffect(Transform effect)
    {
        effectPool.Despawn(effect);
    }

    public void DespawnAOEEffect(Transform effect)
    {
        aoePool.Despawn(effect);
    }
}
