/// <summary>
/// Trạng thái của mã code.
///	- READY  : Code chưa được sử dụng.
///	- USED   : Code đã được sử dụng.
///	- LOCKED : Code bị khoá.
/// </summary>
public static class RENNETRAShopTransferCodeStatus
{
	/// <summary>
	/// Ints so they match the status number sent for a code.
	/// </summary>
	public const int READY = 0;
	public const int USED = 1;
	public const int LOCKED = 2;
}
