// Stand-in for the game server: its settings, read from server.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    /// <summary>The server's settings. Tests load them, change fields, then call Server.Start.</summary>
    public class Settings
    {
        public string Host;
        public int Port;
        public int HttpPort;
        public string Zone;
        public string Version;
        public List<UserSettings> Users;
        /// <summary>Game room codes, in the order the lobby lists them.</summary>
        public List<string> Rooms;
        /// <summary>Name of the room every user is put in after login.</summary>
        public string Lobby;
        public int RoundSeconds;
        public int ResultSeconds;
        /// <summary>How many past results a room sends (and starts with).</summary>
        public int KeptResults;
        /// <summary>Seed of the server's draws; 0 = time-based.</summary>
        public int Seed;
        public int SingleBetLimit;
        public int DoubleBetLimit;
        public int TripleBetLimit;
        /// <summary>Chance (0 to 1) that a round is a power spin; its multiplier is one of PowerSpinValues (2 or more).</summary>
        public double PowerSpinChance;
        public List<int> PowerSpinValues;
        /// <summary>Per room code: odds by bet kind, e.g. {"single": 9}.</summary>
        public Dictionary<string, Dictionary<string, int>> Odds;

        /// <summary>Reads server.json from the program's directory.</summary>
        public static Settings Load()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server.json"));
            JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<Settings>(json, options);
        }
    }

    public class UserSettings
    {
        public string Name;
        /// <summary>Lower case: the client lower-cases the password before sending it.</summary>
        public string Password;
        public int Balance;
    }
}
