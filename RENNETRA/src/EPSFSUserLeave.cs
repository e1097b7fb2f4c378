/*
 * Pairs a user with the game room they left, for leave listeners.
 */
using Sfs2X.Entities;
using UnityEngine;

public class EPSFSUserLeave
{
	public EPSFSUserLeave()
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
