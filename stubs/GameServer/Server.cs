// Stand-in for the game server: the SmartFox server the client logs in to (lobby, game rooms, HTTP).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Web;
using LitJson;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using UnityEngine.Networking;

namespace GameServer
{
    /// <summary>
    /// Answers the clients in-process at Settings.Host:Port (SmartFox) and Host:HttpPort (HTTP).
    /// Its clock is the engine's Time.time; a runner object ticks its rooms every frame.
    /// </summary>
    public class Server : IServer
    {
        private static Server running;

        private readonly Dictionary<SmartFox, Session> sessions = new Dictionary<SmartFox, Session>();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly List<GameRoom> rooms = new List<GameRoom>();
        private readonly Room lobby;
        private readonly GameObject runner;
        private readonly float startTime;
        private readonly DateTime startDay = DateTime.Today;
        private int nextUserId = 1;
        private long nextGameId = 1;

        public Settings Settings { get; private set; }
        public string Host { get; private set; }
        public int Port { get; private set; }
        internal System.Random Random { get; private set; }

        /// <summary>Starts a server with these settings, replacing the one started before (if any).</summary>
        public static Server Start(Settings settings)
        {
            if (running != null) running.Shutdown();
            lock (Network.Servers)
                Network.Servers.RemoveAll(s => s.Host == settings.Host && s.Port == settings.Port);

            Server server = new Server(settings);
            lock (Network.Servers) Network.Servers.Add(server);
            WebHosts.Servers[settings.Host + ":" + settings.HttpPort] = server.Http;
            running = server;
            return server;
        }

        private Server(Settings settings)
        {
            Settings = settings;
            Host = settings.Host;
            Port = settings.Port;
            Random = settings.Seed == 0 ? new System.Random() : new System.Random(settings.Seed);
            startTime = Time.time;

            foreach (UserSettings u in settings.Users)
                accounts[u.Name] = new Account { Name = u.Name, Password = u.Password, Balance = u.Balance };

            int roomId = 1;
            lobby = new Room(roomId++, settings.Lobby, false);
            foreach (string code in settings.Rooms)
                rooms.Add(new GameRoom(this, new Room(roomId++, code, true), Game.For(code, settings), Time.time));

            runner = new GameObject("~GameServer");
            UnityEngine.Object.DontDestroyOnLoad(runner);
            runner.AddComponent<ServerRunner>().Server = this;
        }

        private void Shutdown()
        {
            lock (Network.Servers) Network.Servers.Remove(this);
            WebHosts.Servers.Remove(Host + ":" + Settings.HttpPort);
            UnityEngine.Object.Destroy(runner);
        }

        // ---- for the operator (the host's `stop` and `drop`) ----

        /// <summary>Stops the game rooms: sends `stop` to every user in one.</summary>
        public void Stop()
        {
            foreach (GameRoom room in rooms)
                foreach (Session s in SessionsIn(room.Room)) Respond(s, "stop", new SFSObject());
        }

        /// <summary>The connection is lost: every client gets CONNECTION_LOST {reason}, and the server forgets them.</summary>
        public void DropAll(string reason)
        {
            foreach (SmartFox client in new List<SmartFox>(sessions.Keys)) client.Drop(reason);
            sessions.Clear();
        }

        /// <summary>The balance the server holds for this user now.</summary>
        public int Balance(string userName)
        {
            return accounts[userName].Balance;
        }

        // ---- IServer ----

        public void OnConnect(SmartFox client)
        {
            sessions[client] = new Session(client);
        }

        public void OnDisconnect(SmartFox client)
        {
            sessions.Remove(client);
        }

        public void OnRequest(SmartFox client, IRequest request)
        {
            Session session;
            if (!sessions.TryGetValue(client, out session)) return;

            if (request is LoginRequest) Login(session, (LoginRequest)request);
            else if (request is LogoutRequest) Logout(session);
            else if (request is ExtensionRequest) Extension(session, (ExtensionRequest)request);
            else Debug.Log("[GameServer] ignored " + request.GetType().Name);
        }

