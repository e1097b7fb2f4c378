using UnityEngine;

/// <summary>
/// A tab button of the shop ("Tab0".."Tab2"). dataIndex is the tab's index in the shop's tab list.
/// A disabled slot shows nothing; the shop's feature switches hide the slot itself.
/// </summary>
public class BCDXUIShopTab : MonoBehaviour
{
	public UISprite background;
	public UISprite icon;
	public int dataIndex;

	public void SetEnable(bool enable)
	{
		background.gameObject.SetActive(enable);
		icon.gameObject.SetActive(enable);
	}

	public void SetState(RENNETRAShopTabType tab, bool selected)
	{
		background.spriteName = selected ? "tab_selected" : "tab_normal";
	}

	public void SetIcon(string sprite)
	{
		icon.spriteName = sprite;
		icon.MakePixelPerfect();
	}
}
