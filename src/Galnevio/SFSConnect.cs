/*
 * Wraps one static SmartFox client in a MonoBehaviour singleton that persists across scenes and
 * turns the library's events into plain C# delegates for UI classes. InitSmartFox builds a client
 * and registers its listeners, and Connect starts an attempt using the config built in Awake.
 * FixedUpdate pumps the client's queued events, so every handler runs on Unity's main thread.
 * Connection failures and losses arm a retry flag, which Update turns into a fresh InitSmartFox
 * plus Connect after about three seconds. Login, logout, room and extension requests all go
 * through the same client, with extension requests addressed to the last joined room.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Galnevio
{
    public class SFSConnect : MonoBehaviour
    {
        private const string defaultHost = "203.0.113.10";
        /// <summary>
        /// These values are copied into cfg only in Awake, so changing them later does not reach
        /// Connect.
        /// </summary>
        int defaultTcpPort = 9937;
        string defaultZone = "NPL";

        #region Singleton : One instance of game hub in one game
        // Referenc to Singleton Instance
        static SFSConnect mInstance;
        #endregion
        /// <summary>
        /// Seconds left in the current one-second tick of the reconnect countdown. Loss and failure
        /// handlers reset it to 1.
        /// </summary>
        float timeLeft = 1.0f;

        #region Smart Fox variables
        // Instance variable cfg will hold all the connection settings
        static SmartFox sfs;
        /// <summary>
        /// sfs is static, so the static IsInitialized and IsConnected can read it. cfg is built
        /// once in Awake and reused by every Connect.
        /// </summary>
        ConfigData cfg = null;

        // App Events
        public System.Action<string> onError;
        /// <summary>
        /// Arguments are the server's message text, then the error code as a string.
        /// </summary>
        public System.Action<string, string> onLoginError;
        public System.Action<string> onRoomJoined;
        public System.Action onLoginSuccess;
        public System.Action onLogout;
        /// <summary>
        /// Argument order is name, balance, rooms, even though OnUserVarUpdate reads them as name,
        /// rooms, balance.
        /// </summary>
        public System.Action<string, string, string> onLobbyDataRecieved;
        public System.Action onUDPInitSuccess;
        public System.Action<string> onUDPInitFailure;
        public System.Action<bool> onConnection;
        public System.Action<string> onConnectionLost;
        public System.Action<string> onConStatusUpdate;
        public System.Action<string, ISFSObject> onExtensionResponse;
        /// <summary>
        /// Raised with the lagValue from the lag monitor that OnLogin enables.
        /// </summary>
        public System.Action<int> onPingPong;
        public System.Action onUserLeaveRoom;
        #endregion

        #region Retry Attempts configuration variables

        /// <summary>
        /// Counts consecutive failed or lost connections and is reset to 0 only by a successful
        /// connection. With MAX_RETRY_ATTEMPTS at 2, only the first event (count 1) arms a retry;
        /// the second (count 2) gives up.
        /// </summary>
        int noOfRetryAttempts = 0;
        /// <summary>
        /// Counts completed one-second ticks while waiting. When it reaches RECONNECT_WAIT_TIME
        /// (3), Update starts the retry.
        /// </summary>
        int reconnectCounter = 0;
        static int MAX_RETRY_ATTEMPTS = 2;
        static int RECONNECT_WAIT_TIME = 3;

        #endregion

        /// <summary>
        /// Set by the loss and failure handlers while retries remain, and cleared when Update
        /// starts a retry or a connection succeeds.
        /// </summary>
        bool canAttempt = false;
        /// <summary>
        /// Stored as Time.time seconds; OnConnection compares end minus start against 8.
        /// </summary>
        private double conAttemptStartTime;
        private double conAttemptEndTime;
        /// <summary>
        /// Only OnConnection sets this, and only to true. Nothing here resets it, so one slow
        /// connect keeps the warning flag for the component's lifetime.
        /// </summary>
        private bool slowInternetConnectivity = false;

        #region Unity Implemented Function
        // Awake function from Unity's MonoBehavior
        void Awake()
        {
            // The first instance survives scene loads. A later duplicate is destroyed and returns
            // before building cfg or setting error texts. Because Destroy takes effect at frame
            // end, the duplicate's other callbacks may still run that frame.
            if (mInstance == null)
            {
                mInstance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else if (mInstance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            // setting the configuration data for connection
            cfg = new ConfigData();
            cfg.Host = SFSConnect.defaultHost;
            cfg.Port = defaultTcpPort;
            cfg.Zone = defaultZone;
            cfg.Debug = false;
            cfg.UseBlueBox = false;
            // Replaces the client library's message texts for these login error codes;
            // LoginController branches on 204, 206 and 207.
            SFSErrorCodes.SetErrorMessage(200, "All fields are required.");
            SFSErrorCodes.SetErrorMessage(201, "Incorrect pasword");
            SFSErrorCodes.SetErrorMessage(202, "Invalid Username");
            SFSErrorCodes.SetErrorMessage(203, "User already logged In");
            SFSErrorCodes.SetErrorMessage(204, "Please upgrade to the latest version to continue playing Triple Chance.");
            SFSErrorCodes.SetErrorMessage(206, "Please Contact Office");
            SFSErrorCodes.SetErrorMessage(207, "Network Error");
        }
        #endregion
        #region Singleton Instande getter
        /// <summary>
        /// Null until the first Awake runs, so callers in other Start methods depend on that order.
        /// </summary>
        static public SFSConnect Instance
        {
            get
            {
                return mInstance;
            }
        }
        #endregion

        public void InitSmartFox()
        {
            // Strips the old client's listeners before dropping it, so late events from a previous
            // connection cannot reach these handlers or touch the retry counters.
            if (sfs != null)
            {
                sfs.RemoveAllEventListeners();
                sfs = null;
            }

            // Create a SmartFox connection instance
            // We'll use the socket in non-blocking mode (ThreadSafeMode = true)
            sfs = new SmartFox();
            // In this mode events queue until ProcessEvents is called in FixedUpdate, so delegate
            // subscribers run on the main thread.
            sfs.ThreadSafeMode = true;

            // Register callback delegates
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.PING_PONG, OnPingPong);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
            sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
            sfs.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE, OnUserVarUpdate);
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
            sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
        }

        public void OnPingPong(BaseEvent evt)
        {
            // lagValue is cast straight to int; a missing or differently typed value would throw
            // before any subscriber runs.
            if (onPingPong != null)
                onPingPong((int)evt.Params["lagValue"]);
        }

        public void Connect()
        {
            // Requires InitSmartFox first, because sfs is null before that. The start time
            // recorded here feeds the slow-connectivity check in OnConnection.
            conAttemptStartTime = Time.time;
            sfs.Connect(cfg);
        }

        void Update()
        {
            // All four conditions must hold: a client exists, it is neither connected nor
            // connecting, and a retry is armed. Example after a loss: timeLeft is 1 and
            // reconnectCounter 0; around 1 s the counter is 1, around 2 s it is 2, and around 3 s
            // it is 3. At 3 it resets, canAttempt is cleared so the retry cannot fire twice, and a
            // fresh client connects.
            if (IsInitialized && !sfs.IsConnected && !sfs.IsConnecting && canAttempt)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0)
                {
                    timeLeft = 1f;
                    reconnectCounter++;
                    if (reconnectCounter == RECONNECT_WAIT_TIME)
                    {
                        reconnectCounter = 0;
                        canAttempt = false;
                        InitSmartFox();
                        Connect();
                    }
                }
            }
        }

        void FixedUpdate()
        {
            if (sfs != null)
            {
                // Event dispatch happens here, so callbacks arrive at the fixed timestep rate
                // rather than once per rendered frame.
                sfs.ProcessEvents();
            }
        }

        void OnRoomJoinError(BaseEvent evt)
        {
            // The error text reaches LoginController.ShowErrorAndMsg with this prefix.
            if (onError != null)
                onError("Room join failed: " + (string)evt.Params["errorMessage"]);
        }

        void OnRoomJoin(BaseEvent evt)
        {
            // Cancelling first keeps repeated joins from stacking timers. The keep-alive first
            // fires 120 s after the join and then every 120 s until CancelInvoke.
            CancelInvoke("SendNeverExpireSessionRequest");
            InvokeRepeating("SendNeverExpireSessionRequest", 120, 120);
            Debug.Log("OnRoomJoin Success");
            Room room = (Room)evt.Params["room"];
            // Game rooms report their name for LoginController to pick a game. Any other room
            // raises onUDPInitSuccess, and both UdpInited branches make that same call.
            if (room.IsGame)
            {
                if (onRoomJoined != null)
                    onRoomJoined(room.Name);

                return;
            }
            else
            {
                if (!sfs.UdpInited)
                {
                    if (onUDPInitSuccess != null)
                        onUDPInitSuccess();
                }
                else
                {
                    if (onUDPInitSuccess != null)
                        onUDPInitSuccess();
                }
            }
        }

        void OnLogin(BaseEvent evt)
        {
            Debug.Log("OnLogin Success");
            if (onLoginSuccess != null)
                onLoginSuccess();

            // Subscribers run before the lag monitor starts, which pings at a 10-second interval.
            sfs.EnableLagMonitor(true, 10);
        }

        void OnLogout(BaseEvent evt)
        {
            if (onLogout != null)
                onLogout();
        }

        void OnUserVarUpdate(BaseEvent evt)
        {
            // Fires for the updated user's variables without checking IsItMe. Any of "name",
            // "rooms" or "balance" that is absent is passed on as an empty string.
            User u = (User)evt.Params["user"];
            string sName = "";
            string sRoom = "";
            string sBalance = "";

            foreach (UserVariable sfsVar in u.GetVariables())
            {
                if (sfsVar.Name == "name")
                {
                    sName = sfsVar.GetStringValue();
                }
                if (sfsVar.Name == "rooms")
                {
                    sRoom = sfsVar.GetStringValue();
                }

                if (sfsVar.Name == "balance")
                {
                    sBalance = sfsVar.GetStringValue();
                }
            }

            if (onLobbyDataRecieved != null)
                onLobbyDataRecieved(sName, sBalance, sRoom);
        }

        void OnLoginError(BaseEvent evt)
        {
            Debug.Log("login error");
            if (onLoginError != null)
            {
                // The error code is passed on through ToString so LoginController can parse it;
                // the message is cast directly to string.
                string errorCode = evt.Params["errorCode"].ToString();
                onLoginError((string)evt.Params["errorMessage"], errorCode);
            }
        }

        void OnConnectionLost(BaseEvent evt)
        {
            Debug.Log("OnConnectionLost");
            // From a healthy connection the count goes 0→1, which is below 2, so a retry is armed.
            // If that retry then fails, OnConnection moves it 1→2 and reports failure instead.
            noOfRetryAttempts++;
            if (noOfRetryAttempts < SFSConnect.MAX_RETRY_ATTEMPTS)
            {
                canAttempt = true;
            }
            timeLeft = 1.0f;
            string reason = (string)evt.Params["reason"];
            if (onConnectionLost != null)
                onConnectionLost("Connection was lost; reason is: " + reason);
        }

        void OnConnection(BaseEvent evt)
        {
            conAttemptEndTime = Time.time;
            // On success the counters reset, and 8 s or more since Connect marks the connection as
            // slow. Example: a first connect that fails moves 0→1, shows the retry panel and
            // retries after about 3 s. A second failure moves 1→2 and raises onConnection(false).
            if ((bool)evt.Params["success"])
            {
                noOfRetryAttempts = 0;
                canAttempt = false;
                if ((conAttemptEndTime - conAttemptStartTime) >= 8)
                {
                    slowInternetConnectivity = true;
                }
                if (onConnection != null)
                    onConnection(true);// This means we have a connection with Smartfox server
            }
            else
            {
                timeLeft = 1.0f;
                noOfRetryAttempts++;
                if (noOfRetryAttempts < SFSConnect.MAX_RETRY_ATTEMPTS)
                {
                    UIManager.Instance.retryConPanel.SetActive(true);
                    canAttempt = true;
                }
                else
                {
                    if (onConnection != null)
                    {
                        onConnection(false);
                    }
                }
            }
        }

        void OnExtensionResponse(BaseEvent evt)
        {
            string cmd = (string)evt.Params["cmd"];
            // The params object is cast to the concrete SFSObject, so any other ISFSObject
            // implementation would throw InvalidCastException.
            ISFSObject dataObj = (SFSObject)evt.Params["params"];
            if (onExtensionResponse != null)
                onExtensionResponse(cmd, dataObj);
        }

        void OnUserLeaveRoom(BaseEvent evt)
        {
            Room room = (Room)evt.Params["room"];
            User user = (User)evt.Params["user"];
            // Only the local user leaving a game room is forwarded; other users' exits and lobby
            // exits are ignored.
            if (room.IsGame && user.IsItMe)
            {
                if (onUserLeaveRoom != null)
                    onUserLeaveRoom();
            }
        }

        public static bool IsInitialized
        {
            get { return sfs != null; }
        }

        public static bool IsConnected
        {
            // Returns false rather than throwing when no client has been built.
            get { return sfs != null && sfs.IsConnected; }
        }

        public void SendLoginRequest(string username, string password)
        {
            ISFSObject parameters = new SFSObject();
            // The login carries a fixed room name "TC1", the app version, deviceUniqueIdentifier
            // under the "mac_address" key and device type "M". The zone is taken from the live
            // client.
            parameters.PutText("room_name", "TC1");
            parameters.PutText("game_version", Application.version);
            parameters.PutText("mac_address", SystemInfo.deviceUniqueIdentifier);
            parameters.PutText("device_type", "M");
            sfs.Send(new LoginRequest(username, password, sfs.CurrentZone, parameters));
        }

        private string GetMacAddress()
        {
            String macAddress = String.Empty;
            long maxSpeed = -1;

            // Keeps the interface with the highest Speed among those whose address string has at
            // least 12 characters, and on a tie keeps the first one seen. It returns an empty
            // string when none qualifies.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                Debug.Log("Found MAC Address: " + nic.GetPhysicalAddress() + " Type: " + nic.NetworkInterfaceType);

                string tempMac = nic.GetPhysicalAddress().ToString();
                if (nic.Speed > maxSpeed &&
                    !string.IsNullOrEmpty(tempMac) &&
                    tempMac.Length >= 12)
                {

                    Debug.Log("New Max Speed = " + nic.Speed + ", MAC: " + tempMac);

                    maxSpeed = nic.Speed;
                    macAddress = tempMac;
                }
            }

            return macAddress;
        }

        public void SendLogoutRequest()

        {

            // Send logout request to the server
            sfs.Send(new LogoutRequest());

        }

        internal void SendNeverExpireSessionRequest()
        {
            // Sends the "dummy" request only while connected and inside a game room; from the
            // lobby this tick sends nothing.
            if (sfs.IsConnected)
            {
                Room game_room = sfs.LastJoinedRoom;
                if (game_room != null && game_room.IsGame)
                {
                    SendExtensionRequest("dummy", new SFSObject());
                }
            }
        }

        public void JoinRoom(string roomName)
        {
            // Joining goes through the "join_room" extension command, not a direct room join, and
            // is addressed to whatever room was last joined.
            string gType = "M";
            ISFSObject parameters = new SFSObject();
            parameters.PutText("room_name", roomName);
            parameters.PutText("game_version", Application.version);
            parameters.PutText("game_type", gType);
            SendExtensionRequest("join_room", parameters);
        }

        public void LeaveRoom()
        {
            // Leaving a game room produces USER_EXIT_ROOM for the local user, which
            // OnUserLeaveRoom turns into onUserLeaveRoom.
            Room lastJoinedRoom = sfs.LastJoinedRoom;
            sfs.Send(new LeaveRoomRequest(lastJoinedRoom));
        }

        public void SendExtensionRequest(string cmd, ISFSObject requestData)
        {
            Debug.Log(cmd + " Sent");
            // LastJoinedRoom is null until a room has been joined, and the request is built with
            // that null room.
            Room lastJoinedRoom = sfs.LastJoinedRoom;
            ExtensionRequest request = new ExtensionRequest(cmd, requestData, lastJoinedRoom);
            sfs.Send(request);
        }

        public User MySelf()
        {
            return sfs.MySelf;
        }

        public User GetUserById(int userId)
        {
            return sfs.UserManager.GetUserById(userId);
        }

        public string GetLastJoinedRoomName()
        {
            // Throws NullReferenceException when no room has been joined yet.
            return sfs.LastJoinedRoom.Name;
        }

        public bool IsSlowInternetConnectivity
        {
            get { return slowInternetConnectivity; }
        }


        // app will be quit
        public void OnApplicationQuit()
        {
            // Listeners are removed before Disconnect, so the resulting disconnection cannot fire
            // OnConnectionLost and arm retries during shutdown.
            if (sfs != null && sfs.IsConnected)
            {
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
            }
        }
    }
}
