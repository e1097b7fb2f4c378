using UnityEngine;

/// <summary>
/// Các mode hiện có trong game.
/// </summary>
public enum RENNETRAGameMode
{
	/// <summary>
	/// Free is 0 and is the default mode of an unset field.
	/// </summary>
	Free,
	VS,
	Trial
}
