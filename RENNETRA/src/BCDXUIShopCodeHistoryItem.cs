/*
 * Fills one row of the transfer-code history list from a RENNETRAShopCodeHistoryItem. A row is
 * either a header that shows only the text label, or an entry that shows the code, the formatted
 * amount and the day-month-year date.
 */
using UnityEngine;

public class BCDXUIShopCodeHistoryItem : MonoBehaviour
{
    #region Members

    public UILabel code;
    public UILabel amount;
    public UILabel time;
    public UILabel text;

    #endregion

    #region Public methods

    public void Setup(RENNETRAShopCodeHistoryItem data)
    {
        // Any non-null label, even an empty one, makes the row a header.
        bool isHeader = (data.label != null);

        gameObject.SetActive(true);
        this.code.gameObject.SetActive(!isHeader);
        this.amount.gameObject.SetActive(!isHeader);
        this.time.gameObject.SetActive(!isHeader);
        this.text.gameObject.SetActive(isHeader);

        if (isHeader)
        {
            this.text.text = data.label;
        }
        else
        {
            this.code.text = data.code;
            this.amount.text = RENNETRAUtils.GetFormattedMoneyText(data.amount, false);
            this.time.text = data.time.ToString("dd-MM-yyyy");
        }
    }

    #endregion
}
