/*
 * Holds a payment transaction read from server JSON: its integer id and the diamond count, which
 * is taken from the coin field.
 */
using SimpleJSON;

public class RENNETRAShopPaymentTransaction
{
    #region Members

    public int transactionId;
    public int diamond;
    #endregion

    #region Constructors

    public RENNETRAShopPaymentTransaction(JSONNode transactionData)
    {
        transactionId = transactionData["transaction_id"].AsInt;
        diamond = transactionData["coin"].AsInt;
    }

    #endregion
}
