using UnityEngine;

/// <summary>
/// Kiểu lịch sử cashout.
/// </summary>
public enum RENNETRAShopHistoryType
{
	/// <summary>
	/// Card is 0 and is the default history shown.
	/// </summary>
	Card,
	Momo
}
