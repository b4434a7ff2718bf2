// Stand-in for the SmartFox client (Sfs2X): the in-process "network" a client connects through.
using System.Collections.Generic;
using Sfs2X.Requests;

namespace Sfs2X.Core
{
    /// <summary>An in-process server the client can reach at Host:Port.</summary>
    public interface IServer
    {
        string Host { get; }
        int Port { get; }

        /// <summary>A client connected (called from the client's ProcessEvents, after CONNECTION {success=true} is queued).</summary>
        void OnConnect(SmartFox client);

        /// <summary>A connected client sent a request: LoginRequest, LogoutRequest, ExtensionRequest or LeaveRoomRequest.</summary>
        void OnRequest(SmartFox client, IRequest request);

        /// <summary>The client disconnected on its own (SmartFox.Disconnect). Not called for SmartFox.Drop.</summary>
        void OnDisconnect(SmartFox client);
    }

    /// <summary>The servers listening now. A client connects to the first one whose Host and Port match its ConfigData.</summary>
    public static class Network
    {
        public static readonly List<IServer> Servers = new List<IServer>();
    }
}
