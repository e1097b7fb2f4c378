/*
 * Shows the card top-up form, where the user picks a card provider and enters the card's serial
 * and code, both kept upper case as typed. OK posts them to the card or gold top-up endpoint,
 * depending on the pack's tab, behind the shop's waiting overlay. A Paid status leads to a second
 * close request with the returned transaction id, and only after that succeeds does
 * CompleteTransaction report the coins, bonus and any referral reward. Each failure path ends in
 * CompleteTransaction or a dialog after the overlay is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using RENNETRA;
using RENNETRA.Services.Facebooks;

public class BCDXUIShopCardPayment : MonoBehaviour 
{
	public UIInput serialInput;
	public UIInput codeInput;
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
	/// Clears both inputs and resets the provider to Mb; ResetSelection sets None first so
	/// SetSelection does not return early. The upper-casing handlers are attached to the inputs'
	/// onChange lists here.
	/// </summary>
	public void Setup(BCDXUIShop _shopController, RENNETRAConfigShopPackRecord _pack) 
	{
		shopController = _shopController;
		pack = _pack;
		gameObject.SetActive (true);
		serialInput.value = string.Empty;
		codeInput.value = string.Empty;
		ResetSelection ();
		SetSelection (RENNETRAShopCType.Mb);
		EventDelegate.Add(serialInput.onChange, OnSerialInputValueChange);
		EventDelegate.Add(codeInput.onChange, OnCodeInputValueChange);
        lgMb.spriteName = "lg_mb";
        lgVt.spriteName = "lg_vt";
        lgVn.spriteName = "lg_vn";
    }

	private void OnSerialInputValueChange()
	{
		serialInput.value = serialInput.value.ToUpper ();
	}

	private void OnCodeInputValueChange()
	{
		codeInput.value = codeInput.value.ToUpper ();
	}

	#region UI Event
	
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
            TopupByCard(pack, this.serialInput.value, this.codeInput.value, currentCardType);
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

	/// <summary>
	/// The restore panel is flagged before the request is sent, so it reloads its paid list even
	/// when the top-up fails.
	/// </summary>
	private void TopupByCard(RENNETRAConfigShopPackRecord pack, string serial, string code, RENNETRAShopCType cardType)
	{
		shopController.NotifyNewTransaction();
		shopController.EnableWaiting(true);
		Dictionary<string, object> requestData = new Dictionary<string, object>() 
		{
			{ "provider", (int)cardType },
			{ "code", code },
			{ "serial", serial }
		};

		// Non-production builds add a sandbox flag to the request.
		if (!SingletonMono<RENNETRASystem>.instance.IsProductionBuild)
		{
			requestData["sandbox"] = true;
		}

		Debug.Log ("[CardPayment] serial: " + requestData["serial"]);
		Debug.Log ("[CardPayment] provider: " + requestData["provider"]);

		string apiUrl = "/api/top-up-by-card/";
		// Packs under the BuyGold tab use the gold top-up endpoint; every other pack uses the
		// standard one.
		if (pack.tabId == (int)RENNETRAShopTabType.BuyGold)
		{
			apiUrl = "/api/top-up-gold-by-card/";
		}
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded (
			HttpMethod.POST, apiUrl,
			requestData, 
			(errorCode, data) =>
			{
				if (errorCode != BCDXAPIServerErrorCodes.SUCCESS) 
				{
					CompleteTransaction(errorCode, data);
				} 
				else 
				{
					this.shopController.EnableWaiting (false);
					// The status comes from the response body; a status other than Fail or Paid
					// gets no dialog, only the cleared overlay.
					RENNETRAShopPaymentStatus status = (RENNETRAShopPaymentStatus)data["status"].AsInt;
					if (status == RENNETRAShopPaymentStatus.Fail) 
					{	
						this.shopController.EnableWaiting (false);
						BCDXGUIMessageDialog.Show((data1) => 
						{ 
							return true; 
						}, ManualSingletonMono<RENNETRALocalization>.instance.GetString(1041), string.Empty, RENNETRAMessageBoxButtons.OK);
					} 
					else if (status == RENNETRAShopPaymentStatus.Paid) 
					{
						TopupClose (data);
					}
				}
			}
		);
	}
	
	/// <summary>
	/// The Facebook purchase event is logged with the cash amount in VND before the close request
	/// is sent, so it is recorded even if closing fails. On success the original top-up response,
	/// not the close response, goes to CompleteTransaction.
	/// </summary>
	private void TopupClose(JSONNode transaction)
	{
		int coin = transaction ["coin"].AsInt;
		int transactionId = transaction ["transaction_id"].AsInt;
		int price = transaction ["cash"].AsInt;
		FacebookServices.AppEvents.LogPurchase(price, currency: "VND");
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(
			HttpMethod.POST, "/api/top-up-close/",
			new Dictionary<string, object> () 
			{
				{ "transaction_id", transactionId }
			}, 
			(errorCode, data) =>
			{
				if (errorCode != BCDXAPIServerErrorCodes.SUCCESS)
				{
					// Close failures are reported as HTTP_ERROR with no data; CompleteTransaction
					// returns before reading data in that case.
					CompleteTransaction(BCDXAPIServerErrorCodes.HTTP_ERROR, null);
				}
				else 
				{
					CompleteTransaction(BCDXAPIServerErrorCodes.SUCCESS, transaction);
				}
			}
		);
	}

	/// <summary>
	/// Clears the overlay first. On success the message is built from the coin count, or for
	/// BuyGold packs from the gold bonus and coins in that order, e.g. bonus 500 and coin 1000 fill
	/// the first and second slots.
	/// </summary>
	private void CompleteTransaction(BCDXAPIServerErrorCodes errorCode, JSONNode data)
	{
		shopController.EnableWaiting (false);
		if (errorCode != BCDXAPIServerErrorCodes.SUCCESS) 
		{
			BCDXGUIMessageDialog.Show((data1) => 
			{ 
				return true; 
			}, errorCode.ToLocalizedString(), string.Empty, RENNETRAMessageBoxButtons.OK);
			return;
		}
		int coin = data["coin"].AsInt;
		int goldBonus = data["bonus"].AsInt;
        int referralReward = data["referral_reward"].AsInt;
        RENNETRAUtils.RequestRefreshProfile ();
        string message = string.Format (ManualSingletonMono<RENNETRALocalization>.instance.GetString (1039), coin);
		if (pack.tabId == (int)RENNETRAShopTabType.BuyGold)
		{
			message = string.Format (ManualSingletonMono<RENNETRALocalization>.instance.GetString (1161), goldBonus, coin);
		}

		BCDXGUIMessageDialog.Show((data1) =>
            {
                // A referral reward above 0 gets its own dialog, queued through WaitToDoAction
                // with 0.1 from inside the first dialog's callback.
                if (referralReward > 0)
                {
                    string message2 = string.Format(ManualSingletonMono<RENNETRALocalization>.instance.GetString(1138), referralReward);
                    this.WaitToDoAction(0.1f, () =>
                    {
                        BCDXGUIMessageDialog.Show((data2) =>
                        {
                            return true;
                        }, message2, string.Empty, RENNETRAMessageBoxButtons.OK);
                    });
                }
				return true; 
			}, message, string.Empty, RENNETRAMessageBoxButtons.OK);
	}
}
