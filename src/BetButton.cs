/*
 * Drives one number spot on the betting table. A click sends a bet through UIManager, or in remove
 * mode a request to take back the newest increment. valueUpdates, OnUndo, Undo and clear are the
 * public entry points that change what the spot shows. betHistory holds each bet's increment and
 * lastBet the running total, so the newest increment is what a right-click or remove-mode click
 * takes back. The total is mirrored on a chip view (chipV) over the spot and on the wheel marker
 * named after the spot plus "WP". Shared UIManager state (seatBetDict, groupBetDict, inPlay,
 * RemoveMode) decides which play buttons are enabled after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetButton : MonoBehaviour, IPointerClickHandler {
    public LinkedList<int> betHistory { get; set; }
    public bool red;
    public int ChipValue { get; set; }
    [HideInInspector]
    public string seat;
    Galnevio.GameController gameController;
    /// <summary>
    /// Total bet on this spot as of the last valueUpdates call; valueUpdates subtracts it from a
    /// new total to get the increment it records.
    /// </summary>
    int lastBet;
    public GameObject chipV, wheelPlaceHolder;
    // Use this for initialization
    void Start() {
        Button btn = this.GetComponent<Button>();
        // Everything in this block runs only when a Button is present; without one betHistory
        // stays null, which is why OnDestroy checks it.
        if(btn) {
            gameController = Galnevio.GameController.Instance;
            betHistory = new LinkedList<int>();
            // Zero offsets stretch the first child to fill this spot's rect exactly.
            transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            seat = this.name;
            var markers = FindObjectsOfType<WheelMarker>();
            Debug.Log(markers.Length + " win marker count");
            // If several markers share the name, the last one found wins; with none,
            // wheelPlaceHolder keeps its Inspector value.
            for(int i = 0; i < markers.Length; i++) {
                if(markers[i].name == seat + "WP") {
                    wheelPlaceHolder = markers[i].gameObject;
                }
            }
            // The chip view is built only when a game is loaded; otherwise clear or valueUpdates
            // creates it later through updateChip.
            if(UIManager.Instance.game) {
                chipV = Instantiate(UIManager.Instance.game.GetComponent<GameR>().betChipPrefab);
                chipV.transform.GetComponent<BetChip>().seatNo = seat;
                chipV.transform.GetComponent<BetChip>().seat = true;
                chipV.transform.SetParent(this.transform);
                chipV.transform.SetAsLastSibling();
                chipV.transform.localScale = new Vector3(1, 1, 1);
                chipV.transform.localPosition = new Vector3(0, 0, 0);
                chipV.gameObject.SetActive(false);
            }
            btn.onClick.AddListener(numberSelection);
        }
        // Runs whether or not a Button was found.
        transform.parent.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Same chip view setup as in Start, used when chipV does not exist yet; the new view starts
    /// hidden.
    /// </summary>
    void updateChip() { 
        chipV = Instantiate(UIManager.Instance.game.GetComponent<GameR>().betChipPrefab);
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
        chipV.transform.GetComponent<BetChip>().seat = true;
        chipV.transform.parent = this.transform;
        chipV.transform.SetAsLastSibling();
        chipV.transform.localScale = new Vector3(1, 1, 1);
        chipV.transform.localPosition = new Vector3(0, 0, 0);
        chipV.gameObject.SetActive(false);
    }
    /// <summary>
    /// Right-click takes back only the newest increment; left clicks reach numberSelection through
    /// the Button's onClick listener.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if(eventData.button == PointerEventData.InputButton.Right) {
            if(betHistory.Count > 0) {
                int amt = betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(amt, seat, false);
            }
            // The undo sound plays even when there is nothing to take back.
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        }
    }
    public void numberSelection() {
        // In remove mode a click behaves like a right-click; otherwise the bet request names the
        // spot by its GameObject name and reports failures to OnError.
        if(UIManager.Instance.RemoveMode) {
            if(betHistory.Count > 0) {
                int amt = betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(amt, seat, false);
            }
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        }
        else {
            UIManager.Instance.SendBetRequest(this.gameObject.name, OnError);
            AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON_R);
        }

    }

    /// <summary>
    /// Only the two known exception types get a message; any other type sets an empty status, and
    /// nothing is shown when no game is loaded.
    /// </summary>
    public void OnError(Exception e) {
        string msg = "";
        if(UIManager.Instance.game != null) {
            if(e is NotEnoughCoinsException) {
                msg = Constants.NOT_ENOUGH_POINTS;
            }
            else if(e is MaxLimitReachedException) {
                msg = Constants.MAX_LIMIT_REACHED;
            }
            UIManager.Instance.UpdateStatusMsg(msg);
        }
    }


    /// <summary>
    /// Resets this spot to no bet: drops it from seatBetDict, hides its chip view and wheel marker,
    /// sets play buttons from inPlay, and zeroes history and lastBet.
    /// </summary>
    public void clear() {
        UIManager.Instance.seatBetDict.Remove(seat);
        ChipValue = 0;
        if(chipV) {
            chipV.SetActive(false);
            chipV.transform.GetChild(0).GetComponent<Text>().text = "";
        }
        else {
            updateChip();
        }
        // Remove mode ends once no number or group bet remains.
        if ( UIManager.Instance.seatBetDict.Count <= 0 && UIManager.Instance.groupBetDict.Count <= 0) {
            UIManager.Instance.RemoveMode = false;
        }
        if(wheelPlaceHolder) {
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.gameObject.SetActive(false);
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.transform.GetChild(0)
                .GetComponent<Text>().text = "0";
        }
        // With nothing in play, double, remove and clear are disabled; repeat becomes available
        // only if the previous round left number or group bets.
        if(UIManager.Instance.inPlay <= 0) {
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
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
    /// Takes back every chip on this spot at once. With history [5, 20], sum is 25 and lastBet
    /// drops from 25 to 0.
    /// </summary>
    public void Undo() {
        int sum = 0;
        foreach(int val in betHistory) {
            sum += val;
        }
        lastBet -= sum;
        valueUpdates(sum, true);
        //update in play in case of more than one bet.
        UIManager.Instance.inPlay -= sum;
        // inPlay is reduced before clear(), so its inPlay check no longer counts this spot's
        // amount.
        clear();
        UIManager.Instance.UpdatePlayForChips(UIManager.Instance.inPlay);
    }

    /// <summary>
    /// Takes back the newest increment; chip is the spot's total after that. With history [5, 20]
    /// and lastBet 25, OnUndo(5) removes 20, leaves lastBet at 5 and shows 5, while OnUndo(0)
    /// clears the spot. betHistory must hold at least one entry, since LinkedList.RemoveLast throws
    /// on an empty list.
    /// </summary>
    public void OnUndo(int chip) {
        int val = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= val;
        valueUpdates(chip, true);
        if(betHistory.Count <= 0) {
            clear();
            UIManager.Instance.seatBetDict.Remove(seat);
        }
    }

    //Update values while betting 
    public void valueUpdates(int chip, bool undo = false) {
        // chip is the new total for the spot, not the increment: with lastBet 5, valueUpdates(25)
        // records 20 and sets lastBet to 25. With undo true the history is left alone and only the
        // display updates. A total of 0 or less clears the spot.
        if(chip > 0) {
            if(!undo) {
                int added = chip - lastBet;
                betHistory.AddLast(added);
                lastBet = chip;
            }
            // A spot that started with no game has no chip view yet.
            if(!chipV) {
                updateChip();
            }
            // Uses the sprite of the selector chip whose value equals the current chip; the last
            // match wins, and with no match the sprite stays as it was.
            for(int i = 0; i < UIManager.Instance.selectedChip.Length; i++) {
                if(UIManager.Instance.curChip == UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips) {
                    chipV.GetComponent<Image>().sprite
                        = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
                }
            }
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            UIManager.Instance.SwitchDouble(true);

            if(wheelPlaceHolder) {
                wheelPlaceHolder.transform.GetComponent<WheelMarker>()
                    .chip.gameObject.SetActive(true);
                wheelPlaceHolder.transform.GetComponent<WheelMarker>().chip.transform.GetChild(0)
                    .GetComponent<Text>().text = chip.ToString();
            }
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
            chipV.SetActive(true);
            chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
        }
        else {
            clear();
        }
    }

    /// <summary>
    /// Unregisters this spot from the static GameManager.clearBtnR collection so it does not keep a
    /// destroyed component.
    /// </summary>
    private void OnDestroy() {
        if(betHistory != null) {
            betHistory.Clear();
        }
        GameManager.clearBtnR.Remove(this);
    }
}