        // ---- login, logout ----

        private void Login(Session session, LoginRequest request)
        {
            int error = LoginError(request);
            if (error != 0)
            {
                Send(session.Client, SFSEvent.LOGIN_ERROR,
                    "errorMessage", SFSErrorCodes.GetErrorMessage(error), "errorCode", (short)error);
                return;
            }

            Account account = accounts[request.UserName];
            User user = new User(nextUserId++, account.Name);
            session.Account = account;
            session.User = user;
            session.Client.MySelf = user;
            Send(session.Client, SFSEvent.LOGIN, "user", user, "zone", Settings.Zone);

            // The client builds the lobby from these, so they come before the lobby join.
            user.SetVariable(new SFSUserVariable("name", account.Name));
            user.SetVariable(new SFSUserVariable("rooms", string.Join(",", Settings.Rooms)));
            user.SetVariable(new SFSUserVariable("balance", account.Balance.ToString(CultureInfo.InvariantCulture)));
            Send(session.Client, SFSEvent.USER_VARIABLES_UPDATE, "user", user);

            JoinRoom(session, lobby);
        }

        /// <summary>The SmartFox login error code for this request, or 0 when it may log in.</summary>
        private int LoginError(LoginRequest request)
        {
            if (string.IsNullOrEmpty(request.UserName) || string.IsNullOrEmpty(request.Password)) return 200;
            Account account;
            if (!accounts.TryGetValue(request.UserName, out account)) return 202;
            if (account.Password != request.Password) return 201;
            if (SessionOf(account) != null) return 203;
            string version = request.Params == null ? null : request.Params.GetText("game_version");
            if (version != Settings.Version) return 204;
            return 0;
        }

        private void Logout(Session session)
        {
            if (!session.LoggedIn) return;
            session.Account = null;
            session.User = null;
            session.Room = null;
            Send(session.Client, SFSEvent.LOGOUT);
        }

        // ---- extension requests ----

        private void Extension(Session session, ExtensionRequest request)
        {
            // A room extension hears only requests sent to the room the user is in.
            if (!session.LoggedIn || request.Room != session.Room)
            {
                Debug.Log("[GameServer] ignored " + request.Command + ": not logged in or not in that room");
                return;
            }
            GameRoom game = rooms.Find(r => r.Room == session.Room);

            switch (request.Command)
            {
                case "join_room":
                    if (game == null) JoinGame(session, request.Params.GetText("room_name"));
                    break;
                case "close_game":
                    if (game != null) LeaveGame(session, game);
                    break;
                case "dummy":
                    break;
                case "spawnMe":
                case "reconnect":
                    if (game != null) game.SendState(session, request.Command == "spawnMe" ? "init" : "reconnect");
                    break;
                case "bet":
                    if (game != null) game.Bet(session, request.Params.GetSFSArray("bets"));
                    break;
                default:
                    Debug.Log("[GameServer] ignored command " + request.Command);
                    break;
            }
        }

        private void JoinGame(Session session, string roomName)
        {
            GameRoom game = rooms.Find(r => r.Room.Name == roomName);
            if (game == null)
            {
                Send(session.Client, SFSEvent.ROOM_JOIN_ERROR, "errorMessage", "No room named " + roomName);
                return;
            }
            JoinRoom(session, game.Room);
        }

        private void JoinRoom(Session session, Room room)
        {
            session.Room = room;
            session.Client.LastJoinedRoom = room;
            Send(session.Client, SFSEvent.ROOM_JOIN, "room", room);
        }

        private void LeaveGame(Session session, GameRoom game)
        {
            Send(session.Client, SFSEvent.USER_EXIT_ROOM, "room", game.Room, "user", session.User);
            session.Room = lobby;
            session.Client.LastJoinedRoom = lobby;
            // Back in the lobby the user's balance variable shows what the rounds left.
            SendBalance(session);
        }

