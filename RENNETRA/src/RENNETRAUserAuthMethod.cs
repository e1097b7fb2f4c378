using UnityEngine;

/// <summary>
/// Kiểu phương thức authenticate.
/// </summary>
public enum RENNETRAUserAuthMethod
{
	/// <summary>
	/// None is -1 so that Guest can be 0.
	/// </summary>
	None = -1,
	Guest = 0,
	Facebook = 1,
	/// <summary>
	/// The guest signs in by user name: its older name.
	/// </summary>
	UserName = Guest
}
