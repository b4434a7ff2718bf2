// Stand-in for the game server: room AB1's two-digit wheel.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is two digits "00".."99". Bets are {seat, bet}: "A" + the first digit wins in
    /// "andhar", "B" + the second in "bahar", the number itself in "double"; a win pays stake × the
    /// odds of its kind.
    /// </summary>
    public class AB1Game : Game
    {
        public AB1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(100).ToString("D2");
        }

        public override int Win(Bet bet, string result)
        {
            string seat = bet.Seats[0];
            return seat == result || seat == "A" + result[0] || seat == "B" + result[1] ? bet.Stake * Odds[Kind(bet)] : 0;
        }

        public override string Kind(Bet bet)
        {
            return bet.Seats[0][0] == 'A' ? "andhar" : bet.Seats[0][0] == 'B' ? "bahar" : "double";
        }

        public override string Rules
        {
            get { return "Two digits 00-99 are drawn. A bet on A and the first digit pays " + Odds["andhar"] + " times its stake, on B and the second " + Odds["bahar"] + " times, on the number " + Odds["double"] + " times."; }
        }
    }
}
