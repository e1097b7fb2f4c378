using UnityEngine;

/// <summary>
/// Mã lỗi của shop.
/// </summary>
public static class RENNETRAShopErrorCodes
{
	/// <summary>
	/// 0 means success, as in BCDXHTTPErrorCodes.
	/// </summary>
	public const int SUCCESS     = 0;
	public const int HTTP_ERROR  = 1;
	public const int CONFIG_ERROR= 2;
}
