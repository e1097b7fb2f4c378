/// <summary>
/// Kiểu group là gì?.
/// </summary>
public enum FGType
{
    /// <summary>
    /// GROUP_NORMAL is 0 and is the default group type.
    /// </summary>
    GROUP_NORMAL,
    GROUP_LOOP,
    GROUP_ACTION
};
