/*
 * Subclass that inherits every player controller behaviour and adds no members.
 */
using UnityEngine;

public class BCDXVSModePlayerController : RENNETRAPlayerController {
}
