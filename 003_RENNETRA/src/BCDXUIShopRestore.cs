// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIShopRestore : UnityEngine.MonoBehaviour { public void Setup(BCDXUIShop s) { throw new System.NotImplementedException(); } public void Disable() { throw new System.NotImplementedException(); } public void SetUpdatePaidList(bool b) { throw new System.NotImplementedException(); } }
