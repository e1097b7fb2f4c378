/*
 * Holds the user's sign-in profiles and drives the whole sign-in: it obtains server tokens through
 * the guest or Facebook login, or refreshes stored ones, and then connects and logs in to the game
 * server with the access token. Init must run first to load the saved profiles. Authenticate and
 * AuthenticateWithPreviousProfile choose between a fresh login through LoginWithPreferedProfile
 * and RefreshAndLogin from the active method's stored profile. Failures go to
 * ProcessAuthenticateFailed, which removes the profile, logs in again or passes the error on,
 * depending on the code. Refreshes run one at a time behind a callback queue, and token-dependent
 * actions wait in a second queue until a login or refresh succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using RENNETRA.Services;
using RENNETRA.Services.Facebooks;
using UnityEngine.Events;
using RENNETRA.Common;

public class RENNETRAUserAuthenticator : SingletonMono<RENNETRAUserAuthenticator>
{
	/// <summary>
	/// True while a refresh-token request is in flight; RefreshToken calls made meanwhile are only
	/// queued.
	/// </summary>
	public bool tokenRefreshing { get; private set; }
	/// <summary>
	/// Must be assigned before a guest login, because LoginWithPreferedProfile calls it without a
	/// check.
	/// </summary>
	public RENNETRAGuestAuthenticator guestAuthenticator;	
	
	/// <summary>
	/// Loaded by Init from saved user data; before that it is null, which most checks treat as
	/// having no profiles.
	/// </summary>
	private RENNETRAUserProfiles userProfiles;
	/// <summary>
	/// The profile whose tokens all requests use; it is replaced on each successful login.
	/// </summary>
	private RENNETRAUserProfile activeProfile;
	private string suggestDisplayName;
	/// <summary>
	/// Counts automatic game-server login retries; it is reset to 0 on a successful login and when
	/// the error dialog is shown.
	/// </summary>
	private int numberOfRetriesAuthenticate;
	/// <summary>
	/// Kept so that starting a new retry stops any earlier pending one.
	/// </summary>
	private Coroutine autoAuthenticateCoroutine;
	
	/// <summary>
	/// Callbacks waiting for the refresh in flight; RefreshToken fills it, and the reply handler
	/// answers each entry and then clears it.
	/// </summary>
	private List<System.Action<System.Exception>> pendingRefreshTokenRequest = new List<System.Action<System.Exception>>();
	/// <summary>
	/// Actions deferred by ExecuteTokenBasedAction until a login or a refresh succeeds.
	/// </summary>
	private List<System.Action> pendingAccessTokenRequest = new List<System.Action>();
	
	/// <summary>
	/// Init creates a new UnityEvent here, so listeners added before Init are lost.
	/// </summary>
	public UnityEvent UserChanged;
	
	#region Properties
	/// <summary>
	/// With no active profile this reports Guest, so ProcessAuthenticateFailed then acts on the
	/// guest method.
	/// </summary>
	public RENNETRAUserAuthMethod ActiveMethod
	{
		get
		{
			if (activeProfile != null)
			{
				return activeProfile.authMethod;	
			}
			return RENNETRAUserAuthMethod.Guest;
		}
	}

	public string AccessToken
	{
		get
		{
			if (activeProfile != null)
			{
				return activeProfile.accessToken;	
			}
			return string.Empty;
		}
	}
	
	public string UserName
	{
		get
		{
			if (activeProfile != null)
			{
				return activeProfile.userName;	
			}
			return string.Empty;
		}
	}
	
	public string DisplayName
	{
		get
		{
			if (activeProfile != null)
			{
				return activeProfile.displayName;	
			}
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Looks up the method saved as active in the profile list that Init loads.
	/// </summary>
	public bool HasPreviousLoggedInProfile()
	{
		var previousLoginProfile = FindProfile(userProfiles.activeAuthMethod);
		return (previousLoginProfile != null);
	}
	#endregion

	#region Init
	public void Init()
	{	 
		userProfiles = null;		
		activeProfile = null;
		numberOfRetriesAuthenticate = 0;
		UserChanged = new UnityEvent();
		
		userProfiles = new RENNETRAUserProfiles();
		// A decode failure is only logged, so startup continues with whatever the profile list
		// holds.
		try
		{
			string data = RENNETRAUserData.instance.UserProfiles;
			userProfiles.Decode(data);
    	}
		catch(Exception ex)
		{
			Debug.Log("[RENNETRAUserAuthenticator] " + ex.ToString());
		}
	}
	#endregion
    #region Authentications	
    /// <summary>
    /// Unlike Authenticate, this never starts a fresh login: with no profiles or no usable stored
    /// profile it reports NOT_FOUND.
    /// </summary>
    public void AuthenticateWithPreviousProfile(Action<Exception> complete)
    {
        if (userProfiles == null || userProfiles.profiles == null || userProfiles.profiles.Count == 0)
        {
            if (complete != null)
                complete (new RENNETRAServiceException(BCDXAPIServerErrorCodes.NOT_FOUND));
            return;
        }

        // The profile's IsAccessTokenValid checks the saved provider and platform, not the token
        // text.
        activeProfile = FindProfile(userProfiles.activeAuthMethod);
        //Cannot find valid previous access token
        if (activeProfile == null || activeProfile.IsAccessTokenValid() == false)
        {
            if (complete != null)
                complete (new RENNETRAServiceException(BCDXAPIServerErrorCodes.NOT_FOUND));
            return;
        }
        RefreshAndLogin(complete);
    }

    /// <summary>
    /// When guest accounts are disabled, only a live Facebook session counts. Otherwise any stored
    /// active profile is enough, except a Facebook one whose session has ended.
    /// </summary>
    public bool CanSilentlyAuthenticate()
    {
        if (RENNETRA.Build.ThisAppManifest.Instance.EnableGuestAccount == false)
        {
            return FB.IsLoggedIn;
        }

        if (userProfiles == null || userProfiles.profiles == null || userProfiles.profiles.Count == 0)
            return false;

        //Find active profile
        var previousProfile = FindProfile(userProfiles.activeAuthMethod);
        if (previousProfile == null)
            return false;

        if (previousProfile.authMethod == RENNETRAUserAuthMethod.Facebook)
            return FB.IsLoggedIn;

        return true;
    }

    public void Authenticate(Action<Exception> complete)
    {
        if (userProfiles == null || userProfiles.profiles == null || userProfiles.profiles.Count == 0)
        {
            // With no saved profiles a guest login starts; LoginWithPreferedProfile turns it into
            // Facebook when guest accounts are disabled.
            LoginWithPreferedProfile(RENNETRAUserAuthMethod.Guest, complete);
            return;
        }

        bool shouldResetAccessToken = false;
        activeProfile = FindProfile(userProfiles.activeAuthMethod);
        //Cannot find valid previous access token
        if (shouldResetAccessToken || activeProfile == null || activeProfile.IsAccessTokenValid() == false)
        {
            LoginWithPreferedProfile(userProfiles.activeAuthMethod, complete);
            return;
        }
        RefreshAndLogin(complete);
    }
    #endregion

    #region Profile Helpers
    /// <summary>
    /// Only checks that the active profile's token is non-empty; expiry is not checked.
    /// </summary>
    public bool IsAccessTokenValid()
    {
        return (string.IsNullOrEmpty(AccessToken) == false);
    }

    public bool IsGameClientAuthenticated()
    {
        return (activeProfile != null && RENNETRAGameClient.instance.Status == NetClientSFS.Status.LoggedIn);
    }

    /// <summary>
    /// Returns the first profile with the given method, or null when there is none or Init has not
    /// run.
    /// </summary>
    public RENNETRAUserProfile FindProfile(RENNETRAUserAuthMethod authMethod)
    {
        if (userProfiles == null)
            return null;
        
        foreach (RENNETRAUserProfile profile in userProfiles.profiles)
        {
            if (profile.authMethod == authMethod)
                return profile;
        }
        return null;
    }
    #endregion

    #region Helpers methods
    public void ActiveProfile(RENNETRAUserAuthMethod authMethod, Action<Exception> complete)
    {     
        LoginWithPreferedProfile(authMethod, complete);
    }
    
    /// <summary>
    /// Removing Facebook also logs out of the SDK. The list is saved before the game-server logout,
    /// and the logout's result is passed to complete.
    /// </summary>
    public void RemoveProfile(RENNETRAUserAuthMethod authMethod, Action<Exception> complete)
    {
        switch (authMethod)
        {
            case RENNETRAUserAuthMethod.Facebook:
                FacebookServices.Authenticator.Logout();
                break;
        }
        
        userProfiles.RemoveProfile(authMethod);
        userProfiles.Save();

        LogoutSmartfox(complete);
    }

    /// <summary>
    /// Refreshs the token.
    /// tokenRefreshing = true will block all other go pass this
    /// </summary>
    /// <param name="complete">Complete.</param>
    public void RefreshToken(Action<Exception> complete)
    {
        // Every caller is queued first, so while a refresh is running a later caller simply waits
        // for that refresh's reply.
        pendingRefreshTokenRequest.Add(complete);
        if (tokenRefreshing)
            return;
        
        tokenRefreshing = true;
        // Without a profile nothing is sent: the flag is cleared and this caller leaves the queue.
        if (activeProfile == null)
        {
            tokenRefreshing = false;
            pendingRefreshTokenRequest.Remove(complete);
            if (complete != null)
                complete (new RENNETRAServiceException(BCDXAPIServerErrorCodes.INVALID_PARAMETER));
            return;
        }
        
        Dictionary<string, object> formData = new Dictionary<string, object>();
        BCDXHTTPClient.BuildClientParams(ref formData);
        formData["refresh_token"] = activeProfile.refreshToken;

        BCDXHTTPClient.instance.Post("/api/refresh-token/", formData, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode json)
            {
                // Cleared before any callback runs, so a callback can start a new refresh.
                tokenRefreshing = false;

                if (code == BCDXAPIServerErrorCodes.NONE)
                {
                    activeProfile.accessToken = json["access_token"];
                    activeProfile.refreshToken = json["refresh_token"];
                    // Saving persists the new tokens; after a login, activeProfile is the same
                    // object stored in userProfiles, so Encode writes them.
                    userProfiles.Save();
                    
                    if (complete != null)
                        complete (null);
                    
                    // Walking a copy keeps callbacks that touch the queue from disturbing the
                    // loop, and the starting caller is skipped because it was answered just above.
                    var pendingRequestCopy = new List<System.Action<System.Exception>>(pendingRefreshTokenRequest);
                    foreach (var pendingRequest in pendingRequestCopy)
                    {
                        if (pendingRequest != null && pendingRequest != complete)
                            pendingRequest(null);      
                    }
                    
                    pendingRefreshTokenRequest.Clear();
                }
                else
                {
                    // On failure every queued caller hears of it too, and the queue is emptied.
                    var error = new RENNETRAServiceException(code);
                    if (complete != null)
                        complete (error);

                    var pendingRequestCopy = new List<System.Action<System.Exception>>(pendingRefreshTokenRequest);
                    foreach (var pendingRequest in pendingRequestCopy)
                    {
                        if (pendingRequest != null && pendingRequest != complete)
                            pendingRequest(error);
                    }

                    pendingRefreshTokenRequest.Clear();
                }
            });
    }
    #endregion
    #region Internal methods
    /// <summary>
    /// Tries to login with preferedProfile
    /// </summary>
    /// <param name="preferredMethod">Preferred method.</param>
    private void LoginWithPreferedProfile(RENNETRAUserAuthMethod preferredMethod, Action<Exception> complete)
    {
        // With guest accounts disabled, every login goes through Facebook whatever method was
        // asked for.
        if (RENNETRA.Build.ThisAppManifest.Instance.EnableGuestAccount == false)
        {
            preferredMethod = RENNETRAUserAuthMethod.Facebook;
        }
        
        // May be null, in which case the guest authenticator creates a new account.
        var profile = FindProfile(preferredMethod);
        var loginCallback = new Action
            <Exception, RENNETRAUserProfile>((ex, loggedInProfile) =>
                     {                         
                            if (ex == null)
                            {
                                // A linked login replaces the stored guest entry, so the guest
                                // profile is dropped.
                                if (loggedInProfile.isLinked)
                                {
                                    userProfiles.RemoveProfile(RENNETRAUserAuthMethod.Guest);
                                }
                                
                                // The profile is stored and made active before pending token
                                // actions run, so those actions see the new AccessToken.
                                userProfiles.ActiveProfile(loggedInProfile);
                                userProfiles.Save();
                                activeProfile = loggedInProfile;
                                suggestDisplayName = loggedInProfile.suggestDisplayName;
                                InvokeAllPendingTokenBasedRequests();

                                if (loggedInProfile.authMethod == RENNETRAUserAuthMethod.Facebook)
                                {
                                    // Check viral invitation (made from another FB accounts, not yet authenticated)
                                    ReferralService.instance.CheckInviteRequestsForReferral();
                                }
                                
                                // Any existing game-server session is closed first; a logout error
                                // is ignored and the connect goes ahead.
                                LogoutSmartfox(
                                    delegate (Exception logoutError)
                                    {
                                        LoginSmartfox(complete);
                                    }
                                );
                            }
                            else
                            {                                 
                                // The cast assumes every login error is a
                                // RENNETRAServiceException; any other type throws here.
                                ProcessAuthenticateFailed((RENNETRAServiceException)ex, complete);
                            }
                        });
        
        // Methods other than Guest and Facebook start no login, so complete is never called for
        // them.
        switch (preferredMethod)
        {
            case RENNETRAUserAuthMethod.Guest:
                guestAuthenticator.Login(profile, loginCallback);
                break;
            case RENNETRAUserAuthMethod.Facebook:
                FacebookServices.Authenticator.Login(loginCallback);
                break;
        }
    }

    private void RefreshAndLogin(Action<Exception> complete)
    {
        RefreshToken(delegate (Exception ex) {
            if (ex == null)
            {
                // Queued token-based actions run after a successful refresh, before the
                // game-server login.
                InvokeAllPendingTokenBasedRequests();
                LoginSmartfox(complete);
            }
            else
            {                
                // A refresh failure is handled by its code, for example AUTH_INVALID_REFRESH_TOKEN
                // leads to a fresh login with the active method.
                ProcessAuthenticateFailed((RENNETRAServiceException)ex, complete);
            }
        });
    }
    
    private void LoginSmartfox(Action<Exception> complete)
    {                                
        //Connect to smartfox server then login
        string serverHost   = RENNETRASystem.instance.IsProductionBuild? RENNETRASystem.instance.GameServerHostDomain: RENNETRASystem.instance.GameServerHost;
        int serverPort      = RENNETRASystem.instance.GameServerPort;
        var socketType      = NetClientSFS.NetworkType.Socket;
        string gameZone     = RENNETRASystem.instance.GameServerZone;

        Debug.LogError("Connect to " + serverHost + ",  port: " + serverPort);
        // Sends activeProfile's current token, so this must follow a successful login or refresh.
        RENNETRAGameClient.instance.ConnectAndLogin(serverHost, serverPort, socketType, gameZone, activeProfile.accessToken, string.Empty)
        .Then(delegate()
              {
            Debug.Log ("[Login Smartfox] Successful!");
            RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserAuthenticator);
            // On success the retry counter is reset and the authentication panel is hidden before
            // the caller is told.
            numberOfRetriesAuthenticate = 0;

            RENNETRAUtils.RequestRefreshProfile();
                
            if(complete != null)
                complete (null);
        })
        .Catch(delegate(Exception ex)
               {
            // Each connect failure maps to one of two codes: ALREADY_LOGGED for
            // AlreadyLoggedException and UNKNOWN_ERROR for anything else.
            BCDXAPIServerErrorCodes errorCode = BCDXAPIServerErrorCodes.CONNECT_SMARTFOX_UNKNOWN_ERROR;
            if (ex is AlreadyLoggedException)
            {
                errorCode = BCDXAPIServerErrorCodes.CONNECT_SMARTFOX_ALREADY_LOGGED;
            }
            Debug.LogError("[Authentication] Failed with code: " + errorCode);

            if (errorCode == BCDXAPIServerErrorCodes.AUTH_INVALID_REFRESH_TOKEN && numberOfRetriesAuthenticate < 5)
            {
                numberOfRetriesAuthenticate++;
                Debug.Log("Auto retry number " + numberOfRetriesAuthenticate);
                if (autoAuthenticateCoroutine != null)
                    StopCoroutine(autoAuthenticateCoroutine);
                autoAuthenticateCoroutine = StartCoroutine(WaitForProcessAuthenticateFailed(errorCode, complete));
            }
            else
            {
                numberOfRetriesAuthenticate = 0;
                // The dialog offers only OK. Choosing it routes the code to
                // ProcessAuthenticateFailed, where ALREADY_LOGGED starts a fresh login and
                // UNKNOWN_ERROR ends the attempt unless the game client is already logged in.
                BCDXGUIMessageDialog.Show(
                    delegate(RENNETRADialogResult result)
                    {                        
                        if (result == RENNETRADialogResult.Ok)
                        {                                    
                            ProcessAuthenticateFailed(new RENNETRAServiceException(errorCode), complete);
                        }
                        else if (complete != null)
                            complete(ex);
                        return true;
                    },
                    errorCode.ToLocalizedString(),
                    ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.AUTHENTICATE_DIALOG_TITLE),
                    RENNETRAMessageBoxButtons.OK);
            }
        });
    }
    private IEnumerator WaitForProcessAuthenticateFailed(BCDXAPIServerErrorCodes errorCode, Action<Exception> complete)
    {
        // Defers the failure handling by a tenth of a second instead of running it inside the
        // connect callback.
        yield return new WaitForSeconds(0.1f);
        ProcessAuthenticateFailed(new RENNETRAServiceException(errorCode), complete);
    }
    
    /// <summary>
    /// Picks the recovery by code. AUTH_ACCOUNT_NOT_FOUND removes the active profile and runs
    /// Authenticate again. An invalid refresh token or an existing game login starts a fresh login
    /// with the active method. Login failures and Facebook failures or cancels go straight to
    /// complete.
    /// </summary>
    private void ProcessAuthenticateFailed(RENNETRAServiceException failure, Action<Exception> complete)
    {
        switch (failure.ErrorCode)
        {
            case BCDXAPIServerErrorCodes.AUTH_ACCOUNT_NOT_FOUND:
            RemoveProfile(ActiveMethod, delegate(Exception ex){                         
                if (ex != null)
                {
                    //CANNOT CONNECT SERVER!
                    if (complete != null)
                        complete(ex);
                }
                else
                {
                    Authenticate(complete);
                }
            });
            break;
            case BCDXAPIServerErrorCodes.AUTH_INVALID_REFRESH_TOKEN:
            case BCDXAPIServerErrorCodes.CONNECT_SMARTFOX_ALREADY_LOGGED:
            LoginWithPreferedProfile(ActiveMethod, complete);
            break;
            case BCDXAPIServerErrorCodes.AUTH_LOGIN_FAIL:
            case BCDXAPIServerErrorCodes.FACEBOOK_LOGIN_FAILED:
            case BCDXAPIServerErrorCodes.FACEBOOK_LOGIN_CANCELED:
            if (complete != null)
                complete(failure);
            break;
            default:
                // Any other code counts as success while the game client is still logged in; for
                // example, a failed refresh during a live game session hides the panel and reports
                // no error.
                if (IsGameClientAuthenticated())
            {
                RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserAuthenticator);
                if (complete != null)
                    complete(null);
            }
                else if (complete != null)
                complete(failure);
            break;
        }
    }

    private void LogoutSmartfox(Action<Exception> complete)
    {
        // Without a game session this reports success at once; a failed logout reaches complete as
        // an error.
        if (IsGameClientAuthenticated())
        {
            RENNETRAGameClient.instance.Logout()
            .Then(delegate() {
                if (complete != null)
                    complete(null);
            })
            .Catch(delegate(Exception ex) {
                if (complete != null)
                    complete(ex);
            });//its ok if we cant talk to smartfox server and logout fail.
        }
        else
        {
            if (complete != null)
                complete(null);
        }
    }
    #endregion  

    #region pending token based request
    /// <summary>
    /// Executes the token based action whenever token id definitely valid.
    /// </summary>
    /// <param name="action">Action.</param>
    public void ExecuteTokenBasedAction(Action action)
    {
        // Actions wait until a token exists and run after the next successful refresh or login.
        if (IsAccessTokenValid() == false)
        {
            // Queued actions run from InvokeAllPendingTokenBasedRequests after the next successful
            // login or refresh.
            pendingAccessTokenRequest.Add(action);
            return;
        }
        action();
    }   
    
    void InvokeAllPendingTokenBasedRequests()
    {
        // Actions run in the order they were queued, and the list is emptied afterwards.
        foreach(Action request in pendingAccessTokenRequest)
        {
            request();
        }
        pendingAccessTokenRequest.Clear();
    }

    #endregion
}
