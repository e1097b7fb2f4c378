// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIShopHistory : UnityEngine.MonoBehaviour { public void Setup(BCDXUIShop s) { throw new System.NotImplementedException(); } }
