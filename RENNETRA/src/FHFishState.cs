using UnityEngine;

/// <summary>
/// Trạng thái của cá.
/// </summary>
public enum FHFishState
{
	/// <summary>
	/// Same order as RENNETRAFishState.
	/// </summary>
	Swim,
	Dying,
	Dead
}
