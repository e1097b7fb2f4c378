/*
 * Static access point that creates each Facebook service on its first property read and keeps that
 * one instance afterwards. Init wraps FB.Init so complete runs once the SDK is ready.
 */
using UnityEngine;
using Facebook.Unity;
using System;

namespace RENNETRA.Services.Facebooks
{
    public class FacebookServices
    {
        private static FacebookLogin _authenticator;
        private static FacebookAppEvents _appEvents;
        private static FacebookGameRequests _gameRequests;
        /// <summary>
        /// Shared instance read by FacebookLogin.Logout to clear friend data.
        /// </summary>
        private static FacebookFriends _friends;

        public static FacebookLogin Authenticator
        {
            get
            {
                if (_authenticator == null)
                {
                    _authenticator = new FacebookLogin();
                }
                return _authenticator;
            }
        }

        public static FacebookAppEvents AppEvents
        {
            get
            {
                if (_appEvents == null)
                {
                    _appEvents = new FacebookAppEvents();
                }
                return _appEvents;
            }
        }

        public static FacebookGameRequests GameRequests
        {
            get
            {
                if (_gameRequests == null)
                {
                    _gameRequests = new FacebookGameRequests();
                }
                return _gameRequests;
            }
        }

        public static FacebookFriends Friends
        {
            get
            {
                if (_friends == null)
                {
                    _friends = new FacebookFriends();
                }
                return _friends;
            }
        }

        public static bool IsLoggedIn
        {
            get
            {
                return FB.IsLoggedIn;
            }
        }

        /// <summary>
        /// complete runs at once, synchronously, when the SDK is already initialized, and otherwise
        /// from FB.Init's callback; a null complete is allowed. The splash loader calls this in its
        /// SDK step, before the login attempt.
        /// </summary>
        public static void Init(Action complete)
        {
            if(FB.IsInitialized)
            {
                if (complete != null) complete();
                return;
            }
            FB.Init(() =>
            {
                if (complete != null) complete();
            });
        }
    }
}
