/// <summary>
/// Holds integer identifiers as public constants and nothing else; the values fall in four ranges,
/// 1001 to 1028, 2001 to 2086, 7001 to 7029 and 8001 to 8016, with related names grouped in each.
/// Because they are const, every value is compiled into the code that uses it, so changing a number
/// only takes effect in callers once they are rebuilt.
/// </summary>
public static class FHStringConst
{
   /// <summary>
   /// No check stops two names from sharing a number; every value here is currently distinct, so a
   /// new entry should take a number not yet used, such as 1017 or 1024 in this range.
   /// </summary>
   public const int ENABLE_NET = 1001;
	public const int CANNOT_CONNECT_PAYMENT_SERVER = 1002;
	public const int CANNOT_FINISH_PAYMENT = 1003;
	public const int PAYMENT_SUCCESS = 1004;
	public const int PAYMENT_FAILED = 1005;
	public const int PAYMENT_WAITING = 1006;
	public const int PAYMENT_DISABLED = 1007;
	public const int REQUIRE_UPDATE = 1008;
	public const int GIFTCODE_EXPIRED = 1009;
	public const int GIFTCODE_USED = 1010;
	public const int GIFTCODE_OK = 1011;
	public const int PAYMENT_SUCCESS_NO_BONUS = 1012;
	public const int PAYMENT_SMS_NOTE = 1013;
	public const int DAILYGIFT_CONNECTING = 1014;
	public const int DAILYGIFT_NO_CONNECTION = 1015;
	public const int DAILYGIFT_CONNECT_FAILED = 1016;
	public const int CONFIRM_BACK_TO_MM_TITLE = 1018;
	public const int CONFIRM_BACK_TO_MM_QUESTION = 1019;
	public const int RESTORE_PURCHASE_NODATA = 1020;
	public const int RESTORE_PURCHASE_ERROR = 1021;
    public const int DIAMOND_PAYMENT_SUCCESS = 1022;
    public const int DIAMOND_PAYMENT_SUCCESS_NO_BONUS = 1023;
    public const int CARD_EXCHANGE_SUCCESS = 1025;
    public const int COIN_EXCHANGE_SUCCESS = 1026;
    public const int COIN_EXCHANGE_SUCCESS_NO_BONUS = 1027;
	public const int SHOP_UNAVAILABLE = 1028;
	
	/// <summary>
	/// The 2000 range opens with the two button labels at 2001 and 2002; 2003 to 2008 and 2012 to
	/// 2026 are not assigned to any name.
	/// </summary>
	public const int LABEL_BTN_OK = 2001;
	public const int LABEL_BTN_CANCEL = 2002;
	public const int PAYMENT_DIALOG_TITLE = 2009;
	public const int REQUIRE_UPDATE_TITLE = 2010;
	public const int GIFCODE_TITLE = 2011;
    
    public const int EXCHANGE_CARD_DIALOG_TITLE = 2027;
    
    public const int VERSION_UPDATE_ACCOUNT_CLOUD_STORED = 2028;
	public const int VERSION_UPDATE_NEED_MIGRATING = 2029;
	public const int VERSION_UPDATE_STORE_SUCCESS = 2030;
	public const int VERSION_UPDATE_STORE_FAIL = 2031;
	public const int VERSION_UPDATE_RESTORE_DATA = 2032;
	public const int VERSION_UPDATE_RESTORE_SUCCESS = 2033;
	public const int VERSION_UPDATE_RESTORE_FAIL = 2034;
	public const int SHOP_UNAVAILABLE_TITLE = 2035;
    public const int GIFT_CODE_TITLE = 2036;
    public const int GIFT_CODE_DEFAULT = 2037;
	public const int LABEL_NETWORK_ERROR = 2038;
	public const int LABEL_REACH_DAY_LIMIT = 2039;
	public const int LABEL_LOADING = 2040;
	public const int LABEL_DAILY_BONUS = 2041;
	/// <summary>
	/// The seven day labels take consecutive values, so day n maps to 2041 + n; day 3 gives 2044
	/// and day 7 gives 2048. Renumbering one of them would break any such arithmetic.
	/// </summary>
	public const int LABEL_DAY_1 = 2042;
	public const int LABEL_DAY_2 = 2043;
	public const int LABEL_DAY_3 = 2044;
	public const int LABEL_DAY_4 = 2045;
	public const int LABEL_DAY_5 = 2046;
	public const int LABEL_DAY_6 = 2047;
	public const int LABEL_DAY_7 = 2048;
	public const int LABEL_ON = 2049;
	public const int LABEL_OFF = 2050;
	public const int LABEL_MUSIC = 2051;
	public const int LABEL_SOUND = 2052;
	public const int LABEL_RESTORE = 2053;

	// Restore screen
	public const int LABEL_TOTAL_GOLD = 2054;
	public const int SHOP_BTN_LABEL_RESTORE = 2055;
	public const int LABEL_COLLECT_BONUS_GOLD = 2056;
	public const int LABEL_RESTORE_SMS = 2057;
	public const int LABEL_RESTORE_CARD = 2058;
	public const int LABEL_RESTORE_GOLD = 2059;
	
