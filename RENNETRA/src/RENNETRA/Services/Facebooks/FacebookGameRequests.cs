/*
 * Sends invite app requests whose data holds the player's referral code as JSON, and reads back
 * the player's pending app requests as InviteGameRequest records. SendInviteGameRequest writes
 * InviteGameRequestData with JsonUtility, and ReadAllInviteGameRequests reads the same shape back
 * from each request's data field. Both methods report through an optional completion callback that
 * runs inside the Facebook SDK reply.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNETRA.Services.Facebooks;
using Facebook.Unity;
using SimpleJSON;
using System;
using System.Linq;
using Facebook.MiniJSON;
using System.Text;

namespace RENNETRA.Services.Facebooks
{
    /// <summary>
    /// JsonUtility uses the public field name referral as the JSON key, so renaming it stops
    /// requests that were already sent from reading back.
    /// </summary>
    public class InviteGameRequestData
    {
        public string referral;
    }

    public class InviteGameRequest
    {
        public DateTime CreateTime { get; set; }
        public InviteGameRequestData Data { get; set; }
        public string From { get; set; }
    }

    public class FacebookGameRequests : FacebookService
    {
        /// <summary>
        /// Sends a Facebook app request whose data payload carries the player's referral code, so
        /// invitees can be tied back to the sender.
        /// </summary>
        public void SendInviteGameRequest(List<string> friends, Action<Exception, FacebookApiResult> complete)
        {
            RENNETRAPlayerInfo info = new RENNETRAPlayerInfo(SingletonMono<RENNETRAUserData>.instance.PlayerInfo, true);
            string msg, title;
            string data = string.Empty;
            msg = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.GAME_REQUEST_MESSAGE);
            title = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.GAME_REQUEST_TITLE);
            InviteGameRequestData inviteData = new InviteGameRequestData();
            // The referral code is the only value in the payload, so it is all a receiver can
            // learn about who invited them.
            inviteData.referral = info.referrerCode;
            data = JsonUtility.ToJson(inviteData);
            // In order, the three nulls are the filters, exclude ids and max recipients arguments
            // of FB.AppRequest, so the SDK applies none of those limits.
            FB.AppRequest(
                 msg,
                 friends,
                 null,
                 null,
                 null,
                 data,
                 title,
                 delegate (IAppRequestResult result)
                 {
                     Exception error = null;
                     // A cancelled dialog maps to Cancel with a non-null exception, so the
                     // callback gets an error object for both failure and cancel.
                     FacebookApiResult fbResult = GetFacebookApiResult(result, out error);
                     if (complete != null)
                     {
                         complete(error, fbResult);
                     }
                 }
            );
        }

        /// <summary>
        /// Reads the player's pending app requests and keeps only those from this app's id that
        /// have a time, data and sender.
        /// </summary>
        public void ReadAllInviteGameRequests(Action<Exception, List<InviteGameRequest>> complete)
        {
            // Only the first page of the reply is read, because nothing here follows the paging
            // link.
            string query = "/me/apprequests";
            FB.API(query, Facebook.Unity.HttpMethod.GET, delegate (IGraphResult result)
            {
                Debug.Log("ReadAllGameRequestsCallback");
                if (result.Error != null)
                {
                    Debug.LogError(result.Error);
                    if (complete != null)
                    {
                        // On failure the list argument is null, while a successful reply with no
                        // matching requests gives an empty list.
                        complete(new Exception(result.Error), null);
                    }
                    return;
                }
                Debug.Log(result.RawResult);
                List<InviteGameRequest> requestResults = new List<InviteGameRequest>();
                object rawRequests;
                if (result.ResultDictionary.TryGetValue("data", out rawRequests))
                {
                    List<object> dataList = (List<object>)rawRequests;
                    foreach (object data in dataList)
                    {
                        Dictionary<string, object> dataDict = (Dictionary<string, object>)data;
                        object application;
                        if (dataDict.TryGetValue("application", out application))
                        {
                            string appId = ((Dictionary<string, object>)application)["id"].ToString();
                            // Requests sent by other apps are dropped by comparing the application
                            // id with FB.AppId.
                            if (appId != FB.AppId)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Requests with no application field are dropped, like those from
                            // other apps.
                            continue;
                        }
                        object createdTime, requestData, sender;
                        dataDict.TryGetValue("created_time", out createdTime);
                        dataDict.TryGetValue("data", out requestData);
                        dataDict.TryGetValue("from", out sender);
                        // A request missing any of created_time, data or from is skipped without
                        // notice.
                        if (requestData != null && sender != null && createdTime != null)
                        {
                            InviteGameRequest request = new InviteGameRequest();
                            // This parse sits outside the try below, so only a bad data payload is
                            // caught and skipped.
                            request.CreateTime = DateTime.Parse(createdTime.ToString());
                            // A request whose data is not valid JSON for the invite payload is
                            // skipped, and the rest of the list is still read.
                            try
                            {
                                request.Data = JsonUtility.FromJson<InviteGameRequestData>(requestData.ToString());
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                            // The sender's display name is kept, not the sender's id.
                            request.From = ((Dictionary<string, object>)sender)["name"].ToString();
                            requestResults.Add(request);
                        }
                    }
                }
                if (complete != null)
                {
                    // The error is null here even when every request was filtered out.
                    complete(null, requestResults);
                }
            });
        }
    }
}
