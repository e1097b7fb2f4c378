using GFramework;

/// A table contain all RENNETRAConfigFishRecord
public class RENNETRAConfigFish : ConfigDataTable<RENNETRAConfigFishRecord>
{
	public RENNETRAConfigFish() : base("ConfigFish")
	{
	}

	protected override void OnDataLoaded()
	{
		this.RebuildIndexField("id", (r) => r.id);
	}

	/// The fish with this id, or null
	public RENNETRAConfigFishRecord GetFishByID(int id)
	{
		return this.FindRecordByIndex("id", id);
	}
}
