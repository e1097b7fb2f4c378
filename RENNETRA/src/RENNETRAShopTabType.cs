/*
 * Shop tab ids with explicit values listed out of order; None is -1 and the others cover 1 to 14
 * with no gaps or repeats.
 */
using UnityEngine;

/// <summary>
/// Kiểu tab của cửa hàng.
/// </summary>
public enum RENNETRAShopTabType
{
    None = -1,
    AppleStore = 4,
    GooglePlay = 3, 
    WindowsStore = 5,
    SMS = 1,
    Card = 2,
    History = 7,
    CardExchange = 6,
    CodeHistory = 11,
    MomoExchange = 8,
    DiamondToCode = 9,
    CodeToDiamond = 10,
    BuyGold = 12,
    GoldAppleStore = 13,
    GoldGooglePlay = 14,
}
