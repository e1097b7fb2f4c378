/*
 * Describes one shot: the shooting user, its time and a direction vector.
 */
using UnityEngine;

public class NMShoot : NetModel
{
	public NMShoot()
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

	public Vector3 Direction
	{
		set;
		get;
	}
}
