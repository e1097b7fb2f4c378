/*
 * Info tab of the referral dialog. On Setup it fetches the profile, stores the player and referrer
 * JSON in RENNETRAUserData and saves it, then Refresh rebuilds the view from that stored text. The
 * view shows the user's own code, and then either the current referrer's card with a change button
 * or a code entry field. Submitting a code checks its length, asks for confirmation when it would
 * replace an existing referrer, and posts it. The returned referrer JSON is stored and shown the
 * same way. Avatar downloads are ignored if the referrer has changed before they finish.
 */
using UnityEngine;
using System;
using SimpleJSON;
using Localizer = ManualSingletonMono<RENNETRALocalization>;
using RENNETRA.UI;

public class RENNETRAPlayerInfo
{
    public string referrerCode;
    public string name;
    public string displayName;
    public string avatar;

    public RENNETRAPlayerInfo(string data, bool isItMe)
    {
        // Reads the four fields from a JSON object given as text; keys missing from it are not
        // set.
        JSONNode json = JSON.Parse(data);
        referrerCode = json["referral_code"];
        name = json["name"];
        displayName = json["display_name"];
        avatar = json["avatar"];
    }
}

public class BCDXUIReferrerInfo : MonoBehaviour
{
    public GameObject mainContent;
    public InvitableFriendsList invitableFriends;

    // my info 
    public UILabel myCode;
    public GameObject myCodeContainer;

    // referral info
    public GameObject referrerContainer;
    public GameObject codeInputContainer;

    public UIInput codeInput;
    public UILabel referrerName;
    public UILabel referrerCode;
    public UITexture avatar;
    public UISprite defaultAvatar;
    public GameObject btnChangeCode;

    private BCDXUIReferrer controller;

    RENNETRAPlayerInfo playerInfo;
    RENNETRAPlayerInfo referrerInfo;

    public void Setup(BCDXUIReferrer controller)
    {
        this.controller = controller;

        gameObject.SetActive(true);
        myCodeContainer.SetActive(false);
        referrerContainer.SetActive(false);
        codeInputContainer.SetActive(false);
        btnChangeCode.SetActive(false);
        mainContent.SetActive(true);
        invitableFriends.gameObject.SetActive(false);

        controller.EnableWaiting(true);
        GetProfile();

        // Typed input is uppercased as it changes, so the code is always stored and shown in
        // capitals.
        EventDelegate.Add(codeInput.onChange, OnCodeInputValueChange);
    }

    private void OnCodeInputValueChange()
    {
        codeInput.value = codeInput.value.ToUpper();
    }

