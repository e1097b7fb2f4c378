using UnityEngine;

/// <summary>
/// Trạng thái của súng.
/// </summary>
public enum RENNETRAGunState
{
	/// <summary>
	/// Idle is 0, so a new gun starts idle.
	/// </summary>
	Idle,
	Firing
}
