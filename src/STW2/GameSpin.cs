/*
 * Runs the Spin to Win table on the client. Chip presses change seatBetDict, the shared
 * GameController balance and inPlay at once, but only while canBet holds, which is from a round's
 * opening (init, reconnect or reset response) until DisableUI. A coroutine takes a second off
 * gameTime each second. The server's stop_betting response locks the board and sends it whole. Its
 * lucky response waits for that countdown to reach zero before the wheel animates and the win is
 * shown, and EnableBettingState then keeps the finished board in previousBet for Repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameUtils;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

namespace STW2
{
    /// <summary>
    /// Screen controller of the Spin to Win wheel, after SELTEVIO.GameAB: chips go on the seats
    /// locally, the whole board is sent at stop_betting, and the wheel then stops on the lucky seat.
    /// </summary>
    public class GameSpin : MonoBehaviour, GameCentre
    {
        /// <summary>
        /// Chip choices; Init reads the value of the first and moves chipHighLight onto it.
        /// </summary>
        public GameObject[] selectedChip;
        public GameObject chipHighLight;
        public GameObject infoPanel;
        public Text Result;
        public WheelSTW wheel;
        public HighlightSTW highlight;
        public WindialogSTW winDialog;
        public Text txtTimer;
        public Text txtMsg;
        public Text txtInPlay;
        public Text gameBalTxt;
        /// <summary>
        /// Result strip slots: slot i shows spinHistory[i], and slots beyond the history's length
        /// keep their old text.
        /// </summary>
        public Text[] gamePlayHis;
        public Button clearBtn;
        public Button rebetBtn;
        public Button doubleUpBtn;
        public Button removeBtn;
        /// <summary>
        /// Paired by index with randBetSeats, so button 0 bets 2 seats, button 1 bets 3 and button
        /// 2 bets 5.
        /// </summary>
        public Button[] secLeftRandom;
        public Sprite randSpritesDisabled;
        public Sprite randSpritesEnabled;
        public Button muteButton;
        public Sprite muteOn;
        public Sprite muteOff;

        /// <summary>
        /// Counts of random seats for each random bet button, not chip values.
        /// </summary>
        private int[] randBetSeats = new int[] { 2, 3, 5 };
        /// <summary>
        /// Highest stake one seat may hold, taken from the init or reconnect response and checked
        /// by ValidateSingleBet.
        /// </summary>
        private int singleBetLimit;
        /// <summary>
        /// Set to COUNTDOWN by EnableBettingState and to STOP_BETTING by DisableUI; the countdown
        /// itself never changes it.
        /// </summary>
        private GameState gameState;
        /// <summary>
        /// Handle of the running Countdown, kept so StartCountdown can stop it before starting
        /// another.
        /// </summary>
        private Coroutine counterCoroutine;

        /// <summary>
        /// The shared GameController balance, as in SELTEVIO.GameAB.
        /// </summary>
        int balance
        {
            get { return Galnevio.GameController.Instance.balance; }
            set { Galnevio.GameController.Instance.balance = value; }
        }

        /// <summary>
        /// Turned on by the remove button and turned off again by Clear and DisableUI.
        /// </summary>
        public bool RemoveMode { get; set; }
        public GameObject infoPanelR { get { return infoPanel; } }
        public int gameTime { get; set; }
        public bool powerSpinMode { get; set; }
        public int powerSpinValue { get; set; }
        /// <summary>
        /// Chip value a bet press adds to a seat; Init takes it from the first chip.
        /// </summary>
        public int curChip { get; set; }
        /// <summary>
        /// Seat to total stake on the board this round; a seat with no bet is absent and reads as 0
        /// through GetValueOrDefault.
        /// </summary>
        public Dictionary<string, int> seatBetDict { get; set; }
        public Dictionary<string, int> groupBetDict { get; set; }
        /// <summary>
        /// Board of the last round that had bets, laid out again by Repeat.
        /// </summary>
        public Dictionary<string, int> previousBet { get; set; }
        public Dictionary<string, int> previousGroupBet { get; set; }
        public int tripleBetTabIndex { get; set; }
        /// <summary>
        /// Sum of the stakes on the board, already taken out of the balance; SendClearRequest
        /// returns it in one step.
        /// </summary>
        public int inPlay { get; set; }

        /// <summary>
        /// Must run before any bet call, because it creates the two dictionaries those methods read
        /// and write.
        /// </summary>
        public void Init(string gID)
        {
            seatBetDict = new Dictionary<string, int>();
            previousBet = new Dictionary<string, int>();

            clearBtn.onClick.AddListener(SendClearRequest);
            rebetBtn.onClick.AddListener(SendRebetRequest);
            doubleUpBtn.onClick.AddListener(SendDoubleRequest);
            removeBtn.onClick.AddListener(RemoveBtnPressed);
            // Each listener captures its own seats and button locals; capturing i instead would
            // give every listener the loop's final value, which is past the end of randBetSeats.
            for (int i = 0; i < secLeftRandom.Length; i++)
            {
                int seats = randBetSeats[i];
                Button button = secLeftRandom[i];
                button.onClick.AddListener(() => RandBet(seats, button));
            }
            // Shows the mute sprite for UIManager's current setting.
            MuteButtonPressed(UIManager.Instance.muteB);

            // HoverButton.SelectChip is private, so the first chip is selected here.
            curChip = selectedChip[0].GetComponent<HoverButton>().chips;
            chipHighLight.transform.position = selectedChip[0].transform.position;
        }

        public void RemoveBtnPressed()
        {
            RemoveMode = true;
            EnablePlayButton(ButtonType.REMOVE, false);
            // The chip highlight hides while removing; Clear shows it again.
            chipHighLight.SetActive(false);
        }

        public void MuteButtonPressed(bool mute)
        {
            muteButton.GetComponent<Image>().sprite = mute ? muteOn : muteOff;
        }

        /// <summary>
        /// Clear calls this, so a fresh board shows every random button unlit.
        /// </summary>
        public void OnClearLeftRandom()
        {
            foreach (Button button in secLeftRandom)
            {
                button.GetComponent<Image>().sprite = randSpritesDisabled;
            }
        }

        /// <summary>
        /// Double and Repeat share a place: true shows Double, false shows Repeat.
        /// </summary>
        public void SwitchDoubleBtn(bool switchs)
        {
            doubleUpBtn.gameObject.SetActive(switchs);
            rebetBtn.gameObject.SetActive(!switchs);
        }

        public void EnablePlayButton(ButtonType bttonType, bool enable)
        {
            switch (bttonType)
            {
                case ButtonType.CLEAR:
                    clearBtn.interactable = enable;
                    break;
                case ButtonType.REPEAT:
                    rebetBtn.interactable = enable;
                    break;
                case ButtonType.DOUBLE:
                    doubleUpBtn.interactable = enable;
                    break;
                case ButtonType.REMOVE:
                    removeBtn.interactable = enable;
                    break;
            }
        }

        public void CloseWinDialog()
        {
            winDialog.DisableDia();
        }

        /// <summary>
        /// Any exception other than MaxLimitReachedException, including a NotEnoughCoinsException,
        /// is reported as not enough points.
        /// </summary>
        public void OnError(Exception e)
        {
            UpdateStatusMsg(e is MaxLimitReachedException ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS);
        }

        public void UpdateBalance(int bal)
        {
            gameBalTxt.text = bal.ToString();
        }

        public void UpdateStatusMsg(string msg)
        {
            txtMsg.text = msg;
        }

        public void UpdatePlayForChips(int chips)
        {
            txtInPlay.text = chips.ToString();
        }

        /// <summary>
        /// Nothing shows won chips here; WaitForGameOver writes the win onto the lucky seat
        /// instead.
        /// </summary>
        public void UpdateWonChips(int chips)
        {
        }

        public void UpdateTimer(int sec)
        {
            // D2 pads to two digits: 7 shows as 07, 15 stays 15.
            txtTimer.text = $"{sec:D2}";
        }

        private void ShowSpinHistory(List<SpinHistory> spinHistory)
        {
            // Stops at the shorter of the slots and the history: with 5 slots and 3 results only
            // slots 0 to 2 change.
            for (int i = 0; i < gamePlayHis.Length && i < spinHistory.Count; i++)
            {
                gamePlayHis[i].text = spinHistory[i].luckyNo;
            }
        }

        /// <summary>
        /// Betting is open only in COUNTDOWN: every local bet change is refused before the first
        /// round opens and after stop_betting.
        /// </summary>
        bool canBet()
        {
            return gameState == GameState.COUNTDOWN;
        }

        /// <summary>
        /// Counts the round down on the timer, replacing a count that is still running.
        /// </summary>
        private void StartCountdown(int sec)
        {
            gameTime = sec;
            UpdateTimer(sec);
            // Without this stop two counts would run, each taking a second off gameTime, and the
            // timer would fall twice as fast.
            if (counterCoroutine != null)
            {
                StopCoroutine(counterCoroutine);
            }
            counterCoroutine = StartCoroutine(Countdown());
        }

        /// <summary>
        /// Only ticks the timer: betting closes on the server's stop_betting, not here, and the
        /// loop ends once gameTime reaches 0, which WaitForGameOver waits for.
        /// </summary>
        private IEnumerator Countdown()
        {
            while (gameTime > 0)
            {
                yield return new WaitForSeconds(1);
                gameTime--;
                UpdateTimer(gameTime);
                // Checked by equality, so a resync that jumps over 15 skips this message.
                if (gameTime == 15)
                {
                    UpdateStatusMsg(Constants.LAST_CHANCE);
                }
            }
        }

        /// <summary>
        /// Opens a round. The finished round's board is kept for Repeat, then cleared without a
        /// refund: its stake is with the server.
        /// </summary>
        private void EnableBettingState()
        {
            // Skipped for an empty board, so Repeat keeps offering the last round that had bets.
            if (seatBetDict.Count > 0)
            {
                previousBet = new Dictionary<string, int>(seatBetDict);
            }
            inPlay = 0;
            UpdatePlayForChips(inPlay);
            Clear();
            wheel.ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
            gameState = GameState.COUNTDOWN;
            UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
        }

        private void DisableUI()
        {
            // Leaving COUNTDOWN turns every bet, undo, clear, double, repeat and random press into
            // a no-op until the next EnableBettingState.
            gameState = GameState.STOP_BETTING;
            UpdateStatusMsg(Constants.NO_MORE_PLAY);
            EnablePlayButton(ButtonType.CLEAR, false);
            EnablePlayButton(ButtonType.DOUBLE, false);
            EnablePlayButton(ButtonType.REPEAT, false);
            EnablePlayButton(ButtonType.REMOVE, false);
            RemoveMode = false;
        }

        /// <summary>
        /// Empties the board and every seat. Repeat takes Double's place when the last round had
        /// bets.
        /// </summary>
        private void Clear()
        {
            // Only the board and the seat and random buttons are reset; balance and inPlay are
            // left to the caller.
            seatBetDict.Clear();
            foreach (ButtonSTW button in GameManager.clearbtnSTW2)
            {
                button.clear();
            }
            OnClearLeftRandom();
            RemoveMode = false;
            chipHighLight.SetActive(true);
            // With a stored board, Repeat shows and is enabled; without one, as on the first
            // round, Double shows instead.
            EnablePlayButton(ButtonType.REPEAT, previousBet.Count > 0);
            SwitchDoubleBtn(previousBet.Count == 0);
        }

        /// <summary>
        /// Waits for the countdown to end, spins the wheel, then shows the lucky seat, the win on
        /// it, the balance and the result strip.
        /// </summary>
        private IEnumerator WaitForGameOver(string lucky, int winAmount, List<SpinHistory> spinHistory)
        {
            // Polls gameTime each frame: a result that arrives with time left waits here, and one
            // that arrives at 0 goes straight on.
            while (gameTime > 0)
            {
                yield return null;
            }
            highlight.Reset();
            // The lucky text is set while the Result label stays hidden.
            Result.gameObject.SetActive(false);
            Result.text = lucky;
            wheel.StartCenterWheelRotation("SpinWheel");

            // The wheel animation is given a fixed 5 seconds before it is set back to Idle.
            yield return new WaitForSeconds(5f);

            wheel.StopCenterWheelRotation("Idle");
            wheel.ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
            highlight.ShowHighlightAnim();
            if (winAmount > 0)
            {
                // Needs Seat to find lucky among clearbtnSTW2 and the seat to have this child
                // layout, or this line throws.
                Seat(lucky).transform.GetChild(1).GetChild(0).GetComponent<Text>().text = winAmount.ToString();
                UpdateStatusMsg(Constants.YOU_WIN);
                winDialog.SetWinData(winAmount.ToString(), powerSpinValue);
                winDialog.EnableDialog(true);
                // Invoke finds CloseWinDialog by its name, so renaming that method stops the
                // dialog from closing; StopAllCoroutines does not cancel it.
                Invoke("CloseWinDialog", 3f);
                // Coins fly only for wins of 900 or more: a win of 500 shows the dialog without
                // them.
                if (winAmount >= 900)
                {
                    wheel.ThrowCoins();
                }
            }
            // The balance set by UpdateLuckyResponse reaches the label only now, after the spin.
            UpdateBalance(balance);
            ShowSpinHistory(spinHistory);
        }

        private ButtonSTW Seat(string seat)
        {
            // First button whose seat matches, or null when none does.
            return GameManager.clearbtnSTW2.Find(b => b.seat == seat);
        }

        /// <summary>
        /// Sets the seat's total, charging the change to the balance (a refund when it falls).
        /// </summary>
        private void SetSeatBet(string seat, int total, bool undo = false)
        {
            // Example: stake 20 and total 30 give a change of 10, taken from the balance and added
            // to inPlay; total 10 gives -10, a refund.
            int change = total - seatBetDict.GetValueOrDefault(seat);
            balance -= change;
            inPlay += change;
            seatBetDict[seat] = total;
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);
            // undo picks the seat's OnUndo display instead of valueUpdates; the money moves the
            // same way in both cases.
            if (undo)
            {
                Seat(seat).OnUndo(total);
            }
            else
            {
                Seat(seat).valueUpdates(total);
            }
        }

        /// <summary>
        /// The balance covers only the new bet; the limit covers the seat's total after it.
        /// </summary>
        public void ValidateSingleBet(int bet, string seat)
        {
            // The balance test comes first, so a bet failing both reports not enough points.
            // Example: limit 500, a seat holding 400 and a chip of 200 with balance 1000 fails on
            // the limit.
            if (bet > balance)
            {
                throw new NotEnoughCoinsException();
            }
            if (seatBetDict.GetValueOrDefault(seat) + bet > singleBetLimit)
            {
                throw new MaxLimitReachedException();
            }
        }

        public void SendBetRequest(string seat, Action<Exception> onError)
        {
            // Outside COUNTDOWN the press is dropped without any message.
            if (canBet())
            {
                try
                {
                    ValidateSingleBet(curChip, seat);
                    // Runs only when validation passed, so a refused chip changes nothing.
                    SetSeatBet(seat, seatBetDict.GetValueOrDefault(seat) + curChip);
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }
        }

        public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
        {
            if (canBet())
            {
                // The seat must already hold a bet, or the indexer throws; group is not read.
                // Example: seat 50 and lastBet 10 set it to 40 and return 10.
                SetSeatBet(seat, seatBetDict[seat] - lastBet, true);
            }
        }

        public void SendClearRequest()
        {
            if (canBet())
            {
                // Every stake on the board goes back to the balance in one step before Clear
                // empties the seats.
                balance += inPlay;
                inPlay = 0;
                UpdateBalance(balance);
                UpdatePlayForChips(inPlay);
                Clear();
            }
        }

        /// <summary>
        /// Doubles each seat that the balance and the limit allow; the others keep their bet.
        /// </summary>
        public void SendDoubleRequest()
        {
            if (canBet())
            {
                // Keys are copied first because SetSeatBet writes to seatBetDict inside the loop.
                // Each seat is checked with its own stake as the new bet while the balance
                // shrinks, so later seats can fail where earlier ones passed; each failure
                // overwrites the status message.
                foreach (string seat in seatBetDict.Keys.ToList())
                {
                    try
                    {
                        ValidateSingleBet(seatBetDict[seat], seat);
                        SetSeatBet(seat, seatBetDict[seat] * 2);
                    }
                    catch (Exception e)
                    {
                        OnError(e);
                    }
                }
            }
        }

        /// <summary>
        /// Lays out the last round's bets in place of the board, if the balance with the board's
        /// refund covers them.
        /// </summary>
        public void SendRebetRequest()
        {
            if (canBet())
            {
                // inPlay counts because clearing returns it first. Example: balance 100, inPlay 50
                // and a last board of 140 give 140 <= 150, so it goes ahead.
                if (previousBet.Values.Sum() > balance + inPlay)
                {
                    OnError(new NotEnoughCoinsException());
                    return;
                }
                // Clearing refunds the board and empties seatBetDict, so each SetSeatBet below
                // starts from an empty seat and charges the full stake.
                SendClearRequest();
                foreach (KeyValuePair<string, int> entry in previousBet)
                {
                    SetSeatBet(entry.Key, entry.Value);
                }
            }
        }

        /// <summary>
        /// Replaces the board with the current chip on that many seats drawn at random, as far as
        /// the balance goes, and lights the button.
        /// </summary>
        public void RandBet(int seats, Button button)
        {
            if (canBet())
            {
                SendClearRequest();
                // A copy, so taking drawn seats out never changes GameManager's list.
                List<ButtonSTW> free = new List<ButtonSTW>(GameManager.clearbtnSTW2);
                for (int i = 0; i < seats; i++)
                {
                    // UnityEngine is named because System's Random is also in scope; Range's upper
                    // bound is exclusive, so any index of free can come up, and removing the seat
                    // keeps the draws distinct.
                    ButtonSTW seat = free[UnityEngine.Random.Range(0, free.Count)];
                    free.Remove(seat);
                    // Each bet is validated on its own; once the balance or the limit refuses, the
                    // remaining draws only report errors.
                    SendBetRequest(seat.seat, OnError);
                }
                // Lit only if at least one bet went on; the Clear above unlit every other random
                // button.
                if (seatBetDict.Count > 0)
                {
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                }
            }
        }

        /// <summary>
        /// Sends the whole board, one seat and bet pair per seat.
        /// </summary>
        private void SendAllBetRequest()
        {
            // One object per seat with its total; an empty board sends an empty array.
            ISFSArray bets = new SFSArray();
            foreach (KeyValuePair<string, int> entry in seatBetDict)
            {
                ISFSObject obj = new SFSObject();
                obj.PutText("seat", entry.Key);
                obj.PutInt("bet", entry.Value);
                bets.AddSFSObject(obj);
            }
            ISFSObject message = new SFSObject();
            message.PutSFSArray("bets", bets);
            message.PutUtfString("cmd", "bet");
            // Sent only from UpdateStopBettingResponse, after DisableUI has frozen the board.
            Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", message);
        }

        /// <summary>
        /// This and the next two are GameCentre calls that take no action in this game.
        /// </summary>
        public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
        {
        }

        public void SendUndoGroupBetRequest(ISFSArray betArray)
        {
        }

        public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
        {
        }

        /// <summary>
        /// At 5 seconds or fewer betting has already closed, as the server's stop_betting says.
        /// </summary>
        public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            // balance and singleBetLimit are shadowed by parameters, hence this.
            this.singleBetLimit = singleBetLimit;
            this.balance = balance;
            ShowSpinHistory(spinHistory);
            if (gameTime <= 5)
            {
                DisableUI();
            }
            else
            {
                EnableBettingState();
            }
            // Set after EnableBettingState, which zeroes inPlay, so the server's in-play amount
            // survives a rejoin.
            inPlay = inplay;
            UpdatePlayForChips(inplay);
            UpdateBalance(balance);
            // Runs in both branches, so WaitForGameOver still sees gameTime reach 0 after a late
            // join.
            StartCountdown(gameTime);
        }

        public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
        {
            // A reconnect is handled exactly as a first join.
            UpdateInitResponse(balance, inplay, roomID, gameTime, rules, singleBetLimit, doubleBetLimit, tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, nextSpin, autoClaim);
        }

        public void UpdateStopBettingResponse()
        {
            // DisableUI comes first, so the board that is sent stays as it is on screen: later
            // presses are refused.
            DisableUI();
            SendAllBetRequest();
        }

        public void UpdateBetResponse(int bal, int betInplay)
        {
            // Only a positive in-play counts as accepted; a zero reply shows no message.
            if (betInplay > 0)
            {
                UpdateStatusMsg(Constants.BET_ACCEPTED);
            }
        }

        public void UpdateBetNotSavedResponse(int bal)
        {
            UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
            // Assigns the server's balance and shows it in one expression; inPlay is left as it
            // was.
            UpdateBalance(balance = bal);
        }

        public void UpdateBetErrorResponse()
        {
            UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
        }

        /// <summary>
        /// bal is the server's balance when the round won, else the local one.
        /// </summary>
        public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
        {
            // Stored for the after-spin power display and the win dialog, which the coroutine
            // reaches once the countdown ends.
            powerSpinMode = powerSpinM;
            powerSpinValue = powerSpinV;
            // Set at once; the label catches up in WaitForGameOver.
            balance = bal;
            StartCoroutine(WaitForGameOver(luckyNumber, winAmount, spinHistory));
        }

        public void UpdateResetResponse(ResetData rData)
        {
            // Opens the next round, moving this board into previousBet, before the timer restarts
            // from the reset's time.
            EnableBettingState();
            StartCountdown(rData.gameTime);
        }

        public void UpdateCurrentTimeResponse(int sec)
        {
            // Resync only; the running Countdown carries on from the new value.
            gameTime = sec;
            UpdateTimer(sec);
        }

        public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
        {
            // Only the in-play label changes; bal is not read.
            UpdatePlayForChips(betInplay);
        }

        public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
        {
            // Each item is an object with one key, the seat, holding its new total; for example,
            // key 12 with value 40 sets seat 12 to 40.
            foreach (ISFSObject item in seatsChipsDoubeArr)
            {
                string seat = item.GetKeys()[0];
                seatBetDict[seat] = item.GetInt(seat);
                Seat(seat).valueUpdates(seatBetDict[seat]);
            }
            // The labels take the server's values; the local balance and inPlay are not changed.
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
        }

        public void UpdateClearResponse(int bal, int betInplay)
        {
            // Shows the server's numbers, then empties the board without touching the local
            // balance or inPlay.
            UpdateBalance(bal);
            UpdatePlayForChips(betInplay);
            Clear();
        }

        public void UpdateAdjustPointResponse(int points)
        {
            // Points taken by the server come out of the shared balance too.
            balance -= points;
            UpdateBalance(balance);
        }

        public void UpdateTransferPointResponse(int points)
        {
            balance += points;
            UpdateBalance(balance);
        }

        public void StopGame()
        {
            // Stops the countdown and any WaitForGameOver; a pending CloseWinDialog Invoke is not
            // a coroutine and still fires.
            StopAllCoroutines();
        }

        public void ClearGame()
        {
            // Empties the board with no refund; any balance change is left to the caller.
            Clear();
        }

        /// <summary>
        /// From here to the end, each method is a GameCentre call that takes no action in this
        /// game.
        /// </summary>
        public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
        {
        }

        public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
        {
        }

        public void UpdateStopResponse()
        {
        }

        public void UpdateBonusResponse(bool powerMode, int powerValue)
        {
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
    }
}