    private void GetProfile()
    {
        SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/profile/", null, (code, data) =>
        {
            controller.EnableWaiting(false);

            if (code != BCDXAPIServerErrorCodes.Succeeded)
            {
                string message = BCDXAPIServerHelpers.ToLocalizedString(code);
                BCDXGUIMessageDialog.Show((result) => true, message, string.Empty, RENNETRAMessageBoxButtons.OK);
                return;
            }

            SingletonMono<RENNETRAUserData>.instance.PlayerInfo = data.ToString();
            // A referrer that serialises to the quoted text "null" is stored as an empty string,
            // which Refresh reads as having no referrer.
            SingletonMono<RENNETRAUserData>.instance.ReferrerData = (data["referrer"].ToString() == "\"null\"") ? string.Empty : data["referrer"].ToString();
            SingletonMono<RENNETRAUserData>.instance.ForceSave();
            Refresh();
        });
    }

    private void Refresh()
    {
        myCodeContainer.SetActive(true);
        // The user's own referral code comes from the "referral_code" field of the stored profile.
        playerInfo = new RENNETRAPlayerInfo(SingletonMono<RENNETRAUserData>.instance.PlayerInfo, true);
        myCode.text = playerInfo.referrerCode;

        referrerContainer.SetActive(false);
        codeInputContainer.SetActive(false);
        referrerInfo = null;
        if (SingletonMono<RENNETRAUserData>.instance.ReferrerData != string.Empty)
        {
            referrerInfo = new RENNETRAPlayerInfo(SingletonMono<RENNETRAUserData>.instance.ReferrerData, false);
        }

        if (referrerInfo != null)
        {
            referrerContainer.SetActive(true);
            referrerCode.text = referrerInfo.referrerCode;
            referrerName.text = referrerInfo.displayName;

            // Both avatar parts are turned off, then SetDefaultAvatar turns them on with a
            // name-based sprite. A downloaded texture later hides that sprite.
            defaultAvatar.enabled = false;
            avatar.enabled = false;
            SetDefaultAvatar();

            if (!String.IsNullOrEmpty(referrerInfo.avatar) && !referrerInfo.avatar.Equals("null"))
            {
                // Captured so that a download finishing after a later Refresh, which replaces
                // referrerInfo, does not overwrite the newer referrer's avatar.
                var lastInfo = referrerInfo;
                LeanLoader.load(referrerInfo.avatar,
                    new LLOptions().setOnLoad(delegate(Texture2D tex)
                    {
                        if (referrerInfo != lastInfo)
                            return;
                        if (tex == null)
                            return; //没有下载到图片 do nothing 还是默认头像
                        defaultAvatar.enabled = false;
                        avatar.mainTexture = tex;
                    })
                        .setUseFile(true).setUseCache(true).setCacheLife(604800));
            }

            btnChangeCode.SetActive(true);
        }
        else
        {
            codeInputContainer.SetActive(true);
            btnChangeCode.SetActive(false);
        }
    }

    private void SetDefaultAvatar()
    {
        EnableAvatar(true);
        defaultAvatar.enabled = true;
        // The sprite is picked from the display name's hash modulo the array length, so a given
        // name maps to the same default avatar; Abs keeps the index non-negative.
        defaultAvatar.spriteName = RENNETRADefines.PLAYER_DEFAULT_AVATARS[Mathf.Abs(referrerInfo.displayName.GetHashCode()) % RENNETRADefines.PLAYER_DEFAULT_AVATARS.Length];
    }

    private void EnableAvatar(bool enable)
    {
        avatar.enabled = enable;
    }

    private void OnClickOK()
    {
        // Codes shorter than six characters are rejected. Dismissing the message puts focus back
        // on the input.
        if (!ValidateReferrerCode(codeInput.value))
        {
            BCDXGUIMessageDialog.Show((result) =>
            {
                codeInput.isSelected = true;
                return true;
            },
                Localizer.instance.GetString(RENNETRAStringConst.REFERRER_CODE_VALIDATING),
                string.Empty, 
                RENNETRAMessageBoxButtons.OK);
            return;
        }

        // Replacing an existing referrer needs an OK confirmation. Cancel calls Refresh, which
        // brings back the current referrer's card.
        if (SingletonMono<RENNETRAUserData>.instance.ReferrerData != string.Empty)
        {
            BCDXGUIMessageDialog.Show((result) =>
            {
                if (result == RENNETRADialogResult.Ok)
                {
                    RegisterReferrer();
                }
                else
                {
                    Refresh();
                }
                return true;
            }, Localizer.instance.GetString(RENNETRAStringConst.REFERRER_CHANGE_CODE_CONFIRM), string.Empty, RENNETRAMessageBoxButtons.OKCancel);
        }
        else
        {
            RegisterReferrer();
        }
    }

    private void OnClick()
    {
        var currentObject = UICamera.selectedObject;
        switch (currentObject.name)
        {
            case "OK":
                OnClickOK();
                break;
            case "BtnChangeCode":
                btnChangeCode.SetActive(false);
                referrerContainer.SetActive(false);
                codeInputContainer.SetActive(true);
                // Pre-fills the input with the current code. referrerInfo is set here because this
                // button is only shown alongside a referrer card.
                codeInput.value = referrerInfo.referrerCode;
                break;
        }
    }

    public void OnInviteFriendsClick()
    {
        mainContent.SetActive(false);
        invitableFriends.gameObject.SetActive(true);
        invitableFriends.Refresh();
    }
    
	private bool ValidateReferrerCode(string code)
    {
        return !String.IsNullOrEmpty(code) && code.Length >= 6;
    }

    private void RegisterReferrer()
    {
        controller.EnableWaiting(true);
        // The code is uppercased again before sending, in case the value was set without the
        // change handler.
        SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/referral-register/", new System.Collections.Generic.Dictionary<string, object> { { "code", codeInput.value.ToUpper() } }, (code, data) =>
        {
            controller.EnableWaiting(false);

            if (code != BCDXAPIServerErrorCodes.Succeeded)
            {
                string message = BCDXAPIServerHelpers.ToLocalizedString(code);
                BCDXGUIMessageDialog.Show((result) => true, message, string.Empty, RENNETRAMessageBoxButtons.OK);
                return;
            }

            Debug.Log("R data: " + data.ToString());

            // The response body becomes the referrer JSON that Refresh parses, so it must carry
            // the same player fields as the profile's "referrer" object.
            SingletonMono<RENNETRAUserData>.instance.ReferrerData = data.ToString();
            SingletonMono<RENNETRAUserData>.instance.ForceSave();
            Refresh();

        });
    }
}
