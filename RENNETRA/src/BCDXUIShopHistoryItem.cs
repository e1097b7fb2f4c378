/*
 * Fills one row of the purchase history list from a RENNETRAShopHistoryItem, choosing the layout
 * by its type. Card rows label the two text slots as serial and code and show the provider icon.
 * Momo rows reuse the same slots for transaction id and phone number, hide the icon and use a
 * different background. Any other type only activates the row.
 */
using UnityEngine;

public class BCDXUIShopHistoryItem : MonoBehaviour
{
    #region Members

    public UILabel serial;
    public UILabel code;
    public UILabel amount;
    public UILabel time;
    public UISprite provider;

    public UILabel serialLabel;
    public UILabel codeLabel;

    public UISprite bg;
    #endregion

    #region Public methods

    public void Setup(RENNETRAShopHistoryItem data)
    {
        gameObject.SetActive(true);

        if (data.type == RENNETRAShopHistoryType.Card)
        {
            serialLabel.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CARD_SERIAL);
            codeLabel.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CARD_CODE);
            this.serial.text = data.serial;
            this.code.text = data.code;
            // Both branches format the amount the same way and print only the day of the
            // transaction, not its time.
            this.amount.text = RENNETRAUtils.GetFormattedMoneyText(data.amount, true);
            this.time.text = data.time.ToString("dd-MM-yyyy");
            this.provider.gameObject.SetActive(true);
            this.provider.spriteName = RENNETRAShopExt.GetIconName(data.cardType);
            this.bg.spriteName = "cardBG";
        }
        else if (data.type == RENNETRAShopHistoryType.Momo)
        {
            serialLabel.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.TRANSACTION_ID_LABEL);
            codeLabel.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.PHONE_NUMBER_LABEL);
            this.serial.text = data.transactionId;
            this.code.text = data.phoneNumber;
            this.amount.text = RENNETRAUtils.GetFormattedMoneyText(data.amount, true);
            this.time.text = data.time.ToString("dd-MM-yyyy");
            // Hidden explicitly because only the card branch turns the provider icon on.
            this.provider.gameObject.SetActive(false);
            this.bg.spriteName = "moneyBG";
        }
    }

    #endregion
}
