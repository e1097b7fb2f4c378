using UnityEngine;

/// <summary>
/// Stand-in for the game's native phone utility plug-in (a device service): this device has no
/// other apps installed, so launching one only logs it.
/// </summary>
public static class RENNETRAPhoneUtilityBinding
{
	public static bool HasPackageInstalled(string packageName)
	{
		return false;
	}

	public static void LaunchApp(string packageName)
	{
		Debug.Log("[PhoneUtility] Launch " + packageName);
	}
}
