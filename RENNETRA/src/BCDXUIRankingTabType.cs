using UnityEngine;

/// <summary>
/// Kiểu tab khi chiếu panel ranking.
/// </summary>
public enum BCDXUIRankingTabType
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid tab.
    /// </summary>
    Megaprize = 1,
    CashOut = 2
}
