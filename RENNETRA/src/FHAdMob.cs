using UnityEngine;

/// <summary>
/// The ad banner's owner: whether ads are to be shown, and the banner made through the AdMob
/// plug-in on first need.
/// </summary>
public class FHAdMob : MonoBehaviour
{
	public static FHAdMob instance;

	public string adUnitId;
	public bool showAds = true;
	public bool isBannerCreated;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public bool IsAdMobNeedShowing()
	{
		return showAds;
	}

	public void CreateBanner()
	{
		AdMobBinding.CreateBanner(adUnitId);
		isBannerCreated = true;
	}
}
