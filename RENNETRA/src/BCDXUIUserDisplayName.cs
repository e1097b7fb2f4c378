/*
 * Lets the player edit their display name. The show parameter supplies the starting name and a
 * completion callback, and submitting sends the name to the server. On success the response goes
 * to the callback; an empty name or a server error is shown in the validation label instead.
 */
using System;
using System.Collections.Generic;

public class BCDXUIUserDisplayNameParams
{
    public string name;
    public System.Action<string> finishedCallback;
}

public class BCDXUIUserDisplayName : BCDXUIBaseDialogHandler {
    public UIInput input;
    public UILabel validationStatus;

    private BCDXUIUserDisplayNameParams initialParams;

	public override void OnBeginShow(object parameter)
	{
        // The parameter is read with an "as" cast, so it must be a BCDXUIUserDisplayNameParams.
        this.initialParams = parameter as BCDXUIUserDisplayNameParams;

        this.input.value = this.initialParams.name;
	}

	void OnClick()
	{
		UnityEngine.GameObject go = UICamera.selectedObject;
		switch(go.name) {
        case "BtnSubmit":
            this.OnSubmit();
            break;
		}
	}

    private void OnSubmit()
    {
        // Empty input never reaches the server.
        if (string.IsNullOrEmpty(this.input.value))
        {
            this.UpdateValidationStatus(RENNETRALocalization.instance.GetString(RENNETRAStringConst.DISPLAY_NAME_VALIDATION));
            return;
        }

        BCDXHTTPClient.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.GET, "/api/update-display-name/", new Dictionary<string, object>() { 
            {"display_name", this.input.value },
        }, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
        {
            if (code == BCDXAPIServerErrorCodes.BSEC_SUCCEED)
            {
                this.initialParams.finishedCallback(data);
            }
            else
            {
                UnityEngine.Debug.Log("Update display name error code: " + code);
                // On failure the dialog stays open and shows the text mapped from the server code.
                this.UpdateValidationStatus(BCDXAPIServerHelpers.ToLocalizedString(code));
            }
        });
    }

    private void UpdateValidationStatus(string msg)
    {
        this.validationStatus.text = msg;
    }
}
