/*
 * Handles one betting seat whose bet is mirrored on a second object, wheelButton. A click asks the
 * game to add a chip, or in remove mode to take back the newest increment. A right click also
 * unwinds any group bet stacked on the seat. ValueUpdates and OnUndo receive the seat's new total,
 * and betHistory records each increment as the difference from lastBet, the total before it.
 * Children 1, 3 and 4 of both transforms, and child 5 of this one, are reached by index, so
 * reordering the prefab's children changes what shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameUtils;
using UnityEngine.EventSystems;

namespace TFC1
{
    [RequireComponent(typeof(Button))]
    public class Button_TFC : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [HideInInspector]
        public string seat;
        public int betButtonValue;
        /// <summary>
        /// The seat's previous total. A new total minus this gives the increment stored in
        /// betHistory, and Clear resets it to 0.
        /// </summary>
        private int lastBet;
        /// <summary>
        /// A stack of who placed each bet: "S" for a direct click, otherwise a group object's name.
        /// groupBetCount points just past the top; an undo lowers it without removing the entry.
        /// </summary>
        public List<string> parentName = new List<string>();
        public int groupBetCount;
        public bool lastbetGroup;
        public Transform wheelButton;
        private int temp;

        GameTFC gameS { get { return transform.GetComponentInParent<GameTFC>(); } }
        /// <summary>
        /// Increments of the seat's bet, oldest first and newest last. It is created in InitButton,
        /// so the click, undo and update methods need InitButton to have run.
        /// </summary>
        public LinkedList<int> betHistory { get; set; }

        /// <summary>
        /// Nothing in this class sets it, so a caller must assign it before ValueUpdates or
        /// DisableInputField run; they use its Image and its child 0 Text.
        /// </summary>
        public GameObject valueChipG { get; set; }

        private enum ButtonState
        {
            NORMAL,
            BET,
            WIN
        }

        /// <summary>
        /// Uses the object's name as the seat key, registers in the static GameTFC.betButtons list
        /// that OnDestroy leaves, and adds ButtonClick as a listener. A second call would register
        /// and listen twice.
        /// </summary>
        public void InitButton()
        {
            seat = name;
            GameTFC.betButtons.Add(this);
            DisableHighlight();
            DisableWinPanel();
            betHistory = new LinkedList<int>();
            GetComponent<Button>().onClick.AddListener(ButtonClick);
            UpdateState(ButtonState.NORMAL);
        }

        // send request to server
        private void SendBetRequest(string chipData)
        {
            if (chipData.Length > 0)
            {
                int chip = int.Parse(chipData);
                gameS.SendBetRequest(seat, chip, OnError);
            }
            else
            {
                if (gameS.seatBetDict.ContainsKey(seat))
                {
                    gameS.SendClearSingleBetRequest(gameS.seatBetDict[seat], seat, false);
                }
                else
                {
                    Clear();
                }
            }
        }

        public void DisableInputField()
        {
            // With a bet, the chip images and the label are shown. Without one, the labels get a
            // single space rather than an empty string, so ClearPlay's non-empty check still
            // passes.
            if (betButtonValue > 0)
            {
                transform.GetChild(4).GetComponent<Image>().enabled = true;
                wheelButton.GetChild(4).GetComponent<Image>().enabled = true;
                valueChipG.transform.GetChild(0).GetComponent<Text>().enabled = true;
            }
            else
            {
                valueChipG.transform.GetChild(0).GetComponent<Text>().enabled = true;
                transform.GetChild(4).GetChild(0).GetComponent<Text>().text = " ";
                wheelButton.GetChild(4).GetChild(0).GetComponent<Text>().text = " ";
            }
        }

        /// <summary>
        /// Only the two listed exceptions change the status text; any other exception is ignored
        /// here.
        /// </summary>
        public void OnError(Exception e)
        {
            if (e is NotEnoughCoinsException)
            {
                gameS.UpdateStatusMsg(Constants_TFC.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                gameS.UpdateStatusMsg(Constants_TFC.MAX_LIMIT_REACHED);
            }
        }

        private void UpdateState(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.NORMAL:
                    break;
                case ButtonState.BET:
                    break;
                case ButtonState.WIN:
                    break;
            }
        }

        internal void Reset()
        {
            DisableInputField();
        }
        public void ButtonClick()
        {
            //Call undo 
            if (gameS.removeMode)
            {
                gameS.PlayMusic(Music.UNDO);
                // With no history there is nothing to take back, so the undo sound plays but no
                // request is sent.
                if (betHistory.Count > 0)
                {
                    gameS.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat, false);
                }
            }
            else//Add chips
            {
                  // The "S" entry is pushed at the top, ahead of entries an undo left behind, and
                  // the right-click undo pops it.
                  gameS.SendBetRequest(seat, OnError);
                  gameS.PlayMusic(Music.BUTTON);
                  // Incrementing first and then inserting at count minus one puts the new entry at
                  // the top. For example, count 1 with [S, G] becomes count 2 with [S, S, G].
                  groupBetCount++;
                  parentName.Insert(groupBetCount - 1, "S");
            }
        }

        /// <summary>
        /// A right click with history pops the parentName stack. If the popped entry names a group,
        /// that group's counter for this seat drops by one and its newest chip value is removed.
        /// Then the seat's own newest increment is sent for removal.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(eventData.button == PointerEventData.InputButton.Right)
            {
                if (betHistory.Count > 0 )
                {
                    if (parentName.Count > 0 && groupBetCount>0)
                    {
                        groupBetCount--;
                        // Group entries are looked up with GameObject.Find, which sees only active
                        // objects, so the group must stay active and keep its name.
                        if (parentName[groupBetCount] != "S")
                        {
                            GroupBtn_TFC parent = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupBtn_TFC>();

                            // Row groups index childBetValue by the seat's first character and
                            // column groups by its second. Seat "23" maps to index 2 in a row
                            // group and 3 in a column group, so those characters must be digits
                            // within range.
                            if (parent.row)
                            {
                                if (parent.childBetValue[int.Parse(seat.Substring(0, 1))] > 0)
                                {
                                    parent.childBetValue[int.Parse(seat.Substring(0, 1))] = parent.childBetValue[int.Parse(seat.Substring(0, 1))] - 1;
                                    if (parent.chipValueHistory.Count > 0)
                                    {
                                        parent.chipValueHistory.RemoveAt(parent.chipValueHistory.Count - 1);
                                    }
                                }
                                parent.UpdateTotalAmount();
                            }
                            else
                            {
                                if (parent.childBetValue[int.Parse(seat.Substring(1, 1))] > 0)
                                {
                                    parent.childBetValue[int.Parse(seat.Substring(1, 1))] = parent.childBetValue[int.Parse(seat.Substring(1, 1))] - 1;
                                    if (parent.chipValueHistory.Count > 0)
                                    {
                                        parent.chipValueHistory.RemoveAt(parent.chipValueHistory.Count - 1);
                                    }
                                }
                                parent.UpdateTotalAmount();

                            }
                            gameS.UpdateTotalBalanceGroup();
                        }
                    }
                    gameS.PlayMusic(Music.UNDO);
                    // This is sent whether or not a group entry was popped, so each right click
                    // with history takes back one increment.
                    gameS.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat, false);
                }
            }
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        /// <summary>
        /// chip is the seat's new total after removal; the newest increment of the amount taken
        /// back leaves, so a group's chip under later ones can go. The history must be non-empty,
        /// or Remove throws. Example: history [10,50], lastBet 60, chip 50 → history [50], lastBet
        /// 50.
        /// </summary>
        public void OnUndo(int chip)
        {
            int curChip = lastBet - chip;
            // If no node equals the difference, the newest node is removed instead. For example,
            // history [10,50], lastBet 60 and chip 25 give a difference of 35, which matches
            // nothing, so 50 is removed and lastBet becomes 25.
            betHistory.Remove(betHistory.FindLast(curChip) ?? betHistory.Last);
            lastBet -= curChip;
            ValueUpdates(chip, true);
            // An empty history means the seat holds nothing, so it leaves the game's seat
            // dictionary and its visuals are reset.
            if (betHistory.Count <= 0)
            {
                gameS.seatBetDict.Remove(seat);
                Clear();
            }
        }

        /// <summary>
        /// chip is the seat's new total. A positive total shows the value on both objects, picks
        /// the chip sprite, and enables the double, bet, clear and remove controls; zero or less
        /// clears the seat. Passing undo as true skips recording, because OnUndo has already
        /// adjusted betHistory and lastBet.
        /// </summary>
        public void ValueUpdates(int chip, bool undo = false)
        {
            betButtonValue = chip;
            if (chip > 0)
            {
                valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip + "";
                valueChipG.GetComponent<Image>().enabled = true;
                transform.GetChild(1).gameObject.SetActive(true);
                transform.GetChild(4).GetComponent<Image>().enabled = true;
                transform.GetChild(4).GetChild(0).GetComponent<Text>().text = chip + "";
                wheelButton.GetChild(1).gameObject.SetActive(true);
                wheelButton.GetChild(4).GetComponent<Image>().enabled = true;
                wheelButton.GetChild(4).GetChild(0).GetComponent<Text>().text = chip + "";
                if (!undo)
                {
                    // Only the rise is stored: totals of 10 then 60 record 10 and 50.
                    int curChip = chip - lastBet;
                    betHistory.AddLast(curChip);
                    lastBet = chip;
                }
                BetButtonChipUpdate();
                gameS.EnableGameButtons(ButtonType.DOUBLE, true);
                gameS.EnableGameButtons(ButtonType.BET, true);
                gameS.EnableGameButtons(ButtonType.CLEAR, true);
                gameS.EnableGameButtons(ButtonType.REMOVE, true);
                UpdateState(ButtonState.BET);
            }
            else
            {
                Clear();
                UpdateState(ButtonState.NORMAL);
            }
            gameS.UpdateTotalBalanceGroup();
        }

        /// <summary>
        /// Resets the seat's value, history, group stack and visuals, and drops the seat from the
        /// game's seat dictionary. If no seat bets remain, the bet, double, clear and remove
        /// controls turn off, evens and odds turn on, and remove mode ends.
        /// </summary>
        internal void Clear()
        {
            betButtonValue = 0;
            groupBetCount = 0;
            parentName.Clear();
            lastbetGroup = false;
            gameS.seatBetDict.Remove(seat);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(4).GetComponent<Image>().enabled = false;
            transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "";
            wheelButton.GetChild(1).gameObject.SetActive(false);
            wheelButton.GetChild(4).GetComponent<Image>().enabled = false;
            wheelButton.GetChild(4).GetChild(0).GetComponent<Text>().text = "";
            betHistory.Clear();
            lastBet = 0;
            gameS.UpdateTotalBalanceGroup();
            UpdateState(ButtonState.NORMAL);
            if (gameS.seatBetDict.Count <= 0)
            {
                gameS.EnableGameButtons(ButtonType.CLEAR, false);
                gameS.EnableGameButtons(ButtonType.REMOVE, false);
                gameS.EnableGameButtons(ButtonType.DOUBLE, false);
                gameS.EnableGameButtons(ButtonType.BET, false);
                gameS.EnableGameButtons(ButtonType.EVENS, true);
                gameS.EnableGameButtons(ButtonType.ODDS, true);
                gameS.removeMode = false;
                if (gameS.betChipsController.showHighlight)
                {
                    gameS.betChipsController.chipHighlight.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Keeps the sprite of the last betChips entry whose value is at most the total, so with
        /// values in ascending order the largest fitting chip shows. For example, values 1, 5 and
        /// 25 with a total of 30 pick 25. Below the smallest value, the sprite stays as it was.
        /// </summary>
        private void BetButtonChipUpdate()
        {
            int chip = betButtonValue;
            for (int i = 0; i < gameS.betChipsController.betChips.Length; i++)
            {
                if (chip >= gameS.betChipsController.betChips[i].chipValue)
                {
                    valueChipG.GetComponent<Image>().sprite = gameS.betChipsController.betChips[i].GetComponent<Image>().sprite;
                    transform.GetChild(4).GetComponent<Image>().sprite = gameS.betChipsController.betChips[i].GetComponent<Image>().sprite;
                    wheelButton.GetChild(4).GetComponent<Image>().sprite = gameS.betChipsController.betChips[i].GetComponent<Image>().sprite;
                }
            }
        }

        private void OnDestroy()
        {
            if (betHistory != null)
            {
                betHistory.Clear();
            }
            GameTFC.betButtons.Remove(this);
        }

        public void ClearPlay(bool enable)
        {
            // Both labels are blanked only when enable is true and this label is not already
            // empty.
            if (gameObject.transform.GetChild(4).GetChild(0).GetComponent<Text>().text != "")
            {

                if (enable)
                {
                    transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "";
                    wheelButton.GetChild(4).GetChild(0).GetComponent<Text>().text = "";
                }
            }
        }
        public void ShowHighlight()
        {
            transform.GetChild(3).gameObject.SetActive(true);
            wheelButton.GetChild(3).gameObject.SetActive(true);
            // Invoke calls by method name, so renaming DisableHighlight breaks this without an
            // error. An earlier pending call is cancelled, so each highlight stays its full 4 s.
            CancelInvoke("DisableHighlight");
            Invoke("DisableHighlight", 4);
        }

        public void DisableHighlight()
        {
            transform.GetChild(3).gameObject.SetActive(false);
            wheelButton.GetChild(3).gameObject.SetActive(false);
        }

        /// <summary>
        /// Writes the amount into child 1 of child 5. The panel hides after 4 s, and a new win
        /// restarts that timer.
        /// </summary>
        internal void ShowWinData(int totalWinAmount)
        {
            transform.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(5).GetChild(1).GetComponent<Text>().text = totalWinAmount.ToString();
            CancelInvoke("DisableWinPanel");
            Invoke("DisableWinPanel", 4);
        }

        public void DisableWinPanel()
        {
            transform.GetChild(5).gameObject.SetActive(false);
        }
    }
}
