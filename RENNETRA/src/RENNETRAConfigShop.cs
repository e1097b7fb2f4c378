using System;
using GFramework;
using System.Collections.Generic;

/// An record of ModeScene configuration object
public class RENNETRAConfigShopRecord : IConfigDataRecord
{
    /// Active Payment System
    public string activePaymentSystem;

    /// Active Menu Items
    public string activeShopTabs;

    /// Default Tab
    public int defaultShopTab;

    /// SMS Methods
    public string activeSMSMethods;

	public RENNETRAConfigShopRecord()
	{
	}

	/// Fetch data from String list
	public void FetchData(IList<string> rowData)
	{
		// Have to care about the index
        this.activePaymentSystem = rowData[0];
        this.activeShopTabs = rowData[1];
        this.defaultShopTab = this.ReadInt(rowData[2], 0);
        this.activeSMSMethods = rowData[3];
	}
}
    
/// A table contain all ModeSceneRecord
public class RENNETRAConfigShop : ConfigDataTable<RENNETRAConfigShopRecord>
{
	public RENNETRAConfigShop() : base("RENNETRAConfigShop")
	{

	}

    /// Get all active shop tabs
    public List<RENNETRAShopTabType> GetActiveTabs(RENNETRAShopType shopType)
    {
        // Only the first record is read; an empty table throws.
        RENNETRAConfigShopRecord record = this.Records[0];
        List<RENNETRAShopTabType> result = new List<RENNETRAShopTabType>();

        if (record.activeShopTabs == null || record.activeShopTabs == string.Empty) {
            return result;
        }

        // The tab list holds tab ids separated by ';'. For "1;3;x", tabs 1 and 3 are kept and "x"
        // is skipped.
        string[] tabs = record.activeShopTabs.Split(';');
        for (int i = 0; i < tabs.Length; i ++) {
            int iTab;
            if (Int32.TryParse(tabs[i], out iTab)) {
                var tab = (RENNETRAShopTabType) iTab;
                // LCPM tabs are dropped unless LCPM is enabled.
                if (tab.IsLCPM() && !SingletonMono<RENNETRASystem>.instance.IsEnableLCPM()) {
                    continue;
                }
                // BuyGold appears only while the TrialMode feature is on.
                if (tab == RENNETRAShopTabType.BuyGold
                    && !SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode) {
                    continue;
                }

                // With All, every remaining tab is returned in config order.
                if (shopType == RENNETRAShopType.All || tab.GetShopType() == shopType) {
                    result.Add(tab);
                }
            }
        }

        return result;
    }

    /// Get the id of default tab
    public int GetDefaultTab()
    {
        // Only the first record is read; an empty table throws.
        RENNETRAConfigShopRecord record = this.Records[0];
        return record.defaultShopTab;
    }
}
