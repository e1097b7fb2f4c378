using UnityEngine;

/// <summary>
/// Kiểu tiền trong game.
/// </summary>
public enum RENNETRACurrency
{
	/// <summary>
	/// Explicit values keep Diamond 0 and Gold 1 even if members are reordered.
	/// </summary>
	Diamond	=	0,
	Gold	=	1
}
