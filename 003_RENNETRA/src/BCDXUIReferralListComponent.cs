// PLACEHOLDER: to be written (see issue). Members throw until then.
public partial class BCDXUIReferralList : UnityEngine.MonoBehaviour { public void Setup(BCDXUIReferrer c) { throw new System.NotImplementedException(); } }
