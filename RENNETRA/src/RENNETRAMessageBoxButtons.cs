using UnityEngine;

/// <summary>
/// Định nghĩa cái nút nào sẽ hiện trên message box.
/// </summary>
public enum RENNETRAMessageBoxButtons
{
    /// <summary>
    /// OK is 0, so a message box with no buttons chosen shows a single OK button.
    /// </summary>
    OK,
    OKCancel,
    AbortRetryIgnore,
    YesNoCancel,
    YesNo,
    RetryCancel,
}
