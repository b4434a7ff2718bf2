/*
 * Drives one wheel table through GameState. INITIATED wires the buttons, COUNTDOWN lets local bets
 * change, STOP_BETTING locks them, STOP_COUNTDOWN ends the timer and SHOWING_RESULT applies the
 * result. Init and reset responses open a round. The Countdown coroutine then moves it on each
 * second until 0, while the server's stop-betting response sends the board. The lucky response is
 * stored and waits in WaitForGameOver for gameTime to reach 0. The wheels then spin, and
 * SpinComplete, called when the inner wheel stops, shows the win and sets the shared balance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameUtils;
using Sfs2X.Entities.Data;

namespace TFC1
{
    /// <summary>
    /// Runs one 24-card wheel table. The seats are cards named by two digits, value (0-5: A K Q J
    /// 10 9) then suit (0-3), as the lucky number is. Bets are kept locally as seat to stake in
    /// seatBetDict, a group bet as one chip on each of its seats, and are sent at stop-betting.
    /// </summary>
    public class GameTFC : MonoBehaviour, GameCentre
    {
        /// <summary>
        /// Static, so both lists are shared by every GameTFC; SeatButton, Clear, the group bet and
        /// UpdateTotalBalanceGroup search them, and they start empty.
        /// </summary>
        public static List<Button_TFC> betButtons = new List<Button_TFC>();
        public static List<GroupBtn_TFC> grpBetButtons = new List<GroupBtn_TFC>();

        /// <summary>
        /// Looked up on each access, so the AudioManager_TFC must sit on this same GameObject.
        /// </summary>
        internal AudioManager_TFC audioManager { get { return GetComponent<AudioManager_TFC>(); } }
        /// <summary>
        /// Read by canBet, PlayMusic and the countdown loop; ChangeState sets it before acting, and
        /// StopGame sets it directly.
        /// </summary>
        GameState gameState;

        public BetChipController_TFC betChipsController;
        public WheelController_TFC wheelController;
        public Windialog_TFC winDialog;
        public GameObject infoPanel;

        [Header("Buttons")]
        public Button clearBtn;
        public Button repeatBtn;
        public Button doubleBtn;
        public Button removeBtn;
        public Button exitBtn;

        [Space]
        public Text timerTxt;
        public Text balTxt;
        public Text inplayTxt;
        public Text winTxt;
        public GameObject instructionPanel;
        public Text statusMsgTxt;

        /// <summary>
        /// The last results, newest first: child 0 a Text for the value, child 1 an Image for the
        /// suit.
        /// </summary>
        public Transform[] gamePlayHis;
        string[] cardValues = { "A", "K", "Q", "J", "10", "9" };

        public bool removeMode;
        /// <summary>
        /// Set by the bet responses and read once, at 3 seconds, to say whether the board was
        /// taken.
        /// </summary>
        private bool betSaved;
        private int singleBetLimit;
        /// <summary>
        /// Newest first; replaced whole by the init and lucky responses.
        /// </summary>
        private List<SpinHistory> spinHistory = new List<SpinHistory>();
        /// <summary>
        /// These four hold the lucky response until SHOWING_RESULT applies them after the spin.
        /// </summary>
        private string winNumber;
        private int winAmount;
        private int newBalance;
        private TotalWinAmount winTotal;
        private IEnumerator countdownTimerCo;

        public GameObject infoPanelR
        {
            get { return this.infoPanel; }
        }
        public int gameTime { get; set; }
        public bool powerSpinMode { get; set; }
        public int powerSpinValue { get; set; }
        /// <summary>
        /// Proxies the chip controller's selection, so there is no separate copy to keep in step.
        /// </summary>
        public int curChip { get { return betChipsController.curSelectedChip; } set { betChipsController.curSelectedChip = value; } }
        public Dictionary<string, int> seatBetDict { get; set; }
        public Dictionary<string, int> groupBetDict { get; set; }
        public Dictionary<string, int> previousBet { get; set; }
        public Dictionary<string, int> previousGroupBet { get; set; }
        public int tripleBetTabIndex { get; set; }
        public int inPlay { get; set; }
        /// <summary>
        /// GameController's balance, the same value GameSpin uses.
        /// </summary>
        public int balance { get { return Galnevio.GameController.Instance.balance; } set { Galnevio.GameController.Instance.balance = value; } }

        private bool canBet()
        {
            return gameState == GameState.COUNTDOWN;
        }

        private void ChangeState(GameState gameS)
        {
            // Set before the switch, so PlayMusic is silent during INITIATED's setup and every
            // case runs under the new state.
            gameState = gameS;
            switch (gameS)
            {
                case GameState.INITIATED:
                    seatBetDict = new Dictionary<string, int>();
                    groupBetDict = new Dictionary<string, int>();
                    previousBet = new Dictionary<string, int>();
                    previousGroupBet = new Dictionary<string, int>();

                    // Listeners are added each time INITIATED is entered; only Init enters it.
                    clearBtn.onClick.AddListener(() => { PlayMusic(Music.UNDO); SendClearRequest(); });
                    repeatBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); SendRebetRequest(OnError); });
                    doubleBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); SendDoubleRequest(OnError); });
                    removeBtn.onClick.AddListener(() => { PlayMusic(Music.BUTTON); RemoveButtonPressed(); });
                    exitBtn.onClick.AddListener(Quit);

                    // The seat chip display is the seat's own chip (child 4).
                    foreach (Button_TFC button in GetComponentsInChildren<Button_TFC>())
                    {
                        // GetComponentsInChildren without an argument skips inactive objects, so
                        // only seats active at Init get their chip display and InitButton.
                        button.valueChipG = button.transform.GetChild(4).gameObject;
                        button.InitButton();
                    }
                    winDialog.DisablePanel();
                    betChipsController.SelectChip(0);
                    break;

                case GameState.STOP_BETTING:
                    // Only the buttons lock here; canBet already refuses presses because the state
                    // has left COUNTDOWN, and the board is sent later by
                    // UpdateStopBettingResponse.
                    foreach (ButtonType buttonType in new[] { ButtonType.CLEAR, ButtonType.REPEAT, ButtonType.DOUBLE, ButtonType.REMOVE })
                    {
                        EnableGameButtons(buttonType, false);
                    }
                    PlayMusic(Music.NO_MORE_BET);
                    break;

                case GameState.SHOWING_RESULT:
                    // Draws the history stored by the lucky response, so the strip shows the new
                    // result only now.
                    ShowSpinHistory();
                    Button_TFC seat = SeatButton(winNumber);
                    seat.ShowHighlight();
                    // The shared balance jumps to newBalance here, replacing any local change made
                    // after the lucky response.
                    balance = newBalance;
                    UpdateBalance(balance);
                    // Called for a loss too, so the win label reads 0 after a losing round.
                    UpdateWonChips(winAmount);
                    if (winAmount > 0)
                    {
                        seat.ShowWinData(winAmount);
                        winDialog.SetWinData(winAmount, winTotal);
                        wheelController.ThrowCoins();
                        UpdateStatusMsg(Constants_TFC.YOU_WIN);
                        PlayMusic(Music.WIN);
                    }
                    break;
            }
        }

        /// <summary>
        /// The round's seats become the bets Repeat places next round, then the board is cleared.
        /// </summary>
        private void EnableBettingState()
        {
            // A round without bets leaves previousBet as the last board that had some.
            if (seatBetDict.Count > 0)
            {
                previousBet = new Dictionary<string, int>(seatBetDict);
            }
            // inPlay goes to 0 without a refund to the balance, and Clear resets only the seat and
            // group buttons.
            inPlay = 0;
            UpdatePlayForChips(inPlay);
            UpdateBalance(balance);
            Clear();
            // Repeat is enabled only when there is a stored board.
            EnableGameButtons(ButtonType.REPEAT, previousBet.Count > 0);
            // Sounds because callers set COUNTDOWN first; while the state is still INITIATED,
            // PlayMusic stays silent.
            PlayMusic(Music.PLACE_BETS);
            UpdateStatusMsg(Constants_TFC.PLACE_YOUR_CHIPS);
        }

        public void Init(string gID)
        {
            // Audio is muted when UIManager.muteB is false.
            audioManager.Mute(!UIManager.Instance.muteB);
            ChangeState(GameState.INITIATED);
        }

        private void OnError(Exception e)
        {
            // Any exception other than MaxLimitReachedException is reported as not enough points.
            UpdateStatusMsg(e is MaxLimitReachedException ? Constants_TFC.MAX_LIMIT_REACHED : Constants_TFC.NOT_ENOUGH_POINTS);
        }

        public void EnableGameButtons(ButtonType buttonType, bool enable)
        {
            switch (buttonType)
            {
                case ButtonType.CLEAR:
                    clearBtn.interactable = enable;
                    break;
                case ButtonType.REPEAT:
                    repeatBtn.interactable = enable;
                    break;
                case ButtonType.DOUBLE:
                    doubleBtn.interactable = enable;
                    break;
                case ButtonType.REMOVE:
                    removeBtn.interactable = enable;
                    break;
            }
        }

        public void RemoveButtonPressed()
        {
            removeMode = true;
            EnableGameButtons(ButtonType.REMOVE, false);
            // Hides the chip highlight while removal is on.
            betChipsController.chipHighlight.gameObject.SetActive(false);
        }

        public void Quit()
        {
            // Quit only asks the header to close the game.
            UIManager.Instance.header.CloseTripleChance();
        }

        public void PlayMusic(Music music)
        {
            // Silent while initiating, so the setup's chip selection plays nothing.
            if (gameState != GameState.INITIATED)
                audioManager.PlayMusic(music);
        }

        public void UpdateTotalBalanceGroup()
        {
            // Each group recomputes its own total.
            foreach (GroupBtn_TFC group in grpBetButtons)
            {
                group.UpdateTotalAmount();
            }
        }

        public void SpinComplete()
        {
            // Applies the result stored by UpdateLuckyResponse.
            ChangeState(GameState.SHOWING_RESULT);
        }

        #region Update UI
        public void UpdatePlayForChips(int chips)
        {
            inplayTxt.text = chips.ToString();
        }

        public void UpdateWonChips(int chips)
        {
            winTxt.text = chips.ToString();
        }

        public void UpdateBalance(int bal)
        {
            balTxt.text = bal.ToString();
        }

        private IEnumerator messageIenum;
        public void UpdateStatusMsg(string msg)
        {
            // Stopping the earlier timer keeps it from hiding the panel early: a message at 0 s
            // and another at 2 s keep the panel up until 5 s.
            if (messageIenum != null)
                StopCoroutine(messageIenum);
            statusMsgTxt.text = msg;
            messageIenum = ShowInstructionPanel();
            StartCoroutine(messageIenum);
        }

        IEnumerator ShowInstructionPanel()
        {
            instructionPanel.SetActive(true);
            yield return new WaitForSeconds(3);
            instructionPanel.SetActive(false);
        }

        private void ShowSpinHistory()
        {
            for (int i = 0; i < gamePlayHis.Length && i < spinHistory.Count; i++)
            {
                string lucky = spinHistory[i].luckyNo;
                // luckyNo must have two digits: 23 gives cardValues[2], Q, with suit sprite 3.
                gamePlayHis[i].GetChild(0).GetComponent<Text>().text = cardValues[int.Parse(lucky.Substring(0, 1))];
                gamePlayHis[i].GetChild(1).GetComponent<Image>().sprite = wheelController.cardSuiteI[int.Parse(lucky.Substring(1, 1))];
            }
        }
        #endregion

        #region Service Response Handler
        public void UpdateAdjustPointResponse(int points)
        {
            balance -= points;
            UpdateBalance(balance);
        }

        public void UpdateTransferPointResponse(int points)
        {
            balance += points;
            UpdateBalance(balance);
        }

        /// <summary>
        /// The wheels are set on the last result. A client joining with 5 seconds or less left
        /// skips betting, as the countdown closes bets at 5.
        /// </summary>
        public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules,
            int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            // The balance and inplay parameters shadow the properties, so both are only displayed
            // and the shared balance is not set here.
            this.singleBetLimit = singleBetLimit;
            this.gameTime = gameTime;
            this.spinHistory = spinHistory;
            ShowSpinHistory();
            if (spinHistory.Count > 0)
            {
                // The wheels rest on the newest result.
                wheelController.SetWinPos(spinHistory[0].luckyNo);
            }
            if (gameTime <= 5)
            {
                // No EnableBettingState in this branch, so the board is not moved into
                // previousBet.
                ChangeState(GameState.STOP_BETTING);
            }
            else
            {
                // COUNTDOWN comes first so that EnableBettingState's sound plays.
                ChangeState(GameState.COUNTDOWN);
                EnableBettingState();
            }
            UpdateBalance(balance);
            UpdatePlayForChips(inplay);
            // Runs in both branches, so WaitForGameOver still sees gameTime reach 0 after a late
            // join.
            StartCountdown();
        }

        public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules,
            int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            // A reconnect is handled exactly as a first join.
            UpdateInitResponse(balance, inplay, roomID, gameTime, rules, singleBetLimit, doubleBetLimit, tripleBetLimit,
                powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, nextSpin, autoClaim);
        }

        public void UpdateCurrentTimeResponse(int sec)
        {
            // The countdown reads the new value on its next tick and redraws the timer then.
            gameTime = sec;
        }

        public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
        {
        }

        /// <summary>
        /// The result is kept until the countdown ends, when the wheels start; it shows when the
        /// inner wheel stops (SpinComplete). bal is the balance after the round.
        /// </summary>
        public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin,
            List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
        {
            // Replaces the history now, but the strip only redraws in SHOWING_RESULT.
            this.spinHistory = spinHistory;
            winNumber = luckyNumber;
            this.winAmount = winAmount;
            winTotal = totalWin;
            newBalance = bal;
            // powerSpinM and powerSpinV go to the spin as bonus and bonusValue; the powerSpinMode
            // and powerSpinValue properties are not changed here.
            StartCoroutine(WaitForGameOver(powerSpinM, powerSpinV));
        }

        private IEnumerator WaitForGameOver(bool bonus, int bonusValue)
        {
            // Polled each frame: a result that arrives with time left waits for the countdown to
            // reach 0.
            while (gameTime > 0)
            {
                yield return null;
            }
            // The centre animation and the after-spin layout follow the bonus type, and the
            // multiplier shows while the wheels turn.
            wheelController.bonusType = bonus ? WheelController_TFC.BonusType.BONUS_1 : WheelController_TFC.BonusType.NO_BONUS;
            wheelController.StartSpin(winNumber, bonus, bonusValue);
            if (bonus)
            {
                wheelController.ShowBonusOnSpin();
            }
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

        public void UpdateClearResponse(int bal, int betInplay)
        {
            // Shows the server's numbers, then resets the buttons; the local balance and inPlay
            // are not changed.
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
            Clear();
        }

        public void StopGame()
        {
            // Stops the countdown, the status-panel timer and any pending spin wait, silences the
            // spin sound, and sets STOP_COUNTDOWN directly, so canBet refuses bets and no
            // ChangeState case runs.
            StopAllCoroutines();
            audioManager.StopWheelSpin();
            gameState = GameState.STOP_COUNTDOWN;
        }

        public void ClearGame()
        {
            Clear();
        }

        public void UpdateStopResponse()
        {
        }

        public void UpdateBonusResponse(bool powerMode, int powerValue)
        {
            powerSpinMode = powerMode;
            powerSpinValue = powerValue;
        }

        public void UpdateResetResponse(ResetData rData)
        {
            // The reset's time is set first, because StartCountdown reads gameTime.
            gameTime = rData.gameTime;
            ChangeState(GameState.COUNTDOWN);
            EnableBettingState();
            wheelController.ShowBonusOnReset();
            StartCountdown();
        }

        public void UpdateBetSavedResponse(History ticketData, int bal, string ticketID, string nextSpinHis)
        {
        }

        public void UpdateClaimTicketResponse(string ticketID, int bal)
        {
        }

        public void UpdateAutoClaimResponse(bool autoC)
        {
        }

        public void UpdateClaimTodayTicketResponse(int bal)
        {
        }

        public void UpdateNotClaimedResponse(string cmd, SFSObject obj)
        {
        }

        public void UpdateDeleteResponse(string tid, int bal)
        {
        }

        /// <summary>
        /// A bet counts as saved only when the server reports a positive in-play amount.
        /// </summary>
        public void UpdateBetResponse(int bal, int betInplay)
        {
            betSaved = betInplay > 0;
        }

        public void UpdateBetErrorResponse()
        {
            betSaved = false;
        }

        /// <summary>
        /// The server took nothing. Its balance also replaces the one a result already received
        /// holds, which the stakes were still taken from.
        /// </summary>
        public void UpdateBetNotSavedResponse(int bal)
        {
            betSaved = false;
            balance = bal;
            newBalance = bal;
        }

        public void UpdateStopBettingResponse()
        {
            // Sends the board as it stands; this does not change gameState.
            SendAllBetRequest();
        }
        #endregion

        /// <summary>
        /// One countdown at a time: a new one replaces the last. It closes bets at 5 seconds and at
        /// 3 tells whether the server took the round's bets.
        /// </summary>
        private void StartCountdown()
        {
            if (countdownTimerCo != null)
                StopCoroutine(countdownTimerCo);
            countdownTimerCo = Countdown();
            StartCoroutine(countdownTimerCo);
        }

        IEnumerator Countdown()
        {
            // 00 pads to two digits: 7 shows as 07.
            timerTxt.text = gameTime.ToString("00");
            // Also ends when StopGame sets STOP_COUNTDOWN.
            while (gameTime > 0 && gameState != GameState.STOP_COUNTDOWN)
            {
                yield return new WaitForSeconds(1);
                // Here UpdateTimer takes a second off gameTime, floored at 0; it draws nothing.
                UpdateTimer(1);
                timerTxt.text = gameTime.ToString("00");
                // Each step fires only when gameTime equals its second, so a resync that jumps
                // past 15, 5, 4 or 3 leaves that step out.
                if (gameTime == 15)
                {
                    PlayMusic(Music.FINAL_CHANCE);
                    UpdateStatusMsg(Constants_TFC.LAST_CHANCE);
                }
                if (gameTime == 5)
                {
                    ChangeState(GameState.STOP_BETTING);
                }
                if (gameTime == 4)
                {
                    UpdateStatusMsg(Constants_TFC.NO_MORE_PLAY);
                }
                // Only a board with bets gets a verdict, read from betSaved as the last bet
                // response left it.
                if (gameTime == 3 && seatBetDict.Count > 0)
                {
                    UpdateStatusMsg(betSaved ? Constants_TFC.BET_ACCEPTED : Constants_TFC.BET_NOT_ACCEPTED);
                }
                if (gameTime <= 0)
                {
                    // STOP_COUNTDOWN has no case in ChangeState; it only ends the loop and keeps
                    // canBet false.
                    ChangeState(GameState.STOP_COUNTDOWN);
                }
            }
        }

        public void UpdateTimer(int sec)
        {
            // Example: gameTime 1 and sec 1 give 0; a gameTime of 0 stays 0.
            gameTime = Mathf.Max(0, gameTime - sec);
        }

        #region Service Requests to server
        public void SendAllBetRequest()
        {
            // One object per seat with its total; an empty board sends an empty array.
            ISFSArray bets = new SFSArray();
            foreach (KeyValuePair<string, int> item in seatBetDict)
            {
                ISFSObject bet = new SFSObject();
                bet.PutText("seat", item.Key);
                bet.PutInt("bet", item.Value);
                bets.AddSFSObject(bet);
            }
            ISFSObject obj = new SFSObject();
            obj.PutSFSArray("bets", bets);
            obj.PutUtfString("cmd", "bet");
            Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", obj);
        }

        public void SendBetRequest(string seat, Action<Exception> onError)
        {
            // Example: a stake of 20 and a chip of 10 ask for 30.
            SendBetRequest(seat, Stake(seat) + betChipsController.curSelectedChip, onError);
        }

        /// <summary>
        /// Sets the seat's stake to currentBet, taking the difference from the balance.
        /// </summary>
        public void SendBetRequest(string seat, int currentBet, Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                    // Example: stake 20 and currentBet 50 need 30 of balance, and 50 must be
                    // within the limit.
                    ValidateBet(currentBet - Stake(seat), currentBet);
                    PlaceBet(seat, currentBet);
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }
        }

        /// <summary>
        /// A group bet puts the selected chip on each seat of the group named, or on none when one
        /// seat cannot take it, and records on the seats and the group who placed it, for undo.
        /// </summary>
        public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
        {
            if (canBet())
            {
                try
                {
                    GroupBtn_TFC group = grpBetButtons.Find(g => g.name == name);
                    int chip = betChipsController.curSelectedChip;
                    // All checks run before any chip is placed: the balance must cover the chip on
                    // every seat, so a chip of 10 on 4 seats needs 40, and each seat's stake plus
                    // the chip must stay within the limit.
                    ValidateBet(chip * group.ConnectButtons.Length, 0);
                    foreach (string seat in group.ConnectButtons)
                    {
                        ValidateBet(0, Stake(seat) + chip);
                    }
                    for (int i = 0; i < group.ConnectButtons.Length; i++)
                    {
                        string seat = group.ConnectButtons[i];
                        PlaceBet(seat, Stake(seat) + chip);
                        // groupBetCount, parentName and childBetValue count, per seat, the group
                        // chips and the groups they came from; chipValueHistory keeps the group's
                        // chip values in order.
                        SeatButton(seat).groupBetCount++;
                        SeatButton(seat).parentName.Insert(SeatButton(seat).groupBetCount - 1, name);
                        group.childBetValue[i]++;
                    }
                    group.chipValueHistory.Add(chip);
                    group.GroupbetCount++;
                    group.isGroupbet = true;
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }
        }

        public void SendDoubleRequest(Action<Exception> onError)
        {
            // Copied to a list because SendBetRequest writes seatBetDict inside the loop. Each
            // seat is validated on its own, so a seat past the balance or the limit keeps its
            // stake, and canBet is checked per seat.
            foreach (KeyValuePair<string, int> pair in seatBetDict.ToList())
            {
                SendBetRequest(pair.Key, pair.Value * 2, onError);
            }
        }

        /// <summary>
        /// The current bets are returned, then last round's are placed seat by seat.
        /// </summary>
        public void SendRebetRequest(Action<Exception> onError)
        {
            if (canBet())
            {
                // Refunds inPlay first, so the balance below can cover the full previous board.
                SendClearRequest();
                foreach (KeyValuePair<string, int> pair in previousBet)
                {
                    // Each seat is validated alone; a refused seat is left out and the rest still
                    // go on.
                    SendBetRequest(pair.Key, pair.Value, onError);
                }
                // Repeat turns off after one use in the round.
                EnableGameButtons(ButtonType.REPEAT, false);
            }
        }

        /// <summary>
        /// bet is what the balance must cover, total a seat's stake after it.
        /// </summary>
        void ValidateBet(int bet, int total)
        {
            // Balance first, so a bet that fails both checks reports not enough points.
            if (bet > balance)
            {
                throw new NotEnoughCoinsException();
            }
            if (total > singleBetLimit)
            {
                throw new MaxLimitReachedException();
            }
        }

        private void PlaceBet(string seat, int total)
        {
            // The stake is read before the write below; if it were written first the change would
            // be 0. Example: stake 20 and total 50 move 30 from the balance into inPlay.
            balance -= total - Stake(seat);
            inPlay += total - Stake(seat);
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);
            seatBetDict[seat] = total;
            SeatButton(seat).ValueUpdates(total);
        }

        private int Stake(string seat)
        {
            int stake;
            // TryGetValue leaves 0 for a seat with no bet.
            seatBetDict.TryGetValue(seat, out stake);
            return stake;
        }

        private Button_TFC SeatButton(string seat)
        {
            // First button with that seat, or null when none matches.
            return betButtons.Find(b => b.seat == seat);
        }

        public void SendClearRequest()
        {
            if (canBet())
            {
                // Returns the whole in-play stake at once, then resets the buttons.
                balance += inPlay;
                inPlay = 0;
                UpdateBalance(balance);
                UpdatePlayForChips(inPlay);
                Clear();
            }
        }

        public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
        {
            // The Dictionary argument selects the overload that acts, not the ISFSArray one, which
            // does nothing; group is not read, and canBet is checked inside.
            SendUndoGroupBetRequest(new Dictionary<string, int> { { seat, lastBet } });
        }

        public void SendUndoGroupBetRequest(ISFSArray betArray)
        {
        }

        /// <summary>
        /// Takes each amount off its seat and returns it to the balance. Every seat must hold a
        /// bet.
        /// </summary>
        public void SendUndoGroupBetRequest(Dictionary<string, int> betArray)
        {
            if (canBet())
            {
                // Example: a seat of 30 and an undo of 10 leave 20 on the seat, return 10 to the
                // balance and take 10 off inPlay.
                foreach (KeyValuePair<string, int> pair in betArray)
                {
                    balance += pair.Value;
                    inPlay -= pair.Value;
                    seatBetDict[pair.Key] -= pair.Value;
                    SeatButton(pair.Key).OnUndo(seatBetDict[pair.Key]);
                }
                UpdateBalance(balance);
                UpdatePlayForChips(inPlay);
            }
        }

        public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
        {
        }
        #endregion

        private void Clear()
        {
            // Only the buttons are reset; balance and inPlay are left to the caller.
            foreach (Button_TFC button in betButtons)
            {
                button.Clear();
            }
            foreach (GroupBtn_TFC group in grpBetButtons)
            {
                group.Clear();
            }
        }
    }
}
