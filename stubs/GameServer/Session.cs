// Stand-in for the game server: a user account and a connected client's session.
using Sfs2X;
using Sfs2X.Entities;

namespace GameServer
{
    /// <summary>A user from the settings, with the balance the server keeps for it.</summary>
    internal class Account
    {
        public string Name;
        public string Password;
        public int Balance;
    }

    /// <summary>One connected client: who is logged in on it (if anyone) and the room they are in.</summary>
    internal class Session
    {
        public readonly SmartFox Client;
        public Account Account;
        public User User;
        public Room Room;

        public Session(SmartFox client)
        {
            Client = client;
        }

        public bool LoggedIn { get { return User != null; } }
    }
}
