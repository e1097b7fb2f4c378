using UnityEngine;

/// <summary>
/// Kiểu của player.
/// </summary>
public enum FHPlayerMode
{
    /// <summary>
    /// None is -1 so Single can be 0.
    /// </summary>
    None    = -1,
    Single  = 0,
    Multi   = 1,
    Online  = 2,
}
