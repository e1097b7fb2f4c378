using UnityEngine;

/// <summary>
/// Kiểu Menu tròn hiện tại là gì?.
/// </summary>
public enum FHCircleMenuRotatingType
{
    /// <summary>
    /// None is -1 so Show is 0 and Hide is 1.
    /// </summary>
    None    =-1,
    Show    = 0,
    Hide    = 1
}
