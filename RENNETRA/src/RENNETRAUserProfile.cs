/*
 * Holds one sign-in method's account data and tokens, and converts it to and from the JSON kept in
 * saved user data. Decode and Encode use the same keys. suggestDisplayName and isLinked are never
 * written, so after a reload they come back as null and false.
 */
using SimpleJSON;
using UnityEngine;

public class RENNETRAUserProfile
{
    public RENNETRAUserProfile()
    {
    }

    public RENNETRAUserProfile(JSONNode data)
    {
        Decode(data);
    }

    public RENNETRAUserAuthMethod authMethod;
    public string userName;
    public string displayName;
    public string suggestDisplayName;
    public string accessToken;
    public string refreshToken;
    public string providerId;

    public string platform;
    public bool isLinked;

    /// <summary>
    /// Despite the name, this reads no token: a profile counts as usable when it has no provider or
    /// the Facebook provider, and was saved on no platform or on the current one.
    /// </summary>
    public bool IsAccessTokenValid()
    {
        return (string.IsNullOrEmpty(providerId) || providerId == RENNETRAUserProvider.FacebookProvider) &&
            (string.IsNullOrEmpty(platform) || platform == Application.platform.ToString());
    }

    #region Helpers
    public void Decode(JSONNode jsonData)
    {
        authMethod = (RENNETRAUserAuthMethod)jsonData["authMethod"].AsInt;
        userName = jsonData["userName"];
        displayName = jsonData["displayName"];
        accessToken = jsonData["accessToken"];
        refreshToken = jsonData["refreshToken"];
        providerId = jsonData["providerId"];
        platform = jsonData["platform"];
    }

    public JSONNode Encode()
    {
        JSONClass profileData = new JSONClass();
        profileData["authMethod"].AsInt = (int)authMethod;
        profileData["userName"] = userName;
        profileData["displayName"] = displayName;
        // A null token, provider or platform is written as an empty string; refreshToken is
        // written as it is.
        profileData["accessToken"] = accessToken ?? string.Empty;
        profileData["refreshToken"] = refreshToken;
        profileData["providerId"] = providerId ?? string.Empty;
        profileData["platform"] = platform ?? string.Empty;
        return profileData;
    }

    public bool IsValid()
    {
        return true;
    }

    #endregion
}
