using UnityEngine;

/// <summary>
/// The shop service: loads the shop tables from Resources and opens the shop dialog on the shop
/// that holds a tab.
/// </summary>
public class RENNETRAShop : SingletonMono<RENNETRAShop>
{
	public static RENNETRAConfigShop config;
	public static RENNETRAConfigShopPack configPack;

	/// <summary>
	/// Daily cash-out limit in VND shown in the card cash-out hint; the server keeps its own.
	/// </summary>
	public int CashOutLimit = 500000;

	public BCDXUIShop uiController { get; set; }

	void Awake()
	{
		if (config == null)
		{
			RENNETRAConfigManager manager = SingletonMono<RENNETRAConfigManager>.instance;
			manager.LoadDataConfig(ref config, "RENNETRA/Config/RENNETRAConfigShop");
			manager.LoadDataConfig(ref configPack, "RENNETRA/Config/RENNETRAConfigShopPack");
		}
	}

	/// <summary>
	/// The diamond shop on its default tab.
	/// </summary>
	public void Show()
	{
		Show(RENNETRAShopType.Diamond, RENNETRAShopTabType.None);
	}

	public void Show(RENNETRAShopTabType tab)
	{
		Show(tab.GetShopType(), tab);
	}

	private void Show(RENNETRAShopType shopType, RENNETRAShopTabType tab)
	{
		RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiShop, new BCDXUIShopParams { shopType = shopType, initTab = tab });
	}
}
