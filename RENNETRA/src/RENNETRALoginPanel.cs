/*
 * Login screen that reveals its Facebook and guest buttons with a scale animation, then
 * authenticates through the user authenticator. OnInit finds and hides the buttons, and Start
 * calls ShowButtons to pop them in. Both login paths show the authenticator panel while a profile
 * is activated. On success they load the main menu scene; on failure they hide that panel and show
 * the exception message in a dialog. The fan page and website buttons open external URLs.
 */
using RENNETRA.Build;
using RENNETRA.Services.Facebooks;
using DG.Tweening;
using UnityEngine;
using System.Collections;

using Facebook.Unity;
using SimpleJSON;
using System;

public class RENNETRALoginPanel : BCDXUIBaseDialogHandler 
{
    private const string WebSiteURL = "https://fishing-game.example/";
#region UNITY

    /// <summary>
    /// These are filled by OnInit from named children, so they are null until the dialog handler
    /// has initialized.
    /// </summary>
    private GameObject _btnLoginFacebook;
    private GameObject _btnPlayNow;
	private GameObject _btnFanpage;
	private GameObject _btnWebsite;

	bool hasTrialGold;

	private bool _buttonsShowed = false;

#endregion

#region BASEDIALOGHANDLER

	/// <summary>
	/// Both login buttons start hidden so that ShowButtons can animate them in from zero scale.
	/// </summary>
	public override void OnInit()
    {
		_btnLoginFacebook = FindChild( "@BtnLoginFacebook" );
		_btnLoginFacebook.SetActive( false );

		_btnPlayNow = FindChild( "@BtnPlayNow" );
		_btnPlayNow.SetActive( false );

		_btnFanpage = FindChild ("@BtnFanpage");
		_btnWebsite = FindChild ("@BtnWeb");
		
    }

#endregion

#region UNITYMONOBEHAVIOUR

    void Start ()
    {
        ShowButtons();
    }
    
#endregion

#region MY_METHODS

    /// <summary>
    /// Each button scales from zero to one over 0.5 seconds with an overshooting ease. The Play Now
    /// button is only revealed when the manifest enables guest accounts.
    /// </summary>
    private void ShowButtons()
    {
        _btnLoginFacebook.SetActive( true );
        _btnLoginFacebook.transform.localScale = Vector3.zero;
        _btnLoginFacebook.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);


        if (ThisAppManifest.Instance.EnableGuestAccount)
        {
            _btnPlayNow.SetActive(true);
            _btnPlayNow.transform.localScale = Vector3.zero;
            _btnPlayNow.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        }

		
        
    }

    /// <summary>
    /// The authenticator panel stays up while ActiveProfile runs. It is hidden only on failure, and
    /// on success the scene load takes over.
    /// </summary>
    private void InternalLoginFacebook()
    {
        RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);
        
        SingletonMono<RENNETRAUserAuthenticator>.instance.ActiveProfile(RENNETRAUserAuthMethod.Facebook, (Exception ex) =>
        {
            if (ex != null)
            {
                // alert cannot login to facebook, send back to login panel
                RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);
                // The error dialog is opened one frame after the panel is hidden. Closing it
                // removes the Facebook profile, so the next attempt starts without it.
                StartCoroutine(DelayOneFrame(()=>{
                    BCDXGUIMessageDialog.Show(result =>
                        {
                            SingletonMono<RENNETRAUserAuthenticator>.instance.RemoveProfile(RENNETRAUserAuthMethod.Facebook, null);
                            return true;
                        }, ex.Message, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.AUTHENTICATE_DIALOG_TITLE));
                }));
                
                
            }else{
                RENNETRALoadingDialog.LoadToScene(RENNETRAScene.MainMenu);
            }
        }
        );
    }

    /// <summary>
    /// Yields null once, so the action runs on the next frame of this MonoBehaviour's coroutine
    /// loop.
    /// </summary>
    private IEnumerator DelayOneFrame(Action action){
        yield return null;
        action.Invoke();
    }



#endregion
    
#region HANDLER

    public void OnLoginFacebookWebGL(){

    }
    
    public void OnLoginFacebook()
    {
        // login facebook
        InternalLoginFacebook();

    }

    public void OnPlayNow()
    {
        // This repeats the check in ShowButtons, so the guest login can't run when guest accounts
        // are disabled, even if the handler is called from elsewhere.
        if (!ThisAppManifest.Instance.EnableGuestAccount)
        {
            return;
        }
        RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);

        SingletonMono<RENNETRAUserAuthenticator>.instance.ActiveProfile(RENNETRAUserAuthMethod.Guest, ex =>
        {
            if (ex != null)
            {
                RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);
                
                // Unlike the Facebook path, the guest error dialog opens immediately and does not
                // remove the profile.
                BCDXGUIMessageDialog.Show(result =>
                    {
                        return true;
                    }, ex.Message, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.AUTHENTICATE_DIALOG_TITLE));
            }else{
                RENNETRALoadingDialog.LoadToScene(RENNETRAScene.MainMenu);
            }
        }
        );
    }


	public void OpenWebsiteWebGL(){

	}

	public void OpenWebsite(){
		Application.OpenURL(WebSiteURL);
	}

	public void OpenFanpageWebGL(){

	}

	/// <summary>
	/// The fan page address comes from RENNETRASystem at click time, not from a constant.
	/// </summary>
	public void OpenFanpage(){
		Application.OpenURL( SingletonMono<RENNETRASystem>.instance.FacebookFanpage );

	}

	#endregion

    private static bool _isFirst = true;
}
