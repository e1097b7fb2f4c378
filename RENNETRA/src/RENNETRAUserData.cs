using UnityEngine;

/// <summary>
/// Every property reads and writes PlayerPrefs directly, so values persist across sessions; writes
/// reach disk on PlayerPrefs.Save or normal application exit.
/// </summary>
public class RENNETRAUserData : SingletonMono<RENNETRAUserData>
{
    public string AppConfig
    {
        get { return PlayerPrefs.GetString("appConfig", string.Empty); }
        set { PlayerPrefs.SetString("appConfig", value); }
    }

    public string UserProfiles
    {
        get { return PlayerPrefs.GetString("userProfiles", string.Empty); }
        set { PlayerPrefs.SetString("userProfiles", value); }
    }

    public bool IsSoundEnable
    {
        // Sound defaults to on: a missing key reads as 1, and any stored value other than 1 counts
        // as off.
        get { return PlayerPrefs.GetInt("soundEnable", 1) == 1; }
        set { PlayerPrefs.SetInt("soundEnable", value ? 1 : 0); }
    }

    public bool IsMusicEnable
    {
        get { return PlayerPrefs.GetInt("musicEnable", 1) == 1; }
        set { PlayerPrefs.SetInt("musicEnable", value ? 1 : 0); }
    }

    public int CurrentBetRate
    {
        // Bet rate defaults to 1 when nothing is stored; the setter accepts any int without range
        // checks.
        get { return PlayerPrefs.GetInt("currentBetRate", 1); }
        set { PlayerPrefs.SetInt("currentBetRate", value); }
    }

    public int CurrentTrialBetRate
    {
        get { return PlayerPrefs.GetInt("currentTrialBetRate", 1); }
        set { PlayerPrefs.SetInt("currentTrialBetRate", value); }
    }

    public int CurrentGun
    {
        get { return PlayerPrefs.GetInt("currentGun", 1); }
        set { PlayerPrefs.SetInt("currentGun", value); }
    }

    public string PaymentData
    {
        // String properties return an empty string, never null, when the key was never set.
        get { return PlayerPrefs.GetString("paymentData", string.Empty); }
        set { PlayerPrefs.SetString("paymentData", value); }
    }

    public string PhoneNumber
    {
        get { return PlayerPrefs.GetString("phoneNumber", string.Empty); }
        set { PlayerPrefs.SetString("phoneNumber", value); }
    }

    public string ReferrerData
    {
        get { return PlayerPrefs.GetString("referrerData", string.Empty); }
        set { PlayerPrefs.SetString("referrerData", value); }
    }

    public string PlayerInfo
    {
        get { return PlayerPrefs.GetString("playerInfo", string.Empty); }
        set { PlayerPrefs.SetString("playerInfo", value); }
    }

    /// <summary>
    /// Call after important writes to flush PlayerPrefs to disk right away, so a crash does not
    /// lose them.
    /// </summary>
    public void ForceSave()
    {
        PlayerPrefs.Save();
    }
}
