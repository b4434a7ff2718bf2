using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameUtils;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller of Triple Chance: single seats "0".."9", double seats "00".."99" and triple
/// seats "000".."999" on ten tabs, each length with its own bet limit. Bets stay on this board,
/// moving balance and inPlay locally, until betting stops and the whole board is sent.
/// </summary>
public class Game : MonoBehaviour, GameCentre
{
    private GameState gameState;
    private Coroutine counterCoroutine;
    private IEnumerator waitForGame;
    private List<SpinHistory> spinHistory = new List<SpinHistory>();
    private int totalBetWinChips;
    private TotalWinAmount totalWinAmount = new TotalWinAmount();

    private int singleBetLimit;
    private int doubleBetLimit;
    private int tripleBetLimit;

    /// <summary>
    /// Counts of random seats for each random button, not chip values.
    /// </summary>
    public int[] secRandBetChips = new int[] { 5, 10, 15, 20, 25, 50, 75 };
    public string gameIDMark;

    public Sprite redImg;
    public Sprite greenImg;
    public Sprite redSelectedImg;
    public Sprite greenSelectedImg;
    public Sprite randSpritesDisabled;
    public Sprite randSpritesEnabled;

    public Button clearBtn;
    public Button rebetBtn;
    public Button doubleUpBtn;
    public Button removeBtn;
    public Button[] secLeftRandom;
    public Button[] secRightRandom;

    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    public GameObject rightPanel;
    public GameObject centreImage;
    public GameObject infoPanel;
    public Wheel wheel;
    public Highlight highlight;
    public WinDialog winDialog;
    public Text[] gamePlayHis;

    public Text txtRoomID;
    public Text txtTimer;
    public Text txtInPlay;
    public Text txtMsg;
    public Text gameBalTxt;
    public Text Result;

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
    /// The shared GameController balance: every charge or refund here is the balance other screens see.
    /// </summary>
    int balance
    {
        get { return Galnevio.GameController.Instance.balance; }
        set { Galnevio.GameController.Instance.balance = value; }
    }

    tripleNumberPanelSwitch triple { get { return rightPanel.GetComponent<tripleNumberPanelSwitch>(); } }

    public void Init(string gID)
    {
        seatBetDict = new Dictionary<string, int>();
        groupBetDict = new Dictionary<string, int>();
        previousBet = new Dictionary<string, int>();
        previousGroupBet = new Dictionary<string, int>();

        clearBtn.onClick.AddListener(SendClearRequest);
        rebetBtn.onClick.AddListener(SendRebetRequest);
        doubleUpBtn.onClick.AddListener(SendDoubleRequest);
        removeBtn.onClick.AddListener(RemoveBtnPressed);
        InitRandomBetUI(secLeftRandom, 2);
        InitRandomBetUI(secRightRandom, 3);

        clearBtn.interactable = rebetBtn.interactable = doubleUpBtn.interactable = removeBtn.interactable = false;
        SwitchDoubleBtn(true);
        highlight.Reset();
        CloseWinDialog();
        InitWheel();

        // The first chip is selected, as a click on it would select it.
        HoverButton chip = selectedChip[0].GetComponent<HoverButton>();
        curChip = chip.chips;
        chip.selected = true;
        chipHighLight.transform.position = chip.transform.position;
    }

    private void InitRandomBetUI(Button[] randButtons, int section)
    {
        for (int c = 0; c < randButtons.Length; c++)
        {
            // Copied into locals so each listener keeps its own values.
            int randomChip = secRandBetChips[c];
            Button randButton = randButtons[c];
            randButton.onClick.AddListener(() => RandBet(section, randomChip, randButton));
        }
    }

    bool canBet()
    {
        return gameState == GameState.COUNTDOWN;
    }

    /// <summary>
    /// Seat UISetup by name. Triple seats are found under their tab's "InnerFrame", which also
    /// reaches a hidden tab.
    /// </summary>
    private UISetup Seat(string seat)
    {
        if (seat.Length == 3)
        {
            return triple.GetTabById(seat[0] - '0').transform.Find("InnerFrame/" + seat).GetComponent<UISetup>();
        }
        return GameObject.Find("Container/" + seat).GetComponent<UISetup>();
    }

