/// <summary>
/// Game-wide values; the bet lists and the VS commission are replaced by the app config.
/// </summary>
public static class RENNETRADefines
{
	public static int[] BET_RATES = { 1, 2, 5, 10 };
	public static int[] BET_RATES_TRIAL = { 1 };

	public static float VS_MODE_COMMISSION_RATE = 0.05f;
	public static int[] VS_MODE_BET_ITEMS = { 10, 20, 50, 100 };

	/// <summary>
	/// Avatar sprites for players without a picture, picked by a hash of the name.
	/// </summary>
	public static string[] PLAYER_DEFAULT_AVATARS = { "avatar01", "avatar02", "avatar03", "avatar04" };
}
