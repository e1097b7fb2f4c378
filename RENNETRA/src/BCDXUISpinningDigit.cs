/*
 * Drives one digit column. The label holds ten stacked numbers starting at the current digit; a
 * spin tweens the label upward by whole font-size steps until the target sits in place, then
 * rewrites the text from the target and snaps back. Stop finishes an interrupted spin at its
 * target.
 */
using UnityEngine;
using DG.Tweening;

public class BCDXUISpinningDigit : MonoBehaviour
{
	private UILabel label;
	private Tweener tweener;
	private float initY;
	private int currentNumber;
	private int targetNumber;

	void Awake ()
	{
		initY = 0;
		label = gameObject.GetComponentInChildren<UILabel> ();
	}

	public void SetCurrentNumber (int number)
	{
		currentNumber = number;
		targetNumber = currentNumber;
		label.text = FillText (currentNumber);
		label.transform.localPosition = new Vector3 (0, initY, 0);
	}

	public void Stop ()
	{
		if (tweener != null) {
			tweener.Kill ();
			tweener = null;
			
			currentNumber = targetNumber;
			label.text = FillText (currentNumber);
			label.transform.localPosition = new Vector3 (0, initY, 0);
		}
	}
	
	public void SetValue (int number, float speed, bool animate = true)
	{
		Stop ();
		
		targetNumber = number;
		// Digits only roll forward and wrap past 9: going from 7 to 2 takes 10 + 2 - 7 = 5 steps.
		int gapNumber = targetNumber >= currentNumber ? targetNumber - currentNumber : 10 + targetNumber - currentNumber;
		float gapY = gapNumber * label.fontSize;

		if (animate) {
			// The duration is speed per step, so five steps at 0.25 take 1.25 seconds.
			tweener = DOTween.To (() => label.transform.localPosition, pos => label.transform.localPosition = pos, new Vector3 (0, initY + gapY, 0), speed * gapNumber)
					.OnComplete (() => {
				currentNumber = targetNumber;
				label.text = FillText (currentNumber);
				label.transform.localPosition = new Vector3 (0, initY, 0);
			});
		} else {
			currentNumber = targetNumber;
			label.text = FillText (currentNumber);
			label.transform.localPosition = new Vector3 (0, initY, 0);
		}
	}

	private string FillText (int initNumber)
	{
		string text = "";
		// For 7 the text reads 7, 8, 9, 0 up to 6, one number per line.
		for (int i = 0; i < 9; i++) {
			text += ((initNumber + i) % 10) + "\n";
		}
		text += ((initNumber + 9) % 10);
		return text;
	}
}
