// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUIBetValue : UnityEngine.MonoBehaviour { public int BetValue { get { throw new System.NotImplementedException(); } } public void Setup(BCDXUIBetSelector selector, int value) { throw new System.NotImplementedException(); } public void SetEnable(bool enable) { throw new System.NotImplementedException(); } }
