using UnityEngine;

/// <summary>
/// Trạng thái của payment.
/// </summary>
public enum RENNETRAShopPaymentStatus
{
    /// <summary>
    /// Giao dịch mới được tạo ra
    /// </summary>
    Pending = 1,

    /// <summary>
    /// Giao dịch đã được thanh toán nhưng chưa nhận tiền
    /// </summary>
    Paid = 2,

    /// <summary>
    /// Giao dịch đã được thanh toán và chuyển tiền.
    /// </summary>
    Success = 3,

    /// <summary>
    /// Giao dịch bị thất bại.
    /// </summary>
    Fail = 4
}
