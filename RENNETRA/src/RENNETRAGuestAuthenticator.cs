/*
 * Logs in with a guest account in two steps. When no stored profile is given, the guest-account
 * endpoint creates one, and the reply's username, display name and tokens build a new unlinked
 * Guest profile. InternalLogin then posts that username to login-guest and overwrites the
 * profile's tokens with the reply. Failures arrive as a RENNETRAServiceException with a null
 * profile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNETRA.Services;

public class RENNETRAGuestAuthenticator : MonoBehaviour
{
	public RENNETRAGuestAuthenticator()
	{
	}

	public void Login(RENNETRAUserProfile activeProfile, Action<Exception, RENNETRAUserProfile> complete)
	{
		Dictionary<string, object> formData = new Dictionary<string, object>();
		BCDXHTTPClient.BuildClientParams(ref formData);

		if (activeProfile == null) //New profile?
		{
			BCDXHTTPClient.instance.Post("/api/guest-account/", formData, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
				{
					// With no callback, the new account's reply is dropped and no login follows.
					if (complete == null)
						return;

					if (code == BCDXAPIServerErrorCodes.NONE)
					{
						RENNETRAUserProfile newProfile = new RENNETRAUserProfile()
						{
							authMethod = RENNETRAUserAuthMethod.Guest,
							userName = data["username"],
							displayName = data["display_name"],
							suggestDisplayName = string.Empty,
							accessToken = data["access_token"],
							refreshToken = data["refresh_token"],
							isLinked = false,
							platform = Application.platform.ToString()
						};	 
						InternalLogin(newProfile, complete);
					}
					else
					{
						complete(new RENNETRAServiceException(code), null);
					}
				});
		}
		else
		{
			InternalLogin(activeProfile, complete);
		}
	}

	private void InternalLogin(RENNETRAUserProfile profile, Action<Exception, RENNETRAUserProfile> complete)
	{
		Dictionary<string, object> formData = new Dictionary<string, object>();
		BCDXHTTPClient.BuildClientParams(ref formData);
		
		// Only the username and the client params are sent; the stored tokens are not.
		formData["username"] = profile.userName;  

		BCDXHTTPClient.instance.Post("/api/login-guest/", formData, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
			{
				if (code == BCDXAPIServerErrorCodes.NONE)
				{		 
					// The profile object passed in is updated in place, so a stored profile
					// receives the fresh tokens directly.
					profile.accessToken = data["access_token"];
					profile.refreshToken = data["refresh_token"];		 
					if (complete != null)
						complete(null, profile);
				}
				else if (complete != null)
				{
					complete(new RENNETRAServiceException(code), null); 
				}
			});
	} 
}
