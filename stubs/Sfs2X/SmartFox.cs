// Stand-in for the SmartFox client (Sfs2X): the client, connected in-process to an IServer from Network.Servers.
using System;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Managers;
using Sfs2X.Exceptions;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    /// <summary>
    /// There is no socket. Connect picks a server from Network.Servers by host and port; Send hands
    /// requests to it synchronously; the server answers by calling Dispatch. With ThreadSafeMode
    /// (the default) events are queued and delivered by ProcessEvents; without it they are
    /// delivered at once.
    /// </summary>
    public class SmartFox
    {
        private readonly object sync = new object();
        private readonly Queue<BaseEvent> queue = new Queue<BaseEvent>();
        private readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        private readonly UserManager userManager = new UserManager();
        private ConfigData config;
        private IServer server;
        private User mySelf;
        private bool lagMonitorOn;
        private int lagInterval;
        private float lastPingTime;

        public SmartFox()
        {
            ThreadSafeMode = true;
        }

        public bool ThreadSafeMode { get; set; }
        public bool IsConnected { get; private set; }
        public bool IsConnecting { get; private set; }

        /// <summary>No UDP here: always false.</summary>
        public bool UdpInited { get { return false; } }

        /// <summary>The zone of the ConfigData given to Connect (null before).</summary>
        public string CurrentZone { get { return config == null ? null : config.Zone; } }

        public UserManager UserManager { get { return userManager; } }

        /// <summary>The own user. Setting it marks it IsItMe and adds it to UserManager.</summary>
        public User MySelf
        {
            get { return mySelf; }
            set
            {
                mySelf = value;
                if (value != null)
                {
                    value.IsItMe = true;
                    userManager.AddUser(value);
                }
            }
        }

        public Room LastJoinedRoom { get; set; }

        // ---- listeners ----

        /// <summary>Adding the same listener twice makes it run twice.</summary>
        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (sync)
            {
                EventListenerDelegate current;
                listeners.TryGetValue(eventType, out current);
                listeners[eventType] = (EventListenerDelegate)Delegate.Combine(current, listener);
            }
        }

        public void RemoveAllEventListeners()
        {
            lock (sync) listeners.Clear();
        }

        // ---- connection ----

        /// <summary>Starts connecting; the outcome (CONNECTION event) comes with the next ProcessEvents.</summary>
        public void Connect(ConfigData cfg)
        {
            if (IsConnected || IsConnecting)
            {
                Log(LogLevel.WARN, "Connect ignored: already connected or connecting");
                return;
            }
            config = cfg;
            IsConnecting = true;
            if (!ThreadSafeMode) FinishConnect();
        }

        private void FinishConnect()
        {
            IsConnecting = false;
            IServer found = null;
            lock (Network.Servers)
            {
                foreach (IServer s in Network.Servers)
                {
                    if (string.Equals(s.Host, config.Host, StringComparison.OrdinalIgnoreCase) && s.Port == config.Port)
                    {
                        found = s;
                        break;
                    }
                }
            }
            if (found == null)
            {
                QueueEvent(SFSEvent.CONNECTION, "success", false);
                return;
            }
            server = found;
            IsConnected = true;
            QueueEvent(SFSEvent.CONNECTION, "success", true);
            found.OnConnect(this);
        }

        /// <summary>Client-side disconnect: server.OnDisconnect, then CONNECTION_LOST {reason="manual"}.</summary>
        public void Disconnect()
        {
            if (IsConnecting)
            {
                IsConnecting = false;
                return;
            }
            if (!IsConnected) return;
            server.OnDisconnect(this);
            Drop("manual");
        }

        /// <summary>
        /// For the server: the connection is gone. The client is no longer connected, forgets its
        /// user, room and users, and queues CONNECTION_LOST {reason}. Does not call OnDisconnect.
        /// </summary>
        public void Drop(string reason)
        {
            if (!IsConnected) return;
            IsConnected = false;
            server = null;
            lagMonitorOn = false;
            ClearSession();
            QueueEvent(SFSEvent.CONNECTION_LOST, "reason", reason);
        }

        private void ClearSession()
        {
            mySelf = null;
            LastJoinedRoom = null;
            userManager.Clear();
        }

        // ---- requests ----

        /// <summary>
        /// Hands the request to the server (synchronously) when connected. A request the client
        /// refuses (not connected, logging in twice, logging out when not logged in, empty
        /// extension command, leaving with no room) is logged as a warning and not sent.
        /// </summary>
        public void Send(IRequest request)
        {
            try
            {
                Validate(request);
            }
            catch (SFSValidationError e)
            {
                Log(LogLevel.WARN, request.GetType().Name + " not sent: " + e.Message);
                return;
            }
            server.OnRequest(this, request);
        }

        private void Validate(IRequest request)
        {
            if (request == null) throw new SFSValidationError("Request is null");
            if (!IsConnected) throw new SFSValidationError("You are not connected");

            LoginRequest login = request as LoginRequest;
            if (login != null)
            {
                if (mySelf != null) throw new SFSValidationError("You are already logged in. Logout first");
                if (string.IsNullOrEmpty(login.ZoneName)) login.ZoneName = CurrentZone;
                if (string.IsNullOrEmpty(login.ZoneName)) throw new SFSValidationError("Missing Zone name");
            }
            if (request is LogoutRequest && mySelf == null)
                throw new SFSValidationError("You are not logged in");

            ExtensionRequest ext = request as ExtensionRequest;
            if (ext != null && string.IsNullOrEmpty(ext.Command))
                throw new SFSValidationError("Missing extension command");

            LeaveRoomRequest leave = request as LeaveRoomRequest;
            if (leave != null)
            {
                if (leave.Room == null) leave.Room = LastJoinedRoom;
                if (leave.Room == null) throw new SFSValidationError("You are not joined in any rooms");
            }
        }

        // ---- events ----

        /// <summary>
        /// For the server: queue an event for this client (delivered at once without
        /// ThreadSafeMode). Ignored when the client is not connected. The client keeps its own state
        /// as a real one does: LOGIN with a "user" sets MySelf, ROOM_JOIN with a "room" sets
        /// LastJoinedRoom, LOGOUT clears MySelf, LastJoinedRoom, the users and the lag monitor.
        /// </summary>
        public void Dispatch(BaseEvent evt)
        {
            if (!IsConnected)
            {
                Log(LogLevel.WARN, "Event " + evt.Type + " dropped: not connected");
                return;
            }
            object value;
            if (evt.Type == SFSEvent.LOGIN && evt.Params.TryGetValue("user", out value) && value is User)
                MySelf = (User)value;
            else if (evt.Type == SFSEvent.ROOM_JOIN && evt.Params.TryGetValue("room", out value) && value is Room)
                LastJoinedRoom = (Room)value;
            else if (evt.Type == SFSEvent.LOGOUT)
            {
                lagMonitorOn = false;
                ClearSession();
            }
            Enqueue(evt);
        }

        private void QueueEvent(string type, string key, object value)
        {
            SFSEvent evt = new SFSEvent(type);
            evt.Params[key] = value;
            Enqueue(evt);
        }

        private void Enqueue(BaseEvent evt)
        {
            if (!ThreadSafeMode)
            {
                Deliver(evt);
                return;
            }
            lock (sync) queue.Enqueue(evt);
        }

        /// <summary>
        /// Completes a pending Connect, queues a PING_PONG when the lag monitor is due, then delivers
        /// the events queued so far (events queued by the handlers wait for the next call). An
        /// exception from a handler propagates; the events not yet delivered stay queued.
        /// </summary>
        public void ProcessEvents()
        {
            if (IsConnecting) FinishConnect();
            if (lagMonitorOn && IsConnected)
            {
                float now = UnityEngine.Time.time;
                if (now - lastPingTime >= lagInterval)
                {
                    lastPingTime = now;
                    QueueEvent(SFSEvent.PING_PONG, "lagValue", 0);
                }
            }

            int count;
            lock (sync) count = queue.Count;
            for (int i = 0; i < count; i++)
            {
                BaseEvent evt;
                lock (sync)
                {
                    if (queue.Count == 0) break;
                    evt = queue.Dequeue();
                }
                Deliver(evt);
            }
        }

        private void Deliver(BaseEvent evt)
        {
            EventListenerDelegate listener;
            lock (sync) listeners.TryGetValue(evt.Type, out listener);
            if (listener != null) listener(evt);
        }

        // ---- lag monitor ----

        /// <summary>
        /// While enabled and connected, every interval seconds of game time (UnityEngine.Time.time)
        /// ProcessEvents queues PING_PONG {lagValue = 0 (int, ms)}. Stops on logout and disconnect.
        /// </summary>
        public void EnableLagMonitor(bool enabled, int interval)
        {
            lagMonitorOn = enabled;
            lagInterval = interval;
            lastPingTime = UnityEngine.Time.time;
        }

        private static void Log(LogLevel level, string message)
        {
            UnityEngine.Debug.LogWarning("[SFS2X " + level + "] " + message);
        }
    }
}
