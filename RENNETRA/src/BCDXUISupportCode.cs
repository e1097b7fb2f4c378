/*
 * Coupon dialog that posts the typed code to the coupon endpoint and reports the outcome in a
 * message dialog. Clicks are routed by the selected object's name to either closing or submitting.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RENNETRA.Build;
using DG.Tweening;
using SimpleJSON;

public class BCDXUISupportCode : BCDXUIBaseDialogHandler 
{
	public UIInput input;

	#region UNITYENGINE

	#endregion

	#region IBCDXPANEL

	public override void OnBeginShow( object parameter )
	{

	}

	#endregion

	#region HANDLERS

	private void OnClick()
	{
		var selectedObject = UICamera.selectedObject;

		switch( selectedObject.name )
		{
		case "BtnClose":
			OnBtnClose();
			break;
		case "BtnSubmit":
			OnSubmit();
			break;
			
		}
	}

	private void OnSubmit()
	{
		// Empty input returns here, so the dialog stays open and nothing is sent.
		if (string.IsNullOrEmpty(input.value)){
			return;
		}

		// The panel is hidden before the request goes out, so its result is reported in a separate
		// message dialog.
		OnBtnClose();

		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/coupon/", new Dictionary<string, object>
		{
			{ "coupon_code", input.value }
		}, 
		(BCDXAPIServerErrorCodes code, JSONNode data) => 
		{ 
			// Any code other than NONE is shown as its localized server error text, and the
			// profile is not refreshed.
			if(code != BCDXAPIServerErrorCodes.NONE)
				BCDXGUIMessageDialog.Show(result => 
				{ 
					return true; 
				}, BCDXAPIServerHelpers.ToLocalizedString(code)); 
			else{
				// On success the profile is re-requested so that the currency widgets pick up the
				// coupon's reward through the profile-update event.
				RENNETRAUtils.RequestRefreshProfile();
				BCDXGUIMessageDialog.Show(result => 
				{ 
					return true; 
				}, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.COUPON_SUCCESS));
			}
		});
	}

	private void OnBtnClose()
	{
		RENNETRAGuiManager.HidePanel( SingletonMono<RENNETRAGuiManager>.instance.guiGiftCode );
	}

	#endregion

}
