/*
 * Flies an object in a straight line from where it stands at Setup to the point the target gives
 * for its type, with an animation curve shaping progress over flyingTime. On arrival it hands
 * itself back to the collectible manager and tells the target. Setup restarts the flight and the
 * scale, so a pooled object can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class RENNETRAEffect_CollectingDiamond : MonoBehaviour
{
	public float flyingTime;
	public string type;
	public AnimationCurve curve;

	// Cached
	private Transform _transform;

	private Vector3 startPos;
	private Vector3 targetPos;
	private Vector3 direction;
	private bool canFly;
	private Vector3 originScale;
	private IBCDXCollectibleTarget target;
	private float totalDistance;
	private float elapsedTime;

	void Awake()
	{
		_transform = gameObject.transform;
		originScale = _transform.localScale;
	}

	public void Setup(IBCDXCollectibleTarget target)
	{
		this.target = target;
		startPos = _transform.position;
		targetPos = target.GetTargetPos(type);
		totalDistance = (targetPos - startPos).magnitude;
		direction = (targetPos - startPos).normalized;
		elapsedTime = 0;
		_transform.localScale = originScale;
		canFly = true;
	}

	void Update()
	{
		if (!canFly)
		{
			return;
		}
		elapsedTime += Time.deltaTime;
		// The curve maps the time fraction to a distance fraction, e.g. flyingTime 1 with 0.5 s
		// elapsed evaluates it at 0.5.
		var percentage = curve.Evaluate(elapsedTime / flyingTime);
		var distance = percentage * totalDistance;
		_transform.position = startPos + direction * distance;
		// Checked after moving, so the last frame places it at the curve value at or past the end.
		if (elapsedTime >= flyingTime)
		{
			canFly = false;
			RENNETRACollectibleManager.instance.Collect(_transform);
			target.OnReachTarget(type);
		}
	}
}
