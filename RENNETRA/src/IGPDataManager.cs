/*
 * Two jackpot sizes, an app install status, and a parameterless callback delegate type.
 */
using GFramework;
using System.CodeDom;
using UnityEngine;

public enum JackpotType
{
	Large,
	Mini
}

public enum InGamePromotionAppStatus
{
	None,
	Installed,
	NonInstalled
}

public delegate void IGPGetAdNetConfigCallback();
