/// <summary>
/// What the player chose beside accepting or denying an invitation.
/// </summary>
public class RENNETRABetInviterOption
{
	public bool denyInviterUntilEndSession;
}
