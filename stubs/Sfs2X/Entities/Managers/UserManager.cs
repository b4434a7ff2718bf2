// Stand-in for the SmartFox client (Sfs2X): the users the client knows about.
using System.Collections.Generic;

namespace Sfs2X.Entities.Managers
{
    public class UserManager
    {
        private readonly Dictionary<int, User> users = new Dictionary<int, User>();

        /// <summary>The user with this id, or null.</summary>
        public User GetUserById(int id)
        {
            User u;
            return users.TryGetValue(id, out u) ? u : null;
        }

        /// <summary>Adds the user, or replaces the one with the same id.</summary>
        public void AddUser(User user) { users[user.Id] = user; }

        internal void Clear() { users.Clear(); }
    }
}
