/*
 * Handles a clickable group bet spot that covers several card spots named in ConnectButtons. A
 * click either sends a bet request through UIManager or, in remove mode, undoes one group step by
 * sending one undo entry per connected spot that has a bet in seatBetDict. GroupbetCount,
 * childBetValue and chipValueHistory track the stacked group bets. GetTotalWinAmt sums
 * chipValueHistory, but only while every connected spot holds a positive bet; UpdateTotalAmount
 * and valueUpdates draw that total on valueChipG and child 3, and clear and OnUndo reset the
 * display. Start creates betHistory and childBetValue and registers the instance in
 * GameManager.clearbtnCJJ, so the other members depend on it having run; OnDestroy removes the
 * instance again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



/***
 * class for handling individual buttons which are clickable
 ***/
public class GroupButtonJJ : MonoBehaviour, IPointerClickHandler {
    public bool isButtonGroup;

    /// <summary>
    /// These are GameObject names of the connected spots. They serve as keys into
    /// UIManager.seatBetDict, as GameObject.Find targets, and as the size of childBetValue.
    /// </summary>
    [Header("Buttons")]
    public string[] ConnectButtons;
    public enum GroupBetType{
        AH, AS,AD,AC,AJ,AQ,AK,AA,
    }
    [Space]
    Galnevio.GameController gameController;
    public GroupBetType _groupBetTypes;
    public int ChipValue { get; set; }
    public GameObject valueChipG { set; get; }

    //Undo
    private int lastBet;
    public string seat;
    public bool row;
    public int tab;
    public bool isGroupbet = false;
    /// <summary>
    /// One counter per connected spot, in ConnectButtons order. Undo lowers each counter by one and
    /// clearV zeroes them.
    /// </summary>
    public int[] childBetValue;
    /// <summary>
    /// Number of group bets standing on this group. Undo does nothing at zero, and GetTotalWinAmt
    /// reports 0 while it is zero.
    /// </summary>
    public int GroupbetCount;
    public int totalGroupAmount;
    private int[] childBets;
    public int temp;
    public int totalWinAmt;

    //for undo
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// Chip value of each group step, newest last. Undo pops one entry and GetTotalWinAmt adds them
    /// all up.
    /// </summary>
    public List<int> chipValueHistory = new List<int>();

    /// <summary>
    /// Sets seat to the GameObject name so it matches the name sent in requests, and creates the
    /// undo state that the other members read.
    /// </summary>
    private void Start() {
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear();
        seat = name; 
        gameController = Galnevio.GameController.Instance;
        betHistory = new LinkedList<int>();
        
        GameManager.clearbtnCJJ.Add(this);
    }

    /// <summary>
    /// In remove mode a click undoes instead of betting. Otherwise the current chip is stored as
    /// lastBet, and failures of the request come back through OnError.
    /// </summary>
    public void ClickBtn() {
        if (UIManager.Instance.RemoveMode) {
            Undo();
            return;
        }

        AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
        lastBet = UIManager.Instance.curChip;
        UIManager.Instance.SendBetArrayRequest(2, row, tab, name, OnError);
    }

    public void OnPointerClick(PointerEventData eventData) {
        ClickBtn();
    }

