using UnityEngine;

/// <summary>
/// Enum kiểu âm thanh Music/Sound.
/// </summary>
public enum FHAudioType
{
	/// <summary>
	/// Same order as RENNETRAAudioType.
	/// </summary>
	Sound,
	Music
}
