/*
 * HUD button for the referral feature. It keeps the server's count of waiting rewards and shows a
 * badge with that number. It is enabled and coloured normally only when the user signed in through
 * Facebook. Any other sign-in shows a login hint instead of opening the dialog. The static
 * instance lets the dialog call CheckReward when it closes.
 */
using UnityEngine;
using Localizer = ManualSingletonMono<RENNETRALocalization>;

public class BCDXUIReferrerHUD : MonoBehaviour
{
    public GameObject content;
    public GameObject notifyContainer;
    public UILabel rewardAmount;
    public UISprite background;
    public UISprite icon;
    public UILabel text;

    /// <summary>
    /// Last "waiting" value received from the server. CheckReward resets it to 0 before each
    /// request.
    /// </summary>
    private int totalWaitingReward;

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it is null whenever no HUD exists.
    /// </summary>
    public static BCDXUIReferrerHUD instance;

    private void Awake()
    {
        instance = this;
        content.SetActive(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Refresh()
    {
        SetEnable(IsActive());
    }

    public void SetEnable(bool enable)
    {
        // Whether the button is visible ignores enable. It depends only on the censoring flag and
        // the Referral feature switch. The enable argument drives only the badge and the blue or
        // grey look.
        content.SetActive(!SingletonMono<RENNETRASystem>.instance.IsCensoring && SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.Referral);
        notifyContainer.SetActive(totalWaitingReward > 0 && enable);

        background.spriteName = enable ? "btnBlue2" : "btnGrey";
        icon.color = enable ? Color.white : Color.grey;
        text.color = enable ? Color.white : Color.grey;
    }

    private void OnClick()
    {
        var selected = UICamera.selectedObject;
        switch (selected.name)
        {
            case "BtnReferrer":
                if (IsActive())
                {
                    RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiReferrer);
                }
                else
                {
                    BCDXGUIMessageDialog.Show((result) => true, Localizer.instance.GetString(RENNETRAStringConst.REFERRER_LOGIN_HINT), string.Empty, RENNETRAMessageBoxButtons.OK);
                }
                break;
        }
    }

    public void CheckReward()
    {
        totalWaitingReward = 0;
        notifyContainer.SetActive(false);

        SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/referral-rewards/", null, (code, data) =>
        {
            if (code != BCDXAPIServerErrorCodes.Succeeded)
            {
                return;
            }

            totalWaitingReward = data["waiting"].AsInt;

            // SetEnable on the next line re-evaluates content, so censoring or a disabled feature
            // still hides the button after a successful reply.
            content.SetActive(true);
            SetEnable(IsActive());
            if (totalWaitingReward > 0)
            {
                notifyContainer.SetActive(IsActive());
                rewardAmount.text = totalWaitingReward.ToString();
            }
        });
    }

    private bool IsActive()
    {
        // Only the Facebook sign-in method counts as active.
        return SingletonMono<RENNETRAUserAuthenticator>.instance.ActiveMethod == RENNETRAUserAuthMethod.Facebook;
    }
}
