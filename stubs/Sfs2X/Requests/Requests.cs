// Stand-in for the SmartFox client (Sfs2X): the requests the client sends; the server reads their properties.
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public class LoginRequest : IRequest
    {
        public LoginRequest(string userName, string password = "", string zoneName = null, ISFSObject parameters = null)
        {
            UserName = userName;
            Password = password;
            ZoneName = zoneName;
            Params = parameters;
        }

        public string UserName { get; private set; }
        /// <summary>The password exactly as given (no hashing).</summary>
        public string Password { get; private set; }
        /// <summary>As given; a null or empty zone is replaced by the client's configured zone when sent.</summary>
        public string ZoneName { get; internal set; }
        /// <summary>May be null.</summary>
        public ISFSObject Params { get; private set; }
    }

    public class LogoutRequest : IRequest
    {
    }

    public class ExtensionRequest : IRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters = null, Room room = null)
        {
            Command = extCmd;
            Params = parameters ?? new SFSObject();
            Room = room;
        }

        public string Command { get; private set; }
        /// <summary>Never null (an empty SFSObject when none was given).</summary>
        public ISFSObject Params { get; private set; }
        /// <summary>The target room; null means the zone.</summary>
        public Room Room { get; private set; }
    }

    public class LeaveRoomRequest : IRequest
    {
        public LeaveRoomRequest(Room room = null)
        {
            Room = room;
        }

        /// <summary>As given; null is replaced by the client's LastJoinedRoom when sent.</summary>
        public Room Room { get; internal set; }
    }
}
