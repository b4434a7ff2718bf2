using System;
using System.Collections;
using System.Collections.Generic;
using GameUtils;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of the Joker tables (JJ1, JJ2). Each card is a ButtonJJ named "rank suit" (two
/// digits, as the lucky number), and a GroupButtonJJ puts one chip on each card of its suit row
/// or rank column, so seatBetDict holds every chip on the table and groupBetDict stays empty.
/// balance is the shared GameController balance; stakes leave it as chips are placed.
/// </summary>
public class GameJoker : MonoBehaviour, GameCentre
{
    public GameObject[] selectedChip;
    public Transform chipHighlight;
    public Transform Result;
    public Sprite normalSprite;
    public Sprite betSprite;
    public GameObject infoPanel;
    /// <summary>Card faces by rank × 4 + suit.</summary>
    public Sprite[] cardSprites;
    public Image[] gamePlayHis;

    public Button clearBtn;
    public Button rebetBtn;
    public Button doubleUpBtn;
    public Button removeBtn;
    public Button[] secLeftRandom;
    public Sprite randSpritesEnabled;
    public Sprite randSpritesDisabled;

    public Text balanceTxt;
    public Text txtInPlay;
    public Text txtTimer;
    public Text txtMsg;
    public Text winTxt;

    public CanvasGroup wheelPanel;
    public WheelJJ wheel;
    public HighLightJJ highlight;
    public WinDialog winDialog;

    /// <summary>
    /// Counts of random cards for each random button, not chip values.
    /// </summary>
    private int[] randBetChips = new int[] { 2, 4, 6 };

    private GameState gameState;
    private List<SpinHistory> spinHistory = new List<SpinHistory>();
    private int betLimit;
    private Coroutine counterCoroutine;
    private Coroutine waitForGame;

    int balance
    {
        get { return Galnevio.GameController.Instance.balance; }
        set { Galnevio.GameController.Instance.balance = value; }
    }

    public bool RemoveMode { get; set; }
    public GameObject infoPanelR { get { return infoPanel; } }
    public int gameTime { get; set; }
    public bool powerSpinMode { get; set; }
    public int powerSpinValue { get; set; }
    public int curChip { get; set; }
    public Dictionary<string, int> seatBetDict { get; set; }
    public Dictionary<string, int> groupBetDict { get; set; }
    public Dictionary<string, int> previousBet { get; set; }
    public Dictionary<string, int> previousGroupBet { get; set; }
    public int tripleBetTabIndex { get; set; }
    public int inPlay { get; set; }

    /// <summary>
    /// Creates the bet dictionaries, gives each spot its chip view (child 3), wires the play and
    /// random buttons and selects the first chip. The state stays INITIATED until "init".
    /// </summary>
    public void Init(string gID)
    {
        seatBetDict = new Dictionary<string, int>();
        groupBetDict = new Dictionary<string, int>();
        previousBet = new Dictionary<string, int>();
        previousGroupBet = new Dictionary<string, int>();
        infoPanel.SetActive(false);
        foreach (ButtonJJ b in GetComponentsInChildren<ButtonJJ>(true)) b.valueChipG = b.transform.GetChild(3).gameObject;
        foreach (GroupButtonJJ g in GetComponentsInChildren<GroupButtonJJ>(true)) g.valueChipG = g.transform.GetChild(3).gameObject;

        clearBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(Music.UNDO);
            SendClearRequest();
        });
        rebetBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(Music.BUTTON);
            SendRebetRequest();
        });
        doubleUpBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(Music.BUTTON);
            SendDoubleRequest();
        });
        removeBtn.onClick.AddListener(RemoveBtnPressed);
        for (int i = 0; i < secLeftRandom.Length; i++)
        {
            // Copied into locals so each listener keeps its own values.
            int count = randBetChips[i];
            Button button = secLeftRandom[i];
            button.onClick.AddListener(() => RandBet(count, button));
        }

        EnablePlayButton(ButtonType.CLEAR, false);
        EnablePlayButton(ButtonType.REPEAT, false);
        EnablePlayButton(ButtonType.DOUBLE, false);
        EnablePlayButton(ButtonType.REMOVE, false);
        CloseWinDialog();
        curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        selectedChip[0].GetComponent<HoverButton>().selected = true;
    }

    public void MuteBtnPressed(bool mute)
    {
    }

    public void RemoveBtnPressed()
    {
        RemoveMode = true;
        EnablePlayButton(ButtonType.REMOVE, false);
        chipHighlight.gameObject.SetActive(false);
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

    public void OnClearLeftRandom()
    {
        foreach (Button button in secLeftRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled;
        }
    }

    /// <summary>
    /// Replaces the table with one chip on each of count cards drawn at random.
    /// </summary>
    private void RandBet(int count, Button button)
    {
        AudioManager.Instance.PlayMusic(Music.BUTTON);
        if (canBet())
        {
            SendClearRequest();
            List<string> seats = Seats();
            try
            {
                for (int i = 0; i < count; i++)
                {
                    string seat = seats[UnityEngine.Random.Range(0, seats.Count)];
                    seats.Remove(seat);
                    AddBet(seat, curChip);
                }
            }
            catch (Exception e)
            {
                OnError(e);
            }
            button.GetComponent<Image>().sprite = randSpritesEnabled;
        }
    }

    /// <summary>
    /// Slides the wheel panel in (local y 0, shown) or out (local y 3000, then hidden). Opening
    /// clears the last result and highlight.
    /// </summary>
    public void OpenPanel(bool open)
    {
        LeanTween.cancel(wheelPanel.gameObject);
        if (open)
        {
            wheel.CancelTweens();
            highlight.Reset();
            Result.gameObject.SetActive(false);
            wheelPanel.alpha = 1;
            LeanTween.moveLocalY(wheelPanel.gameObject, 0, 1f);
        }
        else
        {
            LeanTween.moveLocalY(wheelPanel.gameObject, 3000, 1f).setOnComplete(() => wheelPanel.alpha = 0);
        }
    }

    public void UpdateTotalBalanceGroup()
    {
        foreach (GroupButtonJJ g in GameManager.clearbtnCJJ)
        {
            g.UpdateTotalAmount();
        }
    }

    public void CloseWinDialog()
    {
        winDialog.EnableDialog(false);
    }

    public void UpdateBalance(int bal)
    {
        balanceTxt.text = bal.ToString();
    }

    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
    }

    public void UpdatePlayForChips(int chips)
    {
        txtInPlay.text = chips.ToString();
    }

    public void UpdateWonChips(int chips)
    {
        winTxt.text = chips.ToString();
    }

    public void UpdateTimer(int sec)
    {
        txtTimer.text = sec.ToString("D2");
    }

    public void UpdateAdjustPointResponse(int points)
    {
        UpdateBalance(balance -= points);
    }

    public void UpdateTransferPointResponse(int points)
    {
        UpdateBalance(balance += points);
    }

    /// <summary>
    /// With 5 seconds or less left betting is already closed, as "stop_betting" closes it then.
    /// </summary>
    public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
    {
        // Every spot is one card, so the single bet limit applies to each.
        betLimit = singleBetLimit;
        this.gameTime = gameTime;
        this.powerSpinMode = powerSpinMode;
        this.powerSpinValue = powerSpinValue;
        this.spinHistory = spinHistory;
        ShowSpinHistory();
        OpenPanel(gameTime < 3);
        if (gameTime <= 5)
        {
            DisableUI();
        }
        else
        {
            gameState = GameState.COUNTDOWN;
            EnableBettingState();
        }
        inPlay = inplay;
        UpdatePlayForChips(inplay);
        UpdateBalance(balance);
        UpdateTimer(gameTime);
        StartCountdown();
    }

    public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
    {
        UpdateInitResponse(balance, inplay, roomID, gameTime, rules, singleBetLimit, doubleBetLimit, tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, nextSpin, autoClaim);
    }

    public void UpdateCurrentTimeResponse(int sec)
    {
        gameTime = sec;
        UpdateTimer(sec);
    }

    public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
    {
    }

    /// <summary>
    /// Keeps the outcome; the wheel starts once the countdown reaches 0.
    /// </summary>
    public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
    {
        powerSpinMode = powerSpinM;
        powerSpinValue = powerSpinV;
        balance = bal;
        this.spinHistory = spinHistory;
        if (waitForGame != null)
        {
            StopCoroutine(waitForGame);
        }
        waitForGame = StartCoroutine(WaitForGameOver(luckyNumber, winAmount, totalWin));
    }

    /// <summary>
    /// The wheel spins for 4 seconds; then the card is shown on the wheel and on its seat, with the
    /// win, the new balance and the result strip.
    /// </summary>
    private IEnumerator WaitForGameOver(string lucky, int winAmount, TotalWinAmount totalWin)
    {
        while (gameTime > 0)
        {
            yield return null;
        }
        wheel.StartCenterWheelRotation("spin");
        yield return new WaitForSeconds(4f);

        wheel.StopCenterWheelRotation("idle");
        Result.GetComponent<Image>().sprite = CardSprite(lucky);
        Result.gameObject.SetActive(true);
        highlight.frame.SetActive(true);
        highlight.PlayHighlightAnim();
        wheel.ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
        PlayWinAnimation(lucky);
        UpdateWonChips(winAmount);
        if (winAmount > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            winDialog.SetWinData(winAmount.ToString(), totalWin.singleWin.ToString(), totalWin.doubleWin.ToString(), totalWin.tripleWin.ToString());
            winDialog.EnableDialog(true);
            Invoke("CloseWinDialog", 3f);
        }
        UpdateBalance(balance);
        ShowSpinHistory();
    }

    private void ShowSpinHistory()
    {
        for (int i = 0; i < gamePlayHis.Length && i < spinHistory.Count; i++)
        {
            gamePlayHis[i].sprite = CardSprite(spinHistory[i].luckyNo);
        }
    }

    public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
    {
    }

    public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
    {
        UpdateBalance(bal);
        UpdatePlayForChips(betInplay);
    }

    /// <summary>
    /// Each object has one key, the seat, whose value is its new stake.
    /// </summary>
    public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
    {
        foreach (ISFSObject item in seatsChipsDoubeArr)
        {
            string seat = item.GetKeys()[0];
            seatBetDict[seat] = item.GetInt(seat);
            UpdateChipsOnSeat(seat, seatBetDict[seat]);
        }
        UpdateBalance(bal);
        UpdatePlayForChips(betInplay);
    }

    public void UpdateClearResponse(int bal, int betInplay)
    {
        UpdateBalance(bal);
        UpdatePlayForChips(betInplay);
        Clear();
    }

    public void StopGame()
    {
        StopAllCoroutines();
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
    }

    public void UpdateResetResponse(ResetData rData)
    {
        gameState = GameState.COUNTDOWN;
        EnableBettingState();
        gameTime = rData.gameTime;
        UpdateTimer(gameTime);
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

    public void UpdateBetResponse(int bal, int betInplay)
    {
        if (betInplay > 0)
        {
            UpdateStatusMsg(Constants.BET_ACCEPTED);
        }
    }

    public void UpdateBetErrorResponse()
    {
        UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
    }

    /// <summary>
    /// The server took nothing, so its balance replaces the one the stakes were taken from.
    /// </summary>
    public void UpdateBetNotSavedResponse(int bal)
    {
        UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
        UpdateBalance(balance = bal);
    }

    /// <summary>
    /// Betting closes before the table is sent, so no change slips in between.
    /// </summary>
    public void UpdateStopBettingResponse()
    {
        DisableUI();
        SendAllBetRequest();
    }

    /// <summary>
    /// Runs when a round opens: the finished round's table becomes the repeat set, then the table
    /// is cleared. Its stake was the server's, so nothing returns to the balance.
    /// </summary>
    private void EnableBettingState()
    {
        if (seatBetDict.Count > 0)
        {
            previousBet = new Dictionary<string, int>(seatBetDict);
        }
        inPlay = 0;
        Clear();
        CloseWinDialog();
        UpdatePlayForChips(inPlay);
        UpdateBalance(balance);
        UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
        wheel.ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
    }

    private void DisableUI()
    {
        gameState = GameState.STOP_BETTING;
        UpdateStatusMsg(Constants.NO_MORE_PLAY);
        EnablePlayButton(ButtonType.CLEAR, false);
        EnablePlayButton(ButtonType.REPEAT, false);
        EnablePlayButton(ButtonType.DOUBLE, false);
        EnablePlayButton(ButtonType.REMOVE, false);
        RemoveMode = false;
    }

    private void StartCountdown()
    {
        if (counterCoroutine != null)
        {
            StopCoroutine(counterCoroutine);
        }
        counterCoroutine = StartCoroutine(Countdown());
    }

    /// <summary>
    /// Ticks once a second down to 0; the wheel panel slides in at 2 seconds, so its one-second
    /// tween ends before the spin.
    /// </summary>
    private IEnumerator Countdown()
    {
        while (gameTime > 0)
        {
            yield return new WaitForSeconds(1);
            gameTime--;
            UpdateTimer(gameTime);
            if (gameTime == 2)
            {
                OpenPanel(true);
            }
        }
    }

    bool canBet()
    {
        return gameState == GameState.COUNTDOWN;
    }

    public void OnError(Exception e)
    {
        UpdateStatusMsg(e is MaxLimitReachedException ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS);
    }

    /// <summary>
    /// The balance check covers the new chips only, the limit check the seat's total with them.
    /// </summary>
    private void ValidateSingleBet(int bet, string seat)
    {
        int placed;
        seatBetDict.TryGetValue(seat, out placed);
        if (bet > balance)
        {
            throw new NotEnoughCoinsException();
        }
        if (placed + bet > betLimit)
        {
            throw new MaxLimitReachedException();
        }
    }

    /// <summary>
    /// Adds bet to the seat's stake, taken from the balance.
    /// </summary>
    private void AddBet(string seat, int bet)
    {
        ValidateSingleBet(bet, seat);
        int placed;
        seatBetDict.TryGetValue(seat, out placed);
        seatBetDict[seat] = placed + bet;
        balance -= bet;
        inPlay += bet;
        UpdateChipsOnSeat(seat, placed + bet);
        UpdateBalance(balance);
        UpdatePlayForChips(inPlay);
    }

    public void SendBetRequest(string seat, Action<Exception> onError)
    {
        if (canBet())
        {
            try
            {
                AddBet(seat, curChip);
            }
            catch (Exception e)
            {
                onError(e);
            }
        }
    }

    /// <summary>
    /// Puts the chip on every card of the group named name, each recording the group on its undo
    /// stack. Every card is validated first, so a refusal leaves the table as it was.
    /// </summary>
    public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
    {
        if (canBet())
        {
            try
            {
                GroupButtonJJ group = GameObject.Find(name).GetComponent<GroupButtonJJ>();
                if (curChip * group.ConnectButtons.Length > balance)
                {
                    throw new NotEnoughCoinsException();
                }
                foreach (string seat in group.ConnectButtons)
                {
                    ValidateSingleBet(curChip, seat);
                }
                for (int i = 0; i < group.ConnectButtons.Length; i++)
                {
                    PushGroupBet(group.ConnectButtons[i], name);
                    group.childBetValue[i]++;
                    AddBet(group.ConnectButtons[i], curChip);
                }
                group.chipValueHistory.Add(curChip);
                group.GroupbetCount++;
                group.isGroupbet = true;
                group.UpdateTotalAmount();
            }
            catch (Exception e)
            {
                onError(e);
            }
        }
    }

    public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
    {
    }

    /// <summary>
    /// Returns lastBet to the balance and takes it off the seat.
    /// </summary>
    public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
    {
        if (!canBet())
        {
            return;
        }
        balance += lastBet;
        inPlay -= lastBet;
        UpdateBalance(balance);
        UpdatePlayForChips(inPlay);
        if (lastBet > 0)
        {
            seatBetDict[seat] -= lastBet;
            OnUndo(seat, seatBetDict[seat]);
        }
    }

    /// <summary>
    /// Each {seat, bet} of the array leaves its seat and returns to the balance.
    /// </summary>
    public void SendUndoGroupBetRequest(ISFSArray betArray)
    {
        if (!canBet())
        {
            return;
        }
        int bets = 0;
        foreach (ISFSObject item in betArray)
        {
            string seat = item.GetText("seat");
            bets += item.GetInt("bet");
            seatBetDict[seat] -= item.GetInt("bet");
            OnUndo(seat, seatBetDict[seat]);
        }
        balance += bets;
        inPlay -= bets;
        UpdateBalance(balance);
        UpdatePlayForChips(inPlay);
    }

    /// <summary>
    /// Doubles each seat that the balance and the limit allow; the others keep their bet.
    /// </summary>
    private void SendDoubleRequest()
    {
        if (canBet())
        {
            foreach (string seat in new List<string>(seatBetDict.Keys))
            {
                try
                {
                    AddBet(seat, seatBetDict[seat]);
                }
                catch (Exception e)
                {
                    OnError(e);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the table with the previous round's.
    /// </summary>
    private void SendRebetRequest()
    {
        if (canBet())
        {
            SendClearRequest();
            try
            {
                foreach (KeyValuePair<string, int> entry in previousBet)
                {
                    AddBet(entry.Key, entry.Value);
                }
            }
            catch (Exception e)
            {
                OnError(e);
            }
            EnablePlayButton(ButtonType.REPEAT, false);
        }
    }

    /// <summary>
    /// Returns the whole stake to the balance and empties the table.
    /// </summary>
    private void SendClearRequest()
    {
        if (canBet())
        {
            balance += inPlay;
            inPlay = 0;
            UpdatePlayForChips(inPlay);
            UpdateBalance(balance);
            Clear();
        }
    }

    /// <summary>
    /// Sends the whole table, one {seat, bet} per card.
    /// </summary>
    private void SendAllBetRequest()
    {
        ISFSArray bets = new SFSArray();
        foreach (KeyValuePair<string, int> entry in seatBetDict)
        {
            ISFSObject bet = new SFSObject();
            bet.PutText("seat", entry.Key);
            bet.PutInt("bet", entry.Value);
            bets.AddSFSObject(bet);
        }
        ISFSObject message = new SFSObject();
        message.PutSFSArray("bets", bets);
        message.PutUtfString("cmd", "bet");
        Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", message);
    }

    private void Clear()
    {
        seatBetDict.Clear();
        ClearAction();
    }

    // The parts that depend on the kind of card spot.

    /// <summary>
    /// Resets every spot; the cards' clear turns the play buttons off once the table is empty.
    /// </summary>
    protected virtual void ClearAction()
    {
        foreach (ButtonJJ b in GameManager.clearbtnJJ)
        {
            b.clear();
        }
        foreach (GroupButtonJJ g in GameManager.clearbtnCJJ)
        {
            g.clearV();
            g.GroupbetCount = 0;
            g.clear();
        }
        OnClearLeftRandom();
    }

    protected virtual List<string> Seats()
    {
        List<string> seats = new List<string>();
        foreach (ButtonJJ b in GameManager.clearbtnJJ)
        {
            seats.Add(b.seat);
        }
        return seats;
    }

    /// <summary>
    /// Records the group on top of the card's undo stack.
    /// </summary>
    protected virtual void PushGroupBet(string seat, string group)
    {
        ButtonJJ card = GameObject.Find(seat).GetComponent<ButtonJJ>();
        card.parentName.Insert(card.groupBetCount++, group);
    }

    protected virtual void UpdateChipsOnSeat(string seat, int chip)
    {
        GameObject.Find(seat).GetComponent<ButtonJJ>().valueUpdates(chip);
    }

    protected virtual void OnUndo(string seat, int chip)
    {
        GameObject.Find(seat).GetComponent<ButtonJJ>().OnUndo(chip);
    }

    protected virtual void PlayWinAnimation(string lucky)
    {
        GameObject.Find(lucky).GetComponent<ButtonJJ>().PlayAnimation();
    }

    /// <summary>
    /// lucky is the card code: rank digit, then suit digit.
    /// </summary>
    protected virtual Sprite CardSprite(string lucky)
    {
        return cardSprites[int.Parse(lucky.Substring(0, 1)) * 4 + int.Parse(lucky.Substring(1, 1))];
    }
}
