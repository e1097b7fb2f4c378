/*
 * Static helpers for store links, phone-number formatting and checks, profile refresh on both
 * servers, money formatting and delayed actions run as coroutines on a given MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Globalization;

/// Utils class
public static class RENNETRAUtils
{
    /// Open app store to the application
    public static void OpenAppStore(string appIdentifier)
    {
        try {
            // Android
            if (appIdentifier.Contains("market://")) {
                Application.OpenURL(appIdentifier);
            }
            else {
                Application.OpenURL("market://details?id=" + appIdentifier);
            }
        }
        catch (Exception) {
            // For direct link (with http://)
            if (appIdentifier.Contains("http://")) {
                // Runs only if the first OpenURL throws, switching to a web link.
                Application.OpenURL(appIdentifier);
            }
            else {
                Application.OpenURL("http://play.google.com/store/apps/details?id=" + appIdentifier);
            }
        }    
    }

    /// Format Phone Number
    public static string FormatPhoneNumber(string phoneNumber)
    {
        StringBuilder sb = new StringBuilder();
        // Splits into groups of three from the left, and the last group takes all remaining
        // characters. For "0912345678", 10 characters give numGroup 3 and the result "091 234
        // 5678". Fewer than 3 characters give an empty string.
        int numGroup = phoneNumber.Length / 3;

        for (int i = 0; i < numGroup - 1; i++) {
            sb.Append(phoneNumber[i * 3])
                .Append(phoneNumber[i * 3 + 1])
                .Append(phoneNumber[i * 3 + 2])
                .Append(' ');
        }

        if (numGroup > 0) {
            for (int i = (numGroup - 1) * 3; i < phoneNumber.Length; i++) {
                sb.Append(phoneNumber[i]);
            }
        }

        return sb.ToString();
    }


    /// Validate Phone number
    /// - Phone number must have from 10-12 characters
    /// - Phone number must start with '0'
    public static bool ValidatePhoneNumber(string phoneNumber)
    {
        if (string.IsNullOrEmpty(phoneNumber)) {
            return false;
        }

        // The accepted length is 10 to 12 characters inclusive.
        if (phoneNumber.Length < 10) {
            return false;
        }

        if (phoneNumber.Length > 12) {
            return false;
        }

        if (phoneNumber[0] != '0') {
            return false;
        }

        return true;
    }

    /// Request refresh player's profile
    public static void RequestRefreshProfile()
    {
        // Request game server
        RENNETRAGameClient.instance.RequestRefreshProfile();

        // Request to API server
        SingletonMono<BCDXHTTPClient>.instance.RequestRefreshProfile();

    }

    /// Get formatted money text
    public static string GetFormattedMoneyText(int value, bool hasCurrencyUnit = false, string currencyUnit = null)
    {
        if (hasCurrencyUnit) {
            // The format {0:n0} uses the current culture's group separator and no decimals; a null
            // currencyUnit falls back to the localized dong code.
            return string.Format("{0:n0} {1}", value, currencyUnit ?? ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.VIETNAM_DONG_CURRENCY_CODE));
        }
        else {
            return string.Format("{0:n0}", value);
        }
    }

    /// Get formatted money text
    public static string GetFormattedMoneyTextF(float value, bool hasCurrencyUnit = false, string currencyUnit = null)
    {
        if (hasCurrencyUnit) {
            // Invariant culture makes the separator always a comma, and the fraction is rounded
            // off: 1234.6 gives "1,235".
            return string.Format("{0} {1}", value.ToString("0,0", CultureInfo.InvariantCulture), currencyUnit ?? ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.VIETNAM_DONG_CURRENCY_CODE));
        }
        else {
            return value.ToString("0,0", CultureInfo.InvariantCulture);
        }
    }

    /// Run an action after doing something
    public static void WaitToDoAction(this MonoBehaviour runner, float waitSeconds, Action action)
    {
        // An extension method; the coroutine belongs to runner, so it stops if runner's GameObject
        // is destroyed or deactivated before the wait ends.
        runner.StartCoroutine(_WaitToDoAction(waitSeconds, action));
    }

    /// Coroutine wait to run action
    public static IEnumerator _WaitToDoAction(float waitSeconds, Action action)
    {
        yield return new WaitForSeconds(waitSeconds);

        // A null action just lets the wait end.
        if (action != null) {
            action();
        }
    }
}
