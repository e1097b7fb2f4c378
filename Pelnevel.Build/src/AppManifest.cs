/*
 * Holds per-build app settings and a version number, and turns both to and from JSON text with
 * Unity's JsonUtility. The manifest's Version is written as a nested object inside the manifest's
 * JSON.
 */
using UnityEngine;

namespace Pelnevel.Build
{
	[System.Serializable]
	public class AppManifest
	{
		[SerializeField] private string appCode;
		[SerializeField] private string bundleId;
		[SerializeField] private string facebookAppId;
		[SerializeField] private bool isProduction;
		[SerializeField] private Version version;
		[SerializeField] private string buildName;

		public string AppCode    { get{ return appCode; } set{ appCode = value; } }
		public string BundleId   { get{ return bundleId; } set{ bundleId = value; } }
		public string FacebookAppId { get{ return facebookAppId; } set{ facebookAppId = value; } }
		public bool IsProduction { get{ return isProduction; } set{ isProduction = value; } }
		public Version Version   { get{ return version; } set{ version = value; } }
		public string BuildName  { get{ return buildName; } set{ buildName = value; } }

		/// <summary>
		/// Generic T lets a subclass of AppManifest be read back with its own extra serialized
		/// fields.
		/// </summary>
		public static T Load<T>(string json) where T : AppManifest
		{
			return JsonUtility.FromJson<T>(json);
		}

		public string Save()
		{
			return JsonUtility.ToJson(this);
		}
	}

	[System.Serializable]
	public class Version
	{
		public int major;
		public int minor;
		public int patch;
		public int buildNumber;
		public string gitHash;
		public string suffix;

		/// <summary>
		/// Leaves every number at zero and both strings null.
		/// </summary>
		public Version(){}

		public Version(int major, int minor, int patch, int buildNumber)
		{
			this.major = major;
			this.minor = minor;
			this.patch = patch;
			this.buildNumber = buildNumber;
		}

		public string VersionStringFull
		{
			get
			{
				// Example: 1.2.3 build 45 with gitHash "abc" and no suffix gives "1.2.3.45.abc"; a
				// null or empty part adds no dot.
				return string.Format(
					"{0}.{1}.{2}.{3}{4}{5}",
					major,
					minor,
					patch,
					buildNumber,
					string.IsNullOrEmpty(gitHash) ? "" : "." + gitHash,
					string.IsNullOrEmpty(suffix)  ? "" : "."+suffix
				);
			}
		}

		public string VersionString
		{
			get
			{
				// Drops buildNumber, gitHash and suffix, giving for example "1.2.3".
				return string.Format("{0}.{1}.{2}", major, minor, patch);
			}
		}

		public static Version Load(string json)
		{
			return JsonUtility.FromJson<Version>(json);
		}
		public string Save()
		{
			return JsonUtility.ToJson(this);
		}
	}
}
