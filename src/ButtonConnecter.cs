/*
 * Drives one group bet area on the table and works like the number spots. A left click sends a
 * group bet request through UIManager, or in remove mode a request, flagged as a group bet, to
 * take back the newest increment. betHistory records each increment and lastBet the running total.
 * valueUpdates, OnUndo, Undo and clear update the chip view (named after the area plus "CV") and
 * the matching "WP" wheel marker. Shared UIManager state (groupBetDict, seatBetDict, inPlay,
 * RemoveMode) decides which play buttons are enabled. Unlike number spots, left clicks arrive
 * through OnPointerClick rather than a Button listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonConnecter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    public LinkedList<int> betHistory { get; set; }
    public int ChipValue { get; set; }
    /// <summary>
    /// Running total on this area, used by valueUpdates to turn a new total into an increment.
    /// </summary>
    int lastBet;
    public enum GroupBetType { Connecter, R1, R2, R3, C1, C2, C3, FH, SH, EVEN, ODD, RED, BLACK, BetButton }
    public bool isButtonGroup;
    [Header("Buttons")]
    public string[] ConnectButtons;
    [Space]
    Galnevio.GameController gameController;
    public GameObject chipV;
    public GroupBetType _groupBetTypes;
    public string seat;
    public GameObject wheelPlaceHolder;
    // Use this for initialization
    void Start() {
        seat = this.name;
        var markers = FindObjectsOfType<WheelMarker>();
        // The last marker named after this area plus "WP" wins; with none, the Inspector value
        // stays.
        for(int i = 0; i < markers.Length; i++) {
            if(markers[i].name == seat + "WP") {
                wheelPlaceHolder = markers[i].gameObject;
            }
        }
        gameController = Galnevio.GameController.Instance;
        betHistory = new LinkedList<int>();
        // The chip view is built only when UIManager and a game exist; otherwise updateChipV
        // creates it later.
        if(UIManager.Instance != null) {
            if(UIManager.Instance.game) {
                chipV = Instantiate(UIManager.Instance.game.GetComponent<GameR>().betChipPrefab);
                chipV.name = this.name + "CV";
                chipV.transform.parent = this.transform;
                chipV.transform.SetAsLastSibling();
                chipV.transform.localScale = new Vector3(1, 1, 1);
                chipV.transform.localPosition = new Vector3(0, 0, 0);
                chipV.SetActive(false);
                // seat false marks the chip view as belonging to a group area rather than a number
                // spot.
                chipV.transform.GetComponent<BetChip>().seat = false;
                chipV.transform.GetComponent<BetChip>().seatNo = seat;
            }
        }
        
        // A group container hides its image entirely; other areas keep an enabled image at alpha
        // 0, invisible but still able to take pointer events.
        if (isButtonGroup) {
            gameObject.GetComponent<Image>().enabled = false;
        }
        else {
            gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
    }
    public void OnPointerExit(PointerEventData eventData) {
    }

    public void OnPointerClick(PointerEventData eventData) {
        // Right-click takes back only the newest increment, passing true to mark it as a group
        // bet; unlike number spots, the undo sound plays only when there was something to take
        // back. Buttons other than left and right do nothing.
        if(eventData.button == PointerEventData.InputButton.Right) {
            int amt = 0;
            if(betHistory.Count > 0) {
                amt = betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(amt, this.name, true);
                AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            }
        }
        else if(eventData.button == PointerEventData.InputButton.Left) {
            ClickBtn();
            AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON_R);
        }
    }
    /// <summary>
    /// Same setup as in Start, used when chipV does not exist yet; the new view starts hidden.
    /// </summary>
    void updateChipV() { 
        chipV = Instantiate(UIManager.Instance.game.GetComponent<GameR>().betChipPrefab);
        chipV.name = this.name + "CV";
        chipV.transform.parent = this.transform;
        chipV.transform.SetAsLastSibling();
        chipV.transform.localScale = new Vector3(1, 1, 1);
        chipV.transform.localPosition = new Vector3(0, 0, 0);
        chipV.SetActive(false);

        chipV.transform.GetComponent<BetChip>().seat = false;
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
    }
    void ClickBtn() {
        if(UIManager.Instance.RemoveMode) {
            int amt = 0;
            if(betHistory.Count > 0) {
                amt = betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(amt, this.name, true);
                AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            }
        }
        else {
            // The area's name is passed twice, both as the group and as the name; failures go to
            // OnError.
            UIManager.Instance.SendGroupBetRequest(this.gameObject.name, this.gameObject.name, OnError);
        }

    }
    
    /// <summary>
    /// Unlike BetButton.OnError, this sets the status even when no game is loaded; unknown
    /// exception types give an empty message.
    /// </summary>
    void OnError(Exception e) {
        string msg = "";
        if(e is NotEnoughCoinsException) {
            msg = Constants.NOT_ENOUGH_POINTS;
        }
        else if(e is MaxLimitReachedException) {
            msg = Constants.MAX_LIMIT_REACHED;
        }
        UIManager.Instance.UpdateStatusMsg(msg);
    }

    /// <summary>
    /// Resets the area to no bet: removes it from groupBetDict, hides the chip view and wheel
    /// marker, sets play buttons from inPlay, and empties history and lastBet.
    /// </summary>
    public void clear() {
        UIManager.Instance.groupBetDict.Remove(this.name);
        ChipValue = 0;
        if(chipV) {
            chipV.SetActive(false);
            chipV.transform.GetChild(0).GetComponent<Text>().text = "";
        }
        else {
            updateChipV();
        }
        // Remove mode ends once no number or group bet remains.
        if (UIManager.Instance.seatBetDict.Count <= 0 && UIManager.Instance.groupBetDict.Count <= 0) {
            UIManager.Instance.RemoveMode = false;
        }
        if(wheelPlaceHolder) {
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.gameObject.SetActive(false);
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.transform.GetChild(0).GetComponent<Text>().text = "0";
        }
        // With nothing in play, double, clear and remove turn off, and repeat turns on only if the
        // last round left number or group bets to repeat.
        if(UIManager.Instance.inPlay <= 0) {
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            if(UIManager.Instance.previousBet.Count > 0 || UIManager.Instance.previousGroupBet.Count > 0) {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
                UIManager.Instance.SwitchDouble(false);
            }
            else {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
                UIManager.Instance.SwitchDouble(true);
            }
        }
        betHistory.Clear();
        lastBet = 0;
    }

    /// <summary>
    /// Takes back every chip on this spot. For example, history [5, 20] gives a sum of 25. inPlay
    /// is reduced before clear(), so its inPlay check no longer counts this amount.
    /// </summary>
    public void Undo() {
        int sum = 0;
        foreach(int val in betHistory) {
            sum += val;
        }
        lastBet -= sum;
        // undo true keeps the history from growing; clear then hides the view and empties the
        // history.
        valueUpdates(sum, true);
        //update in play in case of more than one bet.
        UIManager.Instance.inPlay -= sum;
        clear();
        UIManager.Instance.UpdatePlayForChips(UIManager.Instance.inPlay);
    }

    /// <summary>
    /// Takes back the newest increment; chip is the area's total afterwards. With history [5, 20],
    /// OnUndo(5) drops 20, sets lastBet to 5 and shows 5. The history must hold at least one entry,
    /// since RemoveLast throws on an empty list.
    /// </summary>
    public void OnUndo(int chip) {
        int val = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= val;
        valueUpdates(chip, true);
        if(betHistory.Count <= 0) {
            clear();
            UIManager.Instance.groupBetDict.Remove(this.gameObject.name);
        }            
    }
    //Update values while betting 
    public void valueUpdates(int chip, bool undo = false) {
        // chip is the new total, not the increment: with lastBet 10, valueUpdates(30) records 20
        // and sets lastBet to 30. With undo true only the display changes, and a total of 0 or
        // less clears the area.
        if(chip > 0) {
            if(!undo) {
                int added = chip - lastBet;
                betHistory.AddLast(added);
                lastBet = chip;
            }

            //activate the chip Value
            for(int i = 0; i < UIManager.Instance.selectedChip.Length; i++) {
                // chipV is checked here because it may not exist yet; the sprite comes from the
                // selector chip matching curChip, and the last match wins.
                if(chipV && UIManager.Instance.curChip == UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips) {
                    chipV.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
                }
            }
            if(chipV) {
                chipV.SetActive(true);
                chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            }
            else {
                updateChipV();
            }

            if(wheelPlaceHolder) {
                wheelPlaceHolder.transform.GetComponent<WheelMarker>().chip.gameObject.SetActive(true);
                wheelPlaceHolder.transform.GetComponent<WheelMarker>().chip.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            }

            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            UIManager.Instance.SwitchDouble(true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
        }
        else {
            clear();
        }
    }

    /// <summary>
    /// Unregisters this area from the static GameManager.clearBtnCR collection so it does not keep
    /// a destroyed component.
    /// </summary>
    private void OnDestroy() {
        if(betHistory != null) {
            betHistory.Clear();
        }
        GameManager.clearBtnCR.Remove(this);
    }
}
