// Stand-in for the game server: room TFC1, the wheel of twenty-four cards.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is a card code: value 0-5 (A, K, Q, J, 10, 9), then suit 0-3 (H, S, D, C), e.g.
    /// "31" for the jack of spades. Bets are {seat, bet} on one card (a group's chips come as its
    /// cards' bets); the drawn card pays stake × odds.single.
    /// </summary>
    public class TFC1Game : Game
    {
        public TFC1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(6).ToString() + random.Next(4);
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
            get { return "One of twenty-four cards (A, K, Q, J, 10, 9 of each suit) is drawn. A bet on that card pays " + Odds["single"] + " times its stake."; }
        }
    }
}
