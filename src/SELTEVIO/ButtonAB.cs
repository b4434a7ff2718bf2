/*
 * Drives one seat bet button of type ANDAR, BAHAR or DOUBLE, listed in the static
 * GameAB.betButtons while alive and keyed by its object name. numberSelection places a bet through
 * GameAB or, in remove mode, requests removal of the last step. valueUpdates and OnUndo take the
 * seat's new total and update labels, sprites, step history and the table's action buttons. clear
 * restores the unselected look, drops the seat from seatBetDict and disables the actions when no
 * seat bets remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace SELTEVIO
{
    public class ButtonAB : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Size of each accepted step, oldest first; null until Start runs.
        /// </summary>
        public LinkedList<int> betHistory { get; set; }
        public enum ButtonSection { ANDAR = 0, BAHAR = 1, DOUBLE = 2 };
        /// <summary>
        /// Decides the label text and which selected and unselected sprites apply.
        /// </summary>
        public ButtonSection buttonSection = ButtonSection.ANDAR;
        /// <summary>
        /// Read only for DOUBLE buttons, to choose between the red and green sprite pairs.
        /// </summary>
        public bool redBtn = false;
        /// <summary>
        /// Total after the latest step, used to turn incoming totals into step sizes.
        /// </summary>
        private int lastBet;
        private GameAB gameS { get { return GetComponentInParent<GameAB>(); } }
        [HideInInspector]
        public int chipValue { get; set; }
        [HideInInspector]
        public string seat;

        void Start()
        {
            GameAB.betButtons.Add(this);
            this.seat = this.name;

            // Init Linked List
            betHistory = new LinkedList<int>();
        }

        void OnDestroy()
        {
            // Start may not have run, so betHistory can still be null.
            if (betHistory != null)
            {
                betHistory.Clear();
            }
            GameAB.betButtons.Remove(this);
        }

        public void numberSelection()
        {
            // In remove mode a press asks to remove the last step instead of placing a bet.
            if (gameS.removeMode)
            {
                UndoBet();
            }else
            {
                gameS.PlayMusic(GameUtils.Music.BUTTON);
                gameS.SendBetRequest(this.gameObject.name, OnError);
                               
            }
        }

        /// <summary>
        /// Only the two known failure types change the status message; other exceptions leave it as
        /// it is.
        /// </summary>
        public void OnError(Exception e)
        {
            if(e is NotEnoughCoinsException)
            {
                gameS.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }else if(e is MaxLimitReachedException)
            {
                gameS.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }

        /// <summary>
        /// chip is the seat's total. Seat names of 1 character give sizes 20/18, 2 or 3 give 16/15,
        /// and other lengths keep 25/18. The label turns white and top-aligned, and the total goes
        /// into the second child, so a total of 0 is written before clear blanks it.
        /// </summary>
        public void valueUpdates(int chip, bool undo = false)
        {
            int textSize = 25;
            int chipSize = 18;
            textSize = 25;
            chipSize = 18;
            if (this.seat.Length == 3)
            {
                textSize = 16;
                chipSize = 15;
            }
            else if (this.seat.Length == 2)
            {
                textSize = 16;
                chipSize = 15;
            }
            else if (this.seat.Length == 1)
            {
                textSize = 20;
                chipSize = 18;
            }

            switch (buttonSection)
            {
                case ButtonSection.ANDAR:
                case ButtonSection.BAHAR:
                    transform.GetChild(0).GetComponent<Outline>().enabled = false;
                    // Shows only the name's second character, so ANDAR and BAHAR names need at
                    // least two characters, otherwise Substring throws; "ab" shows "b".
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name.Substring(1, 1);
                    break;
                case ButtonSection.DOUBLE:
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name;
                    break;
            }
            
            transform.GetChild(0).GetComponent<Text>().fontSize = textSize;
            transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.UpperCenter;
            string chipS = chip.ToString();           

            transform.GetChild(0).GetComponent<Text>().color = Color.white;

            transform.GetChild(1).GetComponent<Text>().text = chipS;
            transform.GetChild(1).GetComponent<Text>().fontSize = chipSize;
            // Set before the sign check; for a total of zero or less, clear sets it back to 0.
            chipValue = chip;
            if (chip > 0)
            {
                switch (buttonSection)
                {
                    case ButtonSection.DOUBLE:
                        changeBtnBG();
                        break;
                    case ButtonSection.ANDAR:
                        // ANDAR and BAHAR selected sprites come from the GameAB on
                        // UIManager.Instance.game, not from the parent lookup.
                        GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameAB>().andarSelectedImg;
                        break;
                    case ButtonSection.BAHAR:
                        GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameAB>().baharSelectedImg ;
                        break;
                }
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
                gameS.SwitchDoubleBtn(true);
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
            	gameS.EnablePlayButton(GameUtils.ButtonType.BET, true);

                // Totals 10 then 25 record steps 10 and 15 and leave lastBet at 25; undo skips
                // this because the step was already removed.
                if (!undo)
                {
                    int v = chip - lastBet;
                    betHistory.AddLast(v);
                    lastBet = chip;
                }
            }
            else
            {
                clear();
            }
        }


        /// <summary>
        /// Picks the red or green selected sprite from redBtn.
        /// </summary>
        public void changeBtnBG()
        {
            if (redBtn)
            {
                GetComponent<Image>().sprite = gameS.redSelectedImg;
            }
            else
            {
                GetComponent<Image>().sprite = gameS.greenSelectedImg;
            }
        }

        /// <summary>
        /// Font size follows name length: 2 or 3 characters give 18, any other length 25. The
        /// second and third children's texts are blanked, so the button needs at least three
        /// children.
        /// </summary>
        public void clear()
        {
            int textSize = 25;
            if (this.name.Length == 3)
            {
                textSize = 18;
            }
            else if (this.name.Length == 2)
            {
                textSize = 18;
            }
            else if (this.name.Length == 1)
            {
                textSize = 25;
            }

            transform.GetChild(0).GetComponent<Text>().fontSize = textSize;
            transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            switch (buttonSection)
            {
                case ButtonSection.BAHAR:
                    transform.GetChild(0).GetComponent<Outline>().enabled = true;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name.Substring(1, 1);
                    // ANDAR and BAHAR labels get their outline back and a fixed Color32, while
                    // DOUBLE labels turn black.
                    transform.GetChild(0).GetComponent<Text>().color = new Color32(149, 25, 2, 255);
                    break;
                case ButtonSection.ANDAR:
                    transform.GetChild(0).GetComponent<Outline>().enabled = true;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name.Substring(1, 1);
                    transform.GetChild(0).GetComponent<Text>().color = new Color32(149, 25, 2, 255);


                    break;
                case ButtonSection.DOUBLE:
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.name;
                    transform.GetChild(0).GetComponent<Text>().color = Color.black;
                    break;
            }
            transform.GetChild(1).GetComponent<Text>().text = "";
            transform.GetChild(2).GetComponent<Text>().text = "";

            switch (buttonSection)
            {
                case ButtonSection.DOUBLE:
                    if (!redBtn)
                    {
                        GetComponent<Image>().sprite = gameS.greenImg;
                    }
                    else
                    {
                        GetComponent<Image>().sprite = gameS.redImg;
                    }
                    break;
                case ButtonSection.ANDAR:
                    GetComponent<Image>().sprite = gameS.andarImg;
                    break;
                case ButtonSection.BAHAR:
                    GetComponent<Image>().sprite = gameS.baharImg;
                    break;
            }
            chipValue = 0;
            // Removing the key before the count check means this seat no longer counts.
            gameS.seatBetDict.Remove(this.seat);
            betHistory.Clear();
            lastBet = 0;

            // Only seat bets are counted. Once none remain, the action buttons and remove mode go
            // off, SwitchDoubleBtn(false) is called and the chip highlight shows again.
            if (gameS.seatBetDict.Count <= 0)
            {
                gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            	gameS.EnablePlayButton(GameUtils.ButtonType.BET, false);
                gameS.removeMode = false;
                gameS.SwitchDoubleBtn(false);
				gameS.betChipsController.chipHighlight.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Rolls back one step, with chip as the new total. History [10, 15] with chip 10 drops 15
        /// and lowers lastBet from 25 to 10. History must not be empty, because RemoveLast throws
        /// on an empty list.
        /// </summary>
        public void OnUndo(int chip)
        {
            int lastStep = betHistory.LastOrDefault();
            betHistory.RemoveLast();
            lastBet -= lastStep;
            valueUpdates(chip, true);

            if (betHistory.Count <= 0)
            {
                clear();
                // clear already removed this key, so this call finds nothing.
                gameS.seatBetDict.Remove(this.seat);
                // Runs after clear switched the double button off, so on the first game it is
                // switched back on.
                if (UIManager.Instance.FirstGame)
                {
                    gameS.SwitchDoubleBtn(true);
                }
            }
        }

        /// <summary>
        /// If any step exists, sends the latest step size with the seat key; local state waits for
        /// OnUndo.
        /// </summary>
        public void UndoBet()
        {
            gameS.PlayMusic(GameUtils.Music.UNDO);

            int chips = 0;
            if (betHistory.Count > 0)
            {
                chips = betHistory.LastOrDefault();                
                gameS.SendClearSingleBetRequest(chips, seat, false);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Right click does the same as UndoBet; other pointer buttons are ignored by this
            // handler.
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                gameS.PlayMusic(GameUtils.Music.UNDO);

                int chips = 0;
                if (betHistory.Count > 0)
                {
                    chips = betHistory.LastOrDefault();                    
                    gameS.SendClearSingleBetRequest(chips, seat, false);
                }
            }
        }
    }
}
