using UnityEngine;

/// <summary>
/// Trạng thái của các popup mua tiền.
/// </summary>
public enum BCDXUIShopPackState
{
	/// <summary>
	/// Normal is 0 and is the default state.
	/// </summary>
	Normal,
	Confirm
}
