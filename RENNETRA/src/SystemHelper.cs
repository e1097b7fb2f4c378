using System;

public class SystemHelper
{
	private static string _deviceUniqueID;

	/// <summary>
	/// Gets the device ID formatted (lower case and no hyphens).
	/// </summary>
	/// <value>The device ID formatted.</value>
	public static string deviceUniqueID
	{
		get
		{
			// Computed on first read only; later reads reuse the cached string.
			if(_deviceUniqueID == null){
				computeDeviceUniqueID();
			}
			return _deviceUniqueID;
		}
	}

	private static void computeDeviceUniqueID(){
		// Generate unique ID
		string deviceID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
		
		// Example: "AB-C1" becomes "abc1".
		_deviceUniqueID = deviceID.Replace ("-", String.Empty).ToLower ();
	}

	/// <summary>
	/// The device as the support and cash-out requests describe it: model, system and device id.
	/// </summary>
	public static string GetDeviceInfo()
	{
		return string.Format("{0}; {1}; {2}", UnityEngine.SystemInfo.deviceModel, UnityEngine.SystemInfo.operatingSystem, deviceUniqueID);
	}
}
