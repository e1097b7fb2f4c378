// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIShopPackList : UnityEngine.MonoBehaviour { public void Setup(BCDXUIShop s, RENNETRAShopTabType t) { throw new System.NotImplementedException(); } }
