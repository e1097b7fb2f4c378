using UnityEngine;

/// <summary>
/// Enum kiểu âm thanh Music/Sound.
/// </summary>
public enum RENNETRAAudioType
{
	/// <summary>
	/// Sound is 0 and Music is 1; stored or serialized values depend on this order.
	/// </summary>
	Sound,
	Music
}