    /// <summary>
    /// Builds one SFSArray with an entry for each connected spot found in seatBetDict and sends it
    /// as a single undo request. Each connected ButtonJJ (or FC1's Button52C) loses one
    /// groupBetCount. The value comes from the last chipValueHistory entry, or from that spot's own
    /// betHistory once the history is empty. With no group bet on this group nothing is sent.
    /// </summary>
    private void Undo()
    {
        AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        ISFSArray betArray = new SFSArray();

        //Decrement bet count by 1
        if(GroupbetCount > 0)
        {
            GroupbetCount--;
        }
        else
        {
            // No group bet stands on this group, so its spots' own bets stay.
            return;
        }

        Debug.Log(chipValueHistory.Count + " chipvalue history");
        // Counters already at zero stay at zero, so a spot without group steps never goes
        // negative.
        for(int i=0;i<childBetValue.Length;i++)
        {
            if(childBetValue[i] > 0)
            {
                childBetValue[i]--;
            }
        }
        
        // While group history remains, every listed spot gets the same last group value. For
        // history [5, 10] and three spots in seatBetDict, three entries with bet 10 are sent and
        // the history becomes [5]. Once the history is empty, each spot's own last betHistory step
        // is sent instead.
        if (chipValueHistory.Count > 0) {
            string button = null;
            if(row)//if true... this is row bet
            {
                for (int i = 0; i < ConnectButtons.Length; i++)
                {
                    button = ConnectButtons[i];

                    // A spot missing from seatBetDict gets no entry and no count change. A
                    // ButtonJJ component is tried first; anything else is handled as a Button52C.
                    if (UIManager.Instance.seatBetDict.ContainsKey(button))
                    {
                        //Decrement bet count by 1
                        if (GameObject.Find(button).GetComponent<ButtonJJ>())
                        {
                            GameObject.Find(button).GetComponent<ButtonJJ>().groupBetCount -= 1;
                            // This runs after GroupbetCount has dropped but before
                            // chipValueHistory loses its entry. When the last group bet is undone,
                            // the redraw therefore shows "Play".
                            UpdateTotalAmount();
                        }
                        else
                        {
                            Undo52C(button);
                        }

                        var previousValue = chipValueHistory[chipValueHistory.Count - 1];
                        ISFSObject bet = new SFSObject();
                        bet.PutText("seat", button);
                        bet.PutInt("bet", previousValue);
                        betArray.AddSFSObject(bet);
                    }
                }
            }
            else //this is a square bet
            {
                for (int i = 0; i < ConnectButtons.Length; i++)
                {
                    button = ConnectButtons[i];
                    
                    if (UIManager.Instance.seatBetDict.ContainsKey(button))
                    {
                        //Decrement bet count by 1
                        if (GameObject.Find(button).GetComponent<ButtonJJ>())
                        {
                            GameObject.Find(button).GetComponent<ButtonJJ>().groupBetCount -= 1;
                            UpdateTotalAmount();
                        }
                        else
                        {
                            Undo52C(button);
                        }

                        var previousValue = chipValueHistory[chipValueHistory.Count - 1];
                        ISFSObject bet = new SFSObject();
                        bet.PutText("seat", button);
                        bet.PutInt("bet", previousValue);
                        betArray.AddSFSObject(bet);

                    }
                }
            }

            // The entry is removed once after the loop, so one undo uses up one history entry
            // however many spots were sent.
            chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
        }
        else//if chip value history goes down to zero.
        {
            string button = null;
            //Row bet is true
            if(row)
            for(int i = 0; i < ConnectButtons.Length; i++)
            {
                button = ConnectButtons[i];
                if (UIManager.Instance.seatBetDict.ContainsKey(button))
                {
                        ButtonJJ betButtonToLook = null;

                        //Decrement bet count by 1
                        if (GameObject.Find(button).GetComponent<ButtonJJ>())
                        {
                            betButtonToLook = GameObject.Find(button).GetComponent<ButtonJJ>();
                            betButtonToLook.groupBetCount -= 1;
                            UpdateTotalAmount();
                        }

                        // Without a ButtonJJ, Undo52C lowers the card's count and supplies its
                        // last step. LastOrDefault yields 0 when that history is empty.
                        var previousValue = betButtonToLook ? betButtonToLook.betHistory.LastOrDefault() : Undo52C(button);
                        ISFSObject bet = new SFSObject();
                        bet.PutText("seat", button);
                        bet.PutInt("bet", previousValue);
                        betArray.AddSFSObject(bet);
                    

                }
            }
            //Square bet is true
            else 
            {
                for (int i = 0; i < ConnectButtons.Length; i++)
                {
                    button = ConnectButtons[i];
                    if (UIManager.Instance.seatBetDict.ContainsKey(button))
                    {
                        ButtonJJ betButtonToLook = null;

                        //Decrement bet count by 1
                        if (GameObject.Find(button).GetComponent<ButtonJJ>())
                        {
                            betButtonToLook = GameObject.Find(button).GetComponent<ButtonJJ>();
                            betButtonToLook.groupBetCount -= 1;
                            UpdateTotalAmount();
                        }

                        var previousValue = betButtonToLook ? betButtonToLook.betHistory.LastOrDefault() : Undo52C(button);
                        ISFSObject bet = new SFSObject();
                        bet.PutText("seat", button);
                        bet.PutInt("bet", previousValue);
                        betArray.AddSFSObject(bet);
                    }
                }
            }
        }

        // This runs on every undo that gets past the count check, whatever GroupbetCount is left.
        isGroupbet = false;
        // All entries go in one request, and an empty array is still sent when no connected spot
        // was in seatBetDict.
        UIManager.Instance.SendUndoGroupBetRequest(betArray);
        Debug.Log(chipValueHistory.Count + " chipvalue history after after");
    }

    
    /// <summary>
    /// Undo's part for a Button52C card: one groupBetCount less; returns the card's last step.
    /// </summary>
    private int Undo52C(string button)
    {
        Button52C card = GameObject.Find(button).GetComponent<Button52C>();
        card.groupBetCount -= 1;
        return card.betHistory.LastOrDefault();
    }

