// PLACEHOLDER: to be written (see issue). Members throw until then.
public class FHTextFadeOut : UnityEngine.MonoBehaviour { public void Hide() { throw new System.NotImplementedException(); } public void StartEffect() { throw new System.NotImplementedException(); } }
