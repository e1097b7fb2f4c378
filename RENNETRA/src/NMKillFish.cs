/*
 * Records a user's kill at a given time, listing every fish killed by id and price.
 */
using UnityEngine;

public class NMKillFish : NetModel
{
	public NMKillFish()
	{
	}

	public RENNETRAUser User
	{
		set;
		get;
	}

	public float Time
	{
		set;
		get;
	}

	public NMFish[] Fishes
	{
		set;
		get;
	}
}

public class NMFish
{
	public NMFish()
	{
	}

	public int Id
	{
		set;
		get;
	}

	public int Price
	{
		set;
		get;
	}
}
