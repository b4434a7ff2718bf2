// Stand-in for the SmartFox client (Sfs2X): the event types the client uses.
using System.Collections.Generic;

namespace Sfs2X.Core
{
    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";                     // success: bool
        public const string CONNECTION_LOST = "connectionLost";            // reason: string
        public const string LOGIN = "login";                               // user: User, data: ISFSObject (optional)
        public const string LOGIN_ERROR = "loginError";                    // errorMessage: string, errorCode: short/int
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";                        // room: Room
        public const string ROOM_JOIN_ERROR = "roomJoinError";             // errorMessage: string, errorCode
        public const string USER_VARIABLES_UPDATE = "userVariablesUpdate"; // user: User, changedVars: List<string>
        public const string EXTENSION_RESPONSE = "extensionResponse";      // cmd: string, params: SFSObject, room: Room (optional)
        public const string USER_EXIT_ROOM = "userExitRoom";               // user: User, room: Room
        public const string PING_PONG = "pingPong";                        // lagValue: int (milliseconds)

        public SFSEvent(string type) : base(type) { }

        public SFSEvent(string type, IDictionary<string, object> args) : base(type, args) { }
    }
}
