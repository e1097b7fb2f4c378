/*
 * Holds the current mega prize amount and, when it is won, the winner's display name with the
 * prize and cash prize.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine;

public class NMMegaPrize : NetModel
{
	public NMMegaPrize ()
	{

	}

	public int Prize {
		set;
		get;
	}
}

public class NMWinMegaPrize : NetModel
{
	public NMWinMegaPrize ()
	{
	}

	public string WinUserDisplayName {
		set;
		get;
	}

	public int WinPrize {
		set;
		get;
	}

	public int WinCashPrize{
		set;
		get;
	}

}
