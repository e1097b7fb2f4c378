/*
 * Pairs a user with the game room they entered, for join listeners.
 */
using Sfs2X.Entities;
using UnityEngine;

public class EPSFSUserJoin
{
	public EPSFSUserJoin()
	{
	}


	public User User
	{
		set;
		get;
	}

	public Room Room
	{
		set;
		get;
	}
}
