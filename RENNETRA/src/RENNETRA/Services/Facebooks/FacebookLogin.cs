/*
 * Signs the player in with Facebook and exchanges the Facebook access token for a game-server
 * session. Login reuses the SDK's current token when the user is already logged in with
 * user_friends granted; otherwise it opens the SDK login dialog first. Both paths reach
 * LoginFacebook, which posts to /api/login-facebook/ and turns the JSON reply into a
 * RENNETRAUserProfile for the callback. Logout clears the cached friend data before logging out of
 * the SDK, and GetPlayerInfo fills CurrentUser separately from the /me endpoint.
 */
using System.Linq;
using SimpleJSON;
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNETRA.Services.Facebooks
{
    public class FacebookLogin : FacebookService
    {
        /// <summary>
        /// Replaced with a new empty user each time GetPlayerInfoCallback runs, even when the
        /// request failed.
        /// </summary>
        public FacebookUser CurrentUser { get; private set; }
        public string AccessToken { get; private set; }
        JSONNode facebookUserData = null;

        public void Login(Action<System.Exception, RENNETRAUserProfile> complete)
        {
            Action loginAction = () =>
            {
                List<string> permissions = new List<string>();
                permissions.Add("public_profile");
                permissions.Add("email");
                permissions.Add("user_friends");
                FB.LogInWithReadPermissions(permissions, delegate(ILoginResult fbResult)
                    {
                        // A cancelled dialog maps to FACEBOOK_LOGIN_CANCELED; an error, a null
                        // result or a still-logged-out SDK maps to FACEBOOK_LOGIN_FAILED.
                        if (fbResult == null || fbResult.Error != null || !FB.IsLoggedIn)
                        {
                            if (complete != null)
                            {
                                BCDXAPIServerErrorCodes errorCode = fbResult != null && fbResult.Cancelled ? BCDXAPIServerErrorCodes.FACEBOOK_LOGIN_CANCELED : BCDXAPIServerErrorCodes.FACEBOOK_LOGIN_FAILED;
                                complete(new RENNETRAServiceException(errorCode), null);
                            }
                            return;
                        }
                    LoginFacebook(fbResult.AccessToken.TokenString, fbResult.AccessToken.TokenString, complete);
                });
            };
            // A session that lacks the user_friends permission goes through the dialog again so
            // that permission is requested.
            if (!FB.IsLoggedIn || Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.Where(p => p == "user_friends").Any() == false)
            {
                loginAction();
            }
            else
            {
                string tokenString = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
                LoginFacebook(tokenString, tokenString, complete);
            }
        }

        public void Logout()
        {
            // Friend data is cleared first so the next account does not see the previous user's
            // cached lists or paging position.
            FacebookServices.Friends.ResetData();
            FB.LogOut();
        }

        void LoginFacebook(string id, string token, Action<System.Exception, RENNETRAUserProfile> complete)
        {
            Dictionary<string, object> postParams = new Dictionary<string, object>();
            // Shared client parameters are filled first; the keys set below overwrite any of the
            // same name.
            BCDXHTTPClient.BuildClientParams(ref postParams);
            postParams["app_code"] = SingletonMono<RENNETRASystem>.instance.AppCode;
            postParams["facebook_id"] = id;
            postParams["facebook_token"] = token;
            // prev_username carries the current name only for a valid username-based session;
            // otherwise it is sent as an empty string, so the key is always present.
            if (SingletonMono<RENNETRAUserAuthenticator>.instance.IsAccessTokenValid() && SingletonMono<RENNETRAUserAuthenticator>.instance.ActiveMethod == RENNETRAUserAuthMethod.UserName)
            {
                postParams["prev_username"] = SingletonMono<RENNETRAUserAuthenticator>.instance.UserName;
            }
            else
            {
                postParams["prev_username"] = string.Empty;
            }
            SingletonMono<BCDXHTTPClient>.instance.Post("/api/login-facebook/", postParams, delegate (BCDXAPIServerErrorCodes err, JSONNode json)
            {
                // With no callback the request is still sent, but the reply is discarded.
                if (complete == null)
                {
                    return;
                }
                if (err != BCDXAPIServerErrorCodes.NONE)
                {
                    complete(new RENNETRAServiceException(err), null);
                    return;
                }
                // Each profile field is copied from the JSON reply; is_link is converted with
                // AsBool.
                complete(null, new RENNETRAUserProfile
                {
                    authMethod = RENNETRAUserAuthMethod.Facebook,
                    userName = json["username"],
                    displayName = json["display_name"],
                    suggestDisplayName = json["suggest_display_name"],
                    accessToken = json["access_token"],
                    refreshToken = json["refresh_token"],
                    isLinked = json["is_link"].AsBool,
                    providerId = RENNETRAUserProvider.GetProvider(RENNETRAUserAuthMethod.Facebook),
                    platform = Application.platform.ToString()
                });
            });
        }

        public void GetPlayerInfo()
        {
            string query = "/me?fields=id,first_name,picture.width(120).height(120)";
            FB.API(query, Facebook.Unity.HttpMethod.GET, this.GetPlayerInfoCallback);
        }

        private void GetPlayerInfoCallback(IGraphResult result)
        {
            this.CurrentUser = new FacebookUser();
            Debug.Log("GetPlayerInfoCallback");
            if (result.Error != null)
            {
                Debug.LogError(result.Error);
                return;
            }

            Debug.Log(result.RawResult);
            // Use dictionary keys
            string firstName;
            // first_name is set only when present as a string; Id is never filled here.
            if (Facebook.Unity.Utilities.TryGetValue<string>(result.ResultDictionary, "first_name", out firstName))
            {
                this.CurrentUser.FirstName = firstName;
            }
            
            // Picture stays null when the reply has no picture field.
            string pictureUrl = DeserializePictureURL(result.ResultDictionary);
            this.CurrentUser.Picture = pictureUrl;
        }
    }
}
