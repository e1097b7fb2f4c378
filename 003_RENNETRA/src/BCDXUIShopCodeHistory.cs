// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIShopCodeHistory : UnityEngine.MonoBehaviour { public void Setup(BCDXUIShop s) { throw new System.NotImplementedException(); } }
