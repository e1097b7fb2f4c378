/*
 * Names a user and which of their properties changed.
 */
using UnityEngine;

public class NMUserPropertyChanged : NetModel 
{
	public NMUserPropertyChanged()
	{
	}

	public RENNETRAUser User
	{
		set;
		get;
	}

	public RENNETRAUser.ChangedProperty ChangedProperty
	{
		set;
		get;
	}
}
