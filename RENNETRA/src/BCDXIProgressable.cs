/// <summary>
/// Hàm callback.
/// </summary>
public delegate bool RENNETRAMessageCallback(RENNETRADialogResult result);

/// <summary>
/// Interface trả về giá trị thay đổi.
/// </summary>
public interface BCDXIProgressable
{
    /// <summary>
    /// Trả về giá trị 0.0f-1.0f.
    /// </summary>
    float GetProgress();

    /// <summary>
    /// Trả về trạng thái của tiến trình.
    /// </summary>
    RENNETRAProgressableStatus GetProgressStatus();
}