        /// <summary>Sets the user's balance variable to the balance the server holds and sends it.</summary>
        internal void SendBalance(Session session)
        {
            session.User.SetVariable(new SFSUserVariable("balance", session.Account.Balance.ToString(CultureInfo.InvariantCulture)));
            Send(session.Client, SFSEvent.USER_VARIABLES_UPDATE, "user", session.User);
        }

        // ---- for the rooms ----

        /// <summary>Runs every room's round clock; called by the runner each frame.</summary>
        internal void Tick()
        {
            foreach (GameRoom room in rooms) room.Tick(Time.time);
        }

        internal long NextGameId()
        {
            return nextGameId++;
        }

        /// <summary>The server's game clock at this Time.time: 10:00 today when the server started.</summary>
        internal DateTime Clock(float time)
        {
            return startDay.AddHours(10).AddSeconds(time - startTime);
        }

        internal List<Session> SessionsIn(Room room)
        {
            List<Session> found = new List<Session>();
            foreach (Session s in sessions.Values)
                if (s.LoggedIn && s.Room == room) found.Add(s);
            return found;
        }

        /// <summary>The session the account is logged in on, or null.</summary>
        internal Session SessionOf(Account account)
        {
            foreach (Session s in sessions.Values)
                if (s.Account == account) return s;
            return null;
        }

        internal void Respond(Session session, string cmd, SFSObject data)
        {
            Send(session.Client, SFSEvent.EXTENSION_RESPONSE, "cmd", cmd, "params", data, "room", session.Room);
        }

        private static void Send(SmartFox client, string type, params object[] keysAndValues)
        {
            SFSEvent evt = new SFSEvent(type);
            for (int i = 0; i < keysAndValues.Length; i += 2) evt.Params[(string)keysAndValues[i]] = keysAndValues[i + 1];
            client.Dispatch(evt);
        }

        // ---- HTTP ----

        /// <summary>Rounds a history page holds: InfoPanel moves its offset by this many a page.</summary>
        private const int HistoryPage = 100;

