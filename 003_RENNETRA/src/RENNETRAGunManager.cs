// PLACEHOLDER: to be written (see issue). Members throw until then.
public class RENNETRAGunManager : SingletonMono<RENNETRAGunManager> { public UnityEngine.Camera gunCamera; public RENNETRAGun SpawnGun(RENNETRAConfigGunRecord r, RENNETRAPlayerController c) { throw new System.NotImplementedException(); } public void DespawnGun(RENNETRAGun g) { throw new System.NotImplementedException(); } }
