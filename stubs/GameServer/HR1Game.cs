// Stand-in for the game server: room HR1's horse race.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The winner is one of six horses, its 1-based number "1".."6". Bets are {seat, bet} on one
    /// horse: a bet on the winner pays stake × odds.single (stake included), counted in
    /// single_bet_won.
    /// </summary>
    public class HR1Game : Game
    {
        public HR1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(1, 7).ToString();
        }

        public override int Win(Bet bet, string result)
        {
            return bet.Seats[0] == result ? bet.Stake * Odds["single"] : 0;
        }

        public override string Kind(Bet bet)
        {
            return "single";
        }

        public override string Rules
        {
            get { return "Six horses race. A bet on the winner pays " + Odds["single"] + " times its stake."; }
        }
    }
}
