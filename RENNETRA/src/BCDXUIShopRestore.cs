using UnityEngine;
using RENNETRA.Payment;

/// <summary>
/// The "restore purchases" panel: its BtnRestore runs the store's restore and tells the player.
/// The shop keeps it hidden.
/// </summary>
public class BCDXUIShopRestore : MonoBehaviour
{
	private BCDXUIShop shop;

	public void Setup(BCDXUIShop shop)
	{
		this.shop = shop;
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Restored purchases reach the player through the profile, so the panel keeps no paid list to
	/// mark out of date.
	/// </summary>
	public void SetUpdatePaidList(bool update)
	{
	}

	void OnClick()
	{
		if (UICamera.selectedObject.name != "BtnRestore")
		{
			return;
		}
		shop.EnableLocalWaiting(true);
		Singleton<BCDXIAPPayment>.instance.RestorePurchases().Then(result =>
		{
			shop.EnableLocalWaiting(false);
			BCDXGUIMessageDialog.Show(r => true, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.PAYMENT_RESTORE_SUCCESS));
		}, ex =>
		{
			shop.EnableLocalWaiting(false);
			BCDXGUIMessageDialog.Show(r => true, ex.Message);
		});
	}
}
