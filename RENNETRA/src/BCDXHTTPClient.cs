using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RENNETRA.Build;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client of the game's HTTP API server. Requests carry their fields as a JSON object (POST) or a
/// query string (GET); replies come as {"code": error code, "data": payload}. Callbacks run on the
/// main loop.
/// </summary>
public class BCDXHTTPClient : SingletonMono<BCDXHTTPClient>
{
	/// <summary>
	/// Raised after each profile refresh; SwitchProfile is set when the profile now belongs to
	/// another account than before (a login or a switch).
	/// </summary>
	public RENNETRA.Network.UnityEvent<RENNETRAProfileUpdateArgs> eventProfileUpdate = new RENNETRA.Network.UnityEvent<RENNETRAProfileUpdateArgs>();

	public RENNETRAProfile CurrentProfile { get; private set; }

	public static bool isInternetReachable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public static string GetAPIURL(string path)
	{
		return ThisAppManifest.Instance.ApiUrl + path;
	}

	/// <summary>
	/// Adds the fields every API call that identifies the client carries.
	/// </summary>
	public static void BuildClientParams(ref Dictionary<string, object> data)
	{
		if (data == null)
		{
			data = new Dictionary<string, object>();
		}
		data["app_code"] = SingletonMono<RENNETRASystem>.instance.AppCode;
		data["platform"] = Application.platform.ToString();
		data["device_id"] = SystemHelper.deviceUniqueID;
		data["version"] = ThisAppManifest.Instance.Version.VersionString;
	}

	void Update()
	{
		eventProfileUpdate.Update();
	}

	#region Raw downloads
	/// <summary>
	/// Code 0 with the body, 1 when the server could not be reached (worth a retry), 2 for an HTTP
	/// error status.
	/// </summary>
	public void GetText(string url, Action<int, string> complete)
	{
		StartCoroutine(Download(url, null, (code, request) => complete(code, code == BCDXHTTPErrorCodes.SUCCESS ? request.downloadHandler.text : null)));
	}

	public void GetBytesWithProgress(string url, Action<float> progress, Action<int, byte[]> complete)
	{
		StartCoroutine(Download(url, progress, (code, request) => complete(code, code == BCDXHTTPErrorCodes.SUCCESS ? request.downloadHandler.data : null)));
	}

	private IEnumerator Download(string url, Action<float> progress, Action<int, UnityWebRequest> complete)
	{
		UnityWebRequest request = UnityWebRequest.Get(url);
		UnityWebRequestAsyncOperation operation = request.SendWebRequest();
		while (!operation.isDone)
		{
			if (progress != null)
			{
				progress(request.downloadProgress);
			}
			yield return null;
		}
		int code = request.isNetworkError ? BCDXHTTPErrorCodes.NOT_CONNECT : request.isHttpError ? BCDXHTTPErrorCodes.ERROR : BCDXHTTPErrorCodes.SUCCESS;
		if (code == BCDXHTTPErrorCodes.SUCCESS && progress != null)
		{
			progress(1f);
		}
		complete(code, request);
		request.Dispose();
	}
	#endregion

	#region API requests
	/// <summary>
	/// A request without access token, to a path of the API server.
	/// </summary>
	public void Post(string path, Dictionary<string, object> data, Action<BCDXAPIServerErrorCodes, JSONNode> complete)
	{
		StartCoroutine(Request(HttpMethod.POST, GetAPIURL(path), data, complete));
	}

	/// <summary>
	/// A request without access token to a full URL; the code is the reply's error code as a number.
	/// </summary>
	public void SendRequest(HttpMethod method, string url, Dictionary<string, object> data, Action<int, JSONNode> complete)
	{
		StartCoroutine(Request(method, url, data, (code, json) => complete((int)code, json)));
	}

