using UnityEngine;

/// <summary>
/// Các nhà phát hành game.
/// </summary>
public enum RENNETRAPublisher
{
	/// <summary>
	/// Set to 0 so it stays the default value.
	/// </summary>
	IxneRix = 0
}
