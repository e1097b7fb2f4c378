// PLACEHOLDER: to be written (see issue). Members throw until then.
public class RENNETRAEffect_Spoof : UnityEngine.MonoBehaviour { public void Setup(PathologicalGames.SpawnPool pool) { throw new System.NotImplementedException(); } }
