using UnityEngine;

/// <summary>
/// Định nghĩa cái nút mà người dùng bấm trên message box.
/// </summary>
public enum RENNETRADialogResult
{
    /// <summary>
    /// None is 0, so an unset result reads as no button pressed.
    /// </summary>
    None,
    Ok,
    Cancel,
    Abort,
    Retry,
    Ignore,
    Yes,
    No
}
