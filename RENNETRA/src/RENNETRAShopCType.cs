using UnityEngine;

/// <summary>
/// Các loại tên mạng.
/// </summary>
public enum RENNETRAShopCType
{
	/// <summary>
	/// None is -1 so 0 is never a valid network; the others start at 1.
	/// </summary>
	None = -1,
	Mb   = 1,
	Vn   = 2,
	Vt   = 3
}
