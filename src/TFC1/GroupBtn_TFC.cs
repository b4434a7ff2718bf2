/*
 * Handles a group bet laid across the seat buttons named in ConnectButtons, three for a row group
 * and four otherwise. A left click asks the game to place the group bet. A right click builds a
 * map from each connected seat that has a bet to the amount to take back, and sends it as one
 * group undo. childBetValue counts the group bets stacked on each connected seat, and
 * chipValueHistory lists group chip values, trimmed from its end on undo; Button_TFC's right-click
 * undo lowers both too. ValueUpdates and OnUndo track the total and its increments as Button_TFC
 * does.
 */
using System.Collections.Generic;
using System.Linq;
using GameUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TFC1
{
    public class GroupBtn_TFC : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler
    {
        public enum GroupBetType
        {
            AH,
            AS,
            AD,
            AC,
            AJ,
            AQ,
            AK,
            AA,
            AT,
            AN
        }

        public bool isButtonGroup;
        [Header("Buttons")]
        public string[] ConnectButtons;
        public GroupBetType _groupBetTypes;
        private int lastBet;
        /// <summary>
        /// The group's current total, set by ValueUpdates and zeroed by Clear.
        /// </summary>
        public int ChipValue { get; set; }
        GameTFC gameS { get { return GetComponentInParent<GameTFC>(); } }

        public GameObject valueChipG { get; set; }

        public LinkedList<int> betHistory { get; set; }

        public string seat;
        public bool row;
        public int tab;
        public bool isGroupbet;
        /// <summary>
        /// One counter per ConnectButtons entry, sized in Start. Button_TFC indexes it by a digit
        /// of its seat name.
        /// </summary>
        public int[] childBetValue;
        public int GroupbetCount;
        private int[] childValues;
        public int temp;
        public int totalWinAmt;
        public List<int> chipValueHistory = new List<int>();
        /// <summary>
        /// Sizes childBetValue, creates betHistory and registers in the static grpBetButtons list.
        /// Clicks, undo and GetTotalWinAmt depend on this having run.
        /// </summary>
        void Start()
        {
            childBetValue = new int[ConnectButtons.Length];
            GroupbetCount = 0;
            chipValueHistory.Clear();
            seat = name;
            betHistory = new LinkedList<int>();
            GameTFC.grpBetButtons.Add(this);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Only groups flagged isButtonGroup show their Image on hover.
            if (isButtonGroup)
            {
                GetComponent<Image>().enabled = true;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (isButtonGroup)
            {
                GetComponent<Image>().enabled = false;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Right clicks undo and left clicks bet; other buttons do nothing.
            if(eventData.button == PointerEventData.InputButton.Right)
            {
                Undo();
                return;
            }else if(eventData.button == PointerEventData.InputButton.Left)
            {
                ClickBtn();
            }
        }

        private void ClickBtn()
        {
            gameS.PlayMusic(Music.BUTTON);
            // The prior total is stored before the request, so the later total can be split into
            // increments.
            lastBet = ChipValue;
            gameS.SendBetArrayRequest(2, row, tab, name, OnError);
        }

        private void OnError(System.Exception e)
        {
            // Unlike Button_TFC.OnError, any other exception still reaches UpdateStatusMsg, with
            // an empty message.
            string errMsg = "";
            if (e is NotEnoughCoinsException)
            {
                errMsg = Constants_TFC.NOT_ENOUGH_POINTS;
            }
            else if (e is MaxLimitReachedException)
            {
                errMsg = Constants_TFC.MAX_LIMIT_REACHED;
            }
            gameS.UpdateStatusMsg(errMsg);
        }

        private void Undo()
        {
            gameS.PlayMusic(Music.UNDO);
            
            Dictionary<string, int> chipDict = new Dictionary<string, int>();
            // The counter stops at zero rather than going negative.
            if(GroupbetCount > 0)
            {
                GroupbetCount--;
            }
           

            // Each connected seat's counter drops by one, down to zero, whether or not that seat
            // still has a bet.
            for (int i = 0; i < childBetValue.Length; i++)
            {
                if (childBetValue[i] > 0)
                {
                    childBetValue[i] -= 1;
                }
            }
            // With recorded group chips, every connected seat that still has a bet gets the newest
            // group chip value as its amount, and that value is dropped once for the whole group.
            // For example, history [10, 25] over two betting seats sends 25 for each and leaves
            // [10].
            if (chipValueHistory.Count > 0)
            {
                foreach (string btnName in ConnectButtons)
                {
                    if (gameS.seatBetDict.ContainsKey(btnName))
                    {
                        if (GameObject.Find(btnName).GetComponent<Button_TFC>())
                        {
                            // Lowers the seat's parentName stack pointer, as the seat's own
                            // right-click undo would.
                            GameObject.Find(btnName).GetComponent<Button_TFC>().groupBetCount--;
                            UpdateTotalAmount();
                        }
                        int value = chipValueHistory[chipValueHistory.Count - 1];
                        chipDict.Add(btnName, value);
                    }
                }
                chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
            }
            else
            {
                // Without group chip history, each betting seat's own newest increment is sent
                // instead.
                foreach (string btnName in ConnectButtons)
                {
                    if (gameS.seatBetDict.ContainsKey(btnName))
                    {

                        Button_TFC button = null;
                        if (GameObject.Find(btnName).GetComponent<Button_TFC>())
                        {
                            button = GameObject.Find(btnName).GetComponent<Button_TFC>();
                            button.groupBetCount--;
                            UpdateTotalAmount();

                            
                        }
                        int value = button.betHistory.LastOrDefault();
                        chipDict.Add(btnName, value);
                    }
                }
            }
            isGroupbet = false;
            // The map is sent even when empty, which happens when no connected seat has a bet.
            gameS.SendUndoGroupBetRequest(chipDict);
        }

        /// <summary>
        /// Zeroes the counters, history and total and leaves the game's group dictionary. Once no
        /// seat or group bets remain, bet, double and clear turn off, and repeat is offered only if
        /// a previous seat or group bet is stored.
        /// </summary>
        public void Clear()
        {
            GroupbetCount = 0;
            clearV();
            gameS.groupBetDict.Remove(name);
            ChipValue = 0;
            betHistory.Clear();
            lastBet = 0;
            UpdateTotalAmount();
            if (gameS.seatBetDict.Count <= 0 && gameS.groupBetDict.Count <= 0)
            {
                gameS.EnableGameButtons(ButtonType.CLEAR, false);
                gameS.EnableGameButtons(ButtonType.DOUBLE, false);
                gameS.EnableGameButtons(ButtonType.BET, false);
                if (gameS.previousBet.Count > 0 || gameS.previousGroupBet.Count > 0)
                {
                    gameS.EnableGameButtons(ButtonType.REPEAT, true);
                }
                else
                {
                    gameS.EnableGameButtons(ButtonType.REPEAT, false);
                }
            }
        }

        /// <summary>
        /// chip is the new group total. Unlike Button_TFC.OnUndo, which searches by amount, the
        /// newest increment is removed outright, so the history must be non-empty or RemoveLast
        /// throws. For example, history [20,40], lastBet 60 and chip 20 leave [20] and lastBet 20.
        /// </summary>
        public void OnUndo(int chip)
        {
            int curChip = betHistory.LastOrDefault();
            betHistory.RemoveLast();
            lastBet -= curChip;
            ValueUpdates(chip, true);
            if (betHistory.Count <= 0)
            {
                Clear();
                gameS.groupBetDict.Remove(gameObject.name);
            }
        }

        /// <summary>
        /// chip is the new group total, and only the rise is stored: lastBet 20 and chip 60 add 40
        /// to betHistory. A total of zero or less clears the group.
        /// </summary>
        public void ValueUpdates(int chip, bool undo = false)
        {
            ChipValue = chip;
            if (chip > 0)
            {
                BetButtonChipUpdate();
                if (!undo)
                {
                    int curChip = chip - lastBet;
                    betHistory.AddLast(curChip);
                    lastBet = chip;
                }
                gameS.EnableGameButtons(ButtonType.DOUBLE, true);
                gameS.EnableGameButtons(ButtonType.CLEAR, true);
                gameS.EnableGameButtons(ButtonType.BET, true);
            }
            else {
                Clear();
            }
        }

        /// <summary>
        /// Zeroes each per-seat counter and empties the chip value list, keeping the array's size.
        /// </summary>
        public void clearV()
        {
            for (int i = 0; i < childBetValue.Length; i++)
            {
                childBetValue[i] = 0;
            }
            chipValueHistory.Clear();
        }

        private void BetButtonChipUpdate()
        {
        }

        public void UpdateTotalAmount()
        {
            BetButtonChipUpdate();
        }

        /// <summary>
        /// Returns the sum of chipValueHistory only while every connected seat holds a positive bet
        /// and GroupbetCount is above zero, and 0 otherwise; for example, [10, 25] gives 35. It
        /// also leaves temp holding the smallest childBetValue.
        /// </summary>
        public int GetTotalWinAmt()
        {
            totalWinAmt = 0;
            childValues = childBetValue;
            if (childValues.Length > 0)
            {
                temp = childValues[0];
                foreach (int b in childValues)
                {
                    if (b < temp)
                    {
                        temp = b;
                    }
                }
            }
            if (hasAllConnectbuttons())
            {
                if(GroupbetCount>0)
                {
                    foreach(int chip in chipValueHistory)
                    {
                        totalWinAmt += chip;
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
        /// Row groups check the first three ConnectButtons and other groups the first four, so the
        /// array needs that many entries or indexing throws. A seat counts only if it is in
        /// seatBetDict with a value above zero, so bets of 5, 0 and 5 give false.
        /// </summary>
        private bool hasAllConnectbuttons()
        {
            bool hasAll = false;
            if (row)
            {
                int bet0;
                gameS.seatBetDict.TryGetValue(ConnectButtons[0], out bet0);
                int bet1;
                gameS.seatBetDict.TryGetValue(ConnectButtons[1], out bet1);
                int bet2;
                gameS.seatBetDict.TryGetValue(ConnectButtons[2], out bet2);
                if (gameS.seatBetDict.ContainsKey(ConnectButtons[0]) && gameS.seatBetDict.ContainsKey(ConnectButtons[1]) && gameS.seatBetDict.ContainsKey(ConnectButtons[2]))
                {
                    if ((bet0 > 0) && (bet1 > 0) && (bet2 > 0))
                    {
                        hasAll = true;
                    }
                    else {
                        hasAll = false;
                    }
                }
                else {
                    hasAll = false;
                }
            }
            else {
                int bet0;
                gameS.seatBetDict.TryGetValue(ConnectButtons[0], out bet0);
                int bet1;
                gameS.seatBetDict.TryGetValue(ConnectButtons[1], out bet1);
                int bet2;
                gameS.seatBetDict.TryGetValue(ConnectButtons[2], out bet2);
                int bet3;
                gameS.seatBetDict.TryGetValue(ConnectButtons[3], out bet3);
                if (gameS.seatBetDict.ContainsKey(ConnectButtons[0]) && gameS.seatBetDict.ContainsKey(ConnectButtons[1]) && gameS.seatBetDict.ContainsKey(ConnectButtons[2]) && gameS.seatBetDict.ContainsKey(ConnectButtons[3]))
                {
                    if ((bet0 > 0) && (bet1 > 0) && (bet2 > 0) && (bet3 > 0))
                    {
                        hasAll = true;
                    }
                    else {
                        hasAll = false;
                    }
                }
                else {
                    hasAll = false;
                }
            }
            return hasAll;
        }

        public void ClearPlay(bool enable)
        {
           
        }

        /// <summary>
        /// Leaves the static grpBetButtons list so that it holds no destroyed groups.
        /// </summary>
        void OnDestroy()
        {
            if (betHistory != null)
            {
                betHistory.Clear();
            }
            GameTFC.grpBetButtons.Remove(this);
        }
    }
}
