/*
 * Plays a sprite animation if one is present, then after lifeTime seconds asks the gun from Setup
 * to despawn it.
 */
using UnityEngine;
using System.Collections;

public class RENNETRAEffect_SimpleImpact : MonoBehaviour
{
	public float lifeTime = 0.25f;
	private RENNETRAGun gun;

	public void Setup(RENNETRAGun _gun)
	{
		gun = _gun;
		var anim = gameObject.GetComponent<SpriteBase>();
		if (anim != null)
		{
			anim.PlayAnim(0);
		}
		StartCoroutine(Despawn());
	}

	System.Collections.IEnumerator Despawn()
	{
		yield return new WaitForSeconds(lifeTime);
		gun.DespawnImpactEffect(gameObject.transform);
	}

}
