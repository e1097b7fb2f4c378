public class RENNETRAUserProvider
{
    public static string FacebookProvider
    {
        get
        {
            // The provider id depends on RENNETRASystem's build flag, so RENNETRASystem must exist before
            // this is read.
            if (SingletonMono<RENNETRASystem>.instance.IsProductionBuild)
            {
                return "facebook_YOUR_PRODUCTION_APP_ID";
            }
            return "facebook_YOUR_TEST_APP_ID";
        }
    }

    public static string FacebookRedirectUri
    {
        get { return string.Empty; }
    }

    public static string GetProvider(RENNETRAUserAuthMethod method)
    {
        switch (method)
        {
            case RENNETRAUserAuthMethod.Facebook:
                return FacebookProvider;

            default:
                // Methods other than Facebook yield null; callers must handle it.
                return null;
        }
    }
}
