/*
 * Plain serializable records for past rounds: a result entry, single and group bet lines, and a
 * round summary that holds lists of them. Each constructor only copies its arguments into public
 * fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[Serializable]
public class ResultHistory
{
    public string date;
    public string result;
    public string lucky;

    public ResultHistory(string datee,string resultt,string luck)
    {
      date=datee;
      result=resultt;
      lucky=luck;
    }
}

[Serializable]
public class Bets
{
	public string seatNo;
	public int chips;
	public double prize;
	public Bets( string seatN, int chips, double pri )
	{
		this.seatNo = seatN;
		this.chips = chips;
		this.prize = pri;
	}
}
 [Serializable]
public class GroupBets
{
	public string groupID;
	public string seatNo;
	public int chips;
	public double prize;
	public GroupBets( string grpID, string seatN, int chips, double pri )
	{
		this.groupID = grpID;
		this.seatNo = seatN;
		this.chips = chips;
		this.prize = pri;
	}
}

[Serializable]
public class History
{
	public string gameId;
	public int win;
	public int bet;
	public int Bal;
    public string luckyNo;
    /// <summary>
    /// These starting lists are replaced by the constructor's arguments, so a null argument leaves
    /// the field null. GroupBs has no starting list at all.
    /// </summary>
    public List<Bets>BetS=new List<Bets>();
    public List<Bets>BetD=new List<Bets>();
    public List<Bets>BetT=new List<Bets>();
	public List<GroupBets>GroupBs;
	public History( string gameId, int win, int bet, int bal,string lucky, List<Bets>betS,List<Bets>betD, List<Bets>betT, List<GroupBets>groupB )
	{
		this.gameId = gameId;
		this.win = win;
		this.bet = bet;
		this.Bal=bal;
        this.luckyNo=lucky;
        this.BetS = betS;
        this.BetD =betD;
        this.BetT = betT;
		this.GroupBs = groupB;
	}
}
