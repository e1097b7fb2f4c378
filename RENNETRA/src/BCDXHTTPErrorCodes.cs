using UnityEngine;

/// <summary>
/// Mã lỗi của http request.
/// </summary>
public static class BCDXHTTPErrorCodes
{
    /// <summary>
    /// Plain ints, not an enum, so they can be compared directly with numeric results.
    /// </summary>
    public const int SUCCESS	= 0;
	public const int NOT_CONNECT = 1;
	public const int ERROR		= 2;
}
