using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The transfer-code history tab: the player's codes, unused ones first under the "Code" header,
/// then the used and locked ones under "Used codes", newest first in each.
/// </summary>
public class BCDXUIShopCodeHistory : MonoBehaviour
{
	/// <summary>
	/// The hidden row that the rows and headers are cloned from.
	/// </summary>
	public BCDXUIShopCodeHistoryItem item;

	private readonly List<BCDXUIShopCodeHistoryItem> rows = new List<BCDXUIShopCodeHistoryItem>();

	public void Setup(BCDXUIShop shop)
	{
		gameObject.SetActive(true);
		BCDXUIShopPackList.ClearRows(item, rows);
		shop.EnableLocalWaiting(true);
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/transfer-code-history/", null, (code, data) =>
		{
			shop.EnableLocalWaiting(false);
			if (code != BCDXAPIServerErrorCodes.SUCCESS)
			{
				BCDXGUIMessageDialog.Show(r => true, code.ToLocalizedString());
				return;
			}
			List<RENNETRAShopCodeHistoryItem> items = new List<RENNETRAShopCodeHistoryItem>();
			foreach (SimpleJSON.JSONNode row in data.AsArray)
			{
				items.Add(new RENNETRAShopCodeHistoryItem(row));
			}
			items.Sort();
			BCDXUIShopPackList.ClearRows(item, rows);
			string header = null;
			foreach (RENNETRAShopCodeHistoryItem codeItem in items)
			{
				string itemHeader = ManualSingletonMono<RENNETRALocalization>.instance.GetString(codeItem.status == RENNETRAShopTransferCodeStatus.READY
					? RENNETRAStringConst.TRANSFER_CODE_HISTORY_CODE_LABEL : RENNETRAStringConst.TRANSFER_CODE_HISTORY_CODE_USED_LABEL);
				if (itemHeader != header)
				{
					header = itemHeader;
					BCDXUIShopPackList.AddRow(item, rows, "Item").Setup(new RENNETRAShopCodeHistoryItem(header));
				}
				BCDXUIShopPackList.AddRow(item, rows, "Item").Setup(codeItem);
			}
		});
	}
}
