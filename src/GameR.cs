using System;
using System.Collections;
using System.Collections.Generic;
using GameUtils;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of the roulette table (RT1). Each number 0..37 (37 is 00) is a BetButton named after
/// it, with its stake in seatBetDict; each ButtonConnecter (splits, rows, columns, halves,
/// even/odd, colours) has its stake in groupBetDict under its name. balance is the shared
/// GameController balance; stakes leave it as chips are placed, and the table goes to the server
/// when betting stops.
/// </summary>
public class GameR : MonoBehaviour, GameCentre
{
    public GameObject[] selectedChip;
    public Transform chipHightLight;
    public GameObject betChipPrefab;
    public GameObject wheelBetChipPrefab;
    public Image winNumberI;
    public Text Result;
    public Text splitIndicatorTxt;
    public Text[] gamePlayHis;

    public Button clearBtn;
    public Button rebetBtn;
    public Button doubleUpBtn;
    public Button removeBtn;

    public Text balanceTxt;
    public Text txtInPlay;
    public Text txtTimer;
    public Text txtMsg;
    public Text winTxt;

    public CanvasGroup wheelPanel;
    public WheelR1 wheel;
    public WindialogR winDialog;
    public GameObject infoPanel;

    private GameState gameState;
    private List<SpinHistory> spinHistory = new List<SpinHistory>();
    private int singleBetLimit;
    private int doubleBetLimit;
    private Image winSeat;
    private Coroutine counterCoroutine;
    private Coroutine waitForGame;

    int balance
    {
        get { return Galnevio.GameController.Instance.balance; }
        set { Galnevio.GameController.Instance.balance = value; }
    }

    public bool RemoveMode { get; set; }
    public GameObject infoPanelR
    {
        get { return this.infoPanel; }
    }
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
    /// Creates the bet dictionaries, wires the play buttons and selects the first chip. The state
    /// stays INITIATED until "init".
    /// </summary>
    public void Init(string gID)
    {
        seatBetDict = new Dictionary<string, int>();
        groupBetDict = new Dictionary<string, int>();
        previousBet = new Dictionary<string, int>();
        previousGroupBet = new Dictionary<string, int>();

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

        EnablePlayButton(ButtonType.CLEAR, false);
        EnablePlayButton(ButtonType.REPEAT, false);
        EnablePlayButton(ButtonType.DOUBLE, false);
        EnablePlayButton(ButtonType.REMOVE, false);
        SwitchDoubleBtn(true);
        DisableWinDialog();
        curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        SetChipHighLightPos(selectedChip[0].transform);
    }

    public void MuteButtonPressed(bool mute)
    {
    }

    public void SplitIndicatorTxtUpdate(string split2)
    {
        splitIndicatorTxt.text = split2;
    }

    public void SetChipHighLightPos(Transform chip)
    {
        chipHightLight.position = chip.position;
    }

    private void RemoveBtnPressed()
    {
        AudioManager.Instance.PlayMusic(Music.UNDO);
        RemoveMode = true;
        EnablePlayButton(ButtonType.REMOVE, false);
        chipHightLight.gameObject.SetActive(false);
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

    /// <summary>
    /// Double and Repeat share one slot: true shows Double, false Repeat.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        doubleUpBtn.gameObject.SetActive(switchs);
        rebetBtn.gameObject.SetActive(!switchs);
    }

    /// <summary>
    /// Slides the wheel panel in (local y 0, shown) or out (local y 3000, then hidden). Opening
    /// clears the last result.
    /// </summary>
    public void OpenPanel(bool open)
    {
        LeanTween.cancel(wheelPanel.gameObject);
        if (open)
        {
            Result.text = "";
            wheelPanel.alpha = 1;
            LeanTween.moveLocalY(wheelPanel.gameObject, 0, 1f);
        }
        else
        {
            LeanTween.moveLocalY(wheelPanel.gameObject, 3000, 1f).setOnComplete(() => wheelPanel.alpha = 0);
        }
    }

