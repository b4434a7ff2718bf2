// Stand-in for the game server: room ABC1's Andar Bahar.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// The result is the side digit (1 Bahar, 0 Andar), the suit digit (0 heart, 1 spade,
    /// 2 diamond, 3 club) and the card 1-13: "1312" is the queen of clubs on Bahar. A seat is the
    /// suit letter and the card ("C12"). Bets are {group_id, seats, bet}: AB_GRPA and AB_GRPB win
    /// on their side, any other group (AB_GRP1 is a single seat) when its seats hold the card; a
    /// win pays stake × the odds of its group_id.
    /// </summary>
    public class ABC1Game : Game
    {
        public ABC1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(2).ToString() + random.Next(4) + random.Next(1, 14);
        }

        public override int Win(Bet bet, string result)
        {
            string side = result[0] == '1' ? "AB_GRPB" : "AB_GRPA";
            string seat = "HSDC"[result[1] - '0'] + result.Substring(2);
            bool won = Kind(bet) == "single" ? bet.Seats.Contains(seat) : bet.Group == side;
            return won ? bet.Stake * Odds[bet.Group] : 0;
        }

        /// <summary>Andar and Bahar bets count in "andhar" and "bahar", the rest in "single".</summary>
        public override string Kind(Bet bet)
        {
            return bet.Group == "AB_GRPA" ? "andhar" : bet.Group == "AB_GRPB" ? "bahar" : "single";
        }

        public override string Rules
        {
            get { return "A card is dealt to Andar or Bahar. A bet on that card pays " + Odds["AB_GRP1"] + " times its stake; a bet on a group holding it, or on its side, pays that group's odds."; }
        }
    }
}
