/*
 * Lets the player enter a transfer code and redeem it for diamonds through the server. Setup
 * stores the shop controller and hooks input changes, which keep the text upper case. The OK click
 * posts the code and holds the controller's local waiting state until the reply comes back. It
 * then shows either the localized error or a success message with the credited amount.
 */
using UnityEngine;
using SimpleJSON;

public class BCDXUIShopCodeToDiamond : MonoBehaviour
{
    #region Members

    private BCDXUIShop shopController;
    public UIInput codeInput;
    
    #endregion

    #region Public methods

    public void Setup(BCDXUIShop shopController)
    {
        this.shopController = shopController;

        gameObject.SetActive(true);

        EventDelegate.Add(codeInput.onChange, OnCodeInputValueChange);
    }

    #endregion

    #region Private methods

    private void OnCodeInputValueChange()
    {
        // Upper-cases the text on every edit, so the code posted on OK is upper case.
        codeInput.value = codeInput.value.ToUpper();
    }

    private void OnClick()
    {
        // Dispatches on the name of the clicked object; only an object named "OK" triggers
        // redemption.
        GameObject go = UICamera.selectedObject;
        switch (go.name)
        {
            case "OK":
                CodeToDiamond(this.codeInput.value);
                break;
        }
    }

    private void CodeToDiamond(string code)
    {
        shopController.EnableLocalWaiting(true);

        SingletonMono<BCDXHTTPClient>.instance
            .SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/use-transfer-code/",
                new System.Collections.Generic.Dictionary<string, object>
                {
                    { "code", code }
                }, (BCDXAPIServerErrorCodes errorCode, JSONNode data) =>
                {
                    // Waiting is cleared before branching, so both the error path and the success
                    // path release it.
                    shopController.EnableLocalWaiting(false);
                    if (errorCode != BCDXAPIServerErrorCodes.OK)
                    {
                        string errorMessage = BCDXAPIServerHelpers.ToLocalizedString(errorCode);
                        BCDXGUIMessageDialog.Show((result) =>
                        {
                            return true;
                        }, errorMessage, string.Empty, RENNETRAMessageBoxButtons.OK);

                    }
                    else
                    {
                        // The credited amount from the reply fills the placeholder of the
                        // localized success string.
                        int amount = data["amount"].AsInt;
                        RENNETRAUtils.RequestRefreshProfile();
                        BCDXGUIMessageDialog.Show((result) =>
                        {
                            return true;
                        }, string.Format(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.TRANSFER_CODE_TO_DIAMOND_SUCCESS), amount), string.Empty, RENNETRAMessageBoxButtons.OK);
                    }
                });
    }
    #endregion
}
