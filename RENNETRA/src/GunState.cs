/*
 * Two gun states; Idle is 0 and so the default value.
 */
using UnityEngine;

public enum GunState {
	Idle,
	Firing
}
