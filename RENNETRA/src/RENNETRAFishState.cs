using UnityEngine;

/// <summary>
/// Trạng thái của cá.
/// </summary>
public enum RENNETRAFishState
{
	/// <summary>
	/// Order follows the fish's life from swim to dead; code comparing states relies on it.
	/// </summary>
	Swim,
	Dying,
	Dead
}
