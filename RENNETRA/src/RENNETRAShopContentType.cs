using UnityEngine;

/// <summary>
/// Kiểu tab mua tiền.
/// </summary>
public enum RENNETRAShopContentType
{
	/// <summary>
	/// Order matters if tabs are picked by index.
	/// </summary>
	ItemList,
	CardPayment,
	CardExchange,
	MomoExchange,
	History,
	Restore,
	CodeToDiamond,
	CodeHistory
}
