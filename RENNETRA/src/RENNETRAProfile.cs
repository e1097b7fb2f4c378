using SimpleJSON;

/// <summary>
/// The player's game profile as the API server last sent it (not the sign-in record, which is
/// RENNETRAUserProfile).
/// </summary>
public class RENNETRAProfile
{
	public string UserName { get; private set; }
	public string DisplayName { get; private set; }
	public int Diamond { get; private set; }
	public int TrialGold { get; private set; }

	public RENNETRAProfile(JSONNode data)
	{
		UserName = data["username"];
		DisplayName = data["display_name"];
		Diamond = data["diamond"].AsInt;
		TrialGold = data["trial_gold"].AsInt;
	}
}
