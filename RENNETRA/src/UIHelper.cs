using UnityEngine;

public static class UIHelper
{
	/// <summary>
	/// Shows a widget tree at the given alpha and lets it take clicks again.
	/// </summary>
	public static void EnableWidget(GameObject widget, float alpha = 1f)
	{
		SetState(widget, alpha, true);
	}

	/// <summary>
	/// Greys a widget tree out to the given alpha and stops it taking clicks.
	/// </summary>
	public static void DisableWidget(GameObject widget, float alpha = 0.5f)
	{
		SetState(widget, alpha, false);
	}

	private static void SetState(GameObject widget, float alpha, bool enabled)
	{
		foreach (UIWidget item in widget.GetComponentsInChildren<UIWidget>(true))
		{
			item.alpha = alpha;
		}
		foreach (Collider item in widget.GetComponentsInChildren<Collider>(true))
		{
			item.enabled = enabled;
		}
	}
}
