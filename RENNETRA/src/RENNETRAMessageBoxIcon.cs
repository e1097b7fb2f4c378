using UnityEngine;

/// <summary>
/// Định nghĩa icon nào sẽ hiện trên message box.
/// </summary>
public enum RENNETRAMessageBoxIcon
{
    /// <summary>
    /// Stop and Error share one look, as do Warning and Exclamation, and Information and Asterisk;
    /// they are separate names for the same icon.
    /// </summary>
    None,
    Hand,       // Hiện icon màu đỏ có hình dấu chân
    Exclamation,// Hiện icon màu trắng có hình chấm than
    Asterisk,   // Hiện icon màu trắng có hình chữ i trong duex
    Stop,       // Hiện icon màu đỏ có hình chữ X
    Error,      // Hiện icon màu đỏ có hình chữ X
    Warning,    // Hiện icon màu trắng có hình chấm than
    Information,// Hiện icon màu trắng có hình chữ i trong duex
}
