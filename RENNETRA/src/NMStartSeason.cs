/// <summary>
/// Describes a season start: an id, a name, a start time, a bool array of fish state, and timed
/// routes given as short arrays.
/// </summary>
public class NMStartSeason : NetModel
{
	public NMStartSeason ()
	{
	}

	public int SeasonId { get; set; }

	public string SeasonName { get; set; }

	public double StartTime { get; set; }

	public bool[] FishState  { get; set; }

	public NMScheduleRoute[] ScheduleRoutes  { get; set; }
}

public class NMScheduleRoute
{
	public NMScheduleRoute ()
	{
	}

	public float time  { get; set; }

	public short[] routes  { get; set; }
}
