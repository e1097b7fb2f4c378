/*
 * Obtains a push registration id from GCM and posts it, with the app code, to the server's
 * notification-register endpoint. Register must be called first: Init sets up GCM and installs
 * OnGCMRegistered, the only code that fills _registrationId, and the coroutine then polls that
 * field about once a second for up to roughly two minutes. Once an id has arrived it waits for the
 * user authenticator to hold a non-empty access token, pauses five more seconds and sends the
 * request. The outcome is only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RENNETRA.Services
{
	public class PushNotificationRegistration: SingletonMono<PushNotificationRegistration>
	{
		/// <summary>
		/// Stays null until the GCM callback delivers a non-empty id; the first loop in
		/// RegisterAndPost runs while this is null.
		/// </summary>
		private string _registrationId;

		public void Register()
		{
			Init();
			StartCoroutine(RegisterAndPost());
		}

		IEnumerator RegisterAndPost()
		{
			yield return new WaitForSeconds(1f);
			
			float totalTime = 0;
			while (_registrationId == null)
			{
				QueryRegistrationId();
				yield return new WaitForSeconds(1f);
				
				// Counts loop passes of about one second each, so after 120 passes the coroutine
				// ends and nothing is posted.
				++totalTime;
				if (totalTime >= 120f) // Waiting 2 minutes
					yield break;
			}
			
			// This wait has no time limit: it checks once a second for as long as the
			// authenticator's access token is empty.
			while (!RENNETRAUserAuthenticator.instance.IsAccessTokenValid()) 
			{ 
				yield return new WaitForSeconds(1f);
			}
			
			yield return new WaitForSeconds(5f);

			var httpClient = BCDXHTTPClient.instance;
			const HttpMethod method = HttpMethod.POST;
			const string url = "/api/notification-register/";
			var postData = new Dictionary<string, object>();
			postData.Add("app_id", RENNETRASystem.instance.AppCode);
			postData.Add("registration_id", _registrationId);
			
            httpClient.SendRequestAndRefreshAccessTokenIfNeeded(
                method, url, postData,
                delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data)
                {
                    if (code == BCDXAPIServerErrorCodes.NONE)
                    {
                        Debug.Log ("[APNS] Registration id sent, response id: " + data ["id"]);
                    }
                    else
                    {
                        Debug.LogError ("[APNS] Registration id sent failed, code id: " + code);
                    }
                });
        }
		
		private void Init()
		{
			GCM.Initialize();
			GCM.SetRegisteredCallback(OnGCMRegistered);
			GCM.Register(new string[] {"YOUR_GCM_SENDER_ID"});
		}

        private void OnGCMRegistered(string registrationId)
        {
            Debug.Log("[GCM] New registration id: " + registrationId);
            
            // An empty id is ignored, so the field stays null and the polling loop keeps waiting.
            if (registrationId == string.Empty)
                return;
            
            _registrationId = registrationId;
        }

        private void QueryRegistrationId()
        {
        }
	}

}
