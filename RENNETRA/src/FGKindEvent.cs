using UnityEngine;

/// <summary>
/// Những loại event có thể sinh ra trong animation phase.
/// </summary>
[System.Serializable]
public enum FGKindEvent
{
    /// <summary>
    /// STOP is fixed to 3, so 2 is never used; START, LOSE and CURVE follow as 4, 5 and 6.
    /// Serialized data keeps these numbers.
    /// </summary>
    NONE,
    VELOCITY,
    STOP = 3,
    START,
    LOSE,
    CURVE
}