    private void UpdateChipsOnSeat(string seat, int chip)
    {
        Seat(seat).valueUpdates(chip);
    }

    private int Limit(string seat)
    {
        return seat.Length == 1 ? singleBetLimit : seat.Length == 2 ? doubleBetLimit : tripleBetLimit;
    }

    /// <summary>
    /// The balance check covers only the new chip, the limit check the seat's total with it.
    /// </summary>
    private void ValidateSingleBet(int bet, string seat)
    {
        if (bet > balance)
        {
            throw new NotEnoughCoinsException();
        }
        seatBetDict.TryGetValue(seat, out int total);
        if (total + bet > Limit(seat))
        {
            throw new MaxLimitReachedException();
        }
    }

    /// <summary>
    /// Moves chips from the balance into play; a negative amount refunds them.
    /// </summary>
    private void Charge(int chips)
    {
        balance -= chips;
        inPlay += chips;
        UpdateBalance(balance);
        UpdatePlayForChips(inPlay);
    }

    private void AddBet(string seat, int chip)
    {
        seatBetDict.TryGetValue(seat, out int total);
        seatBetDict[seat] = total + chip;
        Charge(chip);
        UpdateChipsOnSeat(seat, total + chip);
    }

    /// <summary>
    /// Takes chip back from the seat; the seat drops its last increment.
    /// </summary>
    private void TakeBack(string seat, int chip)
    {
        seatBetDict[seat] -= chip;
        Charge(-chip);
        Seat(seat).OnUndo(seatBetDict[seat]);
    }

    private void OnError(Exception e)
    {
        string msg = e is MaxLimitReachedException ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS;
        UpdateStatusMsg(msg);
        UIManager.Instance.ShowAlertDialog(msg);
    }

    public void SendBetRequest(string seat, Action<Exception> onError)
    {
        if (!canBet())
        {
            return;
        }
        try
        {
            ValidateSingleBet(curChip, seat);
            AddBet(seat, curChip);
        }
        catch (Exception e)
        {
            onError(e);
        }
    }

    /// <summary>
    /// Seat i of a row (name is the tens digit) or a column (name is the units digit); section 3
    /// adds the tab's hundreds. Row "3" of section 3 on tab 1 gives "130".."139".
    /// </summary>
    private static string GroupSeat(int section, bool row, int tab, string name, int i)
    {
        int n = row ? Convert.ToInt32(name) * 10 + i : i * 10 + Convert.ToInt32(name);
        return section == 2 ? n.ToString("D2") : (tab * 100 + n).ToString("D3");
    }

    /// <summary>
    /// One chip on each seat of a row or column. All ten seats are validated before any chip is
    /// placed, so a failure leaves the board as it was.
    /// </summary>
    public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
    {
        if (!canBet())
        {
            return;
        }
        try
        {
            if (curChip * 10 > balance)
            {
                throw new NotEnoughCoinsException();
            }
            for (int i = 0; i < 10; i++)
            {
                ValidateSingleBet(curChip, GroupSeat(section, row, tab, name, i));
            }
            for (int i = 0; i < 10; i++)
            {
                AddBet(GroupSeat(section, row, tab, name, i), curChip);
            }
        }
        catch (Exception e)
        {
            onError(e);
        }
    }

    public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
    {
    }

    public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
    {
        if (canBet())
        {
            TakeBack(seat, lastBet);
        }
    }

    public void SendUndoGroupBetRequest(ISFSArray betArray)
    {
        if (!canBet())
        {
            return;
        }
        foreach (ISFSObject item in betArray)
        {
            TakeBack(item.GetText("seat"), item.GetInt("bet"));
        }
    }

    public void SendClearRequest()
    {
        if (canBet())
        {
            Charge(-inPlay);
            Clear();
        }
    }

