/*
 * Connects the login screen, lobby and game switching to the shared SFSConnect client's events.
 * Start subscribes a handler to each SFSConnect delegate and then calls Reconnect. Reconnect keeps
 * the login inputs disabled until OnConnection(true) enables them. A login click sends the
 * credentials, and the server's answers come back as callbacks that update the header,
 * GameController's game list and balance, or pick a game by room name. Logout, connection loss and
 * leaving a game room each stop the running game through GameController, UIManager and SFSConnect,
 * then show the login or lobby panels again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
    public class LoginController : MonoBehaviour
    {
        public InputField nameInput;
        public InputField passInput;
        public Button loginButton;
        public Text errorText;
        public Text loginErrorTxt;
        public GameObject msgBox;
        public Image signalBG;
        public Text signalStatusMsg;
        public Text LobbyUserNameTxt;
        public Text LobbyBalanceTxt;

        public Sprite offlineSprite;
        public Sprite onlineSprite;

        /// <summary>
        /// Every subscription dereferences SFSConnect.Instance, so SFSConnect.Awake must already
        /// have run. runInBackground keeps the player updating while unfocused, so FixedUpdate in
        /// SFSConnect keeps pumping socket events.
        /// </summary>
        void Start()
        {
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.RestLoginAndLobby(true, false);
            Application.runInBackground = true;
            SFSConnect.Instance.onConnection += OnConnection;
            SFSConnect.Instance.onConnectionLost += OnConnectionLost;
            SFSConnect.Instance.onLogout += OnLogout;
            SFSConnect.Instance.onUDPInitSuccess += OnUDPInitSuccess;
            SFSConnect.Instance.onUDPInitFailure += OnUDPInitFailure;
            SFSConnect.Instance.onError += ShowErrorAndMsg;
            SFSConnect.Instance.onLoginError += OnLoginError;
            SFSConnect.Instance.onLoginSuccess += OnLoginSuccess;
            SFSConnect.Instance.onLobbyDataRecieved += OnLobbyDataRecieved;
            SFSConnect.Instance.onRoomJoined += OnRoomJoined;
            SFSConnect.Instance.onConStatusUpdate += OnUpdateConnectionStatus;
            SFSConnect.Instance.onUserLeaveRoom += OnUserLeaveRoom;
            errorText.text = "";
            Reconnect();
        }

        /// <summary>
        /// Handles three cases. With no client yet, it builds one and connects. With a connected
        /// client, it skips the network and calls OnConnection(true) directly to re-enable login.
        /// With a client that exists but is not connected, InitSmartFox replaces it before Connect.
        /// In every case the inputs stay disabled until OnConnection(true).
        /// </summary>
        public void Reconnect()
        {
            EnableLoginUI(false);
            if (!SFSConnect.IsInitialized)
            {
                SFSConnect.Instance.InitSmartFox();
                SFSConnect.Instance.Connect();
            }
            else
            {
                if (SFSConnect.IsConnected)
                    OnConnection(true);
                else
                {
                    SFSConnect.Instance.InitSmartFox();
                    SFSConnect.Instance.Connect();
                }
            }
        }

        /// <summary>
        /// Only the password is lowercased; the username is sent as typed. The loader started here
        /// is stopped by either OnLoginSuccess or OnLoginError.
        /// </summary>
        public void OnLoginButtonClick()
        {
            loginErrorTxt.text = Constants.SIGNUP_LOGGING_IN;
            UIManager.Instance.login.GetComponent<Login>().PlayLoaderAnim();
            SFSConnect.Instance.SendLoginRequest(nameInput.text, passInput.text.ToLower());
        }

        void EnableLoginUI(bool enable)
        {
            nameInput.interactable = enable;
            passInput.interactable = enable;
            loginButton.interactable = enable;
        }

        /// <summary>
        /// Shared by onError, UDP init failure and the slow-connection warning. This class only
        /// ever shows msgBox and never hides it.
        /// </summary>
        public void ShowErrorAndMsg(string msg)
        {
            msgBox.SetActive(true);
            errorText.text = msg;
        }

        /// <summary>
        /// Hides both login and lobby first, then maps the exact, case-sensitive room name to a
        /// GameType. For example, "SC1" selects GameJJ16C and "AB1" selects SELTEVIO. A name
        /// outside this list leaves both panels hidden and switches to no game.
        /// </summary>
        void OnRoomJoined(string roomName)
        {
            Debug.Log("roomName: " + roomName);
            UIManager.Instance.RestLoginAndLobby(false, false);

            if (roomName.Equals("TC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.TRIPLE_CHANCE, roomName);
            }
            else if (roomName.Equals("STW1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.GameS2W2, roomName);
            }
            else if (roomName.Equals("JJ1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.GameJJ, roomName);
            }
            else if (roomName.Equals("JJ2"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.GameJJ2, roomName);
            }
            else if (roomName.Equals("DC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.DOUBLE_CHANCE, roomName);
            }
            else if (roomName.Equals("RT1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.RT1, roomName);
            }
            else if (roomName.Equals("SC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.GameJJ16C, roomName);
            }
            else if (roomName.Equals("FC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.GameJJ52C, roomName);
            }
            else if (roomName.Equals("ABC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.ABC1, roomName);
            }
            else if (roomName.Equals("TFC1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.TFC1, roomName);
            }
            else if (roomName.Equals("HR1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.HR1, roomName);
            }
            else if (roomName.Equals("AB1"))
            {
                UIManager.Instance.SwitchGame(GameUtils.GameType.SELTEVIO, roomName);
            }
        }

        void OnLobbyDataRecieved(string username, string balance, string rooms)
        {
            // An empty rooms string splits into one empty entry. The list is rebuilt on each update.
            string[] sArr = rooms.Split(',');
            GameController.Instance.assginedGames.Clear();

            foreach (string str in sArr)
            {
                GameController.Instance.assginedGames.Add(str);
            }

            // The name is uppercased only for display; GameController.userName keeps the casing
            // the server sent.
            UIManager.Instance.header.GetComponent<Header>().usernameTxt.text = "Welcome, " + username.ToUpper();
            GameController.Instance.userName = username;
            UIManager.Instance.header.GetComponent<Header>().balChipTxt.text = balance;
            // An empty or non-numeric balance makes int.Parse throw FormatException after the
            // header text is already set, leaving GameController.balance unchanged.
            UIManager.Instance.UpdateBalance(int.Parse(balance));
            GameController.Instance.balance = Convert.ToInt32(balance);
        }

        /// <summary>
        /// The message is shown before the switch, so codes with no case, such as 201 or 202, still
        /// display it. Case 204 opens the update dialog and 207 adds a popup. A non-numeric
        /// errorCode makes Convert.ToInt32 throw.
        /// </summary>
        void OnLoginError(string msg, string errorCode)
        {
            Debug.Log("logIn error " + errorCode);
            loginErrorTxt.text = msg;
            UIManager.Instance.login.GetComponent<Login>().StopLoaderAnim();
            switch (Convert.ToInt32(errorCode))
            {
                case 204:
                    UIManager.Instance.ShowUpdateDialog();
                    UIManager.Instance.updateDialog.GetComponent<UpdateDialog>().Upgrade();
                    break;

                case 206:
                    loginErrorTxt.text = msg;
                    break;

                case 207:
                    UIManager.Instance.ShowMsgPopUp(msg);
                    break;


                default: break;
            }
        }

        /// <summary>
        /// SaveUser runs before the fields are cleared. The inputs are emptied only when rememberMe
        /// is false. Lobby data arrives separately through OnLobbyDataRecieved.
        /// </summary>
        void OnLoginSuccess()
        {
            UIManager.Instance.SaveUser();
            if (UIManager.Instance.rememberMe == false)
            {
                nameInput.text = "";
                passInput.text = "";
            }
            UIManager.Instance.login.GetComponent<Login>().StopLoaderAnim();
        }

        /// <summary>
        /// Stops in this order: GameController listeners, the game itself, coroutines, then
        /// SFSConnect invokes, which cancels the keep-alive InvokeRepeating started on room join.
        /// It then returns to the login panel and unloads the game scene, passing an empty name
        /// when no game is loaded. It needs an object named "Main Camera" carrying a
        /// GameController.
        /// </summary>
        void OnLogout()
        {
            GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
            controller.RemoveListener();
            UIManager.Instance.StopGame();
            UIManager.Instance.ClearGame();
            controller.StopAllCoroutines();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.UnloadGameScene(UIManager.Instance.game != null ? UIManager.Instance.game.name : "");
        }

        /// <summary>
        /// Runs the same stop sequence as OnLogout but keeps the header. It returns to the lobby
        /// rather than the login panel and calls OnLobbyJoined to refresh it. SFSConnect raises
        /// this only when the local user leaves a game room.
        /// </summary>
        void OnUserLeaveRoom()
        {
            GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gameController.RemoveListener();
            UIManager.Instance.StopGame();
            UIManager.Instance.ClearGame();
            gameController.StopAllCoroutines();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.RestLoginAndLobby(false, true);
            UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
            UIManager.Instance.UnloadGameScene(UIManager.Instance.game != null ? UIManager.Instance.game.name : "");
        }

        /// <summary>
        /// SFSConnect raises this after joining any non-game room, whatever its UDP state, so it
        /// serves as the lobby-entry signal.
        /// </summary>
        void OnUDPInitSuccess()
        {
            UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
        }

        void OnUDPInitFailure(string message)
        {
            ShowErrorAndMsg(message);
        }

        /// <summary>
        /// Runs the same stop sequence as OnLogout but shows retryConPanel and does not unload the
        /// game scene. The message argument is not displayed. SFSConnect.Update performs the
        /// automatic retry if attempts remain.
        /// </summary>
        void OnConnectionLost(string message)
        {
            GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
            controller.RemoveListener();
            UIManager.Instance.StopGame();
            UIManager.Instance.ClearGame();
            controller.StopAllCoroutines();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
        }

        public void OnUpdateConnectionStatus(string message)
        {
        }

        /// <summary>
        /// SFSConnect passes false only after its retries are used up. That case swaps the retry
        /// panel for the network error panel. On success the 8-second slow flag triggers a warning,
        /// but login is enabled either way.
        /// </summary>
        void OnConnection(bool connected)
        {
            if (connected)
            {
                UIManager.Instance.retryConPanel.SetActive(false);
                if (SFSConnect.Instance.IsSlowInternetConnectivity)
                {
                    ShowErrorAndMsg("Slow Internet Connectivity. Playing " + Application.productName + " Mobile is not recommended on this connection");
                }
                EnableLoginUI(true);
            }
            else
            {
                UIManager.Instance.retryConPanel.SetActive(false);
                UIManager.Instance.networkErrorPanel.SetActive(true);
            }
        }
    }
}
