/*
 * A bet button for one seat. Tapping it plays a sound and sends a bet request through UIManager,
 * keyed by the GameObject name. The callbacks valueUpdates and OnUndo then set the displayed
 * total, rebuild a stack of chip images and keep betHistory, which records one entry per bet
 * increment so undo can remove the newest one. Remove mode on GameSpin and a right-click both send
 * a clear request for the newest increment instead of placing a bet. Start registers the button in
 * GameManager.clearbtnSTW and OnDestroy unregisters it. clear resets this seat, and once
 * seatBetDict is empty it also turns off the remove, clear and double buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

public class Button_STW : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public string seat;

    [HideInInspector]
    public int chipValue { get; set; }

    private bool onMouseOver = false;

    /// <summary>
    /// Holds the increments that make up the current total, newest last. It is created in Start, so
    /// methods that read it rely on Start having already run.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// The total at the last recorded bet, used to turn each new total into an increment. For
    /// example, totals of 10 and then 25 record 10 and then 15.
    /// </summary>
    private int lastBet =0;
    public GameObject ChipContainer;
    public GameObject chipImage;

    /// <summary>
    /// Scratch value for BetButtonChipUpdate; it holds nothing meaningful outside that call.
    /// </summary>
    int remainder;

    void Start()
    {
        GameManager.clearbtnSTW.Add(this);
        // The seat is the GameObject name. That same string keys seatBetDict and the undo
        // requests.
        this.seat = this.name;
        betHistory = new LinkedList<int>();
    }

    void OnDestroy()
    {
        if (betHistory != null)
            betHistory.Clear();
        GameManager.clearbtnSTW.Remove(this);
    }

    public void numberSelection()
    {
        // In remove mode a tap undoes the newest increment instead of adding a bet.
        if (UIManager.Instance.game.GetComponent<STW2.GameSpin>().RemoveMode)
        {
            UndoBet();
            return;
        }
        AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
        // Nothing local changes here. The shown amount only changes when valueUpdates is called.
        UIManager.Instance.SendBetRequest(this.gameObject.name,OnError);
    }

    public void UndoBet()
    {
        AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        int CV = 0;
        // With an empty history only the sound plays. Otherwise just the newest increment is sent
        // to be cleared, and local state waits for OnUndo.
        if (betHistory.Count > 0)
        {
            CV = betHistory.LastOrDefault();
            UIManager.Instance.SendClearSingleBetRequest(CV, seat, false);
        }
    }

    public void OnError(System.Exception e)
    {
        // Errors are handled only while a game object exists. Exception types other than these two
        // are ignored.
        if(UIManager.Instance.game != null)
        {
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if(e is MaxLimitReachedException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }
    }

    /// <summary>
    /// chip is the seat's new total, not an increment. undo is true when the caller has already
    /// adjusted betHistory and lastBet.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = name; 
        string val = chip.ToString();

        gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = val;
        chipValue = chip;

        BetButtonChipUpdate();
        if(chip > 0)
        {
            UIManager.Instance.SwitchDouble(true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
            // During an undo no new increment is recorded, so the history does not grow back.
            if (!undo)
            {
                // For example, lastBet 20 and chip 50 give added = 30, and lastBet becomes 50.
                int added = chip - lastBet;
                betHistory.AddLast(added);
                lastBet = chip;
            }
        }
        else
        {
            // A total of zero or less resets the seat entirely.
            clear();
        }

    }
    /// <summary>
    /// Splits chipValue greedily from the last selectedChip entry down to the first, taking each
    /// denomination at most once. For example, with values 10, 50 and 100 a total of 170 draws one
    /// 100, one 50 and one 10. The 10 left in remainder is not drawn.
    /// </summary>
    void BetButtonChipUpdate()
    {
        remainder = chipValue;
        int[] chips = new int[UIManager.Instance.selectedChip.Length];
        for (int i = UIManager.Instance.selectedChip.Length - 1; i > -1; i--)
        {
            if (remainder >= UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips)
            {
                chips[i]++;
                remainder = remainder - UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips;

            }
        }
        // Destroy is deferred to the end of the frame, so childCount stays the same while this
        // loop walks the children.
        for (int i = 0; i < ChipContainer.transform.childCount; i++)
        {
            Destroy(ChipContainer.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < chips.Length; i++)
        {
            for (int j = 0; j < chips[i]; j++)
            {
                // Every chip image gets the same local position, so the images lie on top of one
                // another in the container.
                GameObject chipObject = Instantiate(chipImage, new Vector3(-50, -40, 0), Quaternion.identity, ChipContainer.transform);
                chipObject.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
                chipObject.transform.localPosition = new Vector3(-40, -40, 0); ;
            }
        }
    }

    public void clear()
    {
        UIManager manager = UIManager.Instance;
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = name;
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
        for (int i = 0; i < ChipContainer.transform.childCount; i++)
        {
            Destroy(ChipContainer.transform.GetChild(i).gameObject);
        }
        chipValue = 0;
        // Removes only this seat's entry. Other seats' bets are left alone.
        UIManager.Instance.seatBetDict.Remove(this.seat);
        betHistory.Clear();
        lastBet = 0;
        // Once no seat holds a bet, the bet-editing buttons are turned off and the chip highlight
        // is shown again.
        if (UIManager.Instance.seatBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            manager.game.GetComponent<STW2.GameSpin>().chipHighLight.SetActive(true);
        }
    
    }

    /// <summary>
    /// Called with the total that remains after an undo. It pops the newest increment and subtracts
    /// it from lastBet before redrawing. For example, history 10, 15 with lastBet 25 and chip 10
    /// pops 15 and leaves lastBet at 10. LinkedList.RemoveLast throws on an empty list, so at least
    /// one increment must be recorded.
    /// </summary>
    public void OnUndo(int chip)
    {
        int lastChip = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet = lastBet - lastChip;
        valueUpdates(chip,true);
        // Popping the only increment clears the seat, whatever chip was passed.
        if (betHistory.Count <= 0)
        {
            clear();
            UIManager.Instance.seatBetDict.Remove(seat);
        }
    }

    /// <summary>
    /// Only the right button acts. It works like UndoBet but does not need remove mode.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
            
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
            var chipVal = 0;
            if (betHistory.Count > 0)
            {
                chipVal = betHistory.LastOrDefault();
                UIManager.Instance.SendClearSingleBetRequest(chipVal, seat, false);
            }
        }
    }
}
