// Stand-in for the AdMob plug-in binding: an ad service, so a plain stand-in with no ads. It
// keeps the banner's state (non-Unity BannerCreated / BannerHidden / BannerShown) so the game's
// show/hide calls can be seen.
using UnityEngine;

public static class AdMobBinding
{
    public static bool BannerCreated { get; private set; }
    public static bool BannerHidden { get; private set; }
    public static bool BannerShown { get { return BannerCreated && !BannerHidden; } }

    public static void CreateBanner(string adUnitId)
    {
        BannerCreated = true;
        BannerHidden = false;
    }

    public static void HideBanner(bool hide)
    {
        BannerHidden = hide;
    }
}
