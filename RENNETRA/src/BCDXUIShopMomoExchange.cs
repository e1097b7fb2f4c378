/*
 * Confirms a Momo cash-out of a shop pack: the player checks a phone number and the server is
 * asked to pay the pack out to it. Setup stores the controller and pack, shows the pack's cash
 * value in the confirmation text and fills the input from the saved user phone number. Every edit
 * then writes straight back to user data. On OK the data is saved and validated, and ExchangeMomo
 * posts the request under the controller's waiting overlay. Both reply paths refresh the profile
 * and, once the dialog closes, switch the shop to its History tab.
 */
using UnityEngine;
using SimpleJSON;

public class BCDXUIShopMomoExchange : MonoBehaviour
{
    #region Members

    public UIInput editPhoneNumber;
    public UILabel phoneNumber;
    public UILabel confirmLabel;

    private RENNETRAConfigShopPackRecord pack;
    private RENNETRAShopCType currentCardType;
    private BCDXUIShop shopController;

    #endregion

    #region Public methods

    public void Setup(BCDXUIShop shopController, RENNETRAConfigShopPackRecord pack)
    {
        this.shopController = shopController;
        this.pack = pack;
        gameObject.SetActive(true);
        confirmLabel.text = string.Format(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_CONFIRM), RENNETRAUtils.GetFormattedMoneyTextF(pack.cashValue));

        editPhoneNumber.defaultText = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_PHONE_DEAFAULT_TEXT);
        editPhoneNumber.value = SingletonMono<RENNETRAUserData>.instance.PhoneNumber;
        EventDelegate.Add(editPhoneNumber.onChange, this.OnChange);
    }

    #endregion

    #region Private methods

    private void OnChange()
    {
        SingletonMono<RENNETRAUserData>.instance.PhoneNumber = editPhoneNumber.value;
    }

    private void OnClick()
    {
        // Without a pack from Setup there is nothing to exchange, so every button, Back included,
        // is ignored.
        if (pack == null)
            return;

        GameObject go = UICamera.selectedObject;
        switch (go.name)
        {
            case "BtnOK":
                // Saves the number typed so far before it is validated and sent.
                SingletonMono<RENNETRAUserData>.instance.ForceSave();
                if (!RENNETRAUtils.ValidatePhoneNumber(SingletonMono<RENNETRAUserData>.instance.PhoneNumber))
                {
                    BCDXGUIMessageDialog.Show((result) =>
                    {
                        // Closing the warning puts focus back into the phone field for correction.
                        editPhoneNumber.isSelected = true;
                        return true;
                    }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_VALIDATING), string.Empty, RENNETRAMessageBoxButtons.OK);
                }
                else
                {
                    ExchangeMomo(pack);
                }
                break;
            case "BtnBack":
                // Back returns to the item list without sending anything.
                shopController.SwitchContent(RENNETRAShopContentType.ItemList);
                break;
        }
    }

    private void ExchangeMomo(RENNETRAConfigShopPackRecord pack)
    {
        shopController.EnableWaiting(true);

        SingletonMono<BCDXHTTPClient>.instance
            .SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/cash-out-momo/",
                new System.Collections.Generic.Dictionary<string, object>
                {
                    { "phone_number", SingletonMono<RENNETRAUserData>.instance.PhoneNumber },
                    { "exchange_item", pack.itemId },
                    { "device_info", SystemHelper.GetDeviceInfo()}
                }, (BCDXAPIServerErrorCodes code, JSONNode data) =>
                {
                    if (code != BCDXAPIServerErrorCodes.OK)
                    {
                        Debug.Log("Cash-out error code: " + code);
                        shopController.EnableWaiting(false);
                        RENNETRAUtils.RequestRefreshProfile();

                        // A server-supplied message wins; only when it is missing or empty is the
                        // error code mapped to localized text.
                        string errorMessage = data["message"];
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = BCDXAPIServerHelpers.ToLocalizedString(code);
                            // For the limit error the localized text is a format string, filled
                            // with the formatted exchange_limit from the reply.
                            if (code == BCDXAPIServerErrorCodes.CASH_OUT_REACH_LIMIT)   errorMessage = string.Format(errorMessage, RENNETRAUtils.GetFormattedMoneyText(data["exchange_limit"].AsInt));
                        }
                        BCDXGUIMessageDialog.Show((result) =>
                        {
                            shopController.SwitchToTab(RENNETRAShopTabType.History);
                            return true;
                        }, errorMessage, string.Empty, RENNETRAMessageBoxButtons.OK);
                    }
                    else
                    {
                        shopController.EnableWaiting(false);
                        RENNETRAUtils.RequestRefreshProfile();
                        BCDXGUIMessageDialog.Show((result) =>
                        {
                            shopController.SwitchToTab(RENNETRAShopTabType.History);
                            return true;
                        }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_SEND_FEEDBACK), string.Empty, RENNETRAMessageBoxButtons.OK);
                    }
                });

    }

    #endregion
}