	/// <summary>
	/// A request to a path of the API server with the player's access token. When the server
	/// answers that the token is no longer valid, the token is refreshed and the request sent once
	/// more.
	/// </summary>
	public void SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod method, string url, Dictionary<string, object> data, Action<BCDXAPIServerErrorCodes, JSONNode> complete)
	{
		SendWithToken(method, url, data, complete, true);
	}

	private void SendWithToken(HttpMethod method, string path, Dictionary<string, object> data, Action<BCDXAPIServerErrorCodes, JSONNode> complete, bool mayRefresh)
	{
		Dictionary<string, object> fields = data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
		fields["access_token"] = SingletonMono<RENNETRAUserAuthenticator>.instance.AccessToken;
		StartCoroutine(Request(method, GetAPIURL(path), fields, (code, json) =>
		{
			if (code == BCDXAPIServerErrorCodes.AUTH_INVALID_ACCESS_TOKEN && mayRefresh)
			{
				SingletonMono<RENNETRAUserAuthenticator>.instance.RefreshToken(ex =>
				{
					if (ex == null)
					{
						SendWithToken(method, path, data, complete, false);
					}
					else if (complete != null)
					{
						complete(code, json);
					}
				});
				return;
			}
			if (complete != null)
			{
				complete(code, json);
			}
		}));
	}

	private IEnumerator Request(HttpMethod method, string url, Dictionary<string, object> data, Action<BCDXAPIServerErrorCodes, JSONNode> complete)
	{
		UnityWebRequest request;
		if (method == HttpMethod.GET || method == HttpMethod.DELETE)
		{
			request = new UnityWebRequest(url + ToQuery(url, data), method.ToString());
		}
		else
		{
			request = new UnityWebRequest(url, method.ToString());
			request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(data ?? new Dictionary<string, object>())));
			request.SetRequestHeader("Content-Type", "application/json");
		}
		request.downloadHandler = new DownloadHandlerBuffer();
		yield return request.SendWebRequest();

		BCDXAPIServerErrorCodes code = BCDXAPIServerErrorCodes.HTTP_ERROR;
		JSONNode payload = null;
		if (!request.isNetworkError && !request.isHttpError)
		{
			JSONNode reply = JSON.Parse(request.downloadHandler.text);
			if (reply != null && reply["code"] != null)
			{
				code = (BCDXAPIServerErrorCodes)reply["code"].AsInt;
				payload = reply["data"];
			}
		}
		else
		{
			Debug.LogWarning("[HTTP] " + url + ": " + request.error);
		}
		request.Dispose();
		if (complete != null)
		{
			// Error replies still hand on an object, so callers can read fields such as "message".
			complete(code, payload == null ? new JSONClass() : payload);
		}
	}

	private static string ToQuery(string url, Dictionary<string, object> data)
	{
		if (data == null || data.Count == 0)
		{
			return string.Empty;
		}
		StringBuilder query = new StringBuilder(url.Contains("?") ? "&" : "?");
		foreach (var item in data)
		{
			if (query.Length > 1)
			{
				query.Append('&');
			}
			query.Append(Uri.EscapeDataString(item.Key)).Append('=').Append(Uri.EscapeDataString(Convert.ToString(item.Value, System.Globalization.CultureInfo.InvariantCulture)));
		}
		return query.ToString();
	}
	#endregion

	/// <summary>
	/// Fetches the player's profile and raises eventProfileUpdate with it.
	/// </summary>
	public void RequestRefreshProfile()
	{
		SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/profile/", null, (code, data) =>
		{
			if (code != BCDXAPIServerErrorCodes.SUCCESS)
			{
				Debug.LogWarning("[HTTP] Profile refresh failed: " + code);
				return;
			}
			RENNETRAProfile previous = CurrentProfile;
			CurrentProfile = new RENNETRAProfile(data);
			eventProfileUpdate.InvokeEventListenerOnUnityThread(new RENNETRAProfileUpdateArgs()
			{
				Profile = CurrentProfile,
				SwitchProfile = previous == null || previous.UserName != CurrentProfile.UserName
			}, null);
		});
	}
}
