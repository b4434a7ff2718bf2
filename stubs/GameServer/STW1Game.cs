// Stand-in for the game server: room STW1's Spin to Win wheel.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The wheel stops on one of its ten seats "0".."9". Bets are {seat, bet}: a bet on that seat
    /// pays stake × odds.single (stake included), counted in single_bet_won.
    /// </summary>
    public class STW1Game : Game
    {
        public STW1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(10).ToString();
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
            get { return "The wheel stops on one of the seats 0-9. A bet on that seat pays " + Odds["single"] + " times its stake."; }
        }
    }
}
