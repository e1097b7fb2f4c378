using UnityEngine;

/// <summary>
/// Các loại mã trả về.
/// </summary>
public enum BCDXAPIServerErrorCodes
{
	/// <summary>
	/// Codes 0 to 999 come from the API server; those from 901 up are set by the client itself, so
	/// the two ranges must not overlap.
	/// </summary>
	SUCCESS = 0,
	// Other names the callers use for success.
	NONE = SUCCESS,
	OK = SUCCESS,
	Success = SUCCESS,
	Succeeded = SUCCESS,
	BSEC_SUCCEED = SUCCESS,
	INVALID_PARAMETER = 1,
	
	//--- Các lỗi về authenticate
	AUTH_LOGIN_FAIL = 100,
	AUTH_CLIENT_FAIL = 101,
	AUTH_ACCOUNT_NOT_FOUND = 102,
	AUTH_PRE_ACCOUNT_NOT_FOUND = 103,
	AUTH_INVALID_ACCESS_TOKEN = 104,
	AUTH_INVALID_REFRESH_TOKEN = 105,
	AUTH_DISPLAY_NAME_EXIST = 106,			// Display name đã bị sử dụng
	AUTH_CANNOT_CHANGE_DISPLAY_NAME = 107,	// Không thể thay đổi display name
	/// <summary>
	/// 160 sits among the auth codes but out of their 100s run; a new code must not reuse it.
	/// </summary>
	AUTH_FACEBOOK_FAILED = 160,
	
	//--- Các lỗi nhập code
	COUPON_INVALID = 110,
	
	//--- Các lỗi cho cashout
	CASH_OUT_CARD_REPOSITORY_EMPTY = 121,
	/// <summary>
	/// Many values here have a matching text id in RENNETRAStringConst under the same name, so a new
	/// error usually needs a text id too.
	/// </summary>
	CASH_OUT_NOT_ENOUGH_COINS = 122,
	CASH_OUT_EXCHANGE_ITEM_NOT_FOUND = 123,
	CASH_OUT_APP_CODE_NOT_FOUND = 124,
	CASH_OUT_CONFIG_ITEM_NOT_FOUND = 125,
	CASH_OUT_CONFIG_FILE_ERROR = 126,
	CASH_OUT_REACH_LIMIT = 127,			 // Quá giới hạn được đổi trên 1 ngày
	
	//---- Các lỗi trong top-up
	TOP_UP_PROVIDER_NOT_FOUND = 131,
	TOP_UP_TRANSACTION_ID_NOT_FOUND = 132,
	TOP_UP_TRANSACTION_ID_NOT_OWN = 133,
	TOP_UP_ONLY_CLOSE_PAID_TRANSACTION = 134,
	TOP_UP_SHOP_ITEM_NOT_FOUND = 135,
	TOP_UP_RECEIPT_USED = 136,
	TOP_UP_SERVICE_ACCOUNT_NOT_FOUND = 137, //service account not found
	TOP_UP_RECEIPT_INVALID = 138,           //Receipt invalid
	TOP_UP_PAYMENT_SERVER_ERROR_SAVE = 140,
	TOP_UP_PAYMENT_SERVER_ERROR_UNSAVE = 141,
	TOP_UP_PAYMENT_SERVER_CANNOT_CONNECT = 142,
	TOP_UP_CARD_USED = 143,
	TOP_UP_CARD_LOCKED = 144,
	TOP_UP_CARD_EXPIRED = 145,
	TOP_UP_CARD_INACTIVE = 146,
	TOP_UP_CARD_CODE_INVALID = 147,
	TOP_UP_CARD_SERIAL_INVALID = 148,
	TOP_UP_CARD_CODE_AND_SERIAL_NOT_MATCH = 149,
	TOP_UP_CARD_NOT_EXIST = 150,
	TOP_UP_CARD_ERROR = 151,
	TOP_UP_CARD_TRY_LIMIT = 152,
	TOP_UP_CARD_NOT_SUPPORT = 153,
	
	//--- Các lỗi trong chuyển điểm
	TRANSFER_NOT_ENOUGH_DIAMONDS = 161,
	TRANSFER_CODE_USED = 162,
	TRANSFER_CODE_LOCKED = 163,
	TRANSFER_CODE_AUDIT = 164,
	
	//--- Các lỗi trong lấy được thường
	REFERRAL_SELF_REGISTER = 171,
	REFERRAL_REGISTERED = 172,
	REFERRAL_REWARD_RECEIVE_NOT_ALLOW = 173,
	REFERRAL_REFERRER_IN_HIERARCHY = 174,
	
	//-- Các lỗi liên quan đến facebook
	FACEBOOK_LOGIN_FAILED = 201,
	FACEBOOK_GET_USER_DATA_FAILED = 202,
	FACEBOOK_LOGIN_CANCELED = 203,
	
	//--- Lỗi tổng quát
	INVALID_REQUEST_PARAMS = 400,
	NOT_FOUND = 404,
	CHECK_BANNED_BAN = 403,
	FEATURE_DISABLED = 603,
	
	// Gần tương đương với PHPServerErrorCodes
	HTTP_ERROR = 801,
	
	// Client tự define
	CONNECT_SMARTFOX_UNKNOWN_ERROR = 901,
	CONNECT_SMARTFOX_ALREADY_LOGGED = 902,
	
	// Nạp tiền trên AppStore, GooglePlay
	TOP_UP_IAP_FAILED = 1001,
	TOP_UP_IAP_CANCELED = 1002,
	TOP_UP_IAP_USER_CANCEL = TOP_UP_IAP_CANCELED,
	TOP_UP_IAP_IN_PROCESS_OTHER_PURCHASING = 1003,	// Có bên thứ 3 khác đang xử lý
	TOP_UP_IAP_PRODUCT_NOT_FOUND = 1004,			// Không tìm thấy sản phẩm cần mua (Product Id)
	TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT = 1005,	// Không thể khởi tạo (Server không đủ tài nguyên hoặc IAP không hỗ trợ)
}
