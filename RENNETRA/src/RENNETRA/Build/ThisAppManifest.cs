using UnityEngine;

namespace RENNETRA.Build
{
	/// <summary>
	/// This app's build manifest, bundled as Resources/RENNETRA/AppManifest. Beside the common fields
	/// it switches guest accounts and cash-out on or off and names the API server.
	/// </summary>
	[System.Serializable]
	public class ThisAppManifest : Pelnevel.Build.AppManifest
	{
		[SerializeField] private bool enableGuestAccount;
		[SerializeField] private bool enableCout;
		[SerializeField] private string apiUrl;

		public bool EnableGuestAccount { get { return enableGuestAccount; } }
		public bool EnableCout { get { return enableCout; } }
		public string ApiUrl { get { return apiUrl; } }

		private static ThisAppManifest _instance;

		public static ThisAppManifest Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Load<ThisAppManifest>(Resources.Load<TextAsset>("RENNETRA/AppManifest").text);
				}
				return _instance;
			}
		}
	}
}
