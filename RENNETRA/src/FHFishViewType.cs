using UnityEngine;

/// <summary>
/// Kiểu phần hiển thị của cá là gì
/// </summary>
public enum FHFishViewType
{
    /// <summary>
    /// None is 0, so a fish with no view type set shows nothing.
    /// </summary>
    None,
    Sprite2D,
    Model3D
}
