/*
 * Pulses a label and sprite in opacity while enabled, stepping 0.7, 0.5, 0.2, 0.5, 0.7, 1 every
 * 0.1 s in an endless loop.
 */
using UnityEngine;
using System.Collections;

public class RENNETRAEffect_OutOfDiamond : MonoBehaviour
{
	public UILabel label;
	public UISprite sprite;

	void OnEnable()
	{
		// Stopping first keeps a re-enable from running two pulses at once.
		StopAllCoroutines();
		StartCoroutine(Flick());
	}

	System.Collections.IEnumerator Flick()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			label.alpha = 0.7f;
			sprite.alpha = 0.7f;
			yield return new WaitForSeconds(0.1f);
			label.alpha = 0.5f;
			sprite.alpha = 0.5f;
			yield return new WaitForSeconds(0.1f);
			label.alpha = 0.2f;
			sprite.alpha = 0.2f;
			yield return new WaitForSeconds(0.1f);
			label.alpha = 0.5f;
			sprite.alpha = 0.5f;
			yield return new WaitForSeconds(0.1f);
			label.alpha = 0.7f;
			sprite.alpha = 0.7f;
			yield return new WaitForSeconds(0.1f);
			label.alpha = 1f;
			sprite.alpha = 1f;
		}
	}
}
