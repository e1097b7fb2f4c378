// PLACEHOLDER: to be written (see issue). Members throw until then.
public class FHAdMob : UnityEngine.MonoBehaviour { public static FHAdMob instance; public bool isBannerCreated; public bool IsAdMobNeedShowing() { throw new System.NotImplementedException(); } public void CreateBanner() { throw new System.NotImplementedException(); } }
