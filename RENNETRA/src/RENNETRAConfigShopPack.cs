using System;
using GFramework;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SimpleJSON;

/// An record of ModeScene configuration object
public class RENNETRAConfigShopPackRecord : IConfigDataRecord
{
    /// Payment System
    public int paymentSystem;

    /// Tab id
    public int tabId;

    /// Item Id
    public string itemId;

    /// Item type
    public string itemType;

    /// Base credit value
    public int baseValue;

    /// Bonus
    public int bonusValue;

    /// Local cash value
    public float cashValue;

    /// Currency
    public string currency;

    /// Database ribbon
    public string ribbon;

    /// Hidden
    public bool hidden;

	public RENNETRAConfigShopPackRecord()
	{
	}

	/// Fetch data from String list
	public void FetchData(IList<string> rowData)
	{
        // Nine columns in fixed order; a row with fewer than nine throws.
        this.paymentSystem = this.ReadInt(rowData[0], 0);
        this.tabId = this.ReadInt(rowData[1], 0);
        this.itemId = rowData[2];
        this.itemType = rowData[3];
        this.baseValue = this.ReadInt(rowData[4], 0);
        this.bonusValue = this.ReadInt(rowData[5], 0);
        this.cashValue = this.ReadFloat(rowData[6], 0);
        this.currency = rowData[7];

        // Parse Ribbon and Hidden
        var rawExtraData = this.ReadString(rowData[8], string.Empty);
        if (!string.IsNullOrEmpty(rawExtraData)) {
            rawExtraData = rawExtraData.Trim();
            if (rawExtraData.StartsWith("{")) {
                JSONNode jsonExtraData = JSON.Parse(rawExtraData);
                if (jsonExtraData.HasKey("ribbon")) {
                    this.ribbon = jsonExtraData["ribbon"].Value;
                }
                if (jsonExtraData.HasKey("hidden")) {
                    this.hidden = jsonExtraData["hidden"].AsBool;
                }
            }
        }
	}
}
    
/// A table contain all ModeSceneRecord
public class RENNETRAConfigShopPack : ConfigDataTable<RENNETRAConfigShopPackRecord>
{
	public RENNETRAConfigShopPack() : base("RENNETRAConfigShopPack")
	{

	}
        
	/// Get packages by payment method
	public List<RENNETRAConfigShopPackRecord> GetPacksByPaymentMethod(int tabId)
	{
		var result = new List<RENNETRAConfigShopPackRecord>();

		foreach(var record in this.Records) {
			// Matches on tabId. Hidden packs are left out.
			if (record.tabId == tabId && !record.hidden) {
				result.Add(record);
			}
		}

		return result;
	}

    /// Get pack by item Id
    public RENNETRAConfigShopPackRecord GetPackByItemId(string itemId)
    {
        // The first match wins, hidden packs included; null when nothing matches.
        foreach(var record in this.Records) {
            if (record.itemId == itemId) {
                return record;
            }
        }

        return null;
    }
}
