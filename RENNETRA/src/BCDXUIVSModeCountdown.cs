/*
 * Shows a per-second number that pops from 1.5× to normal size, then a start label that pops from
 * 2× once time reaches zero. Repeated values are ignored, and Begin clears that memory.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class BCDXUIVSModeCountdown : MonoBehaviour
{
	public TextMeshPro label;
	public UILabel startLabel;

	private bool isActive;
	public bool IsActive {
		get {
			return isActive;
		}
	}

	private int lastWaitingTime = -1;

	private void Awake()
	{
		startLabel.gameObject.SetActive (false);
	}

	public void Begin()
	{
		// Reset to -1 so the first update draws; an update of -1 right after Begin is skipped.
		lastWaitingTime = -1;
		gameObject.SetActive (true);
		isActive = true;
	}

	public void Stop()
	{
		gameObject.SetActive (false);
		isActive = false;
	}

	public void UpdateCountdown(int waitingTime)
	{
		if (lastWaitingTime == waitingTime) {
			return;
		}
		lastWaitingTime = waitingTime;

		if (waitingTime <= 0) {
            // Any time at or below zero shows the start label instead of a number.
            waitingTime = 0;
			startLabel.gameObject.SetActive(true);
			label.gameObject.SetActive(false);
			startLabel.transform.localScale = Vector3.one * 2.0f;
            DOTween.To(() => startLabel.transform.localScale,s=>startLabel.transform.localScale=s,Vector3.one,0.25f).SetEase(Ease.Linear);
		} else {
			label.gameObject.SetActive (true);
			startLabel.gameObject.SetActive(false);
			label.text = waitingTime.ToString ();

			label.transform.localScale = Vector3.one * 1.5f;
            DOTween.To(() => label.transform.localScale, s => label.transform.localScale = s, Vector3.one, 0.25f).SetEase(Ease.Linear);
		}
    }
}
