/*
 * Runs the client side of a timed horse-race betting round in Unity. Per-seat stakes live in
 * seatBetDict, and the bet, double, repeat, undo and clear paths move stakes between the shared
 * balance and inPlay, then redraw the labels. Server replies set gameTime and start
 * StartCountdown, which ticks once a second and, at fixed seconds, stops betting, reports whether
 * the bet was accepted and finally enters STOP_COUNTDOWN. A lucky-number reply starts
 * WaitForGameOver, which waits for the countdown to reach zero, applies any deferred reset data
 * and starts the race on trackSection; a later call to SpinComplete shows the result through
 * ChangeState. ChangeState(INITIATED), reached through Init, must run before any bet path, since
 * it creates the bet dictionaries and wires the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using GameUtils;
using Sfs2X.Entities.Data;
using LitJson;

namespace HR1
{
    /// <summary>
    /// Implements GameCentre. Most of the R-suffixed properties forward to the member of the same
    /// name without the suffix, so reads and writes through the interface reach the same state this
    /// class uses.
    /// </summary>
    public class GameTez : MonoBehaviour, GameCentre
    {
        #region variables
        /// <summary>
        /// Taken only in UpdateTimer, around the decrement of gameTime and its clamp at zero.
        /// </summary>
        [Space]
        readonly object lock_ = new object();

        #region public
        /// <summary>
        /// Set by UpdateBetResponse when the server reports a positive in-play amount, and cleared
        /// by the bet-error and bet-not-saved replies. StartCountdown reads it at the 3-second mark
        /// on normal devices to report the bet as accepted or not.
        /// </summary>
        public bool betSaved;
        public InfoPanelType infoPanelType;
        public string gameIDMark;
        /// <summary>
        /// Init sets this to NORMAL. It selects between the printer and normal paths in
        /// ChangeState, SendAllBetRequest, SendClearRequest, StartCountdown and the stop-betting
        /// and bet-error replies.
        /// </summary>
        internal GameDeviceType deviceType;
        /// <summary>
        /// SESSION while a betting phase is open, SPINNING from the lucky-number reply onward.
        /// UpdateResetResponse reads it to choose between applying a new round at once and storing
        /// it until the race ends.
        /// </summary>
        GameSpinState gameSpinState;
        #endregion

        #region private
        /// <summary>
        /// Looked up with GetComponent on each access, so an AudioManager_TZ must sit on this same
        /// GameObject.
        /// </summary>
        internal AudioManager_TZ audioManager { get { return GetComponent<AudioManager_TZ>(); } }
        /// <summary>
        /// Written by ChangeState, except in StopGame, which assigns STOP_COUNTDOWN directly
        /// without running any state case. canBet, PlayMusic and the StartCountdown loop all read
        /// it.
        /// </summary>
        [Header("Game Parameters")]
        GameState gameState;

        public GameObject bettingSection;
        public TrackController trackSection;
        public PrevSpinPanel prevSpinPanel;
        /// <summary>
        /// Indexed by lucky number minus one, so a lucky number "1" selects element 0. InitHorses
        /// copies entries to trackSection.horses by position, so this array needs at least as many
        /// entries as there are horses.
        /// </summary>
        [Header("Horse Details")]
        public HorseData[] horselist;

        /// <summary>
        /// InitSingleButtons calls Reset and then InitButton on each entry when the game enters
        /// INITIATED.
        /// </summary>
        [Space]
        public Button_TZ[] betButton;

        [Header("Buttons")]
        public UnityEngine.UI.Button clearBtn;
        public UnityEngine.UI.Button repeatBtn;
        public UnityEngine.UI.Button doubleBtn;
        public UnityEngine.UI.Button betBtn;
        public UnityEngine.UI.Button removeBtn;
        [Space]
        public UnityEngine.UI.Button infoBtn;
        public UnityEngine.UI.Button exitBtn;

        /// <summary>
        /// The selected chip value used by every bet path is read from this controller through
        /// curSelectedChip, which curChip also forwards to.
        /// </summary>
        [Space]
        [Header("Bet Chips")]
        public BetChipController_TZ betChipsController;

        public int gameTimeLimit;
        public string gameName;
        public string gameID;

        /// <summary>
        /// UpdateGameTimer picks one of these by seconds left: above 15 normal, 6 to 15 last
        /// chance, 5 or less no-bet.
        /// </summary>
        [Space]
        public Color normalTimeColor;
        public Color lastChanceTimeColor;
        public Color noBetTimeColor;

        [Space]
        public Timer_TZ timerTxt;
        public Image timerBG;

        [Space]
        public Text inplayTxt;
        public Text winTxt;

        [Space]
        public Text balTxt;
        public Text usernameTxt;
        public Text roomIDTxt;

        [Space]
        [Header("StatusMsg")]
        public GameObject instructionPanel;
        public Text statusMsgTxt;

        [Space]
        public ScoreCard_TZ scoreCard;

        [Space]
        public GameObject buttonBlocker;

        [Space]
        [Header("Info Components")]
        public Transform infoLayer;
        public Windialog_TZ winDialog;
        public GameObject infoPanel;

        [HideInInspector]
        public string nextSpinHis;
        [HideInInspector]
        public string ticketID;

        /// <summary>
        /// Keyed by position in the server's history list, 0 for its first element. It is rebuilt
        /// in full by the init and reconnect replies and by UpdateSpinHistory, and is drawn by
        /// scoreCard when a result is shown.
        /// </summary>
        Dictionary<int, SpinHistory> spinHistoryDict = new Dictionary<int, SpinHistory>();

        #region Bonus Spin
        /// <summary>
        /// bonusSpin and bonusValue are set by the init, reconnect, lucky and bonus replies.
        /// bonusValue is handed to the win dialog with the result; init and reconnect set it to 1
        /// when the power-spin mode is off.
        /// </summary>
        public bool playerBonus, bonusSpin;
        public int bonusValue;
        #endregion

        #region Multi-Bet
        /// <summary>
        /// Gains one MultiBet per ticket the server saved and loses the matching entry when a
        /// ticket is cancelled. EnableBettingState empties it at each new betting phase.
        /// </summary>
        public List<MultiBet> multiBetHistory = new List<MultiBet>();
        #endregion

        /// <summary>
        /// Static, so it is shared by every GameTez instance. ChangeState(INITIATED) empties it,
        /// and ResetBetButtons clears each entry and sums their stakes.
        /// </summary>
        internal static List<Button_TZ> betButtons = new List<Button_TZ>();

        /// <summary>
        /// winTotal and totalWinAmount are stored by StartLuckyDraw and read by SHOWING_RESULT.
        /// winNumer holds the lucky number as text, which is parsed to pick the horse.
        /// </summary>
        private TotalWinAmount winTotal;
        private float totalWinAmount;
        private string winNumer;

        /// <summary>
        /// Set from the init and reconnect replies. It is checked only for seats whose name is one
        /// character long.
        /// </summary>
        private int singleBetLimit;
        private int totalGameTime;

        /// <summary>
        /// Rewritten every frame by Update.
        /// </summary>
        public Text currentTime;
        [Header("Printer Components")]
        public GameObject drawTimePanel;
        public Text drawTime;
        [Space]
        public Sprite rulesPage;
        public GameObject printerToggles;
        public UnityEngine.UI.Toggle autoClaimToggle;
        public UnityEngine.UI.Toggle printT;
        [Space]
        public GameObject balanceAnim;
        /// <summary>
        /// Set by RemoveButtonPressed. It is cleared by SendClearRequest and by
        /// SendClearSingleBetRequest once no seats remain.
        /// </summary>
        public bool removeMode;
        #endregion
        #endregion

        #region Props

        /// <summary>
        /// Seconds left in the round. StartCountdown lowers it once a second through UpdateTimer,
        /// server replies overwrite it, and WaitForGameOver waits for it to reach 0.
        /// </summary>
        public int gameTime { get; set; }

        public int tripleBetTabIndex { get; set; }

        #region Game Centre Implementation
        public string gameNameR { get { return gameName; } }

        public int gameTimeR { get { return gameTime; } set { gameTime = value; } }

        public string gameIDR { get { return gameID; } }

        public List<History> gameHistoryList { get; set; }

        public List<int> allClaimTickets { get; set; }

        public GameObject infoPanelR { get { return infoPanel; } }

        public string spinID { get; set; }

        /// <summary>
        /// Returns the seatBetDict object itself, so changes made through either name are the same
        /// changes.
        /// </summary>
        public Dictionary<string, int> seatBetDictR { get { return seatBetDict; } }

        #endregion
        /// <summary>
        /// Maps each seat name to the current round's stake. A seat name is also the name of its
        /// GameObject, found with GameObject.Find. Names one character long are single bets,
        /// checked against singleBetLimit. The dictionary is null until ChangeState(INITIATED)
        /// creates it.
        /// </summary>
        public Dictionary<string, int> seatBetDict { get; set; }

        /// <summary>
        /// Snapshot of the last round's stakes, taken in EnableBettingState, or by printer devices
        /// when bets are sent. SendRebetRequest replays it, and ValidateRebet checks its total
        /// against balance.
        /// </summary>
        public Dictionary<string, int> previousBet { get; set; }

        public Dictionary<string, int> groupBetDict { get; set; }

        public Dictionary<string, int> previousGroupBet { get; set; }

        /// <summary>
        /// Total staked in the current round. The bet paths subtract a stake from balance and add
        /// it here, and the clear and undo paths move it back, so within a round their sum stays
        /// fixed.
        /// </summary>
        public int inPlay { get; set; }

        public int curChip { get { return betChipsController.curSelectedChip; } set { betChipsController.curSelectedChip = value; } }

        /// <summary>
        /// Reads and writes the shared game controller's balance, so every change here is visible
        /// outside this class. UpdateBalance only redraws the label.
        /// </summary>
        public int balance { get { return Galnevio.GameController.Instance.balance; } set { Galnevio.GameController.Instance.balance = value; } }

        #region PowerMode Variables
        public bool powerSpinMode { get; set; }
        public int powerSpinValue { get; set; }
        #endregion

        #endregion

        /// <summary>
        /// Shows the local date as day-month-year, then three spaces, then a 12-hour clock with
        /// seconds and an AM/PM designator.
        /// </summary>
        private void Update()
        {
            currentTime.text = System.DateTime.Now.ToString("dd-MM-yyyy") + "   " + System.DateTime.Now.ToString("hh:mm:ss tt");
        }

        #region UI RESPONSIVENESS

        /// <summary>
        /// Forwards the id to the InfoPanel_TZ component on infoPanel.
        /// </summary>
        public void GameHistoryItemClicked(string id)
        {
            infoPanel.GetComponent<InfoPanel_TZ>().GameHistoryClciked(id);
        }

        /// <summary>
        /// True only in COUNTDOWN or LAST_WARNING. Every Send* bet path and SendClearRequest check
        /// it and do nothing when it is false.
        /// </summary>
        private bool canBet()
        {
            bool canBet = false;
            if (gameState == GameState.COUNTDOWN || gameState == GameState.LAST_WARNING)
            {
                canBet = true;
            }
            return canBet;
        }
        /// <summary>
        /// Bound to the auto-claim toggle on printer devices during INITIATED. The toggle's new
        /// value is not passed on.
        /// </summary>
        public void AutoClaimToggle()
        {
            AutoClaim();
        }

        public void PrintToggle()
        {
            UIManager.Instance.SaveUser();
        }
        #endregion

        #region Game Flow Control
        /** 
		 * This method controls the flow of the game.
		 * 
		 * The worklow goes like this:
		 * INITIATED -> 
		 * COUNTDOWN -> 
		 * STOP_COUNTDOWN -> 
		 * SPINNING -> 
		 * SHOWING_RESULT ->
	     * WAITING_TO_END_TIME ->
		 * COUNTDOWN ...
		 * 
		 **/
        private void ChangeState(GameState gameS)
        {
            // gameState is assigned before the switch, so code run from inside a case sees the new
            // state. In INITIATED this keeps every PlayMusic call silent.
            gameState = gameS;
            switch (gameS)
            {
                case GameState.INITIATED:

                    UpdateUserName(Galnevio.GameController.Instance.userName);
                    switch (deviceType)
                    {
                        // Printer devices bet through a manual Bet button and show the draw time
                        // and the printer toggles; normal devices hide all three.
                        case GameDeviceType.PRINTER:
                            betBtn.gameObject.SetActive(true);
                            drawTimePanel.SetActive(true);
                            printerToggles.SetActive(true);

                            // Removes earlier handlers so re-entering INITIATED does not attach a
                            // second auto-claim or print handler.
                            autoClaimToggle.onValueChanged.RemoveAllListeners();
                            printT.onValueChanged.RemoveAllListeners();

                            autoClaimToggle.onValueChanged.AddListener((bool changed) => { AutoClaimToggle(); });
                            printT.onValueChanged.AddListener((bool changed) => { PrintToggle(); });

                            break;
                        case GameDeviceType.NORMAL:
                            betBtn.gameObject.SetActive(false);
                            drawTimePanel.SetActive(false);
                            printerToggles.SetActive(false);
                            break;
                    }

                    // Fresh collections replace those of any earlier session, so stakes, Repeat
                    // data, history and claim tickets all start empty. Every bet path relies on
                    // these existing.
                    gameHistoryList = new List<History>();
                    allClaimTickets = new List<int>();
                    seatBetDict = new Dictionary<string, int>();
                    groupBetDict = new Dictionary<string, int>();
                    previousBet = new Dictionary<string, int>();
                    previousGroupBet = new Dictionary<string, int>();
                    audioManager.StopWheelSpin();

                    // Initial Setup;
                    DisablebetButton(false);
                    trackSection.Reset();
                    SwitchToTrack(false);
                    infoPanel.GetComponent<InfoPanel>().EnablePanel(false);

                    betButtons.Clear();

                    //Play Button handlers. Earlier ones are removed first, so re-entering
                    // INITIATED adds each once.
                    clearBtn.onClick.RemoveAllListeners();
                    doubleBtn.onClick.RemoveAllListeners();
                    repeatBtn.onClick.RemoveAllListeners();
                    infoBtn.onClick.RemoveAllListeners();
                    exitBtn.onClick.RemoveAllListeners();
                    betBtn.onClick.RemoveAllListeners();
                    removeBtn.onClick.RemoveAllListeners();
                    clearBtn.onClick.AddListener(() => { PlayMusic(Music.UNDO); OnClearBtnClick(); });
                    doubleBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); OnDoubleBtnClick(); });
                    repeatBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); OnRepeatBtnClick(); });
                    infoBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); OnInfoBtnClick(); });
                    exitBtn.onClick.AddListener(() => { Quit(); });

                    betBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); BetBtnPressed(); });
                    removeBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); RemoveButtonPressed(); });

                    // Every action button starts disabled. INFO is enabled again when betting
                    // opens, when a result is shown, or by ResetBetButtons.
                    EnablePlayButton(ButtonType.INFO, false);
                    //button initial gestures
                    EnablePlayButton(ButtonType.CLEAR, false);
                    EnablePlayButton(ButtonType.REPEAT, false);
                    EnablePlayButton(ButtonType.DOUBLE, false);
                    EnablePlayButton(ButtonType.REPEAT, false);
                    EnablePlayButton(ButtonType.BET, false);

                    // Init real stuff

                    InitButtonPanels();

                    // The blocker stays up until EnableBettingState lowers it at the start of a
                    // betting phase.
                    EnableBlocker(true);

                    scoreCard.Reset();
                    betChipsController.ResetChips();
                    betChipsController.SelectChip(0);

                    UpdatePlayForChips(0);
                    UpdateWonChips(0);
                    EnableWinLabel(false);

                    winDialog.DisablePanel();
                    prevSpinPanel.gameObject.SetActive(false);
                    UpdateBalance(balance);

                    HideInstructionPanel();

                    // A reset reply that arrives while the state is SESSION is applied at once
                    // instead of being stored.
                    gameSpinState = GameSpinState.SESSION;
                    break;

                // This case only hides the info panel. Opening the table for bets is
                // EnableBettingState, which the init and reconnect replies, UpdateResetResponse
                // and PopulateResetData call. The hop from SHOWING_RESULT to COUNTDOWN leaves the
                // table closed until one of those runs.
                case GameState.COUNTDOWN:
                    infoPanel.GetComponent<InfoPanel>().EnablePanel(false);

                    break;

                case GameState.STOP_BETTING:

                    // On a printer device, stakes count only once the Bet button has sent them,
                    // and that path zeroes inPlay without a refund. Whatever is still in play here
                    // was never sent and goes back to balance. For example, balance 950 and inPlay
                    // 50 become 1000 and 0.
                    if (deviceType == GameDeviceType.PRINTER)
                    {
                        balance += inPlay;
                        seatBetDict.Clear();
                        inPlay = 0;
                        UpdatePlayForChips(inPlay);
                        UpdateBalance(balance);
                        Clear();
                    }

                    SwitchToTrack(true);
                    DisablebetButton(false);
                    // When betting stops with no time left, for example a join with gameTime
                    // already 0, the track is hidden again and the previous spin's result is shown
                    // instead.
                    if (gameTime <= 0)
                    {
                        SwitchToTrack(false);
                        prevSpinPanel.gameObject.SetActive(true);
                    }
                    PlayMusic(Music.NO_MORE_BET);

                    infoPanel.GetComponent<InfoPanel>().EnablePanel(false);
                    EnableBlocker(true);
                    EnablePlayButton(ButtonType.INFO, false);
                    EnablePlayButton(ButtonType.CLEAR, false);
                    EnablePlayButton(ButtonType.REPEAT, false);
                    EnablePlayButton(ButtonType.DOUBLE, false);
                    EnablePlayButton(ButtonType.REMOVE, false);
                    EnablePlayButton(ButtonType.BET, false);

                    break;

                case GameState.SPINNING:
                    SwitchToTrack(true);

                    break;

                case GameState.SHOWING_RESULT:
                    // Show Winning Animation and total win amount
                    // Update Spin History 

                    EnableWinLabel(true);
                    scoreCard.ShowSpinHistory(spinHistoryDict);

                    // The lucky number is parsed as an integer, and its horse is horselist[n - 1],
                    // so "3" selects element 2. A non-numeric string throws a FormatException, and
                    // 0 or a number past the list length throws an index error.
                    string num = winNumer;
                    // The win message and sound play only for a positive win amount. The win
                    // dialog is filled in every case.
                    if (totalWinAmount > 0)
                    {
                        UpdateStatusMsg(Constants.YOU_WIN);
                        PlayMusic(Music.WIN);
                    }
                    winDialog.SetWinData(totalWinAmount, bonusValue,winTotal, horselist[int.Parse(num) - 1]);

                    EnablePlayButton(ButtonType.INFO, true);


                    // The state moves straight on to COUNTDOWN inside this call. The result dialog
                    // stays up, and the betting table opens only when the next round's reset
                    // arrives.
                    ChangeState(GameState.COUNTDOWN);

                    break;
            }
        }

        public ParticleSystem coinPS;
        /// <summary>
        /// Activates and plays the coin particle system with its sound.
        /// </summary>
        public void ThrowCoins()
        {
            coinPS.gameObject.SetActive(true);
            coinPS.Play();
            PlayMusic(Music.COIN_ANIMATION);
        }

        /// <summary>
        /// Exactly one of the betting section and the track is active after each call.
        /// </summary>
        private void SwitchToTrack(bool enable)
        {
            bettingSection.SetActive(!enable);
            trackSection.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Opens a betting phase. If last round's stakes are still in seatBetDict, they become
        /// previousBet for Repeat. Those stakes were already taken from balance, so inPlay is set
        /// to 0 without a refund. By the time SendClearRequest runs, inPlay is already 0, so it
        /// only resets removeMode and clears the table, and it does that only if the state allows
        /// betting.
        /// </summary>
        private void EnableBettingState()
        {
            if (seatBetDict.Count > 0) //if previous round was played allow repeat bets
            {
                EnablePlayButton(ButtonType.REPEAT, true);
                SwitchRepeat(true);
                previousBet.Clear();
                foreach (KeyValuePair<string, int> pair in seatBetDict)
                {
                    previousBet.Add(pair.Key, pair.Value);
                }
            }
            UpdateBalance(balance);
            //Clear previous roun's all chips and bets
            inPlay = 0;
            ResetBetButtons();
            seatBetDict.Clear();
            multiBetHistory.Clear();
            UpdatePlayForChips(inPlay);
            SwitchToTrack(false);
            trackSection.Reset();
            prevSpinPanel.gameObject.SetActive(false);
            DisablebetButton(true);
            PlayMusic(Music.PLACE_BETS);
            SendClearRequest();
            EnableBlocker(false);
            EnablePlayButton(ButtonType.INFO, true);
            UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);

            gameSpinState = GameSpinState.SESSION;
        }

        /// <summary>
        /// While buttonBlocker is active it sits over the betting controls; it is raised at
        /// INITIATED, at STOP_BETTING and on the stop-betting reply.
        /// </summary>
        void EnableBlocker(bool v)
        {
            buttonBlocker.SetActive(v);
        }

        #region Service Callbacks

        /// <summary>
        /// Entry point. It sets the mute state from the UI manager's flag, inverted, stores the
        /// game id, sets a normal device and runs INITIATED, which builds all per-session state.
        /// </summary>
        public void Init(string gID)
        {
            audioManager.Mute(!UIManager.Instance.muteB);
            gameID = gID;
            deviceType = GameDeviceType.NORMAL;

            balanceAnim.SetActive(false);
            ChangeState(GameState.INITIATED);
        }

        private void InitButtonPanels()
        {
            InitSingleButtons();
            InitHorses();
        }


        private void InitSingleButtons()
        {
            for (int i = 0; i < betButton.Length; i++)
            {
                betButton[i].Reset();
                betButton[i].InitButton();
            }
        }

        /// <summary>
        /// Element i of trackSection.horses gets horselist[i], so horselist must be at least as
        /// long as the horse array, or an index error is thrown.
        /// </summary>
        private void InitHorses()
        {
            for (int i = 0; i < trackSection.horses.Length; i++)
            {
                trackSection.horses[i].horseData = horselist[i];
            }
        }

        /// <summary>
        /// Searches the whole scene by name, so seat names must be unique GameObject names. It
        /// returns null when nothing matches.
        /// </summary>
        public GameObject GetSeatBySeatNo(string seatNo)
        {
            return GameObject.Find(seatNo);
        }

        /// <summary>
        /// A MaxLimitReachedException shows the max-limit message. Any other exception, including
        /// parse or null errors from a bet path, is reported to the player as not enough points.
        /// </summary>
        public void OnError(Exception e)
        {
            if (e is MaxLimitReachedException)
            {
                UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
                return;
            }
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
        }

        /// <summary>
        /// Enabling CLEAR also swaps the shared slot to the Clear button. REPEAT sets both which
        /// button is visible and whether Repeat can be clicked. EVENS, ODDS and TRIPLE change
        /// nothing.
        /// </summary>
        public void EnablePlayButton(ButtonType buttonType, bool enable)
        {
            switch (buttonType)
            {
                case ButtonType.CLEAR:
                    clearBtn.interactable = enable;
                    if (enable)
                    {
                        SwitchRepeat(false);
                    }
                    break;
                case ButtonType.REPEAT:
                    SwitchRepeat(enable);
                    repeatBtn.interactable = enable;
                    break;
                case ButtonType.DOUBLE:
                    doubleBtn.interactable = enable;
                    break;
                case ButtonType.INFO:
                    infoBtn.interactable = enable;
                    break;
                case ButtonType.REMOVE:
                    removeBtn.interactable = enable;
                    break;
                case ButtonType.BET:
                    betBtn.interactable = enable;
                    break;
                case ButtonType.EVENS:
                case ButtonType.ODDS:
                case ButtonType.TRIPLE:

                    break;
            }
        }

        private void DisablebetButton(bool enable)
        {
            betChipsController.DisableChips(enable);

        }

        /// <summary>
        /// Clear and Repeat share one slot: true shows Repeat, false shows Clear, and exactly one
        /// of them is visible afterwards.
        /// </summary>
        internal void SwitchRepeat(bool enable)
        {
            if (enable)
            {
                clearBtn.gameObject.SetActive(false);
                repeatBtn.gameObject.SetActive(true);
            }
            else
            {
                clearBtn.gameObject.SetActive(true);
                repeatBtn.gameObject.SetActive(false);
            }
        }


        public void MuteButtonPressed(bool mute)
        {
        }

        private void OnClearBtnClick()
        {
            SendClearRequest();
        }

        private void OnDoubleBtnClick()
        {
            SendDoubleRequest(OnError);
        }

        private void OnRepeatBtnClick()
        {
            SendRebetRequest(OnError);
        }

        public void Quit()
        {
            UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
        }

        private void OnInfoBtnClick()
        {
            infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
        }

        /// <summary>
        /// Printer bet path. SendAllBetRequest reads seatBetDict, so it must run before
        /// SendClearRequest(true) empties it. The clear then zeroes inPlay without a refund,
        /// because the sent stakes now belong to the ticket.
        /// </summary>
        public void BetBtnPressed()
        {
            SendAllBetRequest();
            SendClearRequest(true);
            EnablePlayButton(ButtonType.REMOVE, false);
        }
        /// <summary>
        /// Besides setting removeMode, this disables the Remove button and hides the chip
        /// highlight.
        /// </summary>
        public void RemoveButtonPressed()
        {
            removeMode = true;
            EnablePlayButton(ButtonType.REMOVE, false);
            betChipsController.chipHighlight.gameObject.SetActive(false);
        }
        #endregion

        #region Update UI
        public void UpdatePlayForChips(int data)
        {
            inplayTxt.text = data.ToString();
        }
        public void UpdateWonChips(int data)
        {
            winTxt.text = data.ToString();
        }
        void EnableWinLabel(bool enable)
        {
            winTxt.enabled = enable;
        }

        public void UpdateNextSpinTxt(string data)
        {
            drawTime.text = data;
        }
        void UpdateUserName(string data)
        {
            usernameTxt.text = data;
        }
        public void UpdateBalance(int data)
        {
            balTxt.text = data.ToString();
        }
        /// <summary>
        /// Inserts "TZ" at the middle of the room id. For "12345", the half length is 2, giving
        /// "12" + "TZ" + "345". A one-character id "7" becomes "7TZ", and an empty id becomes "TZ".
        /// A null id throws at Length.
        /// </summary>
        public void UpdateRoomID(string roomid)
        {
            if (roomid.Length >= 2)
            {
                int halfLength = roomid.Length / 2;
                string wordString = roomid.Substring(0, halfLength);
                string wordleft = roomid.Substring(halfLength, roomid.Length - halfLength);
                roomid = wordString + "TZ" + wordleft;
            }
            else
            {
                roomid = roomid + "TZ";
            }

            // Unity's bool conversion is false for a missing or destroyed Text, so the label is
            // written only when it exists.
            if (roomIDTxt)
                roomIDTxt.text = roomid;

        }
        private IEnumerator messageIenum;
        /// <summary>
        /// Stopping the previous coroutine first keeps an older message's 3-second timer from
        /// hiding a newer message early.
        /// </summary>
        public void UpdateStatusMsg(string msg)
        {
            if (messageIenum != null)
                StopCoroutine(messageIenum);
            statusMsgTxt.text = msg;
            messageIenum = ShowInstructionPanel();
            StartCoroutine(messageIenum);
        }

        /// <summary>
        /// Shows the panel and hides it, with its text, after 3 seconds.
        /// </summary>
        IEnumerator ShowInstructionPanel()
        {
            instructionPanel.gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            HideInstructionPanel();
        }

        private void HideInstructionPanel()
        {
            instructionPanel.gameObject.SetActive(false);
            statusMsgTxt.text = "";
        }

        private IEnumerator waitForGame;
        public string winNum;
        /// <summary>
        /// The result can arrive before the countdown ends, so this polls once a frame until
        /// gameTime reaches 0. The balance parameter hides the property, so this.balance writes the
        /// server's balance to the shared controller, and only on a win. A reset stored during the
        /// race by UpdateResetResponse is applied before the race starts.
        /// </summary>
        private IEnumerator WaitForGameOver(string lucky, int winAmount, TotalWinAmount totalWin, bool hasWin, int balance)
        {
            while (gameTime > 0)
            {
                yield return null;
            }

            if (hasWin)
            {
                this.balance = balance;
                UpdateWonChips(winAmount);
            }
            else
            {
                winTxt.text = "";
            }
            winNumer = lucky;
            if (resetData!=null && resetData.hasData)
            {
                PopulateResetData();
            }
            StartLuckyDraw(lucky, winAmount, totalWin);
        }

        /// <summary>
        /// Starts a race for the public winNum with a fixed win amount of 25 and an empty
        /// TotalWinAmount.
        /// </summary>
        public void StartRace()
        {
            winNumer = winNum;
            SwitchToTrack(true);
            StartLuckyDraw(winNum, 25, new TotalWinAmount());
        }

        /// <summary>
        /// Stores the win data that SHOWING_RESULT reads, enters SPINNING and starts the race for
        /// the given number. SpinComplete later moves on to SHOWING_RESULT.
        /// </summary>
        private void StartLuckyDraw(string winNum, float winAmount, TotalWinAmount totalW)
        {
            winTotal = totalW;
            totalWinAmount = winAmount;
            ChangeState(GameState.SPINNING);
            trackSection.StartRace(winNum);
        }

        internal void SpinComplete()
        {
            ChangeState(GameState.SHOWING_RESULT);
        }
        /// <summary>
        /// Silent while the state is INITIATED, so the setup steps in ChangeState make no sound.
        /// </summary>
        public void PlayMusic(Music music)
        {
            if (gameState != GameState.INITIATED)
                audioManager.PlayMusic(music);
        }
        #endregion

        #endregion

        #region Service Response Handler

        /// <summary>
        /// If balance covers the amount, it is subtracted. If balance alone falls short but balance
        /// plus inPlay covers it, an alert shows, SendClearRequest refunds the stakes when betting
        /// is open, and then the amount is taken. For example, balance 100, inPlay 50 and an amount
        /// of 120 give 150, then 30. If even the sum falls short, balance is left unchanged.
        /// </summary>
        public void UpdateAdjustPointResponse(int data)
        {
            if (balance >= data)
            {
                balance -= data;
            }
            else if (balance < data && balance + inPlay >= data)
            {
                UIManager.Instance.ShowAlertDialog("Insufficient Balance..\nContact admin.");
                SendClearRequest();
                balance -= data;
            }
            UpdateBalance(balance);
            Debug.Log(data);
            UpdateStatusMsg("Rs." + data + " has been deducted from your balance.");
        }

        public void UpdateTransferPointResponse(int data)
        {
            balance += data;
            UpdateBalance(balance);
            Debug.Log(data);
            UpdateStatusMsg("Rs." + data+" has been added to your balance.");
        }


        bool firstGame;
        /// <summary>
        /// Handle of the running StartCountdown coroutine. The reconnect and reset paths stop it
        /// before starting a new one, so two loops do not each subtract a second per tick.
        /// </summary>
        IEnumerator countdownTimerCo;

        /// <summary>
        /// The balance, inplay and gameTime parameters hide the members of the same names. The
        /// balance label shows the server's value without writing the shared balance, and the
        /// in-play label shows the server's inplay while the inPlay field is set to 0.
        /// </summary>
        public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules,
            int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            firstGame = true;
            this.singleBetLimit = singleBetLimit;
            this.gameTime = gameTime;
            int i = 0;
            spinHistoryDict.Clear();
            // The first history entry's lucky number picks the horse shown on the previous-spin
            // panel. Every entry goes into spinHistoryDict under its position.
            foreach (SpinHistory item in spinHistory)
            {
                if (i == 0)
                {
                    prevSpinPanel.UpdateMsg(horselist[int.Parse(item.luckyNo) - 1]);
                }
                spinHistoryDict.Add(i, item);
                i++;
            }
            scoreCard.ShowSpinHistory(spinHistoryDict);

            // Five seconds or less means betting has already closed, so the round joins at
            // STOP_BETTING. For example, gameTime 4 skips the betting phase, while 30 opens it.
            if (gameTime <= 5)
            {
                ChangeState(GameState.STOP_BETTING);
            }
            else
            {
                ChangeState(GameState.COUNTDOWN);
                EnableBettingState();
            }

            this.inPlay = 0;
            this.spinID = spinID;
            UpdateNextSpinTxt(nextSpin);
            UpdateBalance(balance);
            UpdateRoomID(roomID);
            UpdateGameTimer(gameTime, TimeFormat.SEC);
            UpdatePlayForChips(inplay);
            this.bonusSpin = powerSpinMode;
            // The bonus multiplier is the server's power-spin value when power-spin mode is on,
            // otherwise 1.
            this.bonusValue = bonusSpin ? powerSpinValue : 1;
            
            UpdateBalance(balance);

            countdownTimerCo = StartCountdown();
            StartCoroutine(countdownTimerCo);

            // Setting isOn raises onValueChanged when the value changes, so on a printer device
            // the auto-claim listener added in INITIATED runs.
            autoClaimToggle.isOn = autoClaim;

            gameSpinState = GameSpinState.SESSION;
        }

        /// <summary>
        /// Same steps as UpdateInitResponse, except that any running countdown is stopped before a
        /// new one starts, the room label is built from spinID rather than roomID, and the
        /// auto-claim toggle is not touched.
        /// </summary>
        public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gTime, string rules,
            int singleBetL, int doubleBetL, int tripleBetL, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            singleBetLimit = singleBetL;
            gameTime = gTime;
            int i = 0;
            spinHistoryDict.Clear();
            foreach (SpinHistory item in spinHistory)
            {
                if (i == 0)
                {
                    prevSpinPanel.UpdateMsg(horselist[int.Parse(item.luckyNo) - 1]);
                }
                spinHistoryDict.Add(i, item);
                i++;
            }
            scoreCard.ShowSpinHistory(spinHistoryDict);

            if (gameTime <= 5)
            {
                ChangeState(GameState.STOP_BETTING);
            }
            else
            {
                ChangeState(GameState.COUNTDOWN);
                EnableBettingState();
            }

            this.inPlay = 0;
            this.spinID = spinID;
            UpdateNextSpinTxt(nextSpin);
            UpdateBalance(balance);
            UpdateRoomID(spinID);
            UpdateGameTimer(gameTime, TimeFormat.SEC);
            UpdatePlayForChips(inplay);
            this.bonusSpin = powerSpinMode;
            this.bonusValue = bonusSpin ? powerSpinValue : 1;

            UpdateBalance(balance);

            if (countdownTimerCo != null)
                StopCoroutine(countdownTimerCo);
            countdownTimerCo = StartCountdown();
            StartCoroutine(countdownTimerCo);

            gameSpinState = GameSpinState.SESSION;
        }

        /// <summary>
        /// The server's seconds overwrite the local countdown. A running StartCountdown continues
        /// from this value on its next tick.
        /// </summary>
        public void UpdateCurrentTimeResponse(int sec)
        {
            gameTime = sec;
            UpdateGameTimer(sec, TimeFormat.SEC);
        }

        public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
        {
        }


        /// <summary>
        /// Takes the server's bonus value as given, with no fallback to 1. Restarting
        /// WaitForGameOver keeps only one pending result. Setting SPINNING makes a reset that
        /// arrives before gameTime reaches 0 be stored rather than applied.
        /// </summary>
        public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, GameUtils.TotalWinAmount totalWinValue,
            List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
        {
            firstGame = false;

            bonusSpin = powerSpinM;
            bonusValue = powerSpinV;

            UpdateSpinHistory(spinHistory);

            if (waitForGame != null)
                StopCoroutine(waitForGame);
            waitForGame = WaitForGameOver(luckyNumber, winAmount, totalWinValue, hasWin, bal);
            StartCoroutine(waitForGame);

            gameSpinState = GameSpinState.SPINNING;
        }

        public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
        {
        }

        public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
        {
        }

        public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
        {
        }

        /// <summary>
        /// Shows the server's balance and in-play amount, then clears the table without changing
        /// the local balance.
        /// </summary>
        public void UpdateClearResponse(int bal, int betInplay)
        {
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
            Clear();
        }

        /// <summary>
        /// Clears the table and the history, stops the race and every coroutine, cancels pending
        /// invokes on the connection, then returns to the login screen with a quit-enabled alert.
        /// </summary>
        public void UpdateStopResponse()
        {
            ClearGame();
            StopGame();
            StopAllCoroutines();
            Galnevio.SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().quitB = true;
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
            UIManager.Instance.alertDialog.SetActive(true);
        }

        public void UpdateBonusResponse(bool powerMode, int powerValue)
        {
            bonusSpin = powerMode;
            bonusValue = powerValue;
        }
        /// <summary>
        /// Holds a new round that arrived mid-race; hasData marks it as pending until
        /// WaitForGameOver applies it through PopulateResetData.
        /// </summary>
        ResetData resetData;

        /// <summary>
        /// Applied at once when the countdown is over or the state is still SESSION; otherwise
        /// stored for WaitForGameOver. A fresh StartCountdown enumerator runs nothing until it is
        /// started, and it is started only after the new gameTime and COUNTDOWN are in place, so
        /// its loop sees the new round. A time request then syncs the clock, and any stored reset
        /// is dropped.
        /// </summary>
        public void UpdateResetResponse(ResetData rData)
        {
            if (gameTime == 0 || gameSpinState == GameSpinState.SESSION)
            {
                EnableBettingState();
                if (countdownTimerCo != null)
                    StopCoroutine(countdownTimerCo);
                countdownTimerCo = StartCountdown();
                UpdateRoomID(rData.gameID);
                gameTime = rData.gameTime;
                spinID = rData.gameID;
                UpdateNextSpinTxt(rData.nextSpin);
                UpdateGameTimer(gameTime, TimeFormat.SEC);
                ChangeState(GameState.COUNTDOWN);
                StopCoroutine(countdownTimerCo);
                StartCoroutine(countdownTimerCo);
                SendCurrentTimeRequest();
                if (resetData != null)
                {
                    resetData.hasData = false;
                }
            }
            else
            {
                resetData = rData;
                resetData.hasData = true;
            }
        }

        public void UpdateHistoryResponse(string cmd, SFSObject obj)
        {
        }

        /// <summary>
        /// A ticket id of "0" is treated as failure. On success, the server balance is shown and
        /// the ticket is recorded with previousBet. In both cases, Repeat is offered again when
        /// previousBet holds stakes.
        /// </summary>
        public void UpdateBetSavedResponse(History ticketData, int bal, string ticketID, string nextSpinHis)
        {
            if (ticketID == "0")
            {
                UpdateStatusMsg(Constants.TICKET_SAVED_FAILED);
            }
            else
            {
                UpdateBalance(bal);
                UpdateStatusMsg(Constants.TICKET_SAVED + ticketID);
                multiBetHistory.Add(new MultiBet(gameID, ticketID, previousBet, ""));
            }
            if (previousBet.Count > 0)
            {
                EnablePlayButton(ButtonType.REPEAT, true);
                SwitchRepeat(true);
            }
        }

        /// <summary>
        /// A ticket id of "0" means the claim failed. The history panel is refreshed either way.
        /// </summary>
        public void UpdateClaimTicketResponse(string ticketID, int bal)
        {
            if (ticketID == "0")
            {
                UpdateStatusMsg(Constants.INVALID_CLAIM);
            }
            else
            {
                UpdateBalance(bal);
                UpdateStatusMsg(Constants.TICKET_CLAIMED);
            }
            infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
        }


        public void UpdateAutoClaimResponse(bool autoC)
        {
            if(autoC)
                UpdateStatusMsg ("AUTO CLAIM ENABLED");
            else
                UpdateStatusMsg("AUTO CLAIM DISABLED");

            // Makes the toggle clickable again after the server answers.
            autoClaimToggle.interactable = true;
        }

        public void UpdateClaimTodayTicketResponse(int bal)
        {
            UpdateBalance(bal);
            UpdateStatusMsg(Constants.ALL_TICKETS_CLAIMED);
            infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
        }

        public void UpdateNotClaimedResponse(string cmd, SFSObject obj)
        {
        }

        /// <summary>
        /// Finds the saved ticket by id; if several match, the last one wins. When none match, mval
        /// stays null and Remove finds nothing to remove.
        /// </summary>
        public void UpdateDeleteResponse(string tID, int bal)
        {
            if (tID == "0")
            {
                UpdateStatusMsg(Constants.TICKET_CANCEL_FAILED);
                return;
            }
            else
            {
                UpdateBalance(bal);
                UpdateStatusMsg(Constants.TICKET_CANCELED);
                MultiBet mval = null;
                foreach (MultiBet multibet in multiBetHistory)
                {
                    if (multibet.ticketID == tID)
                    {
                        mval = multibet;
                    }
                }
                multiBetHistory.Remove(mval);
                infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
            }

        }

        /// <summary>
        /// The server's seat and amount pairs overwrite the local stakes. Remove followed by Add
        /// acts as an assignment, so a seat that is already present does not throw.
        /// </summary>
        public void UpdateRebetResponse(ISFSArray seatsChipsArr, int bal, int betInplay)
        {
            if (seatsChipsArr != null && seatsChipsArr.Count > 0)
            {
                foreach (SFSObject item in seatsChipsArr)
                {
                    string seatNo = item.GetText("seat");
                    int chips = item.GetInt("bet");
                    UpdateChipsOnSeat(seatNo, chips);
                    seatBetDict.Remove(seatNo);
                    seatBetDict.Add(seatNo, chips);
                }
            }
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
        }

        public void UpdateClrSbResponse(int bal, string seatNo, int lastBet, int betInplay)
        {
        }

        public void UpdateBetArrResponse(ISFSArray bets, int betInplay, int bal)
        {
            if (bets != null && bets.Count > 0)
            {
                foreach (SFSObject item in bets)
                {
                    int chips = item.GetInt("bet");
                    string seatNo = item.GetText("seat");
                    UpdateChipsOnSeat(seatNo, chips);
                    seatBetDict.Remove(seatNo);
                    seatBetDict.Add(seatNo, chips);
                }
            }
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
        }

        /// <summary>
        /// Seats the server returns with 0 chips are dropped from seatBetDict, and the others take
        /// the new amount. Once no seats remain, Clear and Double are disabled.
        /// </summary>
        public void UpdateClrMbResponse(ISFSArray undobets, int bal, int betInplay)
        {
            if (undobets != null && undobets.Count > 0)
            {
                foreach (SFSObject item in undobets)
                {
                    int chips = item.GetInt("bet");
                    string seatNo = item.GetText("seat");
                    UpdateChipsOnSeat(seatNo, chips);
                    seatBetDict.Remove(seatNo);
                    if (chips > 0)
                    {
                        seatBetDict.Add(seatNo, chips);
                    }
                }
            }
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);

            if (seatBetDict.Count <= 0)
            {
                EnablePlayButton(ButtonType.CLEAR, false);
                EnablePlayButton(ButtonType.DOUBLE, false);
            }
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
        }

        public void UpdateRandomBetResponse(ISFSArray randomBets, int bal, int betInplay)
        {
            if (randomBets != null && randomBets.Count > 0)
            {
                foreach (SFSObject item in randomBets)
                {
                    int chips = item.GetInt("bet");
                    string seatNo = item.GetText("seat");
                    UpdateChipsOnSeat(seatNo, chips);
                    seatBetDict.Remove(seatNo);
                    seatBetDict.Add(seatNo, chips);
                }
            }
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
        }

        public void UpdatePaySlipResponse(string cmd, SFSObject obj)
        {
        }

        /// <summary>
        /// betSaved is true only when the server's in-play amount is positive.
        /// </summary>
        public void UpdateBetResponse(int bal, int betInplay)
        {
            if (betInplay > 0)
                betSaved = true;
            else
                betSaved = false;
        }

        public void UpdateBetErrorResponse()
        {
            switch (deviceType)
            {
                case GameDeviceType.NORMAL:
                    betSaved = false;
                    break;
            }
        }


        /// <summary>
        /// The blocker closes the table. A normal device sends all its stakes now. The server's
        /// answer comes back through UpdateBetResponse or UpdateBetNotSavedResponse and sets the
        /// betSaved flag that StartCountdown reads at 3 seconds.
        /// </summary>
        public void UpdateStopBettingResponse()
        {

            EnableBlocker(true);

            switch (deviceType)
            {
                case GameDeviceType.NORMAL:
                    SendAllBetRequest();
                    break;
            }
        }

        /// <summary>
        /// Adopts the server's balance along with the rejection.
        /// </summary>
        public void UpdateBetNotSavedResponse(int bal)
        {
            betSaved = false;
            balance = bal;
        }
        #endregion

        /// <summary>
        /// Each tick waits one second, subtracts it and redraws the timer, then acts on fixed
        /// marks: 15 warns, 5 stops betting, 4 shows no more play, 3 starts the track countdown and
        /// reports the bet, and 0 enters STOP_COUNTDOWN, which ends the loop. The marks test
        /// equality, so a server time jump from 16 to 14 skips the 15 warning.
        /// </summary>
        public IEnumerator StartCountdown()
        {
            while (gameTime > 0 && gameState != GameState.STOP_COUNTDOWN)
            {
                yield return new WaitForSeconds(1);
                UpdateTimer(1);
                UpdateGameTimer(gameTime, TimeFormat.SEC);
                if (gameTime == 15)
                {
                    PlayMusic(Music.FINAL_CHANCE);
                    UpdateStatusMsg(Constants.LAST_CHANCE);
                }
                if (gameTime <= 5 && gameTime == 5)
                {
                    ChangeState(GameState.STOP_BETTING);
                }
                if (gameTime == 4)
                {
                    UpdateStatusMsg(Constants.NO_MORE_PLAY);
                }
                // At 3 seconds a normal device reports whether the server accepted the bet, using
                // betSaved set by UpdateBetResponse. A rejected bet comes off the table here, as
                // betting is closed and SendClearRequest would do nothing; the balance is the
                // server's, which UpdateBetNotSavedResponse took.
                if (gameTime == 3)
                {
                    trackSection.StartCountDown();
                    if (deviceType == GameDeviceType.NORMAL)
                    {
                        if (betSaved)
                        {
                            UpdateStatusMsg(Constants.BET_ACCEPTED);
                        }
                        else
                        {
                            UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
                            SendClearRequest();
                            if (inPlay > 0)
                            {
                                inPlay = 0;
                                UpdatePlayForChips(inPlay);
                                Clear();
                            }
                            UpdateBalance(balance);
                        }
                    }
                }
                if (gameTime <= 0)
                {
                    ChangeState(GameState.STOP_COUNTDOWN);
                }
            }
        }

        /// <summary>
        /// Clamps at zero: gameTime 0 less 1 stays 0, so the countdown never shows a negative time.
        /// </summary>
        public void UpdateTimer(int seconds)
        {
            lock (lock_)
            {
                gameTime -= seconds;
                if (gameTime < 0) gameTime = 0;
            }
        }

        /// <summary>
        /// SEC pads to two digits, so 7 shows as "07"; the flag is true from 100 seconds up.
        /// MIN_SEC splits the seconds, so 125 gives 2 minutes and 5 seconds, shown as "02:05". For
        /// colours, 15 counts as last chance and 5 as no-bet.
        /// </summary>
        private void UpdateGameTimer(float secs, TimeFormat timeFormat)
        {
            switch (timeFormat)
            {
                case TimeFormat.SEC:
                    timerTxt.UpdateTimer(secs.ToString("00"), secs >= 100);
                    break;
                case TimeFormat.MIN_SEC:
                    float mins = Mathf.Floor(secs / 60);
                    float seconds = secs - mins * 60;
                    timerTxt.UpdateTimer(mins.ToString("00") + ":" + seconds.ToString("00"), false);
                    break;
            }
            if ((secs <= 15) && (secs > 5))
            {
                timerTxt.UpdateTimerColor(lastChanceTimeColor);
            }
            else if (secs <= 5)
            {
                timerTxt.UpdateTimerColor(noBetTimeColor);
            }
            else if (secs > 15)
            {
                timerTxt.UpdateTimerColor(normalTimeColor);
            }
            timerBG.fillAmount = 1 - (1 - (secs / totalGameTime));
        }

        #region Service Requests to server
        /// <summary>
        /// Sends the "current_time" extension command.
        /// </summary>
        public void SendCurrentTimeRequest()
        {
            SFSObject obj = new SFSObject();
            obj.PutUtfString("cmd", "current_time");
            Galnevio.SFSConnect.Instance.SendExtensionRequest("current_time", obj);
        }

        public void SendGroupBetRequest(string seat, string GroupName, Action<Exception> onError)
        {
            return;
        }
        #region Network Call Function To GAMELOBBY

        /// <summary>
        /// Packs each seat and stake into a "bets" array; an empty seatBetDict sends an empty
        /// array. A printer device first snapshots the stakes into previousBet and enables Repeat,
        /// then sends under PRINTER_BET. A normal device sends under "bet".
        /// </summary>
        public void SendAllBetRequest()
        {
            ISFSArray bets = new SFSArray();
            foreach (var item in seatBetDict)
            {
                ISFSObject betObj = new SFSObject();
                betObj.PutText("seat", item.Key);
                betObj.PutInt("bet", item.Value);
                bets.AddSFSObject(betObj);
            }
            ISFSObject obj = new SFSObject();
            obj.PutSFSArray("bets", bets);
            obj.PutUtfString("cmd", "bet");
            switch (deviceType)
            {
                case GameDeviceType.PRINTER:
                        if (seatBetDict.Count > 0)
                        {
                            EnablePlayButton(ButtonType.REPEAT, true);
                            previousBet.Clear();
                            foreach (KeyValuePair<string, int> pair in seatBetDict)
                            {
                                previousBet.Add(pair.Key, pair.Value);
                            }
                        }
                        Galnevio.SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", obj);
                    break;
                case GameDeviceType.NORMAL:
                    Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", obj);
                    break;
            }
        }

        /// <summary>
        /// The seat name must match an existing GameObject; otherwise Find returns null and the
        /// GetComponent call throws. The win label is hidden on every stake change.
        /// </summary>
        private void UpdateChipsOnSeat(string seatNo, int chip)
        {
            EnableWinLabel(false);
            if (GameObject.Find(seatNo).GetComponent<Button_TZ>())
                GameObject.Find(seatNo).GetComponent<Button_TZ>().ValueUpdates(chip, false);
        }

        #region Repeat
        /// <summary>
        /// Validation runs before any state changes, so a thrown exception leaves balance, inPlay
        /// and the seat untouched and goes to onError. Example: chip 10 on seat "3" holding 20,
        /// with a limit of 50, checks 30 against 50, then balance drops 10, inPlay rises 10, and
        /// the seat holds 30.
        /// </summary>
        public void SendBetRequest(string seat, Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                    int chip = betChipsController.curSelectedChip;
                    ValidateSingleBet(chip, seat);                        
                        
                    inPlay += chip;
                    balance -= chip;
                    UpdateBalance(balance);
                    UpdatePlayForChips(inPlay);
                    int betAmt = 0;
                    if (seatBetDict.ContainsKey(seat))
                    {
                        betAmt = seatBetDict[seat];
                    }
                    betAmt += chip;
                    seatBetDict[seat] = betAmt;
                    UpdateChipsOnSeat(seat, betAmt);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());

                    onError(e);
                }
            }
        }

        /// <summary>
        /// Sets a seat to an absolute amount: the old stake is refunded and the new one charged.
        /// Example: seat holding 20 and currentBet 50 validates 30, which ValidateSingleBet adds
        /// back to 20 to check 50 against the limit; the net change is -30 to balance and +30 to
        /// inPlay.
        /// </summary>
        public void SendBetRequest(string seat, int currentBet, Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                        // Checked on the difference, as the old stake comes back.
                        ValidateSingleBet(currentBet - (seatBetDict.ContainsKey(seat) ? seatBetDict[seat] : 0), seat);

                    if (seatBetDict.ContainsKey(seat))
                    {
                        inPlay -= seatBetDict[seat];
                        balance += seatBetDict[seat];
                    }
                    inPlay += currentBet;
                    balance -= currentBet;
                    UpdateBalance(balance);
                    UpdatePlayForChips(inPlay);


                    seatBetDict[seat] = currentBet;
                    UpdateChipsOnSeat(seat, currentBet);

                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());

                    onError(e);
                }
            }
        }


        /// <summary>
        /// The previous random stake is refunded to balance first. Previous random seats are wiped
        /// only when the new array has bets. Each new seat then takes its amount, except single
        /// seats over singleBetLimit, which are skipped and trigger the max-limit message. Example:
        /// a refund of 30 and new bets of 10 and 20 leave balance unchanged.
        /// </summary>
        public void SendRandomBetRequest(int section, ISFSArray betArray, int tripleBetTabIndex, int prevRandBets,
            List<string> prevBetSeatList)
        {
            if (!canBet())
            {
                return;
            }

            if (betArray.Count > 0)
            {
                foreach (string item in prevBetSeatList)
                {
                    seatBetDict.Remove(item);
                    UpdateChipsOnSeat(item, 0);
                }
            }

            ISFSObject obj = new SFSObject();
            obj.PutSFSArray("bets", betArray);
            obj.PutInt("section", section);
            obj.PutInt("tab_index", tripleBetTabIndex);
            obj.PutUtfString("cmd", "randomBet");
            balance += prevRandBets;
            inPlay -= prevRandBets;

            int inP = 0;
            bool limitReached = false;
            if (betArray != null && betArray.Count > 0)
            {
                foreach (SFSObject item in betArray)
                {
                    bool mLimitReached = false;
                    int bet = item.GetInt("bet");
                    string seatNo = item.GetText("seat");
                    int seatLn = seatNo.Length;
                    if (seatLn == 1)
                    {
                        if (bet > singleBetLimit)
                        {
                            mLimitReached = true;
                        }
                    }
                    if (!mLimitReached)
                    {
                        seatBetDict[seatNo] = bet;
                        UpdateChipsOnSeat(seatNo, bet);
                        inP += bet;
                    }
                    else
                    {
                        limitReached = mLimitReached;
                    }
                }
            }
            balance -= inP;
            inPlay += inP;
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);
            if (limitReached)
            {
                UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }

        /// <summary>
        /// ValidateDoubleBet throws when no seats are staked or the first seat's stake alone
        /// exceeds balance. Seats are then taken in enumeration order while the running total of
        /// stakes fits the balance: with balance 50 and three seats of 20, the totals 20, 40 and 60
        /// let the first two double. Each doubled seat costs its current stake. Single seats whose
        /// doubled stake exceeds the limit are left as they are.
        /// </summary>
        public void SendDoubleRequest(Action<Exception> onError)
        {

            if (!canBet())
            {
                return;
            }

            try
            {
                ValidateDoubleBet();
                int chipsRequired = 0;
                // The doubling loop walks this separate list, so seatBetDict is not changed while
                // it is being enumerated.
                List<string> reqSeat = new List<string>();
                foreach (var item in seatBetDict)
                {
                    chipsRequired += item.Value;
                    if (chipsRequired <= balance)
                        reqSeat.Add(item.Key);
                }

                Debug.Log("chipsRequired after: " + chipsRequired);
                int requiredChips = 0;
                bool limitReached = false;
                foreach (var seatData in reqSeat)
                {
                    bool mLimitReached = false;
                    int chips = 0;
                    if (seatBetDict.ContainsKey(seatData))
                    {
                        chips = seatBetDict[seatData];
                    }
                    int newChips = chips * 2;
                    int seatLn = seatData.Length;

                    if (seatLn == 1)
                    {
                        if (newChips > singleBetLimit)
                        {
                            mLimitReached = true;
                        }
                    }

                    if (!mLimitReached)
                    {
                        UpdateChipsOnSeat(seatData, newChips);
                        seatBetDict[seatData] = newChips;
                        requiredChips += chips;
                    }
                    else
                    {
                        limitReached = mLimitReached;
                    }
                }
                Debug.Log("chipsRequired: " + chipsRequired + ", balance: " + balance);
                // The not-enough-points message reports that some seats were left out. The seats
                // that fitted are still doubled and charged below.
                if (chipsRequired > balance)
                {
                    UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                }
                if (limitReached)
                {
                    UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                }
                balance -= requiredChips;
                inPlay += requiredChips;
                UpdateBalance(balance);
                UpdatePlayForChips(inPlay);
            }
            catch (Exception e)
            {
                onError(e);
            }

        }

        /// <summary>
        /// Only previousBet's total is checked against balance, before the current stakes are
        /// refunded, and seat limits are not checked. Example: current stakes 30, previous 50,
        /// balance 60: the check passes with 50 ≤ 60, the refund gives 90, the rebet leaves 40, and
        /// inPlay becomes 50. Repeat is disabled afterwards.
        /// </summary>
        public void SendRebetRequest(Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                    ValidateRebet();
                    int pChipsInPlay = 0, rebetChips = 0;
                    List<string> seatN = new List<string>();
                    foreach (var item in seatBetDict)
                    {
                        pChipsInPlay += item.Value;
                        seatN.Add(item.Key);
                    }

                    foreach (var item in seatN)
                    {
                        seatBetDict[item] = 0;
                        UpdateChipsOnSeat(item, 0);
                    }
                    balance += pChipsInPlay;
                    inPlay -= pChipsInPlay;

                    seatBetDict.Clear();

                    foreach (var item in previousBet)
                    {
                        int chips = item.Value;
                        string seatNo = item.Key;
                        UpdateChipsOnSeat(seatNo, chips);
                        seatBetDict[seatNo] = chips;
                        rebetChips += chips;
                    }

                    balance -= rebetChips;
                    inPlay += rebetChips;
                    UpdateBalance(balance);
                    UpdatePlayForChips(inPlay);
                    EnablePlayButton(ButtonType.REPEAT, false);
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }
        }


        /// <summary>
        /// "EVENS" stakes seats 0, 2, 4, 6 and 8; "ODDS" stakes 1, 3, 5, 7 and 9. Each adds the
        /// selected chip to whatever the seat already holds; any other type places nothing.
        /// ValidateOEBet checks all five seats first, so the bet is all or nothing. With a chip of
        /// 10, balance falls 50 and inPlay rises 50.
        /// </summary>
        public void SendBetArrayRequest(int section, bool row, int tab, string bType, Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                    int inP = 0;
                    int butAm = betChipsController.curSelectedChip;
                    string seatNo = null;
                    ValidateOEBet(bType);
                    for (int i = 0; i < 10; i++)
                    {
                        seatNo = null;
                        switch (bType)
                        {
                            case "EVENS":
                                if (i % 2 == 0)
                                {
                                    seatNo = i.ToString();
                                    butAm = betChipsController.curSelectedChip;
                                    if (seatBetDict.ContainsKey(seatNo))
                                    {
                                        butAm += seatBetDict[seatNo];
                                    }

                                    UpdateChipsOnSeat(seatNo, butAm);
                                    seatBetDict[seatNo] = butAm;
                                    inP += betChipsController.curSelectedChip;
                                }
                                break;
                            case "ODDS":
                                if (i % 2 != 0)
                                {
                                    seatNo = i.ToString();

                                    butAm = betChipsController.curSelectedChip;
                                    if (seatBetDict.ContainsKey(seatNo))
                                    {
                                        butAm += seatBetDict[seatNo];
                                    }
                                    UpdateChipsOnSeat(seatNo, butAm);
                                    seatBetDict[seatNo] = butAm;
                                    inP += betChipsController.curSelectedChip;
                                }
                                break;
                        }
                    }

                    balance -= inP;
                    inPlay += inP;
                    UpdateBalance(balance);
                    UpdatePlayForChips(inPlay);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());

                    onError(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// The new chips are checked against balance first; a bet equal to balance passes. The
        /// check against singleBetLimit includes the seat's existing stake and applies only to
        /// one-character seats. Example: limit 100, seat "5" holding 95 and a bet of 10 give 105
        /// and a MaxLimitReachedException.
        /// </summary>
        void ValidateSingleBet(int bet, string seat)
        {
            int chips = bet;
            if (chips > balance)
            {
                throw new NotEnoughCoinsException();
            }
            if (seatBetDict.ContainsKey(seat))
            {
                chips = chips + seatBetDict[seat];
            }

            int seatLn = seat.Length;

            if (seatLn == 1)
            {
                if (chips > singleBetLimit)
                {
                    throw new MaxLimitReachedException();
                }
            }
        }

        /// <summary>
        /// With no stakes at all, reqSeat stays empty and NotEnoughCoinsException is thrown, so
        /// Double fails on an empty table.
        /// </summary>
        public void ValidateDoubleBet()
        {
            int chipsRequired = 0;
            List<string> reqSeat = new List<string>();
            foreach (var item in seatBetDict)
            {
                chipsRequired += item.Value;
                if (chipsRequired <= balance)
                    reqSeat.Add(item.Key);
            }

            if (reqSeat.Count <= 0)
            {
                throw new NotEnoughCoinsException();
            }
        }

        /// <summary>
        /// An empty previousBet totals 0 and always passes.
        /// </summary>
        public void ValidateRebet()
        {
            int pChipsInPlay = 0, rebetChips = 0;
            foreach (var item in seatBetDict)
            {
                pChipsInPlay += item.Value;
            }

            foreach (var item in previousBet)
            {
                rebetChips += item.Value;
            }

            if (rebetChips > balance)
            {
                throw new NotEnoughCoinsException();
            }
        }

        /// <summary>
        /// A bet on EVENS or ODDS places one chip on five seats, so five chips must fit in the
        /// balance. The per-seat limit is checked on those five seats only.
        /// </summary>
        void ValidateOEBet(string bType)
        {
            // Example: chip 20 and balance 90 give 100 > 90, so the whole group bet is refused.
            if ((betChipsController.curSelectedChip * 5) > balance)
            {
                throw new NotEnoughCoinsException();
            }

            List<string> seatNoList = new List<string>();
            seatNoList.Clear();
            for (int i = 0; i < 10; i++)
            {
                string seatNo = null;
                switch (bType)
                {
                    case "EVENS":
                        if (i % 2 == 0)
                        {
                            seatNo = i.ToString();
                            seatNoList.Add(seatNo);
                        }
                        break;
                    case "ODDS":
                        if (i % 2 != 0)
                        {
                            seatNo = i.ToString();
                            seatNoList.Add(seatNo);
                        }
                        break;
                }
            }
            // Each seat is checked on its own against balance and the single-seat limit; the total
            // is covered by the check above. Any failure aborts the whole group bet.
            foreach (var item in seatNoList)
            {
                int chip = betChipsController.curSelectedChip;
                try
                {
                    ValidateSingleBet(chip, item);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    throw e;
                }
            }
        }

        /// <summary>
        /// Acts only while betting is open. A normal device, and a printer with betClr false,
        /// refund inPlay to balance. A printer with betClr true zeroes inPlay without a refund,
        /// because those stakes were sent as a ticket. The table and removeMode are reset in every
        /// case.
        /// </summary>
        public void SendClearRequest(bool betClr = false)
        {
            if (canBet())
            {
                switch (deviceType)
                {
                    case GameDeviceType.PRINTER:
                        if (betClr)
                        {
                            inPlay = 0;
                            UpdatePlayForChips(inPlay);
                            UpdateBalance(balance);
                        }
                        else
                        {
                            balance += inPlay;
                            inPlay = 0;
                            UpdatePlayForChips(inPlay);
                            UpdateBalance(balance);
                        }
                        break;
                    case GameDeviceType.NORMAL:
                        balance += inPlay;
                        inPlay = 0;
                        UpdatePlayForChips(inPlay);
                        UpdateBalance(balance);
                        break;
                }

                removeMode = false;
                Clear();
            }
        }

        /// <summary>
        /// Returns lastBet to balance without checking the game state. A seat stays in seatBetDict
        /// even at 0, so the empty-table check below sees only seats that were never staked.
        /// Example: seat holding 30 and lastBet 10 leave 20. A seat not in the dictionary with
        /// lastBet above 0 throws KeyNotFoundException.
        /// </summary>
        public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
        {
            balance += lastBet;
            inPlay -= lastBet;
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);
            if (lastBet > 0)
            {
                int netChips = seatBetDict[seat];
                netChips -= lastBet;
                seatBetDict[seat] -= lastBet;
                OnUndo(seat, netChips);
            }

            if (seatBetDict.Count <= 0)
            {
                EnablePlayButton(ButtonType.CLEAR, false);
                EnablePlayButton(ButtonType.DOUBLE, false);
                EnablePlayButton(ButtonType.REMOVE, false);
                EnablePlayButton(ButtonType.BET, false);
                removeMode = false;
            }
        }

        /// <summary>
        /// Like UpdateChipsOnSeat, this needs a GameObject named after the seat, or the Find result
        /// is null and the call throws.
        /// </summary>
        private void OnUndo(string seat, int netChips)
        {
            if (GameObject.Find(seat).GetComponent<Button_TZ>())
                GameObject.Find(seat).GetComponent<Button_TZ>().OnUndo(netChips);
        }

        public void SendUndoGroupBetRequest(ISFSArray betArray)
        {
        }
        /// <summary>
        /// Subtracts each listed amount from its seat and refunds the total. Seats that reach 0
        /// stay in seatBetDict. A listed seat missing from seatBetDict throws KeyNotFoundException.
        /// </summary>
        public void SendUndoGroupBetRequest(Dictionary<string, int> betArray)
        {
            int val;
            int removableAmt = 0;
            if (betArray != null && betArray.Count > 0)
            {
                foreach (KeyValuePair<string, int> pair in betArray)
                {
                    int chips = pair.Value;
                    string seatNo = pair.Key;

                    removableAmt += chips;
                    val = seatBetDict[seatNo];
                    val -= chips;
                    seatBetDict[seatNo] = val;
                    OnUndo(seatNo, val);
                }
            }
            balance += removableAmt;
            inPlay -= removableAmt;
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);

            if (seatBetDict.Count <= 0)
            {
                EnablePlayButton(ButtonType.CLEAR, false);
                EnablePlayButton(ButtonType.BET, false);
                EnablePlayButton(ButtonType.DOUBLE, false);

            }
        }

        #endregion
        #endregion

        #region Response Helpers

        /// <summary>
        /// Rebuilds the keys 0 to n-1 in list order. The score card is redrawn only when
        /// SHOWING_RESULT runs.
        /// </summary>
        private void UpdateSpinHistory(List<SpinHistory> dt)
        {
            spinHistoryDict.Clear();
            int i = 0;
            foreach (SpinHistory item in dt)
            {
                spinHistoryDict.Add(i,item);
                i++;
            }
        }

        #region New Round Start
        /// <summary>
        /// Applies a reset stored during the race, with the same steps as the immediate path in
        /// UpdateResetResponse but with COUNTDOWN entered before EnableBettingState. It reads
        /// resetData without a null check; WaitForGameOver checks before calling.
        /// </summary>
        public void PopulateResetData()
        {
            if (countdownTimerCo != null)
                StopCoroutine(countdownTimerCo);
            countdownTimerCo = StartCountdown();
            UpdateRoomID(resetData.gameID);
            gameTime = resetData.gameTime;
            spinID = resetData.gameID;
            UpdateNextSpinTxt(resetData.nextSpin);
            UpdateGameTimer(gameTime, TimeFormat.SEC);
            ChangeState(GameState.COUNTDOWN);
            EnableBettingState();
            StopCoroutine(countdownTimerCo);
            StartCoroutine(countdownTimerCo);
            SendCurrentTimeRequest();
            resetData.hasData = false;
        }

        /// <summary>
        /// Stops every coroutine, including the countdown, result wait and message timer. It sets
        /// STOP_COUNTDOWN without running ChangeState, so canBet turns false.
        /// </summary>
        public void StopGame()
        {
            trackSection.Reset();
            StopAllCoroutines();
            audioManager.StopWheelSpin();
            gameState = GameState.STOP_COUNTDOWN;
        }

        public void ClearGame()
        {
            ClearSpinHistory();
            Clear();
            betChipsController.ResetChips();
            betChipsController.SelectChip(0);
        }
        #endregion

        /// <summary>
        /// seatBetDict is emptied before ResetBetButtons runs, so that method finds no stakes and
        /// always disables Clear, Bet and Double.
        /// </summary>
        private void Clear()
        {
            seatBetDict.Clear();
            ResetBetButtons();
        }

        public void ClearSpinHistory()
        {
            scoreCard.Reset();
            spinHistoryDict.Clear();
        }

        /// <summary>
        /// Clears every registered bet button and sums the stakes of their seats. Clear, Bet and
        /// Double are disabled only when that sum is 0 or less, while Info is always re-enabled.
        /// </summary>
        public void ResetBetButtons()
        {
            int inplay = 0;
            foreach (Button_TZ item in betButtons)
            {
                item.Clear();
                if (seatBetDict.ContainsKey(item.seat))
                {
                    inplay += seatBetDict[item.seat];
                }
            }
            if (inplay <= 0)
            {
                EnablePlayButton(ButtonType.CLEAR, false);
                EnablePlayButton(ButtonType.BET, false);
                EnablePlayButton(ButtonType.DOUBLE, false);
            }
            EnablePlayButton(ButtonType.INFO, true);
        }
        #endregion

        #region Misc

        /// <summary>
        /// fromDate and toDate are both the milliseconds from the Unix epoch to today's local
        /// midnight, written as a whole number. The request time is UTC, formatted with the
        /// invariant culture so the separators do not depend on locale. The username and gameID go
        /// into the query string.
        /// </summary>
        public void LoadHistory(PrintType printType)
        {
            DateTime startTime = new DateTime(1970, 1, 1);
            TimeSpan ts = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)) - startTime;
            string timeStampFrom = ts.TotalMilliseconds.ToString("####");
            string utcTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
            string url = "http://203.0.113.10:9097/gameserver/gameHistoryREST/printerGameResultREST/index?username=" +
                         Galnevio.GameController.Instance.userName + "&game=" +
                         gameID + "&gametype=2"+ "&fromDate=" + timeStampFrom + "&toDate=" + timeStampFrom + "&time=" + utcTime;
            Debug.Log(url);
            StartCoroutine(LoadData(url, printType));
        }

        /// <summary>
        /// Waits for the request, reads the body as text, parses it with LitJson and replaces the
        /// contents of gameHistoryList, which INITIATED must already have created. A missing "data"
        /// field or a value of another JSON type throws while the rows are read.
        /// </summary>
        IEnumerator LoadData(string url, PrintType printType)
        {
            string jsonString;
            using (UnityWebRequest unityWeb = UnityWebRequest.Get(url))
            {
                yield return unityWeb.SendWebRequest();
                while (!unityWeb.downloadHandler.isDone)
                {
                    yield return null;
                }
                jsonString = unityWeb.downloadHandler.text;
            }
            var json = JsonMapper.ToObject(jsonString);
            gameHistoryList.Clear();
            int dataCount = json["data"].Count;
            for (int i = 0; i < dataCount; i++)
            {
                string ticketIDVal = (string)(json["data"][i]["ticketId"]);
                string chipsPlayed = (string)(json["data"][i]["playedChips"]);
                string chipsWon = (string)(json["data"][i]["winChips"]);
                string claimed = (string)(json["data"][i]["claimed"]);
                int gameID = (int)(json["data"][i]["gameId"]);
                string gameStake = (string)(json["data"][i]["stokezPoints"]);
                string luckyNum = (string)(json["data"][i]["luckyNo"]);
                string bSpinVal = (string)(json["data"][i]["bonusSpinVal"]);
                string nxtSpin = nextSpinHis;
                long ticketTime = (long)(json["data"][i]["ticketTime"]);
                string cancelled = (string)(json["data"][i]["cancelled"]);
                string bSpin = (string)(json["data"][i]["bonusSpin"]);
                string sTChips = (string)(json["data"][i]["startChips"]);
                string eChip = (string)(json["data"][i]["endChips"]);
                List<Bets> singleBetList = new List<Bets>();
                List<Bets> doubleBetList = new List<Bets>();
                List<Bets> tripleBetList = new List<Bets>();
                List<GroupBets> GroupBetList = new List<GroupBets>();
                // The gameIDMark text is inserted at the middle of the game id: "123456" gives
                // "123" + mark + "456", and "12345" gives "12" + mark + "345".
                string secondGameID = gameID.ToString();
                int length_of_word_string = secondGameID.Length / 2;
                string wordString = secondGameID.Substring(0, length_of_word_string);
                string wordleft = secondGameID.Substring(length_of_word_string, secondGameID.Length - length_of_word_string);
                secondGameID = wordString + gameIDMark + wordleft;
                for (int j = 0; j < json["data"][i]["bets"].Count; j++)
                {
                    string seatNo = (string)(json["data"][i]["bets"][j]["seatNo"]);
                    int chips = (int)(json["data"][i]["bets"][j]["chips"]);
                    Debug.Log(json["data"][i]["bets"][j]);
                    double prize = (double)(json["data"][i]["bets"][j]["prize"]);
                    Bets b = new Bets(seatNo, chips, prize);
                    // Bets are grouped by seat name length: 1 for single, 2 for double and 3 for
                    // triple. Longer or empty names are left out of every list.
                    if (seatNo.Length == 1)
                    {
                        singleBetList.Add(b);
                    }
                    else if (seatNo.Length == 2)
                    {
                        doubleBetList.Add(b);
                    }
                    else if (seatNo.Length == 3)
                    {
                        tripleBetList.Add(b);
                    }
                }
                singleBetList.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));
                doubleBetList.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));
                tripleBetList.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));
                for (int k = 0; k < json["data"][i]["groupBets"].Count; k++)
                {
                    string group = (string)(json["data"][i]["groupBets"][k]["group"]);
                    string seatNo = (string)(json["data"][i]["groupBets"][k]["seatNo"]);
                    int chips = (int)(json["data"][i]["groupBets"][k]["chips"]);
                    double prize = (double)(json["data"][i]["groupBets"][k]["prize"]);
                    GroupBets gB = new GroupBets(group, seatNo, chips, prize);
                    GroupBetList.Add(gB);
                }
                // The history row records won, played and played minus won: 100 played and 30 won
                // give 70.
                gameHistoryList.Add(new History(secondGameID, int.Parse(chipsWon), int.Parse(chipsPlayed), int.Parse(chipsPlayed) - int.Parse(chipsWon), luckyNum, singleBetList, doubleBetList, tripleBetList, GroupBetList));
            }
        }

        void PrintTickets(PrintType printType)
        {
        }

        void PrintAllTickets(PrintType printType)
        {
        }

        public void AutoClaim()
        {
            SendAutoClaimRequest();
        }

        public void SendAutoClaimRequest()
        {
        }

        /// <summary>
        /// An empty string sends nothing. Otherwise the id is converted to a long, which throws on
        /// non-numeric text, and sent as the "claim_ticket" command under PRINTER_CLAIM_TICKET.
        /// </summary>
        public void ClaimTicket(string data)
        {
            if (data != "")
            {
                Debug.Log(data + " claimTicket");
                SFSObject obj = new SFSObject();
                obj.PutLong("ticket_id", System.Convert.ToInt64(data));
                obj.PutUtfString("cmd", "claim_ticket");
                Galnevio.SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TICKET", obj);
            }
        }
        #endregion
    }
}
