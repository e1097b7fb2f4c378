/*
 * Scrolls the sibling UIPanel's clip offset every frame at USpeed and VSpeed per second, wrapping
 * it by the clip region's size.
 */
using UnityEngine;

public class UVAnimator : MonoBehaviour
{
    public float USpeed, VSpeed;
    private UIPanel _panel;
    private Vector4 _clipRange;

	// Use this for initialization
	void Awake () {
        _panel = GetComponent<UIPanel>();
        // Cached once, so later clip size changes aren't used for wrapping.
        _clipRange = _panel.baseClipRegion;
	}
	
    // Update is called once per frame
	void Update () {
        Vector2 offset = _panel.clipOffset + new Vector2(USpeed * Time.deltaTime, VSpeed * Time.deltaTime);
        // C# remainder keeps the sign, so negative speeds wrap within negative width.
        offset.x = offset.x % _clipRange.z;
        offset.y = offset.y % _clipRange.w;
        _panel.clipOffset = offset;
	}
}
