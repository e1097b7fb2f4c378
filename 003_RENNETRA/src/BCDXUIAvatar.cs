// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIAvatar : UnityEngine.MonoBehaviour { public void SetAvatar(UnityEngine.MonoBehaviour owner, RENNETRAUser user, bool b) { throw new System.NotImplementedException(); } }
