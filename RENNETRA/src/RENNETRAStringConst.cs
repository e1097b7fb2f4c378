/*
 * Maps each piece of user-facing text to an integer id, held as int constants rather than an enum
 * so callers pass plain ints. The ids fall in three runs: 1001 to 1181 with only 1009 unused, 2001
 * to 2004, and 2101 to 2105 for in-app purchase messages. Many names repeat names from
 * BCDXAPIServerErrorCodes, but the numbers never match, so the link between a server error and its
 * text is the shared name, not the value. Because these are const, each value is copied into the
 * calling code at compile time.
 */
using UnityEngine;

/// <summary>
/// Giữ mã của các chuỗi khi cần phải thay đổi cho 2 ngôn ngữ.
/// </summary>
public static class RENNETRAStringConst
{
    /// <summary>
    /// The id 1001 is also the value of BCDXAPIServerErrorCodes.TOP_UP_IAP_FAILED, and 1002 to 1005
    /// overlap the same way, so a bare int cannot tell an error code from a text id.
    /// </summary>
    public const int CARD_EXCHANGE				= 1001;
	public const int DOWNLOAD_GAME_DATA_STATUS	= 1002;
    public const int DIALOG_YES_LABEL			= 1003;
    public const int DIALOG_NO_LABEL			= 1004;
    public const int DIALOG_RETRY_LABEL     	= 1005;
    public const int DIALOG_CANCEL_LABEL		= 1006;
    public const int DIALOG_CLOSE_LABEL			= 1007;
    public const int DIALOG_OK_LABEL        	= 1008;
	/// <summary>
	/// No constant uses 1009, so the ids are not a dense index: counting from 1001, OUT_OF_DIAMOND
	/// at 1010 is the ninth entry, not the tenth.
	/// </summary>
	public const int OUT_OF_DIAMOND				= 1010;
	public const int UI_DISPLAY_NAME_TITLE		= 1011;
	public const int UI_AUTHENTICATION_METHOD_TITLE  = 1012;
	public const int GUEST_AUTHENTICATION_METHOD = 1013;
	public const int FACEBOOK_AUTHENTICATION_METHOD  = 1014;
	public const int DISPLAY_NAME_VALIDATION	= 1015;
	public const int AUTHENTICATE_DIALOG_TITLE	= 1016;
	public const int UI_SHOP_TITLE				= 1017;
	public const int CANNOT_CONNECT_API_SERVER	= 1018;
	public const int BUILD_UPDATE_NORMAL		= 1019;
	public const int BUILD_UPDATE_FORCE_UPDATE	= 1020;
	public const int BUILD_UPDATE_VERSION		= 1021;
	public const int UI_GIFT_CODE_TITLE			= 1022;
	public const int COUPON_FAILED				= 1023;
	public const int COUPON_SUCCESS				= 1024;
	public const int AUTHENTICATION_FAILED		= 1025;
	/// <summary>
	/// Same name as the server code 901; here the id is 1026, so a server code must be matched to
	/// this text by name.
	/// </summary>
	public const int CONNECT_SMARTFOX_UNKNOWN_ERROR	= 1026;
	public const int FACEBOOK_AUTHENTICATION_FAILED	= 1027;
	public const int MEGAPRIZE_WINNER_PROMOTION 	= 1028;
	public const int CARD_OPERATOR_TYPE         	= 1029;
	public const int CARD_SERIAL                	= 1030;
	public const int CARD_CODE                  	= 1031;
	public const int EXCHANGE_CARD_SUCCESS      	= 1032;
    /// <summary>
    /// These two share names with server codes 121 and 122, which land on 1033 and 1034 here;
    /// CASH_OUT_REACH_LIMIT, 127 on the server side, sits apart at 1045.
    /// </summary>
    public const int CASH_OUT_CARD_REPOSITORY_EMPTY= 1033;
    public const int CASH_OUT_NOT_ENOUGH_COINS  	= 1034;
    public const int CASH_OUT_PARAMS_ERROR		= 1035;
    public const int VIETNAM_DONG_CURRENCY_CODE	 = 1036;
    public const int PAYMENT_WAITING			 = 1037;
    /// <summary>
    /// Server code 400 of the same name maps to id 1038.
    /// </summary>
    public const int INVALID_REQUEST_PARAMS		 = 1038;
    public const int PAYMENT_SUCCESS			 = 1039;
    public const int PAYMENT_FAILED			  = 1040;
    public const int PAYMENT_CARD_INFO_ERROR  = 1041;
    public const int RESTORE_PAYMENT		   = 1042;
    public const int PAYMENT_RESTORE_SUCCESS= 1043;
    public const int SHOP_CONFIG_ERROR= 1044;
    public const int CASH_OUT_REACH_LIMIT = 1045;
    /// <summary>
    /// Server code 107 of the same name maps to 1046.
    /// </summary>
    public const int AUTH_CANNOT_CHANGE_DISPLAY_NAME = 1046;
    public const int SHOP_CASH_IN_TITLE = 1047;
    public const int SHOP_CASH_OUT_TITLE = 1048;
    public const int SHOP_CASH_OUT_HISTORY_TITLE = 1049;
    public const int SHOP_CASH_IN_HINT_CARD = 1050;
    public const int SHOP_CASH_OUT_HINT = 1051;
    public const int SHOP_CASH_OUT_HISTORY_HINT = 1052;
    public const int SHOP_CASH_IN_HINT_GOOGLE_STORE = 1053;
    public const int LABEL_FEATURE_CLOSED = 1054;
    public const int EXIT_CONFIRM_TITLE = 1055;
    public const int EXIT_CONFIRM_CONTENT = 1056;
    public const int EXIT_EXIT_LABEL = 1057;
    public const int EXIT_CANCEL_LABEL = 1058;
    /// <summary>
    /// TOP_UP_CARD_USED is 143 on the server side and 1059 here; of the server's card errors only
    /// these five, plus the serial and code-and-serial mismatch ids at 1139 and 1140, have a text
    /// id of the same name.
    /// </summary>
    public const int TOP_UP_CARD_USED = 1059;
    public const int TOP_UP_CARD_LOCKED = 1060;
    public const int TOP_UP_CARD_EXPIRED = 1061;
    public const int TOP_UP_CARD_CODE_INVALID = 1062;
    public const int TOP_UP_CARD_ERROR = 1063;
    public const int HELP_TITLE = 1064;
    public const int SERVER_MAINTAINING = 1065;
    public const int READ_CONFIG_DATA_FAILURE = 1066;
    public const int LOGIN_TOOLTIP = 1067;
    public const int TITLE_BET_SELECTOR = 1068;
    public const int VS_MODE_NOT_ENOUGH_DIAMONDS = 1069;
    public const int VS_MODE_COMMISSION_RATE = 1070;
    public const int VS_MODE_CANCEL_BATTLE = 1071;
    public const int VS_MODE_WINNER_PRIZE = 1072;
	public const int VS_MODE_CANCEL_BATTLE_CONFIRM 	= 1073;
	public const int VS_MODE_WINNER_LABEL = 1074;
    public const int VS_MODE_LOSER_LABEL = 1075;
    public const int VS_MODE_DIAMOND_LABEL = 1076;
    public const int APPLE_STORE_CANNOT_PURCHASE=1077;
    public const int APPLE_STORE_PURCHASE_UNFINISHED=1078;
    public const int ACCOUNT_USED_ON_ANOTHER_DEVICE=1079;
    public const int RANKING_TITLE_MEGAPRIZE=1080;
    public const int RANKING_TITLE_CASHOUT=1081;
    public const int ANNONYMOUS_LABEL=1082;
    public const int BET_INVITER_TITLE=1083;
	public const int DIALOG_DENY_LABEL		=1084;
	/// <summary>
	/// The first letter of this name is the non-ASCII Đ, so any reference must use that exact
	/// character.
	/// </summary>
	public const int ĐENY_INVITER_UNTIL_END_SESSION=1085;
    public const int INVITER_MESSAGE=1086;
	public const int DIALOG_ACCEPT_LABEL		=1087;
	public const int IAB_NOT_SUPPORT=1088;
	public const int IAB_REACH_LIMIT=1089;
	public const int REPORT_LABEL_SEND=1090;
	public const int REPORT_TITLE=1091;
	public const int REPORT_SUBJECT=1092;
	public const int REPORT_CONTENT=1093;
	public const int REPORT_SEND_FAILED=1094;
	public const int REPORT_SEND_SUCCESS_BAN = 1095;
	public const int REPORT_CONTENT_VALIDATING=1096;
	public const int BAN_SEND_REPORT=1097;
    public const int OPEN_MOMO=1098;
	public const int MOMO_PHONE=1099;
	public const int MOMO_PHONE_EDIT=1100;
	public const int MOMO_CONFIRM=1101;
	public const int MOMO_TITLE=1102;
    public const int MOMO_NUMBER_HINT=1103;
	public const int MOMO_SEND_FEEDBACK=1104;
	public const int MOMO_VALIDATING=1105;
	public const int MOMO_ALERT=1106;
	public const int PHONE_NUMBER_LABEL=1107;
	public const int TRANSACTION_ID_LABEL=1108;
	public const int MOMO_TRANSACTION_PENDING=1109;
	public const int MOMO_TRANSACTION_FALIED=1110;
	public const int MOMO_PHONE_DEAFAULT_TEXT=1111;
	public const int REPORT_SUBJECT_VALIDATING=1112;
	public const int TRANSFER_DIAMOND_TO_CODE_CONFIRM=1113;
	public const int TRANSFER_DIAMOND_TO_CODE_SUCCESS=1114;
	public const int TRANSFER_CODE_TO_DIAMOND_LABEL=1115;
	public const int TRANSFER_CODE_TO_DIAMOND_SUCCESS=1116;
	public const int TRANSFER_CODE_TO_DIAMOND_FAILED=1117;
	public const int TRANSFER_CODE_HISTORY_DATE_LABEL=1118;
	public const int TRANSFER_CODE_HISTORY_CODE_USED_LABEL=1119;
	public const int TRANSFER_CODE_HISTORY_CODE_LABEL=1120;
	/// <summary>
	/// These four transfer ids follow server codes 161 to 164 in the same order, a steady gap of
	/// 960 that the referral group below does not keep.
	/// </summary>
	public const int TRANSFER_NOT_ENOUGH_DIAMONDS = 1121;
	public const int TRANSFER_CODE_USED = 1122;
	public const int TRANSFER_CODE_LOCKED = 1123;
	public const int TRANSFER_CODE_AUDIT = 1124;
	public const int ENTER_REFERRER_CODE = 1125;
	public const int REFERRER_CODE_DONE = 1126;
	public const int REFERRER_CODE_HINT = 1127;
	public const int REFERRAL_NAME = 1128;
	public const int REFERRAL_REWARD_COUNT = 1129;
	public const int REFERRAL_REWARD_PENDING = 1130;
	public const int REFERRER_CODE_VALIDATING = 1131;
	/// <summary>
	/// Server codes 171 and 172 map to 1132 and 1133, while 173 and 174 map to 1136 and 1137 a few
	/// lines below, so no fixed offset links the two tables.
	/// </summary>
	public const int REFERRAL_SELF_REGISTER = 1132;
	public const int REFERRAL_REGISTERED = 1133;
	public const int REFERRAL_TITLE = 1134;
	public const int REFERRER_TITLE = 1135;
	public const int REFERRAL_REWARD_RECEIVE_NOT_ALLOW = 1136;
	public const int REFERRAL_REFERRER_IN_HIERARCHY = 1137;
	public const int REFERRAL_REWARD_HINT = 1138;
	public const int TOP_UP_CARD_SERIAL_INVALID = 1139;
	public const int TOP_UP_CARD_CODE_AND_SERIAL_NOT_MATCH = 1140;
	public const int MOMO_NOTE						=1141;
	public const int RECEIVER_REFERRER_REWARDS		=1142;
	public const int REFERRER_HELP					=1143;
	public const int REFERRER_CHANGE_CODE			=1144;
	public const int REFERRER_CHANGE_CODE_CONFIRM	=1145;
	public const int MOMO_DISABLE_REASON_1			=1146;
	public const int MOMO_DISABLE_REASON_2			=1147;
	public const int DIAMOND_TO_CODE_TITLE			=1148;
	public const int CODE_TO_DIAMOND_TITLE			=1149;
	public const int CODE_HISTORY_TITLE 			=1150;
	public const int REFERRAL_INFO_TITLE			=1151;
	public const int REFERRAL_LIST_TITLE			=1152;
	public const int REFERRAL_STATUS_TITLE			=1153;
	public const int REFERRAL_HELP_TITLE			=1154;
	public const int REFERRER_LOGIN_HINT			=1155;
	/// <summary>
	/// Server code 603 of the same name maps to 1156.
	/// </summary>
	public const int FEATURE_DISABLED				= 1156;
	public const int OUT_OF_GOLD 					= 1157;
	public const int BTN_NHAN_VANG 					= 1158;
	public const int SHOP_TITLE_BUY_GOLD			= 1159;
	public const int DAILY_TRIAL_GOLD_BONUS_NOTIFICATION =1160;
	public const int PAYMENT_GOLD_SUCCESS			=1161;
	public const int DAILY_TRIAL_GOLD_RECEIVED		=1162;
	public const int DAILY_TRIAL_GOLD_WAIT			=1163;
	public const int DAILY_TRIAL_GOLD_LIMIT			=1164;
	public const int APP_TITLE						=1165;
	public const int GAME_REQUEST_TITLE				= 1166;
	public const int GAME_REQUEST_MESSAGE			= 1167;
	public const int FB_INVITE_SUCCESS				= 1168;
	public const int FB_ACTION_CANCEL				= 1169;
	public const int FB_ACTION_FAILED				= 1170;
	public const int FBINVITE_FRIEND_LIST_EMPTY		= 1171;
	public const int FBINVITE_NO_FRIENDS_SELECTED	= 1172;
	public const int LOADING_LOGGING_IN				= 1173;
	/// <summary>
	/// Server code 902 of the same name maps to 1174, far from 1026 for the sibling SmartFox error.
	/// </summary>
	public const int CONNECT_SMARTFOX_ALREADY_LOGGED = 1174;
	public const int VS_MODE_FIGHT 					= 1175;
	public const int BTN_INVITE_FRIENDS 			= 1176;
	public const int BTN_CASH_OUT 					= 1177;
	public const int BTN_TRANFERS_DIAMOND 			= 1178;
	public const int BTN_TRIAL_MODE 				= 1179;
	public const int PAYMENT_HELP_MESSAGE			= 1180;
	/// <summary>
	/// Last id of the 1xxx run; a new entry here would take 1182, and since C# lets two const
	/// fields share a value, nothing stops a duplicate.
	/// </summary>
	public const int LOGOUT_CONFIRM					= 1181;
	/// <summary>
	/// A separate run begins at 2001 for four button labels; the other BTN_ ids stay in the 1xxx
	/// run.
	/// </summary>
	public const int BTN_LOGIN = 2001;
	public const int BTN_PLAY_NOW = 2002;
	public const int BTN_FANPAGE = 2003;
	public const int BTN_WEBSITE = 2004;

	/// <summary>
	/// These five line up with server codes 1001 to 1005 by adding 1100 only for FAILED,
	/// PRODUCT_NOT_FOUND and INIT_FAILED; IN_PROCESS and CANCELED are swapped, 1003 and 1002 there
	/// against 2102 and 2103 here.
	/// </summary>
	public const int IAP_FAILED = 2101;
	public const int IAP_IN_PROCESS = 2102;
	public const int IAP_CANCELED = 2103;
	public const int IAP_PRODUCT_NOT_FOUND = 2104;
	public const int IAP_INIT_FAILED = 2105;
}
