using System.Collections.Generic;
using UnityEngine;
using RENNETRA.Payment;

/// <summary>
/// The packs of a shop tab, one row each. A click on a row buys the pack: through the store on the
/// store tabs, on the card form on the card tabs, on the cash-out forms, or as a transfer code made
/// from diamonds.
/// </summary>
public class BCDXUIShopPackList : MonoBehaviour
{
	/// <summary>
	/// The hidden row that the rows are cloned from, with "@Value", "@Bonus", "@Price" labels and a
	/// "@Ribbon" sprite.
	/// </summary>
	public Transform item;

	private readonly List<Transform> rows = new List<Transform>();
	private List<RENNETRAConfigShopPackRecord> packs;
	private RENNETRAShopTabType tab;
	private BCDXUIShop shop;

	public void Setup(BCDXUIShop shop, RENNETRAShopTabType tab)
	{
		this.shop = shop;
		this.tab = tab;
		gameObject.SetActive(true);
		packs = RENNETRAShop.configPack.GetPacksByPaymentMethod((int)tab);
		ClearRows(item, rows);
		foreach (RENNETRAConfigShopPackRecord pack in packs)
		{
			Transform row = AddRow(item, rows, "Pack");
			row.Find("@Value").GetComponent<UILabel>().text = RENNETRAUtils.GetFormattedMoneyText(pack.baseValue);
			row.Find("@Bonus").GetComponent<UILabel>().text = pack.bonusValue > 0 ? "+" + RENNETRAUtils.GetFormattedMoneyText(pack.bonusValue) : string.Empty;
			row.Find("@Price").GetComponent<UILabel>().text = pack.cashValue > 0f ? RENNETRAUtils.GetFormattedMoneyTextF(pack.cashValue, true, pack.currency) : string.Empty;
			row.Find("@Ribbon").gameObject.SetActive(!string.IsNullOrEmpty(pack.ribbon));
			row.Find("@Ribbon").GetComponent<UISprite>().spriteName = pack.ribbon;
		}
	}

	/// <summary>
	/// Hides the template and drops the rows made from it.
	/// </summary>
	public static void ClearRows<T>(T template, List<T> rows) where T : Component
	{
		template.gameObject.SetActive(false);
		foreach (T row in rows)
		{
			row.gameObject.SetActive(false);
			Destroy(row.gameObject);
		}
		rows.Clear();
	}

	/// <summary>
	/// A new row cloned from the template beside it, named prefix + its index.
	/// </summary>
	public static T AddRow<T>(T template, List<T> rows, string prefix) where T : Component
	{
		T row = Instantiate(template, template.transform.parent);
		row.gameObject.name = prefix + rows.Count;
		row.gameObject.SetActive(true);
		rows.Add(row);
		return row;
	}

	void OnClick()
	{
		for (Transform t = UICamera.selectedObject.transform; t != null; t = t.parent)
		{
			int index = rows.IndexOf(t);
			if (index >= 0)
			{
				Buy(packs[index]);
				return;
			}
		}
	}

	private void Buy(RENNETRAConfigShopPackRecord pack)
	{
		switch (tab)
		{
			case RENNETRAShopTabType.Card:
			case RENNETRAShopTabType.BuyGold:
				shop.SwitchContent(RENNETRAShopContentType.CardPayment, pack);
				break;
			case RENNETRAShopTabType.CardExchange:
				shop.SwitchContent(RENNETRAShopContentType.CardExchange, pack);
				break;
			case RENNETRAShopTabType.MomoExchange:
				shop.SwitchContent(RENNETRAShopContentType.MomoExchange, pack);
				break;
			case RENNETRAShopTabType.DiamondToCode:
				BCDXGUIMessageDialog.Show(result =>
				{
					if (result == RENNETRADialogResult.Yes)
					{
						CreateTransferCode(pack);
					}
					return true;
				}, GetString(RENNETRAStringConst.TRANSFER_DIAMOND_TO_CODE_CONFIRM), string.Empty, RENNETRAMessageBoxButtons.YesNo);
				break;
			default:
				BuyInStore(pack);
				break;
		}
	}

	/// <summary>
	/// A store purchase; nothing is granted here: the payment verifies it on the server and refreshes
	/// the profile. A cancel by the player is not reported.
	/// </summary>
	private void BuyInStore(RENNETRAConfigShopPackRecord pack)
	{
		shop.EnableWaiting(true);
		Singleton<BCDXIAPPayment>.instance.BuyItem(pack.itemId).Then(result =>
		{
			shop.EnableWaiting(false);
			string message = result.Gold > 0 ? string.Format(GetString(RENNETRAStringConst.PAYMENT_GOLD_SUCCESS), result.Gold, result.Diamonds)
				: string.Format(GetString(RENNETRAStringConst.PAYMENT_SUCCESS), result.Diamonds);
			BCDXGUIMessageDialog.Show(r =>
			{
				if (result.ReferralReward > 0)
				{
					this.WaitToDoAction(0.1f, () => BCDXGUIMessageDialog.Show(r2 => true, string.Format(GetString(RENNETRAStringConst.REFERRAL_REWARD_HINT), result.ReferralReward)));
				}
				return true;
			}, message);
		}, ex =>
		{
			shop.EnableWaiting(false);
			RENNETRAServiceException error = ex as RENNETRAServiceException;
			if (error == null || error.ErrorCode != BCDXAPIServerErrorCodes.TOP_UP_IAP_USER_CANCEL)
			{
				BCDXGUIMessageDialog.Show(r => true, ex.Message);
			}
		});
	}

	private void CreateTransferCode(RENNETRAConfigShopPackRecord pack)
	{
		shop.EnableWaiting(true);
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/create-transfer-code/",
			new Dictionary<string, object> { { "exchange_item", pack.itemId } }, (code, data) =>
			{
				shop.EnableWaiting(false);
				if (code != BCDXAPIServerErrorCodes.SUCCESS)
				{
					BCDXGUIMessageDialog.Show(r => true, code.ToLocalizedString());
					return;
				}
				RENNETRAUtils.RequestRefreshProfile();
				BCDXGUIMessageDialog.Show(r =>
				{
					shop.SwitchToTab(RENNETRAShopTabType.CodeHistory);
					return true;
				}, GetString(RENNETRAStringConst.TRANSFER_DIAMOND_TO_CODE_SUCCESS));
			});
	}

	private static string GetString(int id)
	{
		return ManualSingletonMono<RENNETRALocalization>.instance.GetString(id);
	}
}