    /// <summary>
    /// WheelR1 calls this when the ball lands on a win; the dialog closes 3 seconds later.
    /// </summary>
    public void ShowWindialog(string winChips)
    {
        winDialog.SetWinAmount(winChips);
        winDialog.gameObject.SetActive(true);
        Invoke("DisableWinDialog", 3f);
    }

    public void DisableWinDialog()
    {
        winDialog.gameObject.SetActive(false);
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
        // A number takes the single bet limit, a group spot (several numbers) the double one.
        this.singleBetLimit = singleBetLimit;
        this.doubleBetLimit = doubleBetLimit;
        this.gameTime = gameTime;
        this.spinHistory = spinHistory;
        ShowSpinHistory();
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
    /// Keeps the outcome; the ball is thrown once the countdown reaches 0.
    /// </summary>
    public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
    {
        balance = bal;
        this.spinHistory = spinHistory;
        if (waitForGame != null)
        {
            StopCoroutine(waitForGame);
        }
        waitForGame = StartCoroutine(WaitForGameOver(luckyNumber, winAmount));
    }

    /// <summary>
    /// When the ball has landed (WheelR1 disables it, after showing the win dialog) the number
    /// glows on the table, with the win, the new balance and the result strip.
    /// </summary>
    private IEnumerator WaitForGameOver(string lucky, int winAmount)
    {
        while (gameTime > 0)
        {
            yield return null;
        }
        wheel.SpinWheelSeq1(lucky, winAmount);
        while (wheel.ball.enabled)
        {
            yield return null;
        }
        Result.text = lucky;
        winSeat = GameObject.Find(lucky).transform.parent.GetComponent<Image>();
        winSeat.enabled = true;
        UpdateWonChips(winAmount);
        if (winAmount > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
        }
        UpdateBalance(balance);
        ShowSpinHistory();
    }

    private void ShowSpinHistory()
    {
        for (int i = 0; i < gamePlayHis.Length && i < spinHistory.Count; i++)
        {
            gamePlayHis[i].text = spinHistory[i].luckyNo;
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
            UpdateChipsOnSeat(seat, seatBetDict[seat], false);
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
        wheel.StopWheelSpin();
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
    /// is cleared and the wheel put away. Its stake was the server's, so nothing returns to the
    /// balance.
    /// </summary>
    private void EnableBettingState()
    {
        if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
        {
            previousBet = new Dictionary<string, int>(seatBetDict);
            previousGroupBet = new Dictionary<string, int>(groupBetDict);
        }
        if (winSeat)
        {
            winSeat.enabled = false;
        }
        inPlay = 0;
        Clear();
        DisableWinDialog();
        OpenPanel(false);
        UpdatePlayForChips(inPlay);
        UpdateBalance(balance);
        UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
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
    /// tween ends before the ball is thrown.
    /// </summary>
    private IEnumerator Countdown()
    {
        while (gameTime > 0)
        {
            yield return new WaitForSeconds(1);
            gameTime--;
            UpdateTimer(gameTime);
            if (gameTime == 15)
            {
                UpdateStatusMsg(Constants.LAST_CHANCE);
            }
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
    /// Adds bet to the stake of the number (or group spot), taken from the balance. The balance
    /// check covers the new chips only, the limit check the spot's total with them.
    /// </summary>
    private void AddBet(string seat, int bet, bool group)
    {
        Dictionary<string, int> bets = group ? groupBetDict : seatBetDict;
        int placed;
        bets.TryGetValue(seat, out placed);
        if (bet > balance)
        {
            throw new NotEnoughCoinsException();
        }
        if (placed + bet > (group ? doubleBetLimit : singleBetLimit))
        {
            throw new MaxLimitReachedException();
        }
        bets[seat] = placed + bet;
        balance -= bet;
        inPlay += bet;
        UpdateBalance(balance);
        UpdatePlayForChips(inPlay);
        UpdateChipsOnSeat(seat, placed + bet, group);
    }

    /// <summary>
    /// Adds each stake of bets to its spot, until one is refused.
    /// </summary>
    private void AddBets(Dictionary<string, int> bets, bool group)
    {
        foreach (KeyValuePair<string, int> entry in bets)
        {
            AddBet(entry.Key, entry.Value, group);
        }
    }

    public void SendBetRequest(string seat, Action<Exception> onError)
    {
        if (canBet())
        {
            try
            {
                AddBet(seat, curChip, false);
            }
            catch (Exception e)
            {
                onError(e);
            }
        }
    }

    public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
    {
        if (canBet())
        {
            try
            {
                AddBet(seat, curChip, true);
            }
            catch (Exception e)
            {
                onError(e);
            }
        }
    }

    public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
    {
    }

    public void SendUndoGroupBetRequest(ISFSArray betArray)
    {
    }

    /// <summary>
    /// Returns lastBet to the balance and takes it off the number (or group spot).
    /// </summary>
    public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
    {
        if (canBet())
        {
            Dictionary<string, int> bets = group ? groupBetDict : seatBetDict;
            balance += lastBet;
            inPlay -= lastBet;
            bets[seat] -= lastBet;
            UpdateBalance(balance);
            UpdatePlayForChips(inPlay);
            if (group)
            {
                GameObject.Find(seat).GetComponent<ButtonConnecter>().OnUndo(bets[seat]);
            }
            else
            {
                GameObject.Find(seat).GetComponent<BetButton>().OnUndo(bets[seat]);
            }
        }
    }

    /// <summary>
    /// Doubles every stake on the table, spot by spot until one is refused.
    /// </summary>
    private void SendDoubleRequest()
    {
        if (canBet())
        {
            try
            {
                AddBets(new Dictionary<string, int>(seatBetDict), false);
                AddBets(new Dictionary<string, int>(groupBetDict), true);
            }
            catch (Exception e)
            {
                OnError(e);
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
                AddBets(previousBet, false);
                AddBets(previousGroupBet, true);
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
    /// Sends the whole table: {seat, bet} per number, {group_id, seats [{seat}], bet} per group
    /// spot with the numbers it covers.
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
        foreach (KeyValuePair<string, int> entry in groupBetDict)
        {
            ButtonConnecter group = GameObject.Find(entry.Key).GetComponent<ButtonConnecter>();
            ISFSObject bet = new SFSObject();
            ISFSArray seats = new SFSArray();
            foreach (string s in group.ConnectButtons)
            {
                ISFSObject seat = new SFSObject();
                seat.PutText("seat", s);
                seats.AddSFSObject(seat);
            }
            bet.PutText("group_id", group._groupBetTypes.ToString());
            bet.PutSFSArray("seats", seats);
            bet.PutInt("bet", entry.Value);
            bets.AddSFSObject(bet);
        }
        ISFSObject message = new SFSObject();
        message.PutSFSArray("bets", bets);
        message.PutUtfString("cmd", "bet");
        Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", message);
    }

    /// <summary>
    /// Empties the table; the spots' clear turns the play buttons off once nothing is in play.
    /// </summary>
    private void Clear()
    {
        seatBetDict.Clear();
        groupBetDict.Clear();
        foreach (BetButton b in GetComponentsInChildren<BetButton>())
        {
            b.clear();
        }
        foreach (ButtonConnecter g in GetComponentsInChildren<ButtonConnecter>())
        {
            g.clear();
        }
    }

    private void UpdateChipsOnSeat(string seat, int chip, bool group)
    {
        if (group)
        {
            GameObject.Find(seat).GetComponent<ButtonConnecter>().valueUpdates(chip);
        }
        else
        {
            GameObject.Find(seat).GetComponent<BetButton>().valueUpdates(chip);
        }
    }
}
