/*
 * A betting spot the player clicks to place or undo chips on one seat, named by its GameObject.
 * Left click asks the parent GameAB to bet the current chip, and right click asks it to clear the
 * latest step. GameAB then reports the seat's running total back through valueUpdates, which
 * updates the label and records the step in betHistory. OnUndo walks that history back, and Clear
 * resets the seat and removes it from GameAB.seatBetDict. Each button adds itself to the static
 * GameAB.betButtons list in Start and removes itself in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ABC1
{
    public class BetButtonAB : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [HideInInspector]
        public string seat;
        private Galnevio.GameController gameController;
        bool onMouseOver;
        /// <summary>
        /// Seat total as of the last valueUpdates call that was not an undo, used to work out each
        /// new step.
        /// </summary>
        int lastBet;
        [HideInInspector]
        public int chipValue { get; set; }
        InputField inputField;
        /// <summary>
        /// One entry per bet step, holding that step's size rather than the running total, so an
        /// undo can take back exactly the last step.
        /// </summary>
        public LinkedList<int> betHistory { get; set; }
        /// <summary>
        /// Looks up the parent hierarchy on every access instead of caching, so the button always
        /// uses whichever GameAB it currently sits under.
        /// </summary>
        GameAB gameS
        {
            get
            {
                return GetComponentInParent<GameAB>();
            }
        }


        // Use this for initialization
        void Start()
        {
            gameController = Galnevio.GameController.Instance;
            GameAB.betButtons.Add(this);
            // The seat key is the GameObject name, the same string the bet requests send, so
            // seatBetDict entries and server requests refer to the same seat.
            seat = name;
            betHistory = new LinkedList<int>();
        }

        private void OnEnable()
        {
            
        }

        

        private void OnDisable()
        {
           
        }
        private void OnDestroy()
        {
            if (betHistory != null)
            {
                betHistory.Clear();
            }
            GameAB.betButtons.Remove(this);
        }


        // Send the typed bet for this button to the server
        private void SendBetRequest(string chipData)
        {
            if (inputField.gameObject.activeSelf)
            {
                if (chipData.Length > 0)
                {
                    int val = int.Parse(chipData);
                    gameS.SendBetRequest(gameObject.name, val, (e) => OnError(e));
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
        }
        // Send a bet request for this button
        public void numberSelection()
        {
            gameS.PlayMusic(GameUtils.Music.BUTTON);
            gameS.SendBetRequest(gameObject.name, (e) => OnError(e));
        }
        public void DisableInputField()
        {
            if (inputField)
            {
                inputField.gameObject.SetActive(false);
            }
        }
        // Handle an error returned for a bet request
        public void OnError(Exception e)
        {
            // Removes the last typed character when more than one is left, so the field falls back
            // toward the amount held before the rejected entry. Exceptions of other types only get
            // this trim and no status message.
            if (inputField != null && inputField.text.Length > 1)
            {
                inputField.text = inputField.text.Substring(0, inputField.text.Length - 1);
            }
            // Check for errors we know about
            if (e is NotEnoughCoinsException)
            {
                gameS.UpdateStatusMsg(Constants_AB.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                gameS.UpdateStatusMsg(Constants_AB.MAX_LIMIT_REACHED);
            }
        }

        // Change the bet value on a bet button number
        public void valueUpdates(int chip, bool undo = false)
        {
            // Needs the second child to have a child carrying a Text component; that is where the
            // amount label sits.
            gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
            chipValue = chip;
            if (chip > 0)
            {
                if (inputField != null)
                {
                    inputField.text = chip.ToString();
                }
                gameS.EnablePlayButton(GameUtils.ButtonType.TRIPLE, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.BET, true);
                if (!undo)
                {
                    int tempBet = chip - lastBet;
                    betHistory.AddLast(tempBet);
                    lastBet = chip;
                }
            }
            else
            {
                Clear();
            }
        }

        public void Clear()
        {
            if (inputField != null)
            {
                inputField.text = "";
            }
            gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
            chipValue = 0;
            gameS.seatBetDict.Remove(seat);
            betHistory.Clear();
            lastBet = 0;

            // The play buttons are disabled only once no seat has a bet left in GameAB.
            if (gameS.seatBetDict.Count <= 0)
            {
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.TRIPLE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.BET, false);
            }
        }

        /// <summary>
        /// Needs at least one history entry, because LinkedList.RemoveLast throws
        /// InvalidOperationException on an empty list. With history [10, 20] and lastBet 30, the 20
        /// is removed, lastBet becomes 10, and chip is shown without adding a step. When the last
        /// entry goes, the seat is cleared.
        /// </summary>
        public void OnUndo(int chip)
        {
            int tempBet = betHistory.LastOrDefault();
            betHistory.RemoveLast();
            lastBet -= tempBet;
            valueUpdates(chip, true);
            if (betHistory.Count <= 0)
            {
                Clear();
                gameS.seatBetDict.Remove(seat);
            }
        }

        #region IPointerClickHandler implementation

        public void OnPointerClick(PointerEventData eventData)
        {   
            if (eventData.button == PointerEventData.InputButton.Left)
            {
              numberSelection();
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                gameS.PlayMusic(GameUtils.Music.UNDO);
                int val = 0;
                if (betHistory.Count > 0)
                {
                    // Asks to clear only the latest step, not the whole seat; the local history
                    // changes later, when GameAB reports back.
                    val = betHistory.LastOrDefault();
                    gameS.SendClearSingleBetRequest(val, seat, false);
                }  
            }
        }
        #endregion
        #region IPointerEnterHandler implementation
        public void OnPointerEnter(PointerEventData eventData)
        {
            onMouseOver = true;
            int undoSize = betHistory.Count;
        }
        #endregion
        #region IPointerExitHandler implementation
        public void OnPointerExit(PointerEventData eventData)
        {
            onMouseOver = false;
        }
        #endregion
    }
}
