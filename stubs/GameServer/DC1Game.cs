// Stand-in for the game server: room DC1's Double Chance wheels.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// Triple Chance on two digits: the result is "00".."99", a bet on the last digit pays stake ×
    /// odds.single, on the number stake × odds.double (stake included).
    /// </summary>
    public class DC1Game : TC1Game
    {
        public DC1Game(Dictionary<string, int> odds) : base(odds) { }

        public override string Draw(Random random)
        {
            return random.Next(100).ToString("D2");
        }

        public override string Rules
        {
            get { return "Two digits are drawn. A bet on the last one or on both pays " + Odds["single"] + " or " + Odds["double"] + " times its stake."; }
        }
    }
}
