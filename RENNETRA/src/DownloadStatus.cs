/// <summary>
/// Trạng thái của việc download.
/// </summary>
public enum DownloadStatus
{
    /// <summary>
    /// Chưa bắt đầu download.
    /// </summary>
    Notyet,

    /// <summary>
    /// Đang ở trong hàng chờ download.
    /// </summary>
    Queuing,

    /// <summary>
    /// Đang được download.
    /// </summary>
    Downloading,

    /// <summary>
    /// Download thành công.
    /// </summary>
    Succeeded,

    /// <summary>
    /// Download thất bại.
    /// </summary>
    Failed
}
