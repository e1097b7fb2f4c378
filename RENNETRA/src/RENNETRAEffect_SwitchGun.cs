/*
 * Attaches a short animation to the controller of the given panel, 1.5 units ahead and 0.1 up in
 * local space, and after lifeTime asks that panel to despawn it.
 */
using UnityEngine;
using System.Collections;

public class RENNETRAEffect_SwitchGun : MonoBehaviour
{
	private RENNETRAPlayerPanel manager;
	public float lifeTime = 0.25f;

	public void Setup(RENNETRAPlayerPanel _manager)
	{
		manager = _manager;
		// Parenting to the controller makes the effect follow the player while it plays.
		gameObject.transform.parent = manager.PlayerController.transform;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localPosition = new Vector3(0, 0.1f, 1.5f);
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
		manager.DespawnSwitchGunEffect(gameObject.transform);
	}

}
