using DG.Tweening;
using UnityEngine;

/// <summary>
/// A notice that shows at full strength, then fades out over its duration and hides.
/// </summary>
public class FHTextFadeOut : MonoBehaviour
{
	public UILabel label;
	public float duration = 3f;

	private Tweener fading;

	public void Hide()
	{
		if (fading != null)
		{
			fading.Kill();
			fading = null;
		}
		gameObject.SetActive(false);
	}

	public void StartEffect()
	{
		Hide();
		gameObject.SetActive(true);
		label.alpha = 1f;
		fading = DOTween.To(() => label.alpha, a => label.alpha = a, 0f, duration).OnComplete(Hide);
	}
}
