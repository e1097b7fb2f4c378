/*
 * Shows the account profile panel and handles the Facebook button. If Facebook is not active, it
 * links the profile; if it is, a Yes confirmation removes it and reloads the login scene.
 * UpdateStatus rebuilds the view by enabling the panel, resetting the Facebook sprite, and then
 * marking the active method. Nothing shows when guest accounts are disabled or the system is a
 * bot.
 */
using System;
using System.Collections;
using UnityEngine;
using RENNETRA.Build;

public class BCDXUIUserProfiles : MonoBehaviour
{
    public static BCDXUIUserProfiles instance;

    public GameObject content;

    /// <summary>
    /// This flag is static, so all instances share it. Nothing here sets it back to false, so the
    /// fade starts once and later enables only hide the tooltip.
    /// </summary>
    private static bool isTooltipEnabled = false;

    public UISprite facebookProfile;
    public UILabel userName;

    public UILabel tooltip;

    void Awake()
    {
        // Only the first instance registers, and OnDestroy clears the reference only when that
        // same instance goes away.
        if (instance == null)
        {
            instance = this;
        }

        this.SetEnableAllProfiles(false);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void SetEnableAllProfiles(bool enable)
    {
        this.content.SetActive(enable);
        // The name label is hidden even when the panel is enabled; UpdateStatus sets its text
        // without showing it.
        this.userName.gameObject.SetActive(false);
        this.SetEnableTooltip(false);
    }

    // 同时只有一个被启用，禁用其它
    private void SetInactiveAllProfiles()
    {
        this.SetActiveProfile(RENNETRAUserAuthMethod.Facebook, true);
    }

    private void SetActiveProfile(RENNETRAUserAuthMethod authMethod, bool isInactive)
    {
        switch (authMethod)
        {
            case RENNETRAUserAuthMethod.Facebook:
                // An active Facebook profile (isInactive false) gets the "_dis" sprite; the
                // default state gets "bntFacebook".
                this.facebookProfile.spriteName = isInactive ? "bntFacebook" : "bntFacebook_dis";
                break;
            case RENNETRAUserAuthMethod.Guest:
                this.SetEnableTooltip(!isInactive);
                break;
        }
    }

	public void UpdateStatus(){
		if (!ThisAppManifest.Instance.EnableGuestAccount || RENNETRASystem.instance.IsBot) {
			return;
		}

		this.SetEnableAllProfiles(true);
		this.SetInactiveAllProfiles();
		// Order matters: the Facebook reset runs first, so this call overrides it. For Guest, this
		// call enables the tooltip.
		this.SetActiveProfile(RENNETRAUserAuthenticator.instance.ActiveMethod, false);
        this.userName.text = RENNETRAUserAuthenticator.instance.DisplayName;
	}

	private void OnClick(){
		switch(UICamera.selectedObject.name) {
		case "BtnFacebook":
			OnClickBtnFacebook();
			break;
		}
	}

	private void OnClickBtnFacebook(){
		// The authenticator panel stays up until the dialog or the profile call completes.
		RENNETRAGuiManager.ShowPanel(RENNETRAGuiManager.instance.guiUserAuthenticator);

		if (RENNETRAUserAuthenticator.instance.ActiveMethod == RENNETRAUserAuthMethod.Facebook)
		{
			BCDXGUIMessageDialog.Show(delegate(RENNETRADialogResult result) {
				RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserAuthenticator);

				if (result == RENNETRADialogResult.Yes){
                    // The login scene loads whatever the exception, so a failed removal still
                    // restarts.
                    RENNETRAUserAuthenticator.instance.RemoveProfile(RENNETRAUserAuthMethod.Facebook, delegate(Exception ex)
                    {
                        // 退出游戏重启
                        RENNETRALoadingDialog.LoadToScene(RENNETRAScene.Login);
                    });
				}

				return true;
			}, RENNETRALocalization.instance.GetString(RENNETRAStringConst.LOGOUT_CONFIRM), RENNETRALocalization.instance.GetString(RENNETRAStringConst.AUTHENTICATE_DIALOG_TITLE), RENNETRAMessageBoxButtons.YesNo);
		}
		else
		{
            RENNETRAUserAuthenticator.instance.ActiveProfile(RENNETRAUserAuthMethod.Facebook, delegate(Exception ex)
            {
                RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserAuthenticator);

                // 绑定失败
                if (ex != null)
                {
                    BCDXGUIMessageDialog.Show(delegate(RENNETRADialogResult result)
                    {
                        // After a failed link, the Facebook profile is removed once the error
                        // dialog is dismissed.
                        RENNETRAUserAuthenticator.instance.RemoveProfile(RENNETRAUserAuthMethod.Facebook, null);
                        return true;
                    }, ex.Message, RENNETRALocalization.instance.GetString(RENNETRAStringConst.AUTHENTICATE_DIALOG_TITLE), RENNETRAMessageBoxButtons.OK);
                }
            });
		}
	}

    private void SetEnableTooltip(bool enable) {
        if (enable && !isTooltipEnabled) {
            isTooltipEnabled = true;

            this.tooltip.gameObject.SetActive(true);
            
            this.StopAllCoroutines();
            StartCoroutine(StartTooltipEffect());
        }
        else {
            this.tooltip.gameObject.SetActive(false);
        }
    }

    IEnumerator StartTooltipEffect()
    {
        int pass = 0;
        int steps = 100;
        // 100 steps over 1.5 s gives 0.015 s per step. Alpha runs 1.5, 1.485 … 0 in each of three
        // passes, and then the tooltip hides.
        float interval = 1.5f / steps;
        while (pass < 3) {
            for (int i = steps; i >= 0; i--) {
                yield return new WaitForSeconds(interval);
                this.tooltip.alpha = (interval * i);
            }
            pass++;
        }
        this.tooltip.gameObject.SetActive(false);
    }
}
