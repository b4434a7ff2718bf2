// Stand-in for the game server: what a game draws and what a bet wins there (chosen by room code).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One item of a `bet` request: a seat, or a group of seats, and its stake.</summary>
    public class Bet
    {
        /// <summary>The group_id of a group bet; null for a plain seat bet.</summary>
        public string Group;
        public List<string> Seats = new List<string>();
        public int Stake;
    }

    /// <summary>The per-game part of a round: the result's format and the win rule.</summary>
    public abstract class Game
    {
        protected readonly Dictionary<string, int> Odds;

        protected Game(Dictionary<string, int> odds)
        {
            Odds = odds;
        }

        /// <summary>The game played in the room with this code, with that room's odds from the settings.</summary>
        public static Game For(string roomCode, Settings settings)
        {
            Dictionary<string, int> odds;
            if (settings.Odds == null || !settings.Odds.TryGetValue(roomCode, out odds))
                throw new InvalidOperationException("server.json has no odds for room " + roomCode);
            if (roomCode == "AB1") return new AB1Game(odds);
            if (roomCode == "ABC1") return new ABC1Game(odds);
            if (roomCode == "JJ1" || roomCode == "JJ2") return new JJGame(odds);
            if (roomCode == "STW1") return new STW1Game(odds);
            if (roomCode == "TC1") return new TC1Game(odds);
            if (roomCode == "DC1") return new DC1Game(odds);
            if (roomCode == "TFC1") return new TFC1Game(odds);
            if (roomCode == "HR1") return new HR1Game(odds);
            if (roomCode == "RT1") return new RT1Game(odds);
            if (roomCode == "SC1" || roomCode == "FC1") return new CardsGame(odds, roomCode == "SC1" ? 16 : 52);
            throw new InvalidOperationException("the server has no game for room " + roomCode);
        }

        /// <summary>A new result, in the text form the client shows (`tc`, `lucky_no`).</summary>
        public abstract string Draw(Random random);

        /// <summary>What the bet wins against this result (0 if it loses).</summary>
        public abstract int Win(Bet bet, string result);

        /// <summary>
        /// Which total a win of this bet counts in: "single", "double", "triple" or a game's own
        /// (sent in `lucky` as kind + "_bet_won").
        /// </summary>
        public abstract string Kind(Bet bet);

        /// <summary>The rules text sent with `init`, `reconnect` and `reset`.</summary>
        public abstract string Rules { get; }
    }
}
