/// <summary>
/// Giữ các thuộc tính của user data.
/// </summary>
public static class RENNETRAUserDataProperty
{
	/// <summary>
	/// The string values, not the constant names, are the keys, and each must stay distinct, since
	/// two equal strings could not be told apart as keys.
	/// </summary>
	public const string APP_CONFIG				= "appConfig";
	public const string USER_PROFILES			= "userProfiles";
	public const string SOUND_ENABLE			= "soundEnable";
	public const string MUSIC_ENABLE			= "musicEnable";
	public const string CURRENT_BET_RATE		= "currentBetRate";
	public const string CURRENT_TRIAL_BET_RATE	= "currentTrialBetRate";
	public const string CURRENT_GUN				= "currentGun";
	public const string GCM_REGISTRATION_ID		= "gcmRegistrationId";
	public const string IS_GCM_REG_ID_SENT		= "isGCMRegIdSent";
    /// <summary>
    /// These two values start with capitals unlike the camelCase rest, and GCM_REG_ID_INDEX holds
    /// "GCMRegIdAppIndex", so copy each string exactly rather than deriving it from the name.
    /// </summary>
    public const string GCM_REG_ID_APP_CODE     = "GCMRegIdAppCode";
    public const string GCM_REG_ID_INDEX		= "GCMRegIdAppIndex";
	public const string PAYMENT_DATA			= "paymentData";
	public const string PHONE_NUMBER			= "phoneNumber";
	public const string REFERRER_DATA			= "referrerData";
	public const string PLAYER_INFO				= "playerInfo";
}
