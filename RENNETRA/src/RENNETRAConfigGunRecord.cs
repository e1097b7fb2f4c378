using System;
using GFramework;
using System.Collections.Generic;

/// An record of gun configuration object
public class RENNETRAConfigGunRecord : IConfigDataRecord
{
	/// id
	public int id;
	/// bullet prefab name under RENNETRA/Gun/
	public string bulletName;
	/// impact effect prefab name under RENNETRA/Effect/
	public string impactEffectName;
	/// price of one bullet, times the bet rate
	public int bulletPrice;
	/// bullet speed
	public float bulletSpeed;
	/// seconds between two shots
	public float cooldown;
	/// fishes one bullet can hit
	public int maxHits;
	/// radius of the area a hit reaches
	public float bulletAoe;

	public RENNETRAConfigGunRecord()
	{
	}

	/// Fetch data from String list
	public void FetchData(IList<string> rowData)
	{
		// Column order is fixed: id, bulletName, impactEffectName, bulletPrice, bulletSpeed,
		// cooldown, maxHits, bulletAoe.
		id = this.ReadInt(rowData[0], 0);
		bulletName = rowData[1];
		impactEffectName = rowData[2];
		bulletPrice = this.ReadInt(rowData[3], 0);
		bulletSpeed = this.ReadFloat(rowData[4], 0);
		cooldown = this.ReadFloat(rowData[5], 0);
		maxHits = this.ReadInt(rowData[6], 1);
		bulletAoe = this.ReadFloat(rowData[7], 0);
	}
}
