using UnityEngine;

/// <summary>
/// Makes each seat's gun from its prefab (Resources RENNETRA/Gun/Gun&lt;id&gt;) under the seat's gun
/// anchor; gunCamera is the camera that draws the guns.
/// </summary>
public class RENNETRAGunManager : SingletonMono<RENNETRAGunManager>
{
	public Camera gunCamera;

	public RENNETRAGun SpawnGun(RENNETRAConfigGunRecord configGun, RENNETRAPlayerController controller)
	{
		GameObject prefab = (GameObject)Resources.Load("RENNETRA/Gun/Gun" + configGun.id, typeof(GameObject));
		GameObject go = Instantiate(prefab, controller.gunAnchor.transform, false);
		RENNETRAGun gun = go.GetComponent<RENNETRAGun>();
		gun.SetManager(this);
		gun.Setup(controller, configGun);
		return gun;
	}

	public void DespawnGun(RENNETRAGun gun)
	{
		Destroy(gun.gameObject);
	}
}
