/// <summary>
/// Kinds of the messages the API server keeps for a player.
/// </summary>
public enum BCDXAPIMessageType
{
	NORMAL = 0,
	LOW_BALANCE_REBUY = 1
}
