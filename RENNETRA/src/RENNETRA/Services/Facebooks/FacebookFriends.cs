/*
 * Loads the player's friends and invitable friends from the Facebook Graph API and caches them as
 * FacebookUser lists. Friends come from a single request. Invitable friends arrive one page per
 * RequestInvitableFriends call, and each call follows the "next" paging link of the previous
 * successful result. UI code asks IsInvitableFriendsCached or GetInvitableFriends for a page and
 * requests more when the page is not yet cached. The _isInvitableFriendsRequesting flag allows
 * only one page request in flight at a time. ResetData, which FacebookLogin.Logout calls, clears
 * every cached list and the paging state so the next user starts from the first page.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNETRA.Services.Facebooks;
using Facebook.Unity;
using System;

namespace RENNETRA.Services.Facebooks
{
    /// <summary>
    /// Picture holds an image URL read by DeserializePictureURL, not image data.
    /// </summary>
    public class FacebookUser
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string Picture { get; set; }
    }

    public class FacebookFriends : FacebookService
    {
        List<FacebookUser> _friends;
        List<FacebookUser> _invitableFriends;
        /// <summary>
        /// Last successful invitable-friends page; its paging.next URL becomes the next query, and
        /// null means the next request starts from the first page.
        /// </summary>
        IGraphResult _lastGetInvitableFriendResult;
        bool _isInvitableFriendsRequesting;

        public FacebookFriends()
        {
            _friends = new List<FacebookUser>();
            _invitableFriends = new List<FacebookUser>();
        }

        public List<FacebookUser> Friends
        {
            get
            {
                return _friends;
            }
        }

        public List<FacebookUser> InvitableFriends
        {
            get
            {
                return _invitableFriends;
            }
        }

        /// <summary>
        /// Becomes true only when a call finds no next link, which is one call after the last page
        /// has arrived; from then on the cached list is complete.
        /// </summary>
        public bool InvitableFriendsFinished
        {
            get;
            private set;
        }

        public void ResetData()
        {
            Friends.Clear();
            InvitableFriends.Clear();
            InvitableFriendsFinished = false;
            _lastGetInvitableFriendResult = null;
            _isInvitableFriendsRequesting = false;
        }

        public void GetFriends()
        {
            // Only this one request is made, with no paging, so at most 100 friends are loaded;
            // pictures are requested at 128x128.
            string query = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit=100";
            FB.API(query, Facebook.Unity.HttpMethod.GET, this.GetFriendsCallback);
        }

        void GetFriendsCallback(IGraphResult result)
        {
            Debug.Log("GetFriendsCallback");
            // On error the cached list is left unchanged and no caller is notified.
            if (result.Error != null)
            {
                Debug.LogError(result.Error);
                return;
            }

            object data;
            if (result.ResultDictionary.TryGetValue("data", out data))
            {
                List<object> dataList = (List<object>)data;
                // Entries are appended to what is already cached, so a second call without
                // ResetData adds them again.
                CacheFriends(ref _friends, dataList);
            }
        }

        /// <summary>
        /// Example with pageSize 10 and 25 cached: while more pages remain, page 1 needs 20 &lt;=
        /// 25 (true) and page 2 needs 30 &lt;= 25 (false). Once finished, page 2 only needs 20
        /// &lt;= 25, which allows the partial last page.
        /// </summary>
        public bool IsInvitableFriendsCached(int pageIndex, int pageSize)
        {
            if (InvitableFriendsFinished)
                return pageIndex * pageSize <= this.InvitableFriends.Count;
            return (pageIndex + 1) * pageSize <= this.InvitableFriends.Count;
        }

        public FacebookUser[] GetInvitableFriends(int pageIndex, int pageSize)
        {
            if (IsInvitableFriendsCached(pageIndex, pageSize))
            {
                // Example: page 2 of size 10 with 25 cached gives min(10, 5) = 5. With exactly 20
                // cached and finished, page 2 gives 0 and an empty array is returned.
                int len = Mathf.Min(pageSize, this.InvitableFriends.Count - pageIndex * pageSize);
                if (len == 0) return new FacebookUser[0];
                FacebookUser[] result = new FacebookUser[len];
                for (int i = 0; i < len; i++)
                {
                    result[i] = this.InvitableFriends[pageIndex * pageSize + i];
                }
                return result;
            }
            // Null means the page is not cached yet and more must be requested; an empty array
            // means the page lies past the end of a finished list.
            return null;
        }

        /// <summary>
        /// complete is not invoked when a request is already running, when the list is finished, or
        /// when no next link is found; it is called only after a login or Graph reply.
        /// </summary>
        public void RequestInvitableFriends(Action<Exception, FacebookApiResult> complete)
        {
            if (_isInvitableFriendsRequesting || this.InvitableFriendsFinished)
                return;
            string queryStr = null;
            if (_lastGetInvitableFriendResult == null)
            {
                queryStr = "/me/invitable_friends?fields=id,first_name,picture.width(128).height(128)";
            }
            else
            {
                object paging;
                // TryGetValue
                if(_lastGetInvitableFriendResult.ResultDictionary.TryGetValue("paging", out paging))
                {
                    // The next value is a full URL, and FB.API is given it unchanged as the next
                    // query.
                    Facebook.Unity.Utilities.TryGetValue<string>(paging as Dictionary<string, object>, "next", out queryStr);
                }
                // If not found, return
                if (string.IsNullOrEmpty(queryStr))
                {
                    this.InvitableFriendsFinished = true;
                    return;
                }
            }
            // Set before any login dialog opens, so repeated calls during login return early.
            _isInvitableFriendsRequesting = true;

            Action requestAction = () =>
            {
                FB.API(queryStr, Facebook.Unity.HttpMethod.GET, (result) =>
                {
                    Debug.Log("GetInvitableFriendsCallback");
                    if (result.Error != null)
                    {
                        // The requesting flag is cleared, so a later page request tries again.
                        _isInvitableFriendsRequesting = false;
                        Exception error = null;
                        FacebookApiResult fbResult = GetFacebookApiResult(result, out error);
                        Debug.LogError(result.Error);
                        if (complete != null)
                        {
                            complete(error, fbResult);
                        }
                        return;
                    }

                    object data;
                    if (result.ResultDictionary.TryGetValue("data", out data))
                    {
                        List<object> dataList = (List<object>)data;
                        // The page is cached before the result is stored, so the next call follows
                        // this page's paging link.
                        CacheFriends(ref _invitableFriends, dataList);
                    }
                    _lastGetInvitableFriendResult = result;
                    _isInvitableFriendsRequesting = false;
                    if (complete != null)
                    {
                        complete(null, FacebookApiResult.Success);
                    }
                });
            };
            // Force login first
            if (!FB.IsLoggedIn)
            {
                List<string> permissions = new List<string>();
                permissions.Add("public_profile");
                permissions.Add("email");
                permissions.Add("user_friends");
                // Requests the same three read permissions as FacebookLogin.Login.
                FB.LogInWithReadPermissions(permissions, delegate (ILoginResult fbResult)
                {
                    if (fbResult.Error != null || !FB.IsLoggedIn)
                    {
                        Exception error = null;
                        FacebookApiResult result = GetFacebookApiResult(fbResult, out error);
                        FacebookService.ShowResultMessageBox(0, result, error);
                        // Clearing the last result makes a later attempt start again from the
                        // first invitable-friends query.
                        _lastGetInvitableFriendResult = null;
                        _isInvitableFriendsRequesting = false;
                        if(complete != null)
                        {
                            complete(error, result);
                        }
                        return;
                    }
                    requestAction();
                });
            }
            else
            {
                requestAction();
            }
        }

        /// <summary>
        /// Each entry must be a dictionary holding "id" and "first_name", or the indexer throws
        /// KeyNotFoundException; a missing picture only leaves Picture null.
        /// </summary>
        void CacheFriends(ref List<FacebookUser> friendList, List<object> newFriends)
        {
            foreach (object dict in newFriends)
            {
                var entry = dict as Dictionary<string, object>;
                FacebookUser user = new FacebookUser();
                user.Id = entry["id"].ToString();
                user.FirstName = entry["first_name"].ToString();
                user.Picture = DeserializePictureURL(dict);
                friendList.Add(user);
            }
        }
    }
}