    /// <summary>
    /// Empties the board. Each seat's clear() resets the play buttons and remove mode once the
    /// board is empty.
    /// </summary>
    private void Clear()
    {
        seatBetDict.Clear();
        foreach (UISetup seat in GameManager.clearbtn)
        {
            seat.clear();
        }
        OnClearLeftRandom();
        OnClearRightRandom();
    }

    /// <summary>
    /// Lays out the previous round's board in place of this one, when the balance covers it.
    /// </summary>
    public void SendRebetRequest()
    {
        if (!canBet())
        {
            return;
        }
        if (previousBet.Values.Sum() > balance + inPlay)
        {
            OnError(new NotEnoughCoinsException());
            return;
        }
        SendClearRequest();
        foreach (KeyValuePair<string, int> entry in previousBet)
        {
            AddBet(entry.Key, entry.Value);
        }
    }

    /// <summary>
    /// Doubles seats in board order while the running total of their bets fits the balance. A seat
    /// whose doubled bet would pass its limit keeps its bet. Balance 50 with seats of 20 and 40
    /// doubles only the first.
    /// </summary>
    public void SendDoubleRequest()
    {
        if (!canBet())
        {
            return;
        }
        int total = 0;
        int bal = balance;
        Exception error = null;
        foreach (KeyValuePair<string, int> entry in seatBetDict.ToList())
        {
            total += entry.Value;
            if (total > bal)
            {
                error = new NotEnoughCoinsException();
            }
            else if (entry.Value * 2 > Limit(entry.Key))
            {
                error = new MaxLimitReachedException();
            }
            else
            {
                AddBet(entry.Key, entry.Value);
            }
        }
        if (error != null)
        {
            OnError(error);
        }
    }

    /// <summary>
    /// Replaces the bets on the double board (section 2) or on the visible triple tab (section 3)
    /// with randomChip seats drawn at random, each holding the selected chip: as many as the
    /// balance and the refunded bets cover.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        if (!canBet())
        {
            return;
        }
        List<string> slots = new List<string>();
        for (int i = 0; i < 100; i++)
        {
            slots.Add(section == 2 ? i.ToString("D2") : (tripleBetTabIndex * 100 + i).ToString("D3"));
        }
        List<string> placed = slots.Where(seatBetDict.ContainsKey).ToList();
        int count = Math.Min(randomChip, (balance + placed.Sum(s => seatBetDict[s])) / curChip);
        if (curChip > Limit(slots[0]) || count <= 0)
        {
            OnError(count <= 0 ? new NotEnoughCoinsException() : new MaxLimitReachedException());
            return;
        }
        foreach (string seat in placed)
        {
            Charge(-seatBetDict[seat]);
            UpdateChipsOnSeat(seat, 0);
        }
        for (int i = 0; i < count; i++)
        {
            string seat = slots[UnityEngine.Random.Range(0, slots.Count)];
            slots.Remove(seat);
            AddBet(seat, curChip);
        }