        /// <summary>The body for this HTTP request, or null (404).</summary>
        private byte[] Http(Uri uri)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
            switch (uri.AbsolutePath)
            {
                case "/games/gameHistoryREST/getversion":
                    return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { P = "", D = "", M = Settings.Version }));
                case "/games/update.apk":
                    return UpdatePackage();
                case "/gameserver/gameHistoryREST/index":
                    return History(query["username"], rooms.Find(r => r.Room.Name == query["gameName"]), int.Parse(query["offset"]), false);
                case "/gameserver/gameHistoryREST/playerGamesNew":
                    // The next pages name no game: they are of the room the user is in.
                    return History(query["username"], RoomOf(query["username"]), int.Parse(query["offset"]), false);
                case "/history/gameHistoryREST/gameHistoryREST/index":
                    return History(query["username"], rooms.Find(r => r.Room.Name == query["gameName"]), 0, true);
                case "/gameserver/printerGameResultREST/listTodayGames":
                    return Results(rooms.Find(r => r.Room.Name == query["game"]), query["fromDate"], query["toDate"]);
                default:
                    return null;
            }
        }

        private GameRoom RoomOf(string userName)
        {
            foreach (Session s in sessions.Values)
                if (s.LoggedIn && s.Account.Name == userName) return rooms.Find(r => r.Room == s.Room);
            return null;
        }

        /// <summary>
        /// A page of the user's rounds in the room, newest first: {totalCount, data [{playedChips,
        /// winChips, gameId, luckyNo, bets [{seatNo, chips, prize}], groupBets [{group, seatNo,
        /// chips, prize}]}]}, a group bet's seats joined by ",". Written with LitJson as the client
        /// reads it: counts and chips are integers, prizes doubles ("90.0"). HR1's own panel (tz)
        /// reads playedChips, winChips and luckyNo as doubles, and also bonusSpinVal and the balance
        /// before and after the round (startChips, endChips).
        /// </summary>
        private byte[] History(string userName, GameRoom room, int offset, bool tz)
        {
            List<GameRoom.Round> played = room.Rounds.FindAll(r => r.Account.Name == userName);
            JsonData page = new JsonData();
            page.SetJsonType(JsonType.Array);
            foreach (GameRoom.Round round in played.Skip(offset).Take(HistoryPage))
            {
                int playedChips = round.Bets.Sum(b => b.Stake);
                int winChips = round.Wins.Sum();
                JsonData game = new JsonData();
                if (tz)
                {
                    game["playedChips"] = (double)playedChips;
                    game["winChips"] = (double)winChips;
                    game["luckyNo"] = double.Parse(round.LuckyNo, CultureInfo.InvariantCulture);
                    game["bonusSpinVal"] = (double)round.Bonus;
                    game["startChips"] = (double)(round.EndChips - winChips + playedChips);
                    game["endChips"] = (double)round.EndChips;
                }
                else
                {
                    game["playedChips"] = playedChips;
                    game["winChips"] = winChips;
                    game["luckyNo"] = round.LuckyNo;
                }
                game["gameId"] = (int)round.GameId;
                game["bets"] = new JsonData();
                game["bets"].SetJsonType(JsonType.Array);
                game["groupBets"] = new JsonData();
                game["groupBets"].SetJsonType(JsonType.Array);
                for (int i = 0; i < round.Bets.Count; i++)
                {
                    JsonData bet = new JsonData();
                    if (round.Bets[i].Group != null) bet["group"] = round.Bets[i].Group;
                    bet["seatNo"] = string.Join(",", round.Bets[i].Seats);
                    bet["chips"] = round.Bets[i].Stake;
                    bet["prize"] = (double)round.Wins[i];
                    game[round.Bets[i].Group == null ? "bets" : "groupBets"].Add(bet);
                }
                page.Add(game);
            }
            JsonData history = new JsonData();
            history["totalCount"] = played.Count;
            history["data"] = page;
            return Encoding.UTF8.GetBytes(history.ToJson());
        }

        /// <summary>
        /// The room's draws of the server's day, or of the days fromDate..toDate (each the day's
        /// midnight in milliseconds since 1970), newest first: [{spinTime, luckyNo, bonusSpinVal}].
        /// </summary>
        private byte[] Results(GameRoom room, string fromDate, string toDate)
        {
            DateTime from = fromDate == null ? Clock(Time.time).Date : Day(fromDate);
            DateTime to = toDate == null ? from : Day(toDate);
            JsonData results = new JsonData();
            results.SetJsonType(JsonType.Array);
            foreach (GameRoom.Result r in room.Draws)
            {
                if (r.Time.Date < from || r.Time.Date > to) continue;
                JsonData result = new JsonData();
                result["spinTime"] = r.Time.ToString("HH:mm", CultureInfo.InvariantCulture);
                result["luckyNo"] = r.LuckyNo;
                result["bonusSpinVal"] = r.Bonus;
                results.Add(result);
            }
            return Encoding.UTF8.GetBytes(results.ToJson());
        }

        private static DateTime Day(string milliseconds)
        {
            return new DateTime(1970, 1, 1).AddMilliseconds(double.Parse(milliseconds, CultureInfo.InvariantCulture));
        }

        /// <summary>Stands in for the update package: 2 MiB of the version string repeated.</summary>
        private byte[] UpdatePackage()
        {
            byte[] version = Encoding.UTF8.GetBytes(Settings.Version);
            byte[] body = new byte[2 * 1024 * 1024];
            for (int i = 0; i < body.Length; i++) body[i] = version[i % version.Length];
            return body;
        }
    }
}
