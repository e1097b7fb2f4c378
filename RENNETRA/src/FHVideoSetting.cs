/*
 * Two video quality levels, with SD stored as 0 and HD as 1.
 */
using UnityEngine;

public enum FHVideoSetting
{
    SD = 0,
    HD = 1
}
