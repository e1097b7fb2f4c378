// PLACEHOLDER: to be written (see issue). Members throw until then.
public class DownloadImageManager : SingletonMono<DownloadImageManager> { public void LoadImage(string url, System.Action<string, UnityEngine.Texture2D> cb) { throw new System.NotImplementedException(); } }
