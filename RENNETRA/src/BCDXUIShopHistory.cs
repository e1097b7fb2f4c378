using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cash-out history tab: the player's phone cards and MoMo cash-outs, newest first.
/// </summary>
public class BCDXUIShopHistory : MonoBehaviour
{
	/// <summary>
	/// The hidden row that the rows are cloned from.
	/// </summary>
	public BCDXUIShopHistoryItem item;

	private readonly List<BCDXUIShopHistoryItem> rows = new List<BCDXUIShopHistoryItem>();

	public void Setup(BCDXUIShop shop)
	{
		gameObject.SetActive(true);
		BCDXUIShopPackList.ClearRows(item, rows);
		shop.EnableLocalWaiting(true);
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/cash-out-history/", null, (code, data) =>
		{
			shop.EnableLocalWaiting(false);
			if (code != BCDXAPIServerErrorCodes.SUCCESS)
			{
				BCDXGUIMessageDialog.Show(r => true, code.ToLocalizedString());
				return;
			}
			List<RENNETRAShopHistoryItem> items = new List<RENNETRAShopHistoryItem>();
			foreach (SimpleJSON.JSONNode row in data.AsArray)
			{
				items.Add(new RENNETRAShopHistoryItem(row, row.HasKey("card") ? RENNETRAShopHistoryType.Card : RENNETRAShopHistoryType.Momo));
			}
			items.Sort();
			BCDXUIShopPackList.ClearRows(item, rows);
			foreach (RENNETRAShopHistoryItem historyItem in items)
			{
				BCDXUIShopPackList.AddRow(item, rows, "Item").Setup(historyItem);
			}
		});
	}
}
