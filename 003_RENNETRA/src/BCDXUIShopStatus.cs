// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIShopStatus : UnityEngine.MonoBehaviour { public void Setup(float t, bool l) { throw new System.NotImplementedException(); } }