    /// <summary>
    /// The two known exceptions map to status texts; any other exception gives an empty message.
    /// Nothing is shown while UIManager has no game.
    /// </summary>
    private void OnError(Exception e) {
        string msg = "";
        if (e is NotEnoughCoinsException) {
            msg = Constants.NOT_ENOUGH_POINTS;
        } else if (e is MaxLimitReachedException) {
            msg = Constants.MAX_LIMIT_REACHED;
        }

        if (UIManager.Instance.game != null) {
            UIManager.Instance.UpdateStatusMsg(msg);
        }
    }

    /// <summary>
    /// Resets the label to "Play", white for JJ and JJ2 and black for 16C and 52C, with other types
    /// keeping their colour. It also zeroes ChipValue, betHistory and lastBet. chipValueHistory and
    /// childBetValue are left to clearV.
    /// </summary>
    public void clear() {
        
        UIManager.Instance.groupBetDict.Remove(name);
        valueChipG.GetComponent<Image>().enabled = false;
        valueChipG.transform.GetChild(0).GetComponent<Text>().text = "Play";
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ2:
                valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                break;
            case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ52C:
                valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                break;
        }

        ChipValue = 0;
        betHistory.Clear();
        lastBet = 0;
        
        // Only when no seat or group bet remains anywhere are Clear, Double and Remove disabled
        // and remove mode left. Repeat stays on when earlier bets are stored.
        if(UIManager.Instance.seatBetDict.Count <= 0 && UIManager.Instance.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            UIManager.Instance.chipHighlight.gameObject.SetActive(true);
            UIManager.Instance.RemoveMode = false;
            
            if (UIManager.Instance.previousBet.Count > 0 || UIManager.Instance.previousGroupBet.Count > 0)
            {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
            }
            else
            {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            }
        }
    }

    /// <summary>
    /// Drops the newest delta and subtracts it from lastBet, then redraws without recording a new
    /// delta. For example, betHistory [5, 10] with lastBet 15 becomes [5] with lastBet 5. Once the
    /// history is empty, the spot is cleared.
    /// </summary>
    public void OnUndo(int chip) {
        int previousBet = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= previousBet;
        valueUpdates(chip, true);

        if (betHistory.Count <= 0) {
            clear();
            UIManager.Instance.groupBetDict.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// A chip of zero or less clears the spot and leaves the play buttons untouched.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false) {
        ChipValue = chip;


        if (chip > 0) {

            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;

            transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            transform.GetChild(3).GetChild(0).GetComponent<Text>().color = Color.black;
            betButtonChipUpdate();

            if (!undo) 
            {
                // betHistory keeps increments, not totals. With lastBet 5 and chip 15, 10 is added
                // and lastBet becomes 15.
                int value = chip - lastBet;

                betHistory.AddLast(value);
                lastBet = chip;
            }

            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.SwitchDouble(true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);

        }
        else{
            clear();
        }
        
    }
    
    /// <summary>
    /// Resets the per-spot counters and the group history, which clear does not touch.
    /// </summary>
    public void clearV()
    {
        for(int i = 0; i < childBetValue.Length; i++)
        {
            childBetValue[i] = 0;
        }
        chipValueHistory.Clear();
    }

    /// <summary>
    /// Blanks the label only while it reads "Play" and enable is true; numeric labels are kept.
    /// </summary>
    public void clearPlay(bool enable) {

        if (valueChipG.transform.GetChild(0).GetComponent<Text>().text == "Play") {
            if (enable) {
                valueChipG.transform.GetChild(0).GetComponent<Text>().text = "";
            }
        }
    }

    /// <summary>
    /// Chooses the chip sprite by comparing GetTotalWinAmt with the chip values of selectedChip
    /// slots 0 to 4. Slot 0 needs an exact match, slots 1 to 3 cover [own value, next value), and
    /// slot 4 covers anything at or above its value. With slot values 1, 5, 10, 25 and 100, an
    /// amount of 30 picks slot 3. Amounts that match no branch, such as 3 or 0, keep the current
    /// sprite.
    /// </summary>
    void betButtonChipUpdate() {
        int amount = GetTotalWinAmt();
        valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;

        if (amount == UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[0].GetComponent<Image>().sprite;
            amount -= UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips;
        } else if (amount >= UIManager.Instance.selectedChip[1].GetComponent<HoverButton>().chips && amount < UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[1].GetComponent<Image>().sprite;
            amount -= UIManager.Instance.selectedChip[1].GetComponent<HoverButton>().chips;
        } else if (amount >= UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips && amount < UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[2].GetComponent<Image>().sprite;
            amount -= UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips;
        } else if (amount >= UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips && amount < UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[3].GetComponent<Image>().sprite;
            amount -= UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips;
        } else if (amount >= UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[4].GetComponent<Image>().sprite;
            amount -= UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips;
        }
    }

    /// <summary>
    /// Stores the total in totalGroupAmount. Totals of zero or less show "Play" with both chip
    /// images hidden; otherwise the number is shown.
    /// </summary>
    public void UpdateTotalAmount()
    {
        totalGroupAmount = GetTotalWinAmt();
        valueChipG.transform.GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        valueChipG.GetComponent<Image>().enabled = GetTotalWinAmt() > 0;
        transform.GetChild(3).GetComponent<Image>().enabled = GetTotalWinAmt() > 0;
        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        switch (UIManager.Instance.gameType)
        {
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ2:
                transform.GetChild(3).GetChild(0).GetComponent<Text>().color = GetTotalWinAmt() <= 0 ? Color.white : Color.black;
                break;
            case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ52C:
                transform.GetChild(3).GetChild(0).GetComponent<Text>().color = GetTotalWinAmt() <= 0 ? Color.black : Color.black;
                break;
        }
        betButtonChipUpdate();
    }

    //For current connect buttons
    public int GetTotalWinAmt() {
        // The result is the sum of chipValueHistory only if GroupbetCount is above zero and every
        // connected spot has a positive seat bet, and 0 otherwise. For example, history [5, 10]
        // with all spots bet gives 15, and with one spot missing gives 0.
        totalWinAmt = 0;
        childBets = childBetValue;
        // Reads element 0, so ConnectButtons must not be empty. temp ends as the smallest counter.
        temp = childBets[0];

        foreach (int i in childBets) {
            if (i < temp) {
                temp = i;
            }
        }

        if (hasAllConnectbuttons())
        {
            if (GroupbetCount > 0)
            {
                foreach (int betValue in chipValueHistory)
                {
                    totalWinAmt += betValue;
                }
            }
            else
            {
                totalWinAmt = 0;
            }
        }
        else
        {
            totalWinAmt = 0;
        }
                    
        return totalWinAmt;
    }
    
    /// <summary>
    /// True when every connected spot is in seatBetDict with a value above zero.
    /// </summary>
    bool hasAllConnectbuttons() {
        // With no connected names the loop never runs and the result is true.
        foreach (string button in ConnectButtons) {
            int bet;
            if (!UIManager.Instance.seatBetDict.TryGetValue(button, out bet) || bet <= 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// betHistory is null if Start never ran. Removing the instance from clearbtnCJJ balances the
    /// Add in Start.
    /// </summary>
    void OnDestroy() {
        if (betHistory != null) {
            betHistory.Clear();
        }
        GameManager.clearbtnCJJ.Remove(this);
    }
}
