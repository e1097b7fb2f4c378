/// <summary>
/// Các trạng thái của đối tượng call back.
/// </summary>
public enum RENNETRAProgressableStatus
{
    /// <summary>
    /// Pending is 0, so a new task reads as not started.
    /// </summary>
    Pending,
    Running,
    Finished
}
