/*
 * Main menu panel that hides its HUD groups, slides them in on the first profile update, and gates
 * its mode buttons on feature flags and trial gold. OnInit caches the children, subscribes to
 * connection loss and profile updates, and sets the first button states. Start checks for a forced
 * update first; it then handles a previous "Kicked" disconnect, authenticates if needed or
 * refreshes the profile, and fetches messages. A profile update runs OnProfileUpdate a frame
 * later. A profile switch also runs OnProfileChanged, which waits for the ban check before
 * checking referrer rewards and reloading messages.
 */
using System;
using RENNETRA.Build;
using RENNETRA.Services.Facebooks;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class RENNETRAMainMenuPanel : BCDXUIBaseDialogHandler 
{
#region UNITY

    /// <summary>
    /// All GameObject and label fields are resolved by name in OnInit. Most HUD groups are hidden
    /// there until AnimateShowButtons slides them in.
    /// </summary>
    private GameObject _btnUpdateVersion;
	private GameObject _diamondContent;
	private GameObject _goldContent;
	private GameObject _coutContent;
	private GameObject _transferDmdContent;
	private GameObject _btnTransferDiamond;
	private GameObject _btnVSMode;
	private GameObject _btnTrialMode;

	private GameObject _trialGoldAddButton;
	private GameObject _trialGoldCollectButton;

	private UILabel _labelUpdateVersion;
    private GameObject _jackpotContent;
    private GameObject _profilesContent;

    private GameObject _referrerContent;

	bool hasTrialGold;

	/// <summary>
	/// Guards AnimateShowButtons so the slide-in plays once per panel, however many profile updates
	/// arrive.
	/// </summary>
	private bool _buttonsShowed = false;

#endregion

#region BASEDIALOGHANDLER

	public override void OnInit()
    {
		_diamondContent = FindChild( "@DiamondContent" );
		// These groups are hidden first so that they appear only through the animated reveal after
		// a profile arrives.
		_diamondContent.SetActive( false );

		_goldContent = FindChild( "@GoldContent" );
		_goldContent.SetActive( false );

        _btnUpdateVersion = FindChild( "@BtnNewVersion" );

		_coutContent = FindChild("@CaExc");
		_coutContent.SetActive(false);

		_transferDmdContent = FindChild("@TransDmd");
		_transferDmdContent.SetActive(false);

		_btnTransferDiamond = FindChild("@BtnTransferDiamond");

		_btnVSMode = FindChild("@BtnVSMode");

		_btnTrialMode = FindChild("@BtnTrialMode");

		_trialGoldAddButton = FindChild("@BtnAddGold");

		_trialGoldCollectButton = FindChild("@BtnCollectGold");

		_labelUpdateVersion = this.FindChild<UILabel>( "@UpdateVersionLabel" );

        _jackpotContent = FindChild("@JackpotContent");
        _jackpotContent.SetActive(false);

        _profilesContent = FindChild("@ProfilesContent");
        _profilesContent.SetActive(false);

        _referrerContent = FindChild("@ReferrerContent");
        _referrerContent.SetActive(false);

		RENNETRAGameClient.instance.RegisterConnectionLostEvent( this.gameObject, OnConnectionLost );

		// The trial button shows when the feature is on, or when a profile already exists and has
		// trial gold above 0.
		_btnTrialMode.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode
			|| (SingletonMono<BCDXHTTPClient>.instance.CurrentProfile != null && SingletonMono<BCDXHTTPClient>.instance.CurrentProfile.TrialGold > 0));

		_trialGoldAddButton.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode
			|| (SingletonMono<BCDXHTTPClient>.instance.CurrentProfile != null && SingletonMono<BCDXHTTPClient>.instance.CurrentProfile.TrialGold > 0));

		// The collect button depends only on the feature flag, not on the profile's trial gold.
		_trialGoldCollectButton.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode);

		SingletonMono<BCDXHTTPClient>.instance.eventProfileUpdate.RegisterEventListener(gameObject, (RENNETRAProfileUpdateArgs args, Exception ex) =>
		{
			// Null args and failed updates are ignored, so the HUD reveal waits for a successful
			// update.
			if (args == null || ex != null)
			{
				return;
			}

			StartCoroutine(OnProfileUpdate(args.Profile));
			if (args.SwitchProfile)
			{
				StartCoroutine(OnProfileChanged());
			}
		});
    }

	/// <summary>
	/// Waits one frame, then reveals the HUD and recomputes the trial buttons. Example: with
	/// TrialMode off and TrialGold 50, the three buttons are first turned off, then the trial
	/// button and add-gold button are turned back on, and collect stays hidden.
	/// </summary>
	private IEnumerator OnProfileUpdate(RENNETRAProfile profile)
	{
		yield return null;

		AnimateShowButtons();

		_btnTrialMode.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode);

		_trialGoldAddButton.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode);

		_trialGoldCollectButton.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.TrialMode);

		if (profile != null && profile.TrialGold > 0)
		{
			_btnTrialMode.SetActive(true);
			_trialGoldAddButton.SetActive(true);
		}

		BCDXUIUserProfiles.instance.UpdateStatus();

		BCDXUIReferrerHUD.instance.Refresh();
	}

    /// <summary>
    /// Polls the ban manager every 0.25 seconds until its check has finished. It then asks the
    /// referrer HUD to check rewards only if that HUD exists, waits one second and reloads all
    /// messages.
    /// </summary>
    private IEnumerator OnProfileChanged()
    {
        SingletonMono<RENNETRAUserBanManager>.instance.CheckBanned();
        while (!SingletonMono<RENNETRAUserBanManager>.instance.HasCheckBannedFinish)
        {
            yield return new WaitForSeconds(0.25f);
        }
        if (BCDXUIReferrerHUD.instance)
            BCDXUIReferrerHUD.instance.CheckReward();

        yield return new WaitForSeconds(1);
        SingletonMono<RENNETRAUserMessage>.instance.GetAllMessages();

    }

	#endregion
	
	#region UNITYMONOBEHAVIOUR

	/// <summary>
	/// The VS button is set before the update check, so it reflects BetMode even when a forced
	/// update stops the rest of Start.
	/// </summary>
	void Start ()
    {
		_btnVSMode.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.BetMode);

		if (CheckUpdateBuild()) return;

	    Debug.Log("RENNETRASystem.instance.LastDisconnectReason: " + SingletonMono<RENNETRASystem>.instance.LastDisconnectReason);

		// A previous "Kicked" disconnect is stored by OnConnectionLost as the enum's string. It
		// shows the other-device alert instead of authenticating again.
		if ( !string.IsNullOrEmpty( SingletonMono<RENNETRASystem>.instance.LastDisconnectReason ) && SingletonMono<RENNETRASystem>.instance.LastDisconnectReason.Equals("Kicked"))
		{
			AlerAccountUsedOnAnotherDevice();
		}
        else if ( !SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated() )
		{
			RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);
			
			// The authenticator panel is hidden in the callback whether or not authentication
			// failed.
			SingletonMono<RENNETRAUserAuthenticator>.instance.Authenticate( ( ex ) =>
				{
                    RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator);
				} );

		}
		else
		{
			RENNETRAUtils.RequestRefreshProfile();
		}

		// Messages and auto-play are requested on every path that gets past the update check,
		// including the kicked path.
		SingletonMono<RENNETRAUserMessage>.instance.GetAllMessages();
		SingletonMono<RENNETRABetInviter>.instance.CheckAutoPlay();
	}

	/// <summary>
	/// Each group keeps its laid-out position as the end point, jumps to a fixed x off to the side
	/// and tweens back in 0.35 seconds. The card-out and transfer groups use x -120, the diamond
	/// and gold groups use -240, and the right-hand groups use 800.
	/// </summary>
	private void AnimateShowButtons()
	{
		if (_buttonsShowed)
		{
			return;
		}

		_buttonsShowed = true;

		// Card-out needs LCPM enabled, the COut feature flag and the manifest's EnableCout. All
		// three must be true.
		bool showCoutButton = SingletonMono<RENNETRASystem>.instance.IsEnableLCPM() && SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.COut && ThisAppManifest.Instance.EnableCout;
		
		_coutContent.SetActive(showCoutButton);

		if (showCoutButton)
		{
			var pos = _coutContent.transform.localPosition;
			_coutContent.transform.localPosition = new Vector3(-120, pos.y, pos.z);
			_coutContent.transform.DOLocalMove(pos, 0.35F);
		}


		// The transfer group uses the Transfer feature flag, but the same manifest EnableCout
		// switch as card-out.
		bool showTransferDiamondButton = SingletonMono<RENNETRASystem>.instance.IsEnableLCPM() && SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.Transfer && ThisAppManifest.Instance.EnableCout;

		_transferDmdContent.SetActive(showTransferDiamondButton);
		
		if (showTransferDiamondButton)
		{
			var pos = _transferDmdContent.transform.localPosition;
			_transferDmdContent.transform.localPosition = new Vector3(-120, pos.y, pos.z);
			_transferDmdContent.transform.DOLocalMove(pos, 0.35F);
		}
			
		_jackpotContent.SetActive(true);
        var jackpotPos = _jackpotContent.transform.localPosition;
        _jackpotContent.transform.localPosition = new Vector3(800, jackpotPos.y, jackpotPos.z);
        _jackpotContent.transform.DOLocalMove(jackpotPos, 0.35f);

        _referrerContent.SetActive(true);
        var referrerPos = _referrerContent.transform.localPosition;
        // Without guest accounts, the referrer group's end position is moved to y -38 instead of
        // its laid-out y.
        if (!ThisAppManifest.Instance.EnableGuestAccount)
        {
            referrerPos.y = -38;
        }
        _referrerContent.transform.localPosition = new Vector3(800, referrerPos.y, referrerPos.z);
        _referrerContent.transform.DOLocalMove(referrerPos, 0.35f);

        _profilesContent.SetActive(true);
        var profilesPos = _profilesContent.transform.localPosition;
        _profilesContent.transform.localPosition = new Vector3(800, profilesPos.y, profilesPos.z);
        _profilesContent.transform.DOLocalMove(profilesPos, 0.35f);

        BCDXUIUserProfiles.instance.UpdateStatus();

			_diamondContent.SetActive( true );
			var diamondPos = _diamondContent.transform.localPosition;
			_diamondContent.transform.localPosition = new Vector3( -240, diamondPos.y, diamondPos.z );
			_diamondContent.transform.DOLocalMove( diamondPos, 0.35F );

			_goldContent.SetActive( true );
			var goldPos = _goldContent.transform.localPosition;
			_goldContent.transform.localPosition = new Vector3( -240, goldPos.y, goldPos.z );
			_goldContent.transform.DOLocalMove( goldPos, 0.35F );
	}

	private void OnConnectionLost( NetClientSFS.DisconnectReason reason , Exception exception )
	{
		// The reason is kept on RENNETRASystem, so a later Start can see that the last disconnect
		// was "Kicked".
		SingletonMono<RENNETRASystem>.instance.LastDisconnectReason = reason.ToString();
		if ( reason == NetClientSFS.DisconnectReason.Kicked )
		{
			AlerAccountUsedOnAnotherDevice();
		}
	}

	private void AlerAccountUsedOnAnotherDevice()
	{
		// The callback returns false in every case, and Ok exits the application.
		BCDXGUIMessageDialog.Show(result => 
		{ 
			if(result == RENNETRADialogResult.Ok)
			{
				RENNETRASystem.Exit();
			}
			return false; 
		}, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.ACCOUNT_USED_ON_ANOTHER_DEVICE) );
	}

	//Return true if a forced update is required
	private bool CheckUpdateBuild()
	{
        // The update button stays hidden unless RENNETRASystem reports a newer build.
        _btnUpdateVersion.SetActive( false );
        if ( !SingletonMono<RENNETRASystem>.instance.HasUpdateBuild )
        {
			return false;
        }
		_btnTransferDiamond.SetActive( true );
		_btnUpdateVersion.SetActive( true );
		// The localized template gets the new build's version as its {0} argument.
		_labelUpdateVersion.text = string.Format( ManualSingletonMono<RENNETRALocalization>.instance.GetString( RENNETRAStringConst.BUILD_UPDATE_VERSION ), SingletonMono<RENNETRASystem>.instance.BuildUpdateVersion );

		if ( SingletonMono<RENNETRASystem>.instance.HasForceUpdateBuild )
		{
			// Ok on the forced-update dialog opens the update link. The method returns true either
			// way, which makes Start skip authentication.
			BCDXGUIMessageDialog.Show(result => 
			    {
				if ( result == RENNETRADialogResult.Ok )
				{
					//Open browser to special web
				GoToUpdateBuild();
				}
				return false;
			}, ManualSingletonMono<RENNETRALocalization>.instance.GetString( RENNETRAStringConst.BUILD_UPDATE_FORCE_UPDATE ) );
		}
		else
		{
			return false;
		}
		return true;
	}

	private void GoToUpdateBuild()
	{
		Application.OpenURL( SingletonMono<RENNETRASystem>.instance.BuildUpdateLink );
	}


	/// <summary>
	/// The link is split on ';' into a package name and a URL. With "pkg;url", the app for "pkg" is
	/// launched if it is installed; otherwise "url" is opened. An empty link does nothing.
	/// </summary>
	private void GoToSingleModeBuild()
	{
		if ( string.IsNullOrEmpty( SingletonMono<RENNETRASystem>.instance.SingleModeBuildLink ) ) return;
			
		string[] linkParts = SingletonMono<RENNETRASystem>.instance.SingleModeBuildLink.Split (new char[]{';'}) ;
		if (RENNETRAPhoneUtilityBinding.HasPackageInstalled (linkParts [0])) {
			RENNETRAPhoneUtilityBinding.LaunchApp (linkParts [0]);
		} else {
			Application.OpenURL (linkParts [1]);
		}
	}

	#endregion

	#region HANDLERS

	public void OnBtnFreeModeClick()
	{
        SingletonMono<RENNETRASystem>.instance.PlayFreeMode();
	}

	public void OnBtnVSModeClick()
	{
        SingletonMono<RENNETRASystem>.instance.PlayVSMode();
	}

	public void OnBtnTrialModeClick()
	{
		SingletonMono<RENNETRASystem>.instance.PlayTrialMode();
	}

	public void OnBtnNewVersionClick()
	{
		GoToUpdateBuild();
	}

	public void OnBtnSingleModeClick()
	{
		GoToSingleModeBuild();
	}

    public void OnBtnRankingClick()
    {
        RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiRanking);
    }

    public void OnBtnCaOutClick()
    {
        SingletonMono<RENNETRAShop>.instance.Show(RENNETRAShopTabType.CardExchange);
    }

    public void OnBtnTransferDiamondClick()
    {
        SingletonMono<RENNETRAShop>.instance.Show(RENNETRAShopTabType.DiamondToCode);
    }

	#endregion
   
	#region UNITYENGINE

	void OnApplicationPause(bool pauseStatus)
	{
		// Pause events are ignored in the editor.
		if( Application.isEditor )
			return;
		
		// Only resuming (pauseStatus false) re-initializes the Facebook services and logs a launch
		// event once initialization completes.
		if(!pauseStatus)
		{
			FacebookServices.Init(() =>
				{		
					FacebookServices.AppEvents.LaunchEvent();
				});
		}
	}

	#endregion
	
	#region AUTHENTICATOR
	/// <summary>
	/// Checks once per second until the shop's UI is no longer showing. It then logs the game
	/// client out and shows the authenticator panel with the extra true argument.
	/// </summary>
	private IEnumerator AutoRetryAuthenticator()
	{
		while( SingletonMono<RENNETRAShop>.instance.uiController.isShowing )
		{
			yield return new WaitForSeconds( 1f );
		}

		RENNETRAGameClient.instance.Logout();

		RENNETRAGuiManager.ShowPanel( SingletonMono<RENNETRAGuiManager>.instance.guiUserAuthenticator, true );

		

	}
	#endregion

	#region CHECK

	private void CheckBanned()
	{
		
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(
			HttpMethod.POST,
			"/api/check-banned/",
			null,
			( code, data ) =>
			{
				// Responses with an error code return silently, and only a successful response's
				// data is logged.
				if (code != BCDXAPIServerErrorCodes.NONE)
					return;
				
				Debug.LogError( data.ToString() );
			}
		);
	}

	#endregion

}
