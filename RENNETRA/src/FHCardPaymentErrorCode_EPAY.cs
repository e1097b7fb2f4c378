/// <summary>
/// Mã lỗi tương ứng với message trả về của bên cổng thanh toán EPAY
/// </summary>
public static class FHCardPaymentErrorCode_EPAY
{
	/// <summary>
	/// Each value equals the number in the constant's name, with N marking a negative value, as in
	/// EPAY_ERROR_CODE_N10 holding -10.
	/// </summary>
	public const int EPAY_ERROR_CODE_1  = 1;
	public const int EPAY_ERROR_CODE_N1 = -1;
	public const int EPAY_ERROR_CODE_N2 = -2;
	public const int EPAY_ERROR_CODE_N3 = -3;
	public const int EPAY_ERROR_CODE_N4 = -4;
	public const int EPAY_ERROR_CODE_N10= -10;
	public const int EPAY_ERROR_CODE_N12= -12;
	public const int EPAY_ERROR_CODE_N99= -99;
	public const int EPAY_ERROR_CODE_5  = 5;
	public const int EPAY_ERROR_CODE_6  = 6;
	public const int EPAY_ERROR_CODE_99 = 99;
	/// <summary>
	/// The constants are not sorted by value, so -24 and -11 come after 99; look codes up by name
	/// rather than by position.
	/// </summary>
	public const int EPAY_ERROR_CODE_N24= -24;
	public const int EPAY_ERROR_CODE_N11= -11;
	public const int EPAY_ERROR_CODE_8  = 8;
	public const int EPAY_ERROR_CODE_3 = 3;
	public const int EPAY_ERROR_CODE_7 = 7;
	public const int EPAY_ERROR_CODE_4 = 4;
	public const int EPAY_ERROR_CODE_13= 13;
	/// <summary>
	/// Zero is one of the listed codes here, so a caller cannot use 0 to mean that no code was set.
	/// </summary>
	public const int EPAY_ERROR_CODE_0 = 0;
	public const int EPAY_ERROR_CODE_9 = 9;
	public const int EPAY_ERROR_CODE_10= 10;
	public const int EPAY_ERROR_CODE_11= 11;
	public const int EPAY_ERROR_CODE_12= 12;
	public const int EPAY_ERROR_CODE_50= 50;
	public const int EPAY_ERROR_CODE_51= 51;
	public const int EPAY_ERROR_CODE_52= 52;
	public const int EPAY_ERROR_CODE_53= 53;
	public const int EPAY_ERROR_CODE_54= 54;
	public const int EPAY_ERROR_CODE_55= 55;
}
