/*
 * Data for bet battles: NMBeginBetBattle carries a begin and end time, NMEndBetBattle carries the
 * winner ids and a prize, and NMWaitingBets holds NMBetInfo entries that each pair a room id with
 * a bet amount.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine;

public class NMBeginBetBattle : NetModel
{
	public NMBeginBetBattle ()
	{
	}

	public double BeginTime {
		set;
		get;
	}

	public double EndTime {
		set;
		get;
	}
}

public class NMEndBetBattle :NetModel
{
	public NMEndBetBattle ()
	{

	}

	public int[] WinnerIds
	{
		set;
		get;
	}

	public int Prize
	{
		set;
		get;
	}
}

public class NMBetInfo
{
	public NMBetInfo()
	{

	}

	public int RoomId{ get; set;}

	public int BetAmount{ get; set;}

}


public class NMWaitingBets : NetModel
{
	public NMWaitingBets ()
	{
	}

	public NMBetInfo[] Info{
		get;
		set;
	}
}
