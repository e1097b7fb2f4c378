using DG.Tweening;
using UnityEngine;

/// <summary>
/// The news marquee: a message that runs once across the strip, right to left, then hides.
/// </summary>
public class BCDXUITextRun : MonoBehaviour
{
	public static BCDXUITextRun instance;
	public UILabel label;
	/// <summary>Width of the strip in UI units.</summary>
	public float width = 1280f;

	void Awake()
	{
		instance = this;
		label.gameObject.SetActive(false);
	}

	public void SetMessage(string message)
	{
		label.text = message;
	}

	/// <summary>
	/// Runs the message across in the given seconds.
	/// </summary>
	public void Run(float seconds)
	{
		DOTween.Kill(label.transform);
		label.gameObject.SetActive(true);
		label.transform.localPosition = new Vector3(width, 0, 0);
		label.transform.DOLocalMoveX(-width, seconds).SetEase(Ease.Linear).OnComplete(() => label.gameObject.SetActive(false));
	}
}
