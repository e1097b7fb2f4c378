using UnityEngine;

/// <summary>
/// Kiểu Menu tròn hiện tại là gì?.
/// </summary>
public enum FHCircleMenuType
{
    /// <summary>
    /// None is -1 so menu types start at 0.
    /// </summary>
    None        =-1,
    GoldPacks   = 0,
    Skills      = 1,
}
