using UnityEngine;

/// <summary>
/// Kiểu animation khi hiện/ẩn panel.
/// </summary>
public enum BCDXGUIShowHideAnimation
{
	/// <summary>
	/// None, the default 0, shows or hides the panel with no animation.
	/// </summary>
	None,
	PunchScale,
	SlideFromTop,
	SlideFromBottom,
	SlideFromLeft,
	SlideFromRight
}
