// Stand-in for the game server: one game room and its rounds (betting, result, next round).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// A round: betting for RoundSeconds (`stop_betting` 5 s before its end; bets are taken until
    /// the end, as the clients send theirs on `stop_betting`), then the draw and `lucky`, then after
    /// ResultSeconds `reset` opens the next round.
    /// </summary>
    internal class GameRoom
    {
        internal class Result
        {
            public string LuckyNo;
            /// <summary>The round's power spin multiplier; 1 when it was no power spin.</summary>
            public int Bonus;
            public DateTime Time;
        }

        /// <summary>A round a user bet in: the bets, what each won, and the balance it left.</summary>
        internal class Round
        {
            public Account Account;
            public long GameId;
            public string LuckyNo;
            public int Bonus;
            public List<Bet> Bets;
            public List<int> Wins;
            public int EndChips;
        }

        public readonly Room Room;
        public readonly List<Result> Draws = new List<Result>();   // newest first
        public readonly List<Round> Rounds = new List<Round>();    // newest first
        private readonly Server server;
        private readonly Game game;
        private readonly Dictionary<Account, List<Bet>> bets = new Dictionary<Account, List<Bet>>();
        private float roundStart;
        private bool betting = true;
        private bool stopSent;
        private int spinNo;
        private long gameId;
        private int powerSpin;

        public GameRoom(Server server, Room room, Game game, float now)
        {
            this.server = server;
            this.game = game;
            Room = room;

            // A running server has past results: draw them as if earlier rounds had been played.
            Settings settings = server.Settings;
            for (int k = 1; k <= settings.KeptResults; k++)
            {
                float drawTime = now - k * (settings.RoundSeconds + settings.ResultSeconds);
                Draws.Add(new Result { LuckyNo = game.Draw(server.Random), Bonus = DrawPowerSpin(), Time = server.Clock(drawTime) });
            }
            spinNo = settings.KeptResults + 1;
            gameId = server.NextGameId();
            powerSpin = DrawPowerSpin();
            roundStart = now;
        }

        private Settings Settings { get { return server.Settings; } }

        private float RoundEnd { get { return roundStart + Settings.RoundSeconds; } }

        public void Tick(float now)
        {
            if (betting && !stopSent && now >= RoundEnd - 5)
            {
                stopSent = true;
                foreach (Session s in server.SessionsIn(Room)) server.Respond(s, "stop_betting", new SFSObject());
            }
            if (betting && now >= RoundEnd)
            {
                betting = false;
                Draw();
            }
            if (!betting && now >= RoundEnd + Settings.ResultSeconds) NextRound();
        }

        // ---- requests ----

        /// <summary>Answers `spawnMe` (cmd "init") and `reconnect` (cmd "reconnect").</summary>
        public void SendState(Session session, string cmd)
        {
            SFSObject data = new SFSObject();
            data.PutInt("id", session.User.Id);
            data.PutInt("balance", session.Account.Balance);
            data.PutInt("inPlay", Stake(session.Account));
            data.PutInt("sec", SecondsLeft());
            data.PutInt("spin_no", spinNo);
            data.PutSFSArray("result", Results());
            PutRoundInfo(data);
            data.PutBool("power_spin_mode", powerSpin > 1);
            data.PutInt("power_spin_value", powerSpin);
            data.PutBool("started", betting);
            server.Respond(session, cmd, data);
        }

        /// <summary>A `bet` request: items {seat, bet} or {group_id, seats [{seat}], bet}.</summary>
        public void Bet(Session session, ISFSArray items)
        {
            List<Bet> placed = new List<Bet>();
            int total = 0;
            bool valid = true;
            if (items != null)
            {
                foreach (ISFSObject item in items)
                {
                    Bet bet = ReadBet(item);
                    if (bet.Stake < 0) valid = false;
                    total += bet.Stake;
                    placed.Add(bet);
                }
            }

            Account account = session.Account;
            if (!betting || !valid || total > account.Balance)
            {
                SFSObject refused = new SFSObject();
                refused.PutInt("balance", account.Balance);
                server.Respond(session, "bet_not_saved", refused);
                return;
            }

            account.Balance -= total;
            if (!bets.ContainsKey(account)) bets[account] = new List<Bet>();
            bets[account].AddRange(placed);

            SFSObject data = new SFSObject();
            data.PutInt("balance", account.Balance);
            data.PutInt("inplay", Stake(account));
            server.Respond(session, "bet", data);
        }

        private static Bet ReadBet(ISFSObject item)
        {
            Bet bet = new Bet { Stake = item.GetInt("bet") };
            ISFSArray seats = item.GetSFSArray("seats");
            if (seats == null)
            {
                bet.Seats.Add(item.GetText("seat"));
                return bet;
            }
            bet.Group = item.GetText("group_id");
            foreach (ISFSObject seat in seats) bet.Seats.Add(seat.GetText("seat"));
            return bet;
        }

        // ---- the round ----

        /// <summary>
        /// Draws the result, pays every bet of the round (times the multiplier in a power spin), and
        /// sends `lucky` to the users in the room.
        /// </summary>
        private void Draw()
        {
            string result = game.Draw(server.Random);
            Draws.Insert(0, new Result { LuckyNo = result, Bonus = powerSpin, Time = server.Clock(RoundEnd) });

            // Wins by account and kind ("single", "double", "triple" and the game's own); paid even
            // to users who left the room.
            Dictionary<Account, Dictionary<string, int>> wins = new Dictionary<Account, Dictionary<string, int>>();
            foreach (KeyValuePair<Account, List<Bet>> entry in bets)
            {
                Dictionary<string, int> byKind = new Dictionary<string, int> { { "single", 0 }, { "double", 0 }, { "triple", 0 } };
                List<int> wonByBet = new List<int>();
                foreach (Bet bet in entry.Value)
                {
                    int win = game.Win(bet, result) * powerSpin;
                    byKind.TryGetValue(game.Kind(bet), out int won);
                    byKind[game.Kind(bet)] = won + win;
                    wonByBet.Add(win);
                }
                entry.Key.Balance += byKind.Values.Sum();
                wins[entry.Key] = byKind;
                // A user paid while out of the room (in the lobby or another room) gets the new balance variable.
                Session away = server.SessionOf(entry.Key);
                if (byKind.Values.Sum() > 0 && away != null && away.Room != Room) server.SendBalance(away);
                if (entry.Value.Count > 0) Rounds.Insert(0, new Round { Account = entry.Key, GameId = gameId, LuckyNo = result, Bonus = powerSpin, Bets = entry.Value, Wins = wonByBet, EndChips = entry.Key.Balance });
            }

            foreach (Session s in server.SessionsIn(Room))
            {
                SFSObject data = new SFSObject();
                data.PutInt("psv", powerSpin);
                data.PutText("tc", result);
                data.PutInt("gid", (int)gameId);
                data.PutSFSArray("lucky_nos", Results());

                Dictionary<string, int> byKind;
                if (wins.TryGetValue(s.Account, out byKind))
                {
                    int win = byKind.Values.Sum();
                    if (win > 0)
                    {
                        data.PutInt("win", win);
                        foreach (KeyValuePair<string, int> kind in byKind) data.PutInt(kind.Key + "_bet_won", kind.Value);
                        data.PutInt("balance", s.Account.Balance);
                    }
                }
                int stake = Stake(s.Account);
                if (stake > 0) data.PutInt("bet", stake);
                server.Respond(s, "lucky", data);
            }
        }

        private void NextRound()
        {
            roundStart = RoundEnd + Settings.ResultSeconds;
            betting = true;
            stopSent = false;
            bets.Clear();
            spinNo++;
            gameId = server.NextGameId();
            powerSpin = DrawPowerSpin();

            foreach (Session s in server.SessionsIn(Room))
            {
                SFSObject data = new SFSObject();
                data.PutInt("spin_no", spinNo);
                data.PutInt("sec", Settings.RoundSeconds);
                data.PutLong("game_id", gameId);
                PutRoundInfo(data);
                server.Respond(s, "reset", data);
            }
        }

        // ---- helpers ----

        /// <summary>
        /// A new round's multiplier: at PowerSpinChance one of PowerSpinValues, else 1. With the
        /// chance 0 nothing is drawn, so the results stay those of the seed alone.
        /// </summary>
        private int DrawPowerSpin()
        {
            if (Settings.PowerSpinChance <= 0 || server.Random.NextDouble() >= Settings.PowerSpinChance) return 1;
            return Settings.PowerSpinValues[server.Random.Next(Settings.PowerSpinValues.Count)];
        }

        private void PutRoundInfo(SFSObject data)
        {
            data.PutText("rules", game.Rules);
            data.PutInt("single_bet_limit", Settings.SingleBetLimit);
            data.PutInt("double_bet_limit", Settings.DoubleBetLimit);
            data.PutInt("triple_bet_limit", Settings.TripleBetLimit);
        }

        /// <summary>Whole seconds of betting left (rounded up), 0 after the draw.</summary>
        private int SecondsLeft()
        {
            return betting ? Mathf.Max(0, Mathf.CeilToInt(RoundEnd - Time.time - 0.001f)) : 0;
        }

        private int Stake(Account account)
        {
            int stake = 0;
            List<Bet> placed;
            if (bets.TryGetValue(account, out placed))
                foreach (Bet bet in placed) stake += bet.Stake;
            return stake;
        }

        private ISFSArray Results()
        {
            SFSArray array = new SFSArray();
            foreach (Result r in Draws.Take(Settings.KeptResults))
            {
                SFSObject item = new SFSObject();
                item.PutText("lucky_no", r.LuckyNo);
                item.PutInt("bonus", r.Bonus);
                item.PutText("time", r.Time.ToString("HH:mm", CultureInfo.InvariantCulture));
                array.AddSFSObject(item);
            }
            return array;
        }
    }
}