	//Push notification
	public const int HOURLY_GOLD_NOTIFICATION = 2060;
	public const int DAILY_BONUS_NOTIFICATION = 2061;

    /// <summary>
    /// Numbering resumes here at 2071; 2062 to 2070 carry no name.
    /// </summary>
    public const int ENTER_CODE_CHOOSE_TYPE = 2071;
	public const int ADMOB_NOTIFICATION_MESSAGE = 2072;
	/// <summary>
	/// The six dialog button labels run consecutively from 2073 for yes to 2078 for ok.
	/// </summary>
	public const int DIALOG_YES_LABEL = 2073;
	public const int DIALOG_NO_LABEL = 2074;
	public const int DIALOG_RETRY_LABEL = 2075;
	public const int DIALOG_CANCEL_LABEL = 2076;
	public const int DIALOG_CLOSE_LABEL = 2077;
	public const int DIALOG_OK_LABEL = 2078;
	public const int LABEL_IGP_INSTALL_APP = 2079;
	public const int LABEL_IGP_GET_BONUS = 2080;
	public const int LABEL_IGP_GO_TO_APP = 2081;
	public const int LABEL_IGP_INSTALL_APP_NO_BONUS = 2082;
	public const int PACK_CONFIG_ERROR = 2083;
	public const int TET_SALES_NOTIFICATION = 2084;
	public const int ALERT_MENU_TITLE = 2085;
	public const int IGP_MENU_TITLE = 2086;
	
	// EPAY ERROR CODE
	public const int EPAY_ERROR_CODE_1 = 7001;
	/// <summary>
	/// The suffix in each name is not its value: adding 7000 to a suffix gives the wrong id, since
	/// 5 + 7000 = 7005 is EPAY_ERROR_CODE_N4 while EPAY_ERROR_CODE_5 is 7009, so codes must be
	/// matched name by name.
	/// </summary>
	public const int EPAY_ERROR_CODE_N1 = 7002;
	public const int EPAY_ERROR_CODE_N2 = 7003;
	public const int EPAY_ERROR_CODE_N3 = 7004;
	public const int EPAY_ERROR_CODE_N4 = 7005;
	public const int EPAY_ERROR_CODE_N10 = 7006;
	public const int EPAY_ERROR_CODE_N12 = 7007;
	public const int EPAY_ERROR_CODE_N99 = 7008;
	public const int EPAY_ERROR_CODE_5 = 7009;
	public const int EPAY_ERROR_CODE_6 = 7010;
	public const int EPAY_ERROR_CODE_99 = 7011;
	public const int EPAY_ERROR_CODE_N24 = 7012;
	public const int EPAY_ERROR_CODE_N11 = 7013;
	public const int EPAY_ERROR_CODE_8 = 7014;
	public const int EPAY_ERROR_CODE_3 = 7015;
	public const int EPAY_ERROR_CODE_7 = 7016;
	public const int EPAY_ERROR_CODE_4 = 7017;
	public const int EPAY_ERROR_CODE_13 = 7018;
	/// <summary>
	/// EPAY_ERROR_CODE_0 sits at 7019 rather than first in the range, because ids follow
	/// declaration order, not the code number.
	/// </summary>
	public const int EPAY_ERROR_CODE_0 = 7019;
	/// <summary>
	/// From here on the suffixes rise with the values, 9 to 12 at 7020 to 7023, then jumping to 50
	/// to 55 at 7024 to 7029.
	/// </summary>
	public const int EPAY_ERROR_CODE_9 = 7020;
	public const int EPAY_ERROR_CODE_10 = 7021;
	public const int EPAY_ERROR_CODE_11 = 7022;
	public const int EPAY_ERROR_CODE_12 = 7023;
	public const int EPAY_ERROR_CODE_50 = 7024;
	public const int EPAY_ERROR_CODE_51 = 7025;
	public const int EPAY_ERROR_CODE_52 = 7026;
	public const int EPAY_ERROR_CODE_53 = 7027;
	public const int EPAY_ERROR_CODE_54 = 7028;
	public const int EPAY_ERROR_CODE_55 = 7029;

	//Online
	public const int ONLINE_WAIT_USER = 8001;
	public const int ONLINE_JOIN_CANCEL = 8002;
	public const int ONLINE_MESSAGE_CAPTION = 8003;
	public const int ONLINE_CONNECT_ERROR = 8004;
	public const int ONLINE_SERVER_FULL = 8005;
	public const int ONLINE_CHOOSE_BET = 8006;
	public const int ONLINE_ERROR_ACCESS_FAIL = 8007;
	public const int ONLINE_WIN = 8008;
	public const int ONLINE_LOSE = 8009;
	public const int ONLINE_DEUCE = 8010;
	public const int ONLINE_ERROR_DISCONNECT = 8011;
	/// <summary>
	/// 8012 carries no name, so this entry follows 8011 at 8013.
	/// </summary>
	public const int ONLINE_USER_DISCONNECT = 8013;
	public const int ONLINE_DIAMOND_PLAY_WATING = 8014;
	public const int ONLINE_TITLE = 8015;
	public const int ONLINE_WAIT_IN_GAME = 8016;
}
