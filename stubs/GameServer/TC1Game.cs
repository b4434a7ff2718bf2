// Stand-in for the game server: room TC1's Triple Chance wheels.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is three digits "000".."999". Bets are {seat, bet} on seats of one, two or three
    /// digits: a seat equal to the result's last digits pays stake × odds.single, .double or
    /// .triple (stake included), counted in single_, double_ or triple_bet_won.
    /// </summary>
    public class TC1Game : Game
    {
        public TC1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(1000).ToString("D3");
        }

        public override int Win(Bet bet, string result)
        {
            string seat = bet.Seats[0];
            return result.Substring(result.Length - seat.Length) == seat ? bet.Stake * Odds[Kind(bet)] : 0;
        }

        public override string Kind(Bet bet)
        {
            return new[] { "single", "double", "triple" }[bet.Seats[0].Length - 1];
        }

        public override string Rules
        {
            get { return "Three digits are drawn. A bet on the last one, the last two or all three pays " + Odds["single"] + ", " + Odds["double"] + " or " + Odds["triple"] + " times its stake."; }
        }
    }
}
