/*
 * Holds one transfer-code history entry and orders entries for display. An entry is built either
 * as a header carrying only a label, or from a server JSON record. CompareTo puts READY codes
 * ahead of the others and otherwise sorts newest first.
 */
using System;
using System.Globalization;
using SimpleJSON;

public class RENNETRAShopCodeHistoryItem : IComparable<RENNETRAShopCodeHistoryItem>
{
    #region Members

    public string code;
    public int amount;
    public string date;
    public int status;
    public string label;
    public DateTime time;

    #endregion

    #region Constructors

    public RENNETRAShopCodeHistoryItem(string label)
    {
        this.label = label;
    }

    public RENNETRAShopCodeHistoryItem(JSONNode data)
    {
        code = data["code"];
        amount = data["amount"].AsInt;
        date = data["create_time"];
        status = data["status"].AsInt;
        label = null;

        // A create_time in any other form makes ParseExact throw, and the entry is not built.
        time = DateTime.ParseExact(date, "dd-MM-yyyy HH:mm:ss",
                System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion

    #region IComparable<RENNETRAShopCodeHistoryItem> implementation

    public int CompareTo(RENNETRAShopCodeHistoryItem other)
    {
        if (status != other.status)
        {
            if (status == RENNETRAShopTransferCodeStatus.READY)
                return -1;
            else if (other.status == RENNETRAShopTransferCodeStatus.READY)
                return 1;
        }
        // Status only decides when exactly one side is READY; otherwise the negated time
        // comparison puts later entries first.
        return -time.CompareTo(other.time);
    }

    #endregion
}
