/*
 * Runs one betting spot on the table and mirrors its chip onto a linked wheelButton. ButtonClick
 * sends a bet request through UIManager, and valueUpdates takes a new total to display, recording
 * its difference from the previous total in betHistory. Undos go the other way: UndoBet asks
 * UIManager to clear the newest increment, and OnUndo or Undo then shrink betHistory and the
 * display. parentName and groupBetCount act as a stack of where each bet came from, so UndoBet can
 * roll back the GroupButtonJJ that placed it. Instances join GameManager.clearbtn52C in Start and
 * leave it in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Galnevio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button52C : MonoBehaviour, IPointerClickHandler
{
    public Text valueTxt;
    public Image suiteImg;
    /// <summary>
    /// Chip graphic on this spot; its Image shows the chip sprite and its first child holds the
    /// Text with the total.
    /// </summary>
    public Transform betChip;
    [HideInInspector]
    public string seat;
    /// <summary>
    /// One entry per bet increment, in placement order; the entries add up to lastBet while the two
    /// are kept in step by valueUpdates and OnUndo.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// Total shown before the latest valueUpdates call, used to work out each new increment.
    /// </summary>
    int lastBet;
    GameController gameController;
    [HideInInspector]
    public int chipValue { get; set; }
    /// <summary>
    /// Matching spot on the wheel layout; its child(1).child(0) holds the mirrored chip image and
    /// text.
    /// </summary>
    public Transform wheelButton;
    /// <summary>
    /// Source of each bet: "S" for a direct click, otherwise the GameObject name of a
    /// GroupButtonJJ.
    /// </summary>
    public List<string> parentName = new List<string>();
    /// <summary>
    /// Number of parentName entries in use; the top entry sits at index groupBetCount - 1.
    /// </summary>
    public int groupBetCount;
    void Start()
    {
        gameController = GameController.Instance;
        // The registry is left again in OnDestroy.
        GameManager.clearbtn52C.Add(this);
        seat = this.name;
        // Created here rather than at the field, so betHistory is null until Start runs, which
        // OnDestroy guards against.
        betHistory = new LinkedList<int>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Right-click takes back the newest increment as remove mode does, popping parentName and
        // groupBetCount with it.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            UndoBet();
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        }
    }

    public void ButtonClick()
    {
        if (UIManager.Instance.RemoveMode)
        {
            UndoBet();
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
        }
        else
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            // Each direct bet pushes "S", so UndoBet can tell it apart from bets placed through a
            // group. OnError pops it again when the bet is refused.
            groupBetCount++;
            parentName.Insert(groupBetCount - 1, "S");
            // OnError runs only if the request fails; a successful bet is expected to come back as
            // a valueUpdates call.
            UIManager.Instance.SendBetRequest(gameObject.name, new System.Action<System.Exception>(OnError));
        }
    }

    public void UndoBet()
    {
        // Stays 0 only when betHistory is empty, in which case no clear request is sent at all.
        int lastAction = 0;
        if (betHistory.Count > 0)
        {
            if (parentName.Count > 0 && groupBetCount > 0)
            {
                // Only the count drops; the string stays in parentName and is overwritten in
                // meaning by later inserts at the same index.
                groupBetCount--;
                if (parentName[groupBetCount] != "S")
                {
                    GroupButtonJJ parentGJJ = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupButtonJJ>();
                    if (parentGJJ.row)
                    {

                        // The spot name's characters are parsed as indexes into the group's
                        // childBetValue: for a row group the first character, otherwise the
                        // second. With a name such as "34", a row group uses index 3 and any other
                        // group index 4. The name must therefore begin with two digits.
                        if (parentGJJ.childBetValue[int.Parse(name.Substring(0, 1))] > 0)
                        {
                            parentGJJ.childBetValue[int.Parse(name.Substring(0, 1))]--;
                            // The newest chip value is dropped only when a child count was
                            // actually taken back, so the two stay in step.
                            if (parentGJJ.chipValueHistory.Count > 0)
                                parentGJJ.chipValueHistory.Remove(parentGJJ.chipValueHistory.Last());

                        }
                        parentGJJ.UpdateTotalAmount();


                    }
                    else
                    {

                        if (parentGJJ.childBetValue[int.Parse(name.Substring(1, 1))] > 0)
                        {
                            parentGJJ.childBetValue[int.Parse(name.Substring(1, 1))]--;

                            if (parentGJJ.chipValueHistory.Count > 0)
                                parentGJJ.chipValueHistory.Remove(parentGJJ.chipValueHistory.Last());
                        }
                        parentGJJ.UpdateTotalAmount();

                    }
                    Debug.Log(parentName[groupBetCount] + " last of list");
                    UIManager.Instance.UpdateTotalBalanceGroupJJ();
                }
            }

            // The newest increment is the amount to clear; UIManager gets it together with the
            // seat key.
            lastAction = betHistory.LastOrDefault();
            UIManager.Instance.SendClearSingleBetRequest(lastAction, seat);
        }
    }

    public void OnError(System.Exception e)
    {
        // Balances the increment made in ButtonClick before the request was sent.
        groupBetCount--;
        if (UIManager.Instance.game != null)//if we are out of game scene. return nothing
        {
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }
    }

    public void clear()
    {
        chipValue = 0;
        groupBetCount = 0;
        parentName.Clear();
        // Hides this spot's chip image and blanks its text; the wheel copy follows only when
        // wheelButton is assigned.
        transform.GetChild(1).GetChild(0).GetComponent<Image>().enabled = false;
        transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "";

        if (wheelButton)
        {
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().enabled = false;
            wheelButton.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "";
        }
        betHistory.Clear();
        lastBet = 0;
        UIManager.Instance.UpdateTotalBalanceGroupJJ();
        // Table-wide buttons change only when no seat or group bets remain anywhere, not just on
        // this spot.
        if (UIManager.Instance.seatBetDict.Count <= 0 && UIManager.Instance.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
            UIManager.Instance.chipHighlight.gameObject.SetActive(true);
            UIManager.Instance.RemoveMode = false;
            // Repeat is offered again only when a previous round's bets exist to replay.
            if (UIManager.Instance.previousBet.Count > 0 || UIManager.Instance.previousGroupBet.Count > 0)
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
            else
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
        }
    }

    public void Undo()
    {
        int total = 0;
        // Sums every increment, for example history 5, 10, 25 gives 40, which is then taken off
        // inPlay.
        foreach (int i in betHistory)
        {
            total += i;
        }
        lastBet -= total;
        // Passing undo = true keeps valueUpdates from appending to betHistory just before clear()
        // empties it.
        valueUpdates(total, true);
        clear();
        UIManager.Instance.inPlay -= total;
        UIManager.Instance.UpdatePlayForChips(UIManager.Instance.inPlay);
    }

    /// <summary>
    /// Removes the newest increment of the amount taken back (a group's chip may lie under later
    /// ones) and shows chip as the new total. When no increments remain, the seat leaves
    /// seatBetDict and the spot is reset.
    /// </summary>
    public void OnUndo(int chip)
    {
        // chip is the new total, so the difference is the amount taken back. With history 5, 10,
        // 25 and lastBet 40, OnUndo(30) gives 10, removes the node holding 10 and leaves 5, 25
        // with lastBet 30.
        int lastChip = lastBet - chip;
        // FindLast returns null when no increment equals the amount, and then the newest node is
        // removed instead.
        betHistory.Remove(betHistory.FindLast(lastChip) ?? betHistory.Last);
        lastBet -= lastChip;
        valueUpdates(chip, true);
        if (betHistory.Count <= 0)
        {
            UIManager.Instance.seatBetDict.Remove(this.seat);
            clear();
        }
    }

    /// <summary>
    /// chip is the new total, not the chip just placed; with undo set, the display changes but
    /// betHistory and lastBet do not.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        chipValue = chip;
        if (chip > 0)
        {
         
            betChip.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            betChip.GetComponent<Image>().enabled = true;
            betChip.gameObject.SetActive(true);
            wheelButton.GetChild(1).GetChild(0).gameObject.SetActive(true);
            betButtonChipUpdate();

            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().enabled = true;
            wheelButton.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = chip.ToString();
            
            if (!undo)
            {
                // For example lastBet 10 and chip 35 record an increment of 25, and lastBet
                // becomes 35.
                int added = chip - lastBet;
                betHistory.AddLast(added);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
        }
        else clear();
        UIManager.Instance.UpdateTotalBalanceGroupJJ();
    }

    public void clearPlay(bool enable)
    {
        // Blanks the "Play" label on this spot and on the wheel copy only when enable is true; any
        // other label is left as is.
        if (gameObject.transform.GetChild(3).GetChild(0).GetComponent<Text>().text == "Play")
        {
            if (enable)
            {
                transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
                wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
            }
        }
    }

    /// <summary>
    /// Picks the chip sprite from the seven selectedChip denominations for both betChip and the
    /// wheel copy.
    /// </summary>
    private void betButtonChipUpdate()
    {
        int remainder = chipValue;
        // Index 0 matches only an exact total; indexes 1 to 5 each cover totals from their value
        // up to the next one's, and index 6 covers everything from its value upward. A total
        // between selectedChip[2] and selectedChip[3], for instance, shows the sprite of index 2.
        if (remainder == UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[0].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[0].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips;
        }
        else if (remainder >= UIManager.Instance.selectedChip[1].GetComponent<HoverButton>().chips && remainder < UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[1].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[1].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[1].GetComponent<HoverButton>().chips;
        }
        else if (remainder >= UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips && remainder < UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[2].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[2].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[2].GetComponent<HoverButton>().chips;
        }
        else if (remainder >= UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips && remainder < UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[3].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[3].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[3].GetComponent<HoverButton>().chips;
        }
        else if (remainder >= UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips && remainder < UIManager.Instance.selectedChip[5].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[4].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[4].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[4].GetComponent<HoverButton>().chips;
        }
        else if (remainder >= UIManager.Instance.selectedChip[5].GetComponent<HoverButton>().chips && remainder < UIManager.Instance.selectedChip[6].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[5].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[5].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[5].GetComponent<HoverButton>().chips;
        }
        else if(remainder >= UIManager.Instance.selectedChip[6].GetComponent<HoverButton>().chips)
        {

            betChip.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[6].GetComponent<Image>().sprite;
            wheelButton.GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.selectedChip[6].GetComponent<Image>().sprite;
            remainder -= UIManager.Instance.selectedChip[6].GetComponent<HoverButton>().chips;
        }
    }



    void OnDestroy()
    {
        // Null when the object is destroyed before Start has run.
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtn52C.Remove(this);
    }
}
