/*
 * Drives one group-bet area on the table. A left click asks GameAB to place a bet or, in remove
 * mode, to take back the last step. A right click refunds the whole area locally. valueUpdates and
 * OnUndo take the area's new total and keep the display and history in step. betHistory stores
 * step sizes rather than running totals, and lastBet stores the latest total, so one step or the
 * whole bet can be rolled back. Clear resets the area and, once no seat or group bets remain,
 * switches the table's action buttons off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ABC1
{
    public class GroupButtonAB : MonoBehaviour, IPointerClickHandler
    {
        #region Fields
        /// <summary>
        /// Members carry explicit numbers, so reordering them leaves each member's integer value
        /// unchanged.
        /// </summary>
        public enum GroupBetType
        {
            SINGLE = 0,
            SMALL = 1,
            PERFECT = 2,
            BIG = 3,
            SPADE = 4,
            HEART = 5,
            DIAMOND = 6,
            CLUB = 7,
            RED = 8,
            BLACK = 9,
            ANDAR = 10,
            BAHAR = 11
        };

		public GroupBetType _groupBetTypes;
		/// <summary>
		/// Amount added by each accepted step, oldest first; it is created in Start, so it is null
		/// until Start has run.
		/// </summary>
		public LinkedList<int> betHistory { get; set; }

        /// <summary>
        /// Total after the latest accepted step; valueUpdates subtracts it from a new total to get
        /// the step size.
        /// </summary>
        private int lastBet = 0;
        /// <summary>
        /// Searches this object and its ancestors for GameAB on every access, so the result is null
        /// outside a GameAB hierarchy.
        /// </summary>
        private GameAB gameS { get { return GetComponentInParent<GameAB>(); } }
        [Header("Buttons")]
        public string[] connectButtons;
        public int chipValue { get; set; }
		public string seat;
        #endregion

        private void Start()
        {
            // Joins the shared static list; OnDestroy takes this button out again.
            GameAB.grpBetButtons.Add(this);
            // The object name becomes the seat key sent with removal requests.
            seat = name;
            // Init Linked List
            betHistory = new LinkedList<int>();
        }

        #region GameObject Visual Effect
        /// <summary>
        /// Blinks the outlines three times, 0.5 s on and 0.5 s off per cycle, about 3 s in all.
        /// </summary>
        internal void StartGlow()
        {
			StartCoroutine(StartGlowAnim(3));
        }

        IEnumerator StartGlowAnim(int length = 1)
        {
            for (int i = 0; i < length; i++)
            {
                EnableGlow();
                yield return new WaitForSeconds(0.5f);
                DisableGlow();
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// Switches on every Outline under the first two children, so the object needs at least two
        /// children; any LeanTween on each outline's object is cancelled before the switch.
        /// </summary>
        internal void EnableGlow()
        {
            Outline[] os1 = transform.GetChild(0).GetComponentsInChildren<Outline>();
            Outline[] os2 = transform.GetChild(1).GetComponentsInChildren<Outline>();
            foreach (Outline o in os1)
            {
                LeanTween.cancel(o.gameObject);
                o.enabled = true;
            }
            foreach (Outline o in os2)
            {
                LeanTween.cancel(o.gameObject);
                o.enabled = true;
            }
        }

        /// <summary>
        /// Counterpart of EnableGlow that switches the same outlines off.
        /// </summary>
        internal void DisableGlow()
        {
            Outline[] os1 = transform.GetChild(0).GetComponentsInChildren<Outline>();
            Outline[] os2 = transform.GetChild(1).GetComponentsInChildren<Outline>();
            foreach (Outline o in os1)
            {
                LeanTween.cancel(o.gameObject);
                o.enabled = false;
            }
            foreach (Outline o in os2)
            {
                LeanTween.cancel(o.gameObject);
                o.enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Right click refunds the whole area at once, and left click goes through ClickButton;
        /// other pointer buttons do nothing.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                Undo();
            }
            else if (eventData.button == PointerEventData.InputButton.Left)
            {
                ClickButton();
            }
        }

        /// <summary>
        /// Only calls GameAB and changes no local state, so the display and history change only
        /// when valueUpdates or OnUndo runs.
        /// </summary>
        private void ClickButton()
        {
            if (gameS.removeMode)
            {
                gameS.PlayMusic(GameUtils.Music.UNDO);

                // With an empty history only the undo sound plays.
                if (betHistory.Count > 0)
                {
                    // Sends the latest step, not the total: with history [10, 15] the request
                    // carries 15.
                    int chips = betHistory.LastOrDefault();
                    gameS.SendClearSingleBetRequest(chips, seat,false);
                }
            }
            else
            {
                // The object name is passed as both identifying arguments, and OnError is handed
                // over for failures.
                gameS.SendGroupBetRequest(gameObject.name, gameObject.name, OnError);
            }
        }

        /// <summary>
        /// Drops the groupBetDict entry, zeroes chipValue, blanks the amount label and hides the
        /// chip badge under the second child.
        /// </summary>
        public void Clear()
        {
            if (gameS.groupBetDict.ContainsKey(name))
                gameS.groupBetDict.Remove(name);

            chipValue = 0;
            this.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
            this.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);

            // The action buttons go off, remove mode ends and the chip highlight shows only when
            // no seat bets and no group bets remain.
            if (gameS.seatBetDict.Count <= 0 && gameS.groupBetDict.Count <= 0)
            {
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.BET, false);
				gameS.removeMode = false;
				gameS.chipHighLight.gameObject.SetActive(true);
            }
            betHistory.Clear();
            lastBet = 0;
        }

        /// <summary>
        /// Sums every step, for example [10, 15] gives 25. It takes that sum from inPlay and adds
        /// it to balance without sending a request. An empty history sums to 0 and leaves balance
        /// unchanged.
        /// </summary>
        public void Undo()
        {
            // This local shadows the chipValue property.
            int chipValue = 0;
            foreach (int v in betHistory)
            {
                chipValue += v;
            }
            lastBet -= chipValue;
            valueUpdates(chipValue, true);
            // Clear runs after the display update, so the area ends blank and Clear's own check
            // decides the button state.
            Clear();
            gameS.inPlay -= chipValue;
            gameS.balance += chipValue;
            gameS.UpdateBalance(gameS.balance);
            gameS.UpdatePlayForChips(gameS.inPlay);
        }

        /// <summary>
        /// Removes one step after a single-step removal, where chip is the new total. With [10, 15]
        /// and chip 10, the step 15 goes, lastBet drops from 25 to 10, and 10 is shown. History
        /// must not be empty, because LinkedList.RemoveLast throws on an empty list.
        /// </summary>
        public void OnUndo(int chip)
        {
            int lastStep = betHistory.LastOrDefault();
            betHistory.RemoveLast();
            lastBet -= lastStep;
            valueUpdates(chip, true);

            if (betHistory.Count <= 0)
            {
                Clear();
                // Clear already removed this key, so this Remove finds nothing.
                gameS.groupBetDict.Remove(gameObject.name);
            }
        }

        /// <summary>
        /// chip is the area's total, so totals 10 then 25 record steps 10 and 15. undo skips
        /// recording because the step was already taken off. initBet shows the amount without
        /// enabling the action buttons. A total of zero or less resets through Clear.
        /// </summary>
        public void valueUpdates(int chip, bool undo = false, bool initBet = false)
        {
            if (chip > 0)
            {
                if (!undo)
                {
                    int v = chip - lastBet;
                    betHistory.AddLast(v);
                    lastBet = chip;
                }

                // The total goes to the main label and to the chip badge, which is made visible.
                this.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
                this.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                this.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();

                if (!initBet)
                {
                    gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
                    gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
                    gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                    gameS.EnablePlayButton(GameUtils.ButtonType.BET, true);
                    gameS.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
                }
            }
            else
            {
                Clear();
            }
        }

        void OnDestroy()
        {

            // Start may not have run before destruction, so betHistory can still be null.
            if (betHistory != null)
			{
				betHistory.Clear();
			}
            GameAB.grpBetButtons.Remove(this);
        }
        /// <summary>
        /// Maps the two known failure types to status text; any other exception sets an empty
        /// message.
        /// </summary>
        void OnError(Exception e)
        {
            string errMsg = "";
            if (e is NotEnoughCoinsException)
            {
                errMsg = Constants_AB.NOT_ENOUGH_POINTS;
            }
            else if (e is MaxLimitReachedException)
            {
                errMsg = Constants_AB.MAX_LIMIT_REACHED;
            }

            gameS.UpdateStatusMsg(errMsg);
        }
    }
}
