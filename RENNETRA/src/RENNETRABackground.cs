using UnityEngine;

/// <summary>
/// The sea floor of a game scene; the screen manager fits the zoomed view to its width.
/// </summary>
public class RENNETRABackground : SingletonMono<RENNETRABackground>
{
	public Transform background;
}
