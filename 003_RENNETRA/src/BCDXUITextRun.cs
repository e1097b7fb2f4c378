// PLACEHOLDER: to be written (see issue). Members throw until then.
public class BCDXUITextRun : UnityEngine.MonoBehaviour { public static BCDXUITextRun instance; public void SetMessage(string m) { throw new System.NotImplementedException(); } public void Run(float s) { throw new System.NotImplementedException(); } }
