/// <summary>
/// Extension methods that map shop enum values to strings and categories. A card type maps to a
/// code, a display name and an icon name, and a tab type maps to a shop type or the IsLCPM flag.
/// Each switch covers only its listed values and falls back to a default for the rest.
/// </summary>
public static class RENNETRAShopExt {
    /// <summary>
    /// For example, RENNETRAShopCType.Vt gives "VTT", while a value outside the three cases reaches
    /// the string.Empty return.
    /// </summary>
    public static string GetCardTypeCode(this RENNETRAShopCType cardType) {
        switch (cardType) {
            case RENNETRAShopCType.Mb: return "VMS";
            case RENNETRAShopCType.Vn: return "VNP";
            case RENNETRAShopCType.Vt: return "VTT";
        }
        return string.Empty;
    }

    public static string GetCardName(this RENNETRAShopCType cardType) {
        switch (cardType) {
            case RENNETRAShopCType.Mb: return "Mobi";
            case RENNETRAShopCType.Vn: return "Vina";
            case RENNETRAShopCType.Vt: return "Viettel";
        }
        return string.Empty;
    }

    public static string GetIconName(this RENNETRAShopCType cardType) {
        switch (cardType) {
            case RENNETRAShopCType.Mb: return "cl_mb";
            case RENNETRAShopCType.Vn: return "cl_vn";
            case RENNETRAShopCType.Vt: return "cl_vt";
        }
        return string.Empty;
    }

    /// <summary>
    /// Tabs are grouped by fall-through cases into CashOut, Transfer and Gold. Every other tab,
    /// such as GooglePlay or AppleStore, ends at the Diamond return.
    /// </summary>
    public static RENNETRAShopType GetShopType(this RENNETRAShopTabType tabType) {
        switch (tabType) {
            case RENNETRAShopTabType.CardExchange:
            case RENNETRAShopTabType.History:
            case RENNETRAShopTabType.MomoExchange:
                return RENNETRAShopType.CashOut;
            case RENNETRAShopTabType.DiamondToCode:
            case RENNETRAShopTabType.CodeToDiamond:
            case RENNETRAShopTabType.CodeHistory:
                return RENNETRAShopType.Transfer;
            case RENNETRAShopTabType.BuyGold:
            case RENNETRAShopTabType.GoldAppleStore:
            case RENNETRAShopTabType.GoldGooglePlay:
                return RENNETRAShopType.Gold;
        }

        return RENNETRAShopType.Diamond;
    }

    /// <summary>
    /// Returns false only for the listed store tabs. Every other tab, including unknown values,
    /// gives true.
    /// </summary>
    public static bool IsLCPM(this RENNETRAShopTabType tabType) {
        switch (tabType) {
            case RENNETRAShopTabType.GooglePlay:
            case RENNETRAShopTabType.AppleStore:
            case RENNETRAShopTabType.WindowsStore:
            case RENNETRAShopTabType.GoldAppleStore:
            case RENNETRAShopTabType.GoldGooglePlay:
                return false;
        }
        return true;
    }
}
