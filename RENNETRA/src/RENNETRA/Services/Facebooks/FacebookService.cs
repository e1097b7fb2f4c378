/*
 * Shared base for the Facebook services: it maps SDK results to FacebookApiResult, shows a
 * localized dialog for an outcome, builds picture query paths and reads picture URLs from Graph
 * JSON. FacebookFriends and FacebookLogin derive from it to use the protected static helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;
using RENNETRA.Services.Facebooks;

namespace RENNETRA.Services.Facebooks
{
    public class FacebookService
    {
        public const string APIVERISON = "2.5";
        public const string GRAPH_BASE_URL = "https://graph.facebook.com/v2.5/";

        public delegate void OnFacebookResponseReceived(FacebookResponse response);

        /// <summary>
        /// The error is checked first; otherwise a "cancelled" key with any value yields Cancel,
        /// and anything else yields Success.
        /// </summary>
        protected static FacebookApiResult GetFacebookApiResult(IResult result, out Exception error)
        {
            error = null;
            if (result.Error != null)
            {
                error = new Exception(result.Error);
                return FacebookApiResult.Failed;
            }

            object cancelledValue;
            if (result.ResultDictionary.TryGetValue("cancelled", out cancelledValue))
            {
                Debug.Log("Request cancelled");
                error = new Exception(result.Error);
                return FacebookApiResult.Cancel;
            }
            return FacebookApiResult.Success;
        }

        /// <summary>
        /// Failed formats error.Message into the text, so error must be non-null for Failed.
        /// Success shows a dialog only when successMessageId is not 0. Every dialog callback
        /// returns true.
        /// </summary>
        public static void ShowResultMessageBox(int successMessageId, FacebookApiResult fbResult, Exception error)
        {
            if (fbResult == FacebookApiResult.Failed)
            {
                BCDXGUIMessageDialog.Show(delegate(RENNETRADialogResult r)
                    {
                        return true;
                    }, ManualSingletonMono<RENNETRALocalization>.instance.GetFormattedString(RENNETRAStringConst.FB_ACTION_FAILED, error.Message), string.Empty, RENNETRAMessageBoxButtons.OK);
            }
            else if (fbResult == FacebookApiResult.Cancel)
            {
                BCDXGUIMessageDialog.Show(delegate (RENNETRADialogResult r)
                    {
                        return true;
                    }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.FB_ACTION_CANCEL), string.Empty, RENNETRAMessageBoxButtons.OK);
            }
            else if(successMessageId != 0)
            {
                BCDXGUIMessageDialog.Show(delegate (RENNETRADialogResult r)
                    {
                        return true;
                    }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(successMessageId), string.Empty, RENNETRAMessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// callback runs only when a texture arrives; on an error or a missing texture it is never
        /// invoked, and only a log line is written.
        /// </summary>
        protected static void LoadFriendImgFromID(string userID, Action<Texture> callback)
        {
            FB.API(GetPictureQuery(userID, 128, 128), Facebook.Unity.HttpMethod.GET, result =>
            {
                if (result.Error != null)
                {
                    Debug.LogError(result.Error + ": for friend " + userID);
                    return;
                }

                if (result.Texture == null)
                {
                    Debug.Log("LoadFriendImg: No Texture returned");
                    return;
                }

                callback(result.Texture);
            });
        }

        /// <summary>
        /// Example: ("123", 128, 128) gives "/123/picture?g&amp;width=128&amp;height=128"; with no
        /// options set it gives "/123/picture".
        /// </summary>
        public static string GetPictureQuery(string facebookID, int? width = null, int? height = null,
                                             string type = null, bool onlyURL = false)
        {
            string query = string.Format("/{0}/picture", facebookID);
            string optionsString = width.HasValue ? "&width=" + width.ToString() : string.Empty;
            optionsString += height.HasValue ? "&height=" + height.ToString() : string.Empty;
            optionsString += type != null ? "&type=" + type : string.Empty;
            if (onlyURL)
            {
                optionsString += "&redirect=false";
            }
            if(optionsString != string.Empty)
            {
                query += "?g" + optionsString;
            }
            return query;
        }

        /// <summary>
        /// userObject must be a Dictionary&lt;string, object&gt;, since otherwise the cast yields
        /// null and the lookup throws. A present picture must hold data.url, which is the Graph
        /// shape the friend and /me queries request.
        /// </summary>
        public static string DeserializePictureURL(object userObject)
        {
            Dictionary<string, object> user = userObject as Dictionary<string, object>;
            object pictureValue;
            if (user.TryGetValue("picture", out pictureValue))
            {
                Dictionary<string, object> pictureData = (Dictionary<string, object>)((Dictionary<string, object>)pictureValue)["data"];
                return (string)pictureData["url"];
            }
            return null;
        }
    }
}
