/*
 * Reads the player's Facebook invite game requests and, when a recent one carries a referral code,
 * registers that code with the server's referral-register endpoint. The public
 * CheckInviteRequestsForReferral starts the Facebook read, and its private overload handles the
 * results. It picks the newest request by CreateTime and drops it when it is older than two days
 * or has no referral data. It then calls RegisterReferralFromFacebook, which refuses when
 * ReferrerData is already set and otherwise posts the upper-cased code and stores the server's
 * JSON reply as ReferrerData. Non-production builds show a debug dialog saying whether the code
 * was sent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using RENNETRA.Services.Facebooks;

namespace RENNETRA.Services
{
	public class ReferralService : Singleton<ReferralService>
	{
        static RENNETRAMessageCallback queryReferrerCompleteCallback;
        static RENNETRAMessageCallback queryCountReferrersCountCompleteCallback;
        static Action<BCDXAPIServerErrorCodes, JSONNode> NoViralResponse;

        public void CheckInviteRequestsForReferral()
        {
            FacebookServices.GameRequests.ReadAllInviteGameRequests((ex, results) => { CheckInviteRequestsForReferral(ex, results); });
        }

        void CheckInviteRequestsForReferral(Exception ex, List<InviteGameRequest> results)
        {
            // A read error, a null list or an empty list all end the check silently.
            if (ex != null || results == null || results.Count == 0)
                return;

            InviteGameRequest lastRequest = null;
            foreach (var r in results)
            {
                // Strict greater-than means that among requests with equal CreateTime the first
                // one in the list is kept.
                if (lastRequest == null || r.CreateTime > lastRequest.CreateTime)
                    lastRequest = r;
            }

            if (lastRequest == null)
                return;

            // Example: a request created 3 days before DateTime.Now gives TotalDays 3, which is
            // greater than 2, so it is ignored; one created 1.5 days earlier goes on to the
            // referral check.
            if ((System.DateTime.Now - lastRequest.CreateTime).TotalDays > 2)
                return;

            if (lastRequest.Data == null || string.IsNullOrEmpty(lastRequest.Data.referral))
                return;

            // True here only means the request was sent, not that the server accepted the code.
            if (RegisterReferralFromFacebook(lastRequest.Data.referral))
            {
                if (!RENNETRA.Build.ThisAppManifest.Instance.IsProduction)
                {
                    BCDXGUIMessageDialog.Show(
                        delegate(RENNETRADialogResult r)
                        {
                            return true;
                        },
                        "Add Referral Code from " + lastRequest.From,
                        "Debug",
                        RENNETRAMessageBoxButtons.OK);
                }
            }
            else
            {
                if (!RENNETRA.Build.ThisAppManifest.Instance.IsProduction)
                {
                    BCDXGUIMessageDialog.Show(
                        delegate(RENNETRADialogResult r)
                        {
                            return true;
                        },
                        "Can not add Referral Code from " + lastRequest.From,
                        "Debug",
                        RENNETRAMessageBoxButtons.OK);
                }
            }
        }

        public bool RegisterReferralFromFacebook(string referralId)
        {
            // The comparison is against string.Empty, so any other value, including null, counts
            // as an existing referrer and stops the registration.
            if (RENNETRAUserData.instance.ReferrerData != string.Empty)
                return false;

            Debug.LogError("$$$ Got referral code " + referralId);

            var httpClient = BCDXHTTPClient.instance;
            const HttpMethod method = HttpMethod.POST;
            const string url = "/api/referral-register/";
            Dictionary<string, object> formData = new Dictionary<string, object>();
            formData.Add("code", referralId.ToUpper());

            httpClient.SendRequestAndRefreshAccessTokenIfNeeded (
                method, url, formData,
                delegate(BCDXAPIServerErrorCodes code, JSONNode data)
                {
                    if (code == BCDXAPIServerErrorCodes.NONE)
                    {
                        Debug.Log("R data: " + data.ToString());
                        RENNETRAUserData.instance.ReferrerData = data.ToString();
                        RENNETRAUserData.instance.ForceSave();
                    }
                });
            // Returns before the reply arrives; on a server error nothing is stored, although the
            // caller has already received true.
            return true;
        }
	}
}
