/*
 * Help tab that downloads the reward-rate tiers as a JSON array and sorts them by referral count.
 * It shows them in a localized text only when there are exactly four tiers. On a failed download
 * or any other tier count the message stays hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Localizer = ManualSingletonMono<RENNETRALocalization>;
using SimpleJSON;

public class BCDXUIReferrerHelp : MonoBehaviour
{
    public UILabel message;

    private BCDXUIReferrer controller;

    class ReferrerHelpItem : IComparable<ReferrerHelpItem>
    {
        public int times;
        public float rate;

        public ReferrerHelpItem(JSONNode data)
        {
            times = data["times"].AsInt;
            rate = data["reward_rate"].AsFloat;
        }

        public int CompareTo(ReferrerHelpItem other)
        {
            // Ascending order by times, so Sort puts the lowest tier first.
            return times - other.times;
        }
    };
    private List<ReferrerHelpItem> helpItems;

    public void Setup(BCDXUIReferrer controller)
    {
        this.controller = controller;

        gameObject.SetActive(true);

        // Stays hidden until the config arrives and passes the four-tier check.
        message.gameObject.SetActive(false);

        SingletonMono<BCDXHTTPClient>.instance.GetText(BCDXHTTPClient.GetAPIURL("/api/referral-rewards-config/"), OnRewardsConfigDownloadingFinished);
    }

    void OnRewardsConfigDownloadingFinished(int errorCode, string content)
    {
        if (errorCode != BCDXHTTPErrorCodes.SUCCESS)
        {
            return;
        }

        helpItems = new List<ReferrerHelpItem>();
        var json = JSONNode.Parse(content);
        foreach (JSONNode item in json.AsArray)
        {
            helpItems.Add(new ReferrerHelpItem(item));
        }
        helpItems.Sort();

        // this help tab is only able to support 4 levels
        if (helpItems.Count != 4)
        {
            return;
        }

        List<String> counts = new List<string>();
        List<String> rates = new List<string>();
        for (int i = 0; i < 4; ++i)
        {
            // When tiers are not consecutive, a tier is shown as a range ending just before the
            // next tier. For example, times 1, 3, 10 and 20 give "1 - 2", "3 - 9", "10 - 19" and
            // "20". The last tier, or a tier whose successor is exactly one more, is shown as a
            // single number.
            if (i < 3 && helpItems[i].times + 1 < helpItems[i + 1].times)
            {
                counts.Add(helpItems[i].times.ToString() + " - " + (helpItems[i + 1].times - 1).ToString());
            }
            else
            {
                counts.Add(helpItems[i].times.ToString());
            }
            // Converts a fraction to a whole percent, rounded up: a rate of 0.155 becomes 15.5 and
            // then 16.
            float rate = Mathf.CeilToInt(helpItems[i].rate * 100);
            rates.Add(((int)rate).ToString());
        }

        message.gameObject.SetActive(true);
        // The localized format string takes eight arguments, alternating count and rate for the
        // four tiers in sorted order.
        message.text = string.Format(Localizer.instance.GetString(RENNETRAStringConst.REFERRER_HELP), counts[0], rates[0],
                                                                        counts[1], rates[1],
                                                                        counts[2], rates[2],
                                                                        counts[3], rates[3]);
    }
}
