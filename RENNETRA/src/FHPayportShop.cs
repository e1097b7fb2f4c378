using UnityEngine;

/// <summary>
/// Loại Shop hiển thị.
/// </summary>
public enum FHPayportShop
{
	/// <summary>
	/// PlayStore is 0 and AppleStore is fixed to 2, so 1 is never used.
	/// </summary>
	PlayStore,
    AppleStore = 2,
}
