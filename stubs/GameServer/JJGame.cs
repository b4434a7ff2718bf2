// Stand-in for the game server: rooms JJ1 and JJ2, the Joker wheel of twelve cards.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is a card code: rank 0-2 (J, Q, K), then suit 0-3 (H, S, D, C), e.g. "21" for the
    /// king of spades. Bets are {seat, bet} on one card (a group's chips come as its cards' bets);
    /// the drawn card pays stake × odds.single.
    /// </summary>
    public class JJGame : Game
    {
        public JJGame(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(3).ToString() + random.Next(4);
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
            get { return "One of twelve cards (J, Q, K of each suit) is drawn. A bet on that card pays " + Odds["single"] + " times its stake."; }
        }
    }
}
