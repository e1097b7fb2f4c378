/*
 * Holds one purchase history entry parsed from a server JSON record, read differently per history
 * type, and sorts entries newest first. Card records keep serial, code, amount, expiry and
 * provider inside a nested card object. The other type reads phone number, transaction id, cash
 * and status from the top level.
 */
using System;
using System.Text;
using SimpleJSON;
using System.Globalization;

public class RENNETRAShopHistoryItem : IComparable<RENNETRAShopHistoryItem>
{
    #region Members

    public RENNETRAShopHistoryType type;
    public string serial;
    public string code;
    public int amount;
    public string expires;
    public RENNETRAShopCType cardType;
    public string transactionId;
    public string phoneNumber;
    public DateTime time;

    #endregion

    #region Constructors

    public RENNETRAShopHistoryItem(JSONNode data, RENNETRAShopHistoryType type)
    {
        this.type = type;
        
        if (type == RENNETRAShopHistoryType.Card)
        {
            JSONNode cardData = data["card"];
            serial = cardData["serial"];
            code = cardData["code"];
            amount = cardData["amount"].AsInt;
            expires = cardData["expires"];
            cardType = (RENNETRAShopCType)cardData["provider"].AsInt;
            time = DateTime.ParseExact((string)data["time"], "dd-MM-yyyy HH:mm:ss",
                    CultureInfo.InvariantCulture);
        }
        else
        {
            phoneNumber = data["phone_number"];
            phoneNumber = RENNETRAUtils.FormatPhoneNumber(phoneNumber);
            transactionId = data["transaction_id"];
            // Status 1 and status 3 replace the transaction id with localized pending and failed
            // text, so the row shows a state instead of an id; any other status keeps the server
            // id.
            int status = data["status"].AsInt;
            if (status == 1)
                transactionId = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_TRANSACTION_PENDING);
            else if (status == 3)
                transactionId = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_TRANSACTION_FALIED);
            amount = data["cash"].AsInt;
            // Both branches parse the top-level time with the same exact pattern; a time in any
            // other form makes ParseExact throw.
            time = DateTime.ParseExact((string)data["time"], "dd-MM-yyyy HH:mm:ss",
                    CultureInfo.InvariantCulture);
        }
    }
    
    #endregion

    #region IComparable<RENNETRAShopHistoryItem> implementation

    public int CompareTo(RENNETRAShopHistoryItem other)
    {
        return -time.CompareTo(other.time);
    }

    #endregion
}
