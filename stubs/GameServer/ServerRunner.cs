// Stand-in for the game server: the object that runs the server's rooms on the engine's frames.
using UnityEngine;

namespace GameServer
{
    internal class ServerRunner : MonoBehaviour
    {
        internal Server Server;

        private void Update()
        {
            if (Server != null) Server.Tick();
        }
    }
}
