/*
 * Shows a "+value" label that grows to double size and back, then tweens to the target's point for
 * its type; when done it hands itself back to the collectible manager and tells the target. The
 * whole run lasts 0.7 s plus flyingTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using DG.Tweening;
using TMPro;

public class RENNETRAEffect_TextDiamond : MonoBehaviour
{
	public TextMeshPro label;
	public float flyingTime;
	public string type;
	public AnimationCurve curve;

	// Cached
	private Transform _transform;

	private Vector3 originScale;
	private Vector3 startPos;
	private Vector3 targetPos;
	private Vector3 direction;
	private bool canFly;
	private IBCDXCollectibleTarget target;
	private float totalDistance;
	private float elapsedTime;

	void Awake()
	{
		_transform = gameObject.transform;
		if (label == null)
		{
			label = GetComponent<TextMeshPro>();
		}
		originScale = _transform.localScale;
	}

	public void Setup(int value, Vector3 dir, IBCDXCollectibleTarget target, Color color)
	{
		label.color = color;
		_transform.localScale = Vector3.one;
		// The "0,0" format forces at least two digits, so 5 becomes "05"; the loop strips leading
		// zeros to "5" but keeps a lone "0" for zero, while 1234 becomes "1,234".
		string valueStr = value.ToString("0,0", CultureInfo.InvariantCulture);
		while (valueStr.Length > 1 && valueStr[0] == '0')
		{
			valueStr = valueStr.Substring(1);
		}
		label.text = "+" + valueStr;
		this.target = target;
		targetPos = target.GetTargetPos(type);
		elapsedTime = 0;
		canFly = false;
		DOTween.Kill(gameObject, false);
		var sequence = DOTween.Sequence();
		sequence.Append(_transform.DOScale(new Vector3(2f, 2f, 2f), 0.35f)).Append(_transform.DOScale(Vector3.one, 0.35f)).Append(_transform.DOMove(targetPos, flyingTime)).OnComplete(()=>{
			RENNETRACollectibleManager.instance.Collect(_transform);
			target.OnReachTarget(type);
		});
	}
}
