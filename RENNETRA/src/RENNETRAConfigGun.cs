using GFramework;

/// A table contain all RENNETRAConfigGunRecord
public class RENNETRAConfigGun : ConfigDataTable<RENNETRAConfigGunRecord>
{
	public RENNETRAConfigGun() : base("ConfigGun")
	{
	}

	protected override void OnDataLoaded()
	{
		this.RebuildIndexField("id", (r) => r.id);
	}

	/// The gun with this id, or null
	public RENNETRAConfigGunRecord GetGunByID(int id)
	{
		return this.FindRecordByIndex("id", id);
	}
}
