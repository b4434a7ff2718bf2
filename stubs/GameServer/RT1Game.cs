// Stand-in for the game server: room RT1's roulette wheel.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The ball lands on one of "0".."37" (37 is 00). Bets are {seat, bet} on a number, or
    /// {group_id, seats [{seat}], bet} on a group spot with the numbers it covers. A bet covering
    /// the result pays stake × the odds for its count of numbers (odds."1", odds."2", ...; stake
    /// included), counted in single_bet_won for a number and double_bet_won for a group.
    /// </summary>
    public class RT1Game : Game
    {
        public RT1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(38).ToString();
        }

        public override int Win(Bet bet, string result)
        {
            return bet.Seats.Contains(result) ? bet.Stake * Odds[bet.Seats.Count.ToString()] : 0;
        }

        public override string Kind(Bet bet)
        {
            return bet.Group == null ? "single" : "double";
        }

        public override string Rules
        {
            get { return "The ball lands on 0-36 or 00 (37). A bet on that number pays " + Odds["1"] + " times its stake, a split " + Odds["2"] + ", a row or column " + Odds["12"] + ", an even-money spot " + Odds["18"] + "."; }
        }
    }
}
