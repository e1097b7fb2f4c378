/*
 * Forwards app activation and purchase logging straight to the Facebook SDK's static FB calls,
 * adding no checks or state of its own.
 */
using UnityEngine;
using RENNETRA.Services.Facebooks;
using Facebook.Unity;

namespace RENNETRA.Services.Facebooks
{
    public class FacebookAppEvents : Singleton<RENNETRA.Services.Facebooks.FacebookService>
    {
        public void LaunchEvent()
        {
            FB.ActivateApp();
        }

        public void LogPurchase(float money, string currency)
        {
            FB.LogPurchase(money, currency);
        }
    }
}
