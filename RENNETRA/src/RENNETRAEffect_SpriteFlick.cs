/*
 * Pulses the alpha of every child UISprite on a 0.6 s cycle until Stop, which ends the pulse and
 * restores full alpha.
 */
using UnityEngine;

public class RENNETRAEffect_SpriteFlick : MonoBehaviour
{
	private UISprite[] sprites;

	public void Flick()
	{
		// Children are read again on each call, so sprites added since the last call are included.
		sprites = gameObject.GetComponentsInChildren<UISprite>();
		StopAllCoroutines();
		StartCoroutine(_Flick());
	}

	public void Stop()
	{
		StopAllCoroutines();
		// Read again here so sprites never pulsed are also reset to full alpha.
		sprites = gameObject.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].alpha = 1f;
		}
	}

	System.Collections.IEnumerator _Flick()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 0.7f;
			}
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 0.5f;
			}
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 0.2f;
			}
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 0.5f;
			}
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 0.7f;
			}
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].alpha = 1f;
			}
		}
	}
}
