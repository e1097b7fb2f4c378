using UnityEngine;

/// <summary>
///  Kiểu tab của referrer.
/// </summary>
public enum BCDXUIReferrerTabType
{
	/// <summary>
	/// Starts at 1, so 0 is not a valid tab.
	/// </summary>
	Info = 1,
	Status = 2,
	ReferralList = 3,
	Help = 4
}
