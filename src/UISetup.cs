/*
 * Drives one seat button. A click sends a bet request for the seat named by the object; in remove
 * mode, or on a right click, it asks to clear the seat's last bet. valueUpdates redraws the seat
 * with its new chip total and records the increment in betHistory. It also enables the play
 * buttons and, for three-digit seats, marks the triple tab as holding a bet. OnUndo pops the
 * newest increment and redraws. clear restores the empty look and removes the seat from
 * UIManager.seatBetDict, and once no seat holds a bet it disables the play buttons; every started
 * instance is listed in GameManager.clearbtn until destroyed.
 */
using Galnevio;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISetup : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Chooses the red rather than the green sprite pair in changeBtnBG and clear.
    /// </summary>
    public bool redBtn;

    [HideInInspector]
    public string seat;

    Galnevio.GameController gameController;

    /// <summary>
    /// Chip total last recorded by valueUpdates, used to turn each new total into an increment.
    /// </summary>
    int lastBet = 0;

    /// <summary>
    /// Increments in the order they were placed; created in Start, so it is null until Start has
    /// run.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }

    [HideInInspector]
    public int chipValue { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        gameController = Galnevio.GameController.Instance;
        // Registers this seat in the shared GameManager list; OnDestroy removes it again.
        GameManager.clearbtn.Add(this);
        seat = this.name;
        betHistory = new LinkedList<int>();
    }

    private void OnDestroy()
    {
        if (this.betHistory != null)
        {
            this.betHistory.Clear();
        }

        GameManager.clearbtn.Remove(this);
    }

    /// <summary>
    /// In remove mode the click clears the last bet instead of placing one; otherwise the object
    /// name goes to SendBetRequest with OnError as callback.
    /// </summary>
    public void numberSelection()
    {
        if (UIManager.Instance.RemoveMode)
        {
            this.UndoBet();
            return;
        }

        AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
        UIManager.Instance.SendBetRequest(gameObject.name, OnError);
    }

    public void OnError(Exception e)
    {
        // Alerts are shown only while UIManager.game is set.
        if (UIManager.Instance.game)
        {
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
            }
            else if (e is MaxLimitReachedException)
            {
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }
    }

    /// <summary>
    /// chip is the seat's new total, not an increment. Example: totals 10 then 30 record increments
    /// 10 and 20. With undo set, history and lastBet are left to OnUndo.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        var chipFontSize = 25;
        var seatFontSize = 18;
        // One-digit seats get chip 20 and seat 18; two- and three-digit seats get 16 and 15. The
        // 25/18 default applies only to other lengths.
        if (this.seat.Length == 3)
        {
            chipFontSize = 16;
            seatFontSize = 15;
        }
        else if (this.seat.Length == 2)
        {
            chipFontSize = 16;
            seatFontSize = 15;
        }
        else if (this.seat.Length == 1)
        {
            chipFontSize = 20;
            seatFontSize = 18;
        }

        // Child 0 is the seat label, moved to the top edge; child 1 shows the chip total in the
        // middle.
        if (this.name.Length == 1)
        {
            this.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, -20);
        }
        else
        {
            this.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, -5);
        }
        this.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.UpperCenter;
        this.transform.GetChild(0).GetComponent<Text>().text = this.name;
        this.transform.GetChild(0).GetComponent<Text>().fontSize = seatFontSize;
        this.transform.GetChild(0).GetComponent<Text>().color = Color.white;

        this.transform.GetChild(1).GetComponent<Text>().fontSize = chipFontSize;
        this.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

        string newChip = "";
        newChip = chip.ToString();

        this.transform.GetChild(1).GetComponent<Text>().color = Color.black;
        this.transform.GetChild(1).GetComponent<Text>().text = newChip;

        this.chipValue = chip;

        if (chip > 0)
        {
            if (gameObject.name.Length == 3)
            {
                // Hundreds digit of a three-digit seat is its tab index, e.g. "234" gives 2.
                var tabIndex = (Convert.ToInt32(gameObject.name) / 100);
              
                var tripleNumberPanelSwitch = UIManager.Instance.game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>();
                var tab = tripleNumberPanelSwitch.tripleBetTabHeader;

                // Header name built from the hundreds value, e.g. tab 2 gives "Panel/tab200 triple
                // tab name", matched against each header's object name.
                var _name = "Panel/tab" + (tabIndex * 100).ToString("D3") + " triple tab name";


                for (int i = 0; i < tab.Length; ++i)
                {
                    var _tab = tab[i].GetComponent<Tab>();
                    if (_tab.name == _name)
                    {
                        _tab.tabState = tripleNumberPanelSwitch.TabState.BET;
                    }
                }

                // Gives the header the bet sprite and sets its isBet flag.
                tripleNumberPanelSwitch.ChangeTabSprite(tabIndex, tripleNumberPanelSwitch.TabState.BET);
            }
            this.changeBtnBG();
            UIManager.Instance.SwitchDouble(true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);

            if (!undo)
            {
                // Increment since the last recorded total, e.g. lastBet 10 and chip 30 store 20.
                var bet = chip - lastBet;
                this.betHistory.AddLast(bet);
                lastBet = chip;
            }
        }
        else
        {
            // A total of zero or less empties the seat.
            this.clear();
        }
        this.RefreshSuggestionBox();
    }

    public void changeBtnBG()
    {
        UIManager uiManager = UIManager.Instance;
        if (!this.redBtn)
        {
            this.GetComponent<Image>().sprite = uiManager.greenSelectedImg;
        }
        else
        {
            this.GetComponent<Image>().sprite = uiManager.redSelectedImg;
        }
    }

    /// <summary>
    /// Restores the unbet look, clears chipValue, history and lastBet, and drops the seat from
    /// seatBetDict.
    /// </summary>
    public void clear()
    {
        var font = 25;
        var gameUIManager = UIManager.Instance;

        // Three- and two-digit names use 18 and one-digit names 25; other lengths keep 25.
        if (this.gameObject.name.Length == 3)
        {
            font = 18;
        }
        else if (this.gameObject.name.Length == 2)
        {
            font = 18;
        }
        else if (this.gameObject.name.Length == 1)
        {
            font = 25;
        }

        this.gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = font;
        this.gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        this.gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name;
        this.gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 255);
        this.gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

        this.gameObject.transform.GetChild(1).GetComponent<Text>().text = "";
        this.gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

        if (!this.redBtn)
        {
            this.GetComponent<Image>().sprite = gameUIManager.greenImg;
        }
        else
        {
            this.GetComponent<Image>().sprite = gameUIManager.redImg;
        }

        this.chipValue = 0;
        UIManager.Instance.seatBetDict.Remove(seat);
        this.RefreshSuggestionBox();

        this.betHistory.Clear();
        this.lastBet = 0;
        // Once no seat holds a stake, the remove, clear and double buttons are disabled, remove
        // mode is turned off and in-play bets are reset.
        if (UIManager.Instance.seatBetDict.Count <= 0)
        {
            gameUIManager.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            gameUIManager.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
            gameUIManager.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);

            gameUIManager.game.GetComponent<Game>().RemoveMode = false;
            gameUIManager.SwitchDouble(false);
            UIManager.Instance.game.GetComponent<Game>().chipHighLight.SetActive(true);
            UIManager.Instance.ResetInplayBets();
        }
    }

    /// <summary>
    /// chip is the seat total after the undo. The newest increment comes off the history and off
    /// lastBet, e.g. history 10, 20 with lastBet 30 becomes history 10 with lastBet 10, then the
    /// seat is redrawn without recording.
    /// </summary>
    public void OnUndo(int chip)
    {
        var lastBet = this.betHistory.LastOrDefault();
        this.betHistory.RemoveLast();


        this.lastBet -= lastBet;
        valueUpdates(chip, true);

        // An empty history means the seat holds no bet any more, so it is cleared.
        if (this.betHistory.Count <= 0)
        {
            this.clear();
            UIManager.Instance.seatBetDict.Remove(seat);
            if (UIManager.Instance.FirstGame)
            {
                UIManager.Instance.SwitchDouble(true);
            }
        }
    }

    /// <summary>
    /// Sends the newest increment and the seat key; this method leaves betHistory unchanged, and
    /// nothing is sent when the history is empty.
    /// </summary>
    public void UndoBet()
    {
        AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);

        var value = 0;
        if (this.betHistory.Count > 0)
        {
            value = this.betHistory.LastOrDefault();
            UIManager.Instance.SendClearSingleBetRequest(value, seat); 
        }
    }

    /// <summary>
    /// A right click sends the same clear request as UndoBet, whether or not remove mode is on.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            var value = 0;
            if (this.betHistory.Count > 0)
            {
                value = this.betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(value, seat);
            }
        }
    }

    private void RefreshSuggestionBox()
    {
    }
}
