using RENNETRA;
using UnityEngine;

/// <summary>
/// Adds nothing to RENNETRAPlayerController and behaves exactly as it does.
/// </summary>
public class RENNETRAFreeModePlayerController : RENNETRAPlayerController
{
}
