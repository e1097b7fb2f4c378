/// <summary>
/// Base of the messages the game client hands on from the game server, named by their command.
/// </summary>
public class NetModel
{
	public NetModel()
	{
	}

	public string CmdName
	{
		set;
		get;
	}
}
