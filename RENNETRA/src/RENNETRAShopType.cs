using UnityEngine;

/// <summary>
/// Loại Shop hiển thị.
/// </summary>
public enum RENNETRAShopType
{
	/// <summary>
	/// All is 0, the default when no shop type is given.
	/// </summary>
	All,
	Diamond,
    CashOut,
    Transfer,
	Gold
}
