/*
 * Shows the cash-out form for a pack, where the user picks one of three card providers and
 * confirms. Setup stores the shop controller and pack and selects the first provider. OK posts the
 * pack and provider to the cash-out endpoint behind the shop's waiting overlay. The response then
 * either shows an error dialog, or refreshes the profile and switches the shop to the History tab
 * once the success dialog is dismissed.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNETRA;

public class BCDXUIShopCardExchange : MonoBehaviour 
{
	public UISprite mb;
	public UISprite vt;
	public UISprite vn;
    public UISprite lgMb;
    public UISprite lgVt;
    public UISprite lgVn;

	private RENNETRAConfigShopPackRecord pack;
	private RENNETRAShopCType currentCardType;

	private BCDXUIShop shopController;

    /// <summary>
    /// ResetSelection sets the type to None first, so SetSelection(Mb) does not return early when
    /// the form was last left on Mb; every button ends unselected except Mb.
    /// </summary>
    public void Setup(BCDXUIShop _shopController, RENNETRAConfigShopPackRecord _pack) 
	{
		shopController = _shopController;
		pack = _pack;
		gameObject.SetActive (true);
		ResetSelection ();
		SetSelection (RENNETRAShopCType.Mb);
        lgMb.spriteName = "lg_mb";
        lgVt.spriteName = "lg_vt";
        lgVn.spriteName = "lg_vn";
    }
	
	#region UI Event
	
	/// <summary>
	/// With no pack every click, Back included, is ignored.
	/// </summary>
	void OnClick() 
	{
		if (pack == null) 
		{
			return;
		}
		
		GameObject sender = UICamera.selectedObject;
		switch (sender.name) 
		{
		case "Back":
			shopController.SwitchContent (RENNETRAShopContentType.ItemList);
			break;
		case "OK":
			ExchangeCard(pack, currentCardType);
			break;
		case "Mb":
			SetSelection (RENNETRAShopCType.Mb);
			break;
		case "Vn":
			SetSelection (RENNETRAShopCType.Vn);
			break;
		case "Vt":
			SetSelection (RENNETRAShopCType.Vt);
			break;
		}
	}
	
	private void ResetSelection()
	{
		ToggleSelection (RENNETRAShopCType.Mb, false);
		ToggleSelection (RENNETRAShopCType.Vt, false);
		ToggleSelection (RENNETRAShopCType.Vn, false);
		currentCardType = RENNETRAShopCType.None;
	}
	
	/// <summary>
	/// Deselects the previous provider before selecting the new one; clicking the current provider
	/// again does nothing.
	/// </summary>
	private void SetSelection(RENNETRAShopCType cardType)
	{
		if (currentCardType == cardType) 
		{
			return;
		}
		
		ToggleSelection (currentCardType, false);
		ToggleSelection (cardType, true);
		currentCardType = cardType;
	}
	
	/// <summary>
	/// None matches no case, so it leaves every sprite untouched, which lets SetSelection deselect
	/// None without effect.
	/// </summary>
	private void ToggleSelection(RENNETRAShopCType cardType, bool enable)
	{
		UISprite spriteSelection = null;
		switch (cardType) 
		{
		case RENNETRAShopCType.Mb:
			spriteSelection = mb;
			break;
		case RENNETRAShopCType.Vn:
			spriteSelection = vn;
			break;
		case RENNETRAShopCType.Vt:
			spriteSelection = vt;
			break;
		}
		
		if (spriteSelection != null) 
		{
			if (enable)
			{
				spriteSelection.spriteName = "card_btn_selected";
			}
			else 
			{
				spriteSelection.spriteName = "card_btn_normal";
			}
			spriteSelection.MakePixelPerfect();
		}
	}
	#endregion

	private void ExchangeCard(RENNETRAConfigShopPackRecord pack, RENNETRAShopCType cardType)
	{
        shopController.EnableWaiting(true);
		// The provider is sent as the enum's integer value, so the order of RENNETRAShopCType must
		// match the server's provider ids.
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(
			HttpMethod.POST, "/api/cash-out/",
			new Dictionary<string, object> () 
			{
				{ "provider", (int)cardType },
				{ "exchange_item", pack.itemId },
				{ "device_info", SystemHelper.GetDeviceInfo() }
			}, 
			(errorCode, data) => 
			{
				if (errorCode != BCDXAPIServerErrorCodes.SUCCESS)
				{
                    Debug.Log("Cash-out error code: " + errorCode);
					shopController.EnableWaiting(false);
                    // A non-empty server message is shown as is. Otherwise the localized text for
                    // the error code is used, filled with the card name and pack cash value when
                    // the card stock is empty, or with the formatted exchange limit when the limit
                    // is reached.
                    string message = data["message"];
                    if (string.IsNullOrEmpty(message))
                    {
                        message = errorCode.ToLocalizedString();
                        if (errorCode == BCDXAPIServerErrorCodes.CASH_OUT_CARD_REPOSITORY_EMPTY)
                        {
                            message = string.Format(message, cardType.GetCardName(), pack.cashValue);
                        }
                        else if (errorCode == BCDXAPIServerErrorCodes.CASH_OUT_REACH_LIMIT)
                        {
                            message = string.Format(message, RENNETRAUtils.GetFormattedMoneyText(data["exchange_limit"].AsInt));
                        }
                    }

					BCDXGUIMessageDialog.Show((result) => 
					{ 
						return true; 
					}, message, string.Empty, RENNETRAMessageBoxButtons.OK);
				} 
				else
				{
					shopController.EnableWaiting(false);
					RENNETRAUtils.RequestRefreshProfile();
					// The switch to History runs only when the success dialog is dismissed.
					BCDXGUIMessageDialog.Show((result) => 
					{ 
						shopController.SwitchToTab(RENNETRAShopTabType.History);
						return true; 
					}, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.EXCHANGE_CARD_SUCCESS), string.Empty, RENNETRAMessageBoxButtons.OK);
				}
			}
		);
	}
}
