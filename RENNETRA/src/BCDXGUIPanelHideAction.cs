using UnityEngine;

/// <summary>
/// Hành động khi ẩn panel.
/// </summary>
public enum BCDXGUIPanelHideAction
{
	/// <summary>
	/// Disable keeps the panel for reuse; Destroy removes it for good.
	/// </summary>
	Disable,
	Destroy
}
