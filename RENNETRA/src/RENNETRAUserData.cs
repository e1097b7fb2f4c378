/*
 * Exposes PlayerPrefs entries as typed properties on a singleton. Each getter reads a key named in
 * RENNETRAUserDataProperty and falls back to a default, and each setter writes to PlayerPrefs at
 * once. Booleans are stored as 1 and 0, bet rates and gun default to 1, and strings default to
 * empty. Writes may stay in memory until ForceSave calls PlayerPrefs.Save.
 */
using UnityEngine;

public class RENNETRAUserData : SingletonMono<RENNETRAUserData>
{
    public string AppConfig
    {
        get { return PlayerPrefs.GetString(RENNETRAUserDataProperty.APP_CONFIG, string.Empty); }
        set { PlayerPrefs.SetString(RENNETRAUserDataProperty.APP_CONFIG, value); }
    }

    public string UserProfiles
    {
        get { return PlayerPrefs.GetString(RENNETRAUserDataProperty.USER_PROFILES, string.Empty); }
        set { PlayerPrefs.SetString(RENNETRAUserDataProperty.USER_PROFILES, value); }
    }

    public bool IsSoundEnable
    {
        // Only a stored 1 reads as true. A missing key yields 1 (enabled), and any other stored
        // number reads as disabled.
        get { return PlayerPrefs.GetInt(RENNETRAUserDataProperty.SOUND_ENABLE, 1) == 1; }
        set { PlayerPrefs.SetInt(RENNETRAUserDataProperty.SOUND_ENABLE, value ? 1 : 0); }
    }

    public bool IsMusicEnable
    {
        get { return PlayerPrefs.GetInt(RENNETRAUserDataProperty.MUSIC_ENABLE, 1) == 1; }
        set { PlayerPrefs.SetInt(RENNETRAUserDataProperty.MUSIC_ENABLE, value ? 1 : 0); }
    }

    public int CurrentBetRate
    {
        // A fresh install with nothing stored reads bet rate 1.
        get { return PlayerPrefs.GetInt(RENNETRAUserDataProperty.CURRENT_BET_RATE, 1); }
        set { PlayerPrefs.SetInt(RENNETRAUserDataProperty.CURRENT_BET_RATE, value); }
    }

    public int CurrentTrialBetRate
    {
        // Uses its own key, so trial and normal bet choices don't overwrite each other.
        get { return PlayerPrefs.GetInt(RENNETRAUserDataProperty.CURRENT_TRIAL_BET_RATE, 1); }
        set { PlayerPrefs.SetInt(RENNETRAUserDataProperty.CURRENT_TRIAL_BET_RATE, value); }
    }

    public int CurrentGun
    {
        get { return PlayerPrefs.GetInt(RENNETRAUserDataProperty.CURRENT_GUN, 1); }
        set { PlayerPrefs.SetInt(RENNETRAUserDataProperty.CURRENT_GUN, value); }
    }

    public string PaymentData
    {
        // This key is a literal rather than a RENNETRAUserDataProperty constant, so renaming it
        // would lose previously stored payment data.
        get { return PlayerPrefs.GetString("paymentData", string.Empty); }
        set { PlayerPrefs.SetString("paymentData", value); }
    }

    public string PhoneNumber
    {
        get { return PlayerPrefs.GetString(RENNETRAUserDataProperty.PHONE_NUMBER, string.Empty); }
        set { PlayerPrefs.SetString(RENNETRAUserDataProperty.PHONE_NUMBER, value); }
    }

    public string ReferrerData
    {
        get { return PlayerPrefs.GetString(RENNETRAUserDataProperty.REFERRER_DATA, string.Empty); }
        set { PlayerPrefs.SetString(RENNETRAUserDataProperty.REFERRER_DATA, value); }
    }

    public string PlayerInfo
    {
        get { return PlayerPrefs.GetString(RENNETRAUserDataProperty.PLAYER_INFO, string.Empty); }
        set { PlayerPrefs.SetString(RENNETRAUserDataProperty.PLAYER_INFO, value); }
    }

    public void ForceSave()
    {
        // PlayerPrefs.Save flushes every pending PlayerPrefs write, including writes from other
        // code, not just this class's keys.
        PlayerPrefs.Save();
    }
}
