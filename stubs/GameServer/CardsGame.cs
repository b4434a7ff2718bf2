// Stand-in for the game server: rooms SC1 and FC1, the wheels of sixteen and fifty-two cards.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is a card code: in SC1 rank 0-3 (A, J, Q, K) then suit 0-3 (H, S, D, C), e.g.
    /// "02" for the ace of diamonds; in FC1 suit 0-3 then rank 0-12 (A, 2 .. 10, J, Q, K), e.g.
    /// "011" for the queen of hearts. Bets are {seat, bet} on one card (a group's chips come as its
    /// cards' bets); the drawn card pays stake × odds.single.
    /// </summary>
    public class CardsGame : Game
    {
        private readonly int cards;

        public CardsGame(Dictionary<string, int> odds, int cards) : base(odds)
        {
            this.cards = cards;
        }

        public override string Draw(Random random)
        {
            return random.Next(4).ToString() + random.Next(cards / 4);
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
            get { return "One of " + cards + " cards is drawn. A bet on that card pays " + Odds["single"] + " times its stake."; }
        }
    }
}