        // Only the last random button pressed on each side stays lit.
        if (section == 2)
        {
            OnClearLeftRandom();
        }
        else
        {
            OnClearRightRandom();
        }
        button.image.sprite = randSpritesEnabled;
        if (count < randomChip)
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
    }

    public void OnClearLeftRandom()
    {
        foreach (Button button in secLeftRandom)
        {
            button.image.sprite = randSpritesDisabled;
        }
    }

    public void OnClearRightRandom()
    {
        foreach (Button button in secRightRandom)
        {
            button.image.sprite = randSpritesDisabled;
        }
    }

    private void RemoveBtnPressed()
    {
        RemoveMode = true;
        EnablePlayButton(ButtonType.REMOVE, false);
        chipHighLight.SetActive(false);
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
    /// true shows Double, false shows Repeat in its place.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        doubleUpBtn.gameObject.SetActive(switchs);
        rebetBtn.gameObject.SetActive(!switchs);
    }

    /// <summary>
    /// Clears the tabs' bet marks once the board is empty. It must not call UISetup.clear(), which
    /// calls it.
    /// </summary>
    public virtual void ResetInplayBets()
    {
        triple.Reset();
    }

    public void UpdateButtonControlInplay(int seat, int curbet, bool enable)
    {
    }

    public void CloseActiveTrays()
    {
    }

    public void MuteButtonPressed(bool mute)
    {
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

    public void UpdateWonChips(int chips)
    {
    }

    public void UpdateTimer(int sec)
    {
        txtTimer.text = sec.ToString("D2");
        Timer.Instance.updateImageTimer(sec);
    }

    /// <summary>
    /// Puts gameIDMark in the middle of the id: "12345" shows as "12TC345", "7" as "7TC".
    /// </summary>
    private void UpdateRoomID(string roomid)
    {
        int len = roomid.Length >= 2 ? roomid.Length / 2 : roomid.Length;
        txtRoomID.text = roomid.Substring(0, len) + gameIDMark + roomid.Substring(len);
    }

    private void ShowSpinHistory()
    {
        for (int i = 0; i < gamePlayHis.Length && i < spinHistory.Count; i++)
        {
            gamePlayHis[i].text = spinHistory[i].luckyNo;
        }
    }

    /// <summary>
    /// Opens betting: the finished round's board becomes the repeat set and the board is cleared.
    /// </summary>
    private void OpenRound(string id, int sec)
    {
        if (seatBetDict.Count > 0)
        {
            previousBet = new Dictionary<string, int>(seatBetDict);
        }
        gameState = GameState.COUNTDOWN;
        UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
        inPlay = 0;
        UpdatePlayForChips(inPlay);
        Clear();
        EnablePlayButton(ButtonType.REPEAT, previousBet.Count > 0);
        highlight.Reset();
        CloseWinDialog();
        UpdateRoomID(id);
        gameTime = sec;
        UpdateTimer(sec);
        if (counterCoroutine != null)
        {
            StopCoroutine(counterCoroutine);
        }
        counterCoroutine = StartCoroutine(StartCountdown());
    }

    private IEnumerator StartCountdown()
    {
        while (gameTime > 0)
        {
            yield return new WaitForSeconds(1);
            gameTime = Mathf.Max(gameTime - 1, 0);
            UpdateTimer(gameTime);
            if (gameTime == 15)
            {
                UpdateStatusMsg(Constants.LAST_CHANCE);
            }
        }
    }

    /// <summary>
    /// Closes betting; the board is sent by UpdateStopBettingResponse.
    /// </summary>
    private void DisableUI()
    {
        gameState = GameState.STOP_BETTING;
        UpdateStatusMsg(Constants.NO_MORE_PLAY);
        clearBtn.interactable = rebetBtn.interactable = doubleUpBtn.interactable = removeBtn.interactable = false;
        RemoveMode = false;
    }

    private void SendAllBetRequest()
    {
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
        Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", message);
    }

    /// <summary>
    /// Waits for the countdown to end, runs the wheel for 5 s, then shows the digits, the result
    /// strip, the new balance and the wins.
    /// </summary>
    private IEnumerator ShowResult(string lucky)
    {
        while (gameTime > 0)
        {
            yield return null;
        }
        Result.text = "";
        StartWheel();
        yield return new WaitForSeconds(5f);

        Result.text = lucky;
        ShowLucky(lucky);
        ShowSpinHistory();
        UpdateBalance(balance);
        HighlightWonNumber(lucky);
    }

    // The wheel's part of the round, which GameDCPrint plays on its WheelDC.
    protected virtual void InitWheel()
    {
        wheel.coinPS = Instantiate(wheel.coinPSPrefab, wheel.transform).GetComponent<ParticleSystem>();
    }

    protected virtual void StartWheel()
    {
        wheel.StartCenterWheelRotation("XAnim");
        wheel.centerWheel.GetComponent<Animator>().CrossFade("XAnim", 0);
        highlight.gameObject.SetActive(true);
    }

    protected virtual void ShowLucky(string lucky)
    {
        for (int i = 0; i < 3; i++)
        {
            highlight.HighlightG.transform.GetChild(i).GetComponent<Text>().text = lucky.Substring(i, 1);
        }
        highlight.HighlightG.SetActive(true);
        highlight.frame.SetActive(true);
        highlight.PlayHighlightAnim();
        wheel.ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
    }

    protected virtual void ThrowCoins()
    {
        wheel.ThrowCoins();
    }

    /// <summary>
    /// Each kind's win shows on its winning seat: the last digit, the last two digits and, for
    /// three digits, the whole number.
    /// </summary>
    private void HighlightWonNumber(string lucky)
    {
        if (totalBetWinChips <= 0)
        {
            return;
        }
        int[] wins = { totalWinAmount.singleWin, totalWinAmount.doubleWin, totalWinAmount.tripleWin };
        for (int n = 1; n <= lucky.Length; n++)
        {
            if (wins[n - 1] > 0)
            {
                Seat(lucky.Substring(lucky.Length - n)).transform.GetChild(1).GetComponent<Text>().text = wins[n - 1].ToString();
            }
        }
        UpdateStatusMsg(Constants.YOU_WIN);
        ShowWinDialog();
        if (totalBetWinChips >= 900)
        {
            ThrowCoins();
        }
    }

    public void ShowWinDialog()
    {
        winDialog.SetWinData(totalBetWinChips.ToString(), totalWinAmount.singleWin.ToString(), totalWinAmount.doubleWin.ToString(), totalWinAmount.tripleWin.ToString());
        winDialog.EnableDialog(true);
        Invoke("CloseWinDialog", 3f);
    }

    public void CloseWinDialog()
    {
        winDialog.EnableDialog(false);
    }

    public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit,
        bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
    {
        this.singleBetLimit = singleBetLimit;
        this.doubleBetLimit = doubleBetLimit;
        this.tripleBetLimit = tripleBetLimit;
        this.spinHistory = spinHistory;
        ShowSpinHistory();
        this.balance = balance;
        UpdateBalance(balance);

        // GameController passes spin_no as roomID and an empty spinID.
        OpenRound(roomID, gameTime);
        if (gameTime <= 5)
        {
            DisableUI();
        }
        inPlay = inplay;
        UpdatePlayForChips(inplay);
    }

    public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit,
        bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
    {
        UpdateInitResponse(balance, inplay, roomID, gameTime, rules, singleBetLimit, doubleBetLimit, tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, nextSpin, autoClaim);
    }

    public void UpdateResetResponse(ResetData rData)
    {
        UIManager.Instance.FirstGame = false;
        OpenRound(rData.gameID, rData.gameTime);
    }

    public void UpdateStopBettingResponse()
    {
        DisableUI();
        SendAllBetRequest();
    }

    /// <summary>
    /// The result is shown once the local countdown ends; a later result replaces a pending one.
    /// </summary>
    public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin,
        List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
    {
        powerSpinMode = powerSpinM;
        powerSpinValue = powerSpinV;
        balance = bal;
        this.spinHistory = spinHistory;
        totalBetWinChips = winAmount;
        totalWinAmount = totalWin;
        if (waitForGame != null)
        {
            StopCoroutine(waitForGame);
        }
        waitForGame = ShowResult(luckyNumber);
        StartCoroutine(waitForGame);
    }

    public void UpdateBetResponse(int bal, int betInplay)
    {
        if (betInplay > 0)
        {
            UpdateStatusMsg(Constants.BET_ACCEPTED);
        }
    }

    public void UpdateBetNotSavedResponse(int bal)
    {
        UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
        UpdateBalance(balance = bal);
    }

    public void UpdateBetErrorResponse()
    {
        UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
    }

    public void UpdateCurrentTimeResponse(int sec)
    {
        gameTime = sec;
        UpdateTimer(sec);
    }

    public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
    {
        UpdateBalance(balance);
        UpdatePlayForChips(betInplay);
    }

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
        UpdatePlayForChips(betInplay);
        UpdateBalance(bal);
        Clear();
    }

    public void UpdateAdjustPointResponse(int points)
    {
        UpdateTransferPointResponse(-points);
    }

    public void UpdateTransferPointResponse(int points)
    {
        balance += points;
        UpdateBalance(balance);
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
