/*
 * Wraps the server's trial gold gift: checking whether the daily gold can be collected, collecting
 * it, and scheduling a repeating local reminder. Both server calls are POSTs with no body, and
 * each turns the JSON reply into a DailyGoldResult whose result integer is cast straight to
 * Status. CanCollectDailyGold only reports back. CollectDailyGold also shows a localized dialog
 * for each known status and calls back once the player closes it. ScheduleDailyGoldNotifications
 * replaces local notification 1001 with one that repeats on a fixed cycle.
 */
using UnityEngine;
using System;
using RENNETRA;

namespace RENNETRA.Services
{
    public class TrialService : Singleton<TrialService>
    {
        /// <summary>
        /// Holds one server reply; wait, amount and limit are copied as sent, and the reply's
        /// integer maps to Status by position (Ok 0, Wait 1, LimitExceed 2, FeatureDisabled 3)
        /// because it is cast directly.
        /// </summary>
        public class DailyGoldResult
        {
            public enum Status
            {
                Ok,
                Wait,
                LimitExceed,
                FeatureDisabled
            }

            public Status result;
            public int    wait;
            public int    amount;
            public int    limit;
        }

        /// <summary>
        /// On NONE the parsed result goes to complete. FEATURE_DISABLED produces a result with only
        /// the status set and the numbers left at zero. Any other error code calls nothing, so the
        /// caller gets no callback at all.
        /// </summary>
        public void CanCollectDailyGold(Action<DailyGoldResult> complete)
        {
            BCDXHTTPClient.instance.SendRequestAndRefreshAccessTokenIfNeeded(
                method: HttpMethod.POST,
                url: "/api/check-trial-gold-gift/",
                data: null,
                complete: delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
                {
                    if (code == BCDXAPIServerErrorCodes.NONE)
                    {
                        DailyGoldResult rt = new DailyGoldResult();
                        rt.result = (DailyGoldResult.Status)data["result"].AsInt;
                        rt.wait = data["wait"].AsInt;
                        rt.amount = data["amount"].AsInt;
                        rt.limit = data["limit"].AsInt;

                        if (complete != null)
                            complete(rt);
                    }
                    else if (code == BCDXAPIServerErrorCodes.FEATURE_DISABLED)
                    {
                        DailyGoldResult rt = new DailyGoldResult();
                        rt.result = DailyGoldResult.Status.FeatureDisabled;
                        if (complete != null)
                            complete(rt);
                    }
                });
        }

        /// <summary>
        /// For Ok, LimitExceed and Wait, complete runs only after the player dismisses the dialog.
        /// Any other status calls complete at once. On an error code a localized error dialog is
        /// shown and complete is never called.
        /// </summary>
        public void CollectDailyGold(Action<DailyGoldResult> complete)
        {
            BCDXHTTPClient.instance.SendRequestAndRefreshAccessTokenIfNeeded(
                method: HttpMethod.POST,
                url: "/api/receive-trial-gold-gift/",
                data: null,
                complete: delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
                {
                    if (code == BCDXAPIServerErrorCodes.NONE)
                    {
                        DailyGoldResult rt = new DailyGoldResult();
                        rt.result = (DailyGoldResult.Status)data["result"].AsInt;
                        rt.wait = data["wait"].AsInt;
                        rt.amount = data["amount"].AsInt;
                        rt.limit = data["limit"].AsInt;

                        // The granted amount is formatted into the message so the player sees how
                        // much gold was given.
                        if (rt.result == DailyGoldResult.Status.Ok)
                        {
                            BCDXGUIMessageDialog.Show(
                                delegate(RENNETRADialogResult result)
                                {
                                    if (complete != null)
                                        complete(rt);

                                    return true;
                                },
                                RENNETRALocalization.instance.GetFormattedString(1162, rt.amount),
                                string.Empty,
                                RENNETRAMessageBoxButtons.OK
                                );                            
                        }
                        else if (rt.result == DailyGoldResult.Status.LimitExceed)
                        {
                            BCDXGUIMessageDialog.Show(
                                delegate(RENNETRADialogResult result)
                                {
                                    if (complete != null)
                                        complete(rt);

                                    return true;
                                },
                                RENNETRALocalization.instance.GetString(1164),
                                string.Empty,
                                RENNETRAMessageBoxButtons.OK
                                );
                        }
                        else if (rt.result == DailyGoldResult.Status.Wait)
                        {
                            BCDXGUIMessageDialog.Show(
                                delegate(RENNETRADialogResult result)
                                {
                                    if (complete != null)
                                        complete(rt);

                                    return true;
                                },
                                RENNETRALocalization.instance.GetString(1163),
                                string.Empty,
                                RENNETRAMessageBoxButtons.OK
                                );
                        }
                        else
                        {
                            // Statuses outside the three handled above, such as FeatureDisabled
                            // sent by the server, skip the dialog.
                            if (complete != null)
                                complete(rt);
                        }
                    }
                    else
                    {
                        // Error codes are shown through their own localized text, not through the
                        // gift strings.
                        var msg = code.ToLocalizedString();

                        BCDXGUIMessageDialog.Show(
                            delegate(RENNETRADialogResult result)
                            {
                                return true;
                            },
                            msg,
                            string.Empty,
                            RENNETRAMessageBoxButtons.OK);
                    }
                });
        }

        /// <summary>
        /// Schedules the daily gold notifications.
        /// </summary>
        /// <param name="timeFromNowInSeconds">Time from now in seconds.</param>
        public void ScheduleDailyGoldNotifications(int timeFromNowInSeconds)
        {
            // Delays under 10 seconds schedule nothing. This check runs before the non-production
            // override below, so it applies to every build.
            if (timeFromNowInSeconds < 10)
                return;

            // Format cycle (in seconds)
            var fromDate = System.DateTime.Now;
            long cycle = 0;
            // Production fires first after the given delay and then every 10800 seconds. Other
            // builds ignore the delay: a call with 3600 fires after 10 seconds instead of an hour
            // and repeats every 300 seconds.
            if (RENNETRA.Build.ThisAppManifest.Instance.IsProduction)
            {
                fromDate = fromDate.AddSeconds(timeFromNowInSeconds);
                cycle = 10800; // 3 hours
            }
            else
            {
                timeFromNowInSeconds = 10;
                fromDate = fromDate.AddSeconds(timeFromNowInSeconds);
                cycle = 300; // 5 minutes
            }
                
            Debug.Log("[ScheduleDailyGoldNotifications] " + fromDate.ToString());
            // Cancelling id 1001 before scheduling the same id means each call replaces the
            // earlier reminder.
            NotificationBinding.Cancel(1001);
            NotificationBinding.Schedule(1001,
                ManualSingletonMono<RENNETRALocalization>.instance.GetString(1165),
                ManualSingletonMono<RENNETRALocalization>.instance.GetString(1160),
                fromDate,
                cycle,
                true, new Color32(255, 0, 0, 0));

            NotificationBinding.Commit();
        }
    }


}
