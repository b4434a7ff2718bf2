/*
 * Makes one betting seat a clickable button that sends bet and undo requests to the parent GameTez
 * and draws the seat's stake as chip images. The game reports back through ValueUpdates, which
 * records each raise as an increment in betHistory, and OnUndo, which pops the last one; Clear
 * wipes the seat and, once no seat holds a bet, returns the play buttons to their idle set.
 * InitButton must run before any click, since it creates betHistory.
 */
using Galnevio;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HR1
{
    [RequireComponent(typeof(Button))]
    public class Button_TZ : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private enum ButtonState
        {
            NORMAL = 0,
            BET = 1,
            WIN = 2,
        }
        /// <summary>
        /// Set to the GameObject name in InitButton and used as this seat's key in seatBetDict.
        /// </summary>
        [HideInInspector]
        public string seat = "";
        public int betButtonValue;
        /// <summary>
        /// Running total last recorded by ValueUpdates, used to turn each new total into an
        /// increment.
        /// </summary>
        private int lastBet = 0;
        public GameObject ChipContainer;
        public GameObject chipImage;

        GameTez gameS
        {
            get
            {
                return transform.GetComponentInParent<GameTez>();
            }
        }

        public LinkedList<int> betHistory { get; set; }

        public void InitButton()
        {
            seat = name;
            GameTez.betButtons.Add(this);
            transform.GetChild(1).GetChild(0).GetComponent<Text>().text = seat;
            betHistory = new LinkedList<int>();
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(ButtonClick);

            UpdateState(ButtonState.NORMAL);
        }

        private void SendBetRequest(string chipData)
        {
            // A non-empty string must parse as an integer and is sent as a bet; an empty one asks
            // to clear the seat's recorded bet, or resets locally if seatBetDict has none.
            if (chipData.Length > 0)
            {
                int chipValue = int.Parse(chipData);
                gameS.SendBetRequest(name, chipValue, OnError);
            }
            else
            {
                if (gameS.seatBetDict.ContainsKey(seat))
                {
                    gameS.SendClearSingleBetRequest(gameS.seatBetDict[seat], seat);
                }
                else
                {
                    Clear();
                }
            }
        }

        public void OnError(System.Exception e)
        {
            // Only these two exception types produce a status message; any other error is ignored
            // here.
            if (e is NotEnoughCoinsException)
            {
                gameS.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                gameS.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
        }

        /// <summary>
        /// Child 1 holds the label at index 0 and an object at index 2 that both NORMAL and BET
        /// hide; WIN leaves the display unchanged.
        /// </summary>
        private void UpdateState(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.NORMAL:
                    transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
                    transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    break;

                case ButtonState.BET:
                    transform.GetChild(1).GetChild(0).GetComponent<Text>().text = betButtonValue.ToString();
                    transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    break;

                case ButtonState.WIN:
                    break;
            }
        }

        /// <summary>
        /// Blanks only the label; stake, history and chip images are kept.
        /// </summary>
        internal void Reset()
        {
            transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
        }

        public void ButtonClick()
        {
            if (gameS.removeMode)
            {
                // Sends the last increment with the seat, e.g. 50 for history [10, 50].
                if (betHistory.Count > 0)
                {
                    gameS.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat);
                    gameS.PlayMusic(GameUtils.Music.UNDO);
                }
            }
            else
            {
                gameS.PlayMusic(GameUtils.Music.BUTTON);
                gameS.SendBetRequest(gameObject.name, OnError);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only right clicks are handled here; left clicks reach ButtonClick via the Button's
            // onClick. The undo sound plays even when there is nothing to undo.
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                gameS.PlayMusic(GameUtils.Music.UNDO);
                if (betHistory.Count > 0)
                    gameS.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat);
            }
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        public void OnUndo(int chip)
        {
            // betHistory must not be empty, since LinkedList.RemoveLast throws
            // InvalidOperationException. Example: history [10, 50] with lastBet 60 becomes [10]
            // with lastBet 10, and chip is shown as the new total without being recorded again.
            int lastBetValue = betHistory.LastOrDefault();
            betHistory.RemoveLast();
            lastBet -= lastBetValue;
            ValueUpdates(chip, true);
            if (betHistory.Count <= 0)
            {
                Clear();
                gameS.seatBetDict.Remove(seat);
            }
        }

        public void ValueUpdates(int chip, bool undo = false)
        {
            betButtonValue = chip;
            BetButtonChipUpdate();

            // A positive total enables clear, double, remove and bet and turns repeat off; zero or
            // less only resets the label.
            if (chip > 0)
            {
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                gameS.EnablePlayButton(GameUtils.ButtonType.BET, true);
                gameS.SwitchRepeat(false);
                if (!undo)
                {
                    // Stores the increment, not the total: totals 10 then 60 give history [10, 50]
                    // and lastBet 60.
                    int val = chip - lastBet;
                    betHistory.AddLast(val);
                    lastBet = chip;
                }
                UpdateState(ButtonState.BET);
            }
            else
            {
                UpdateState(ButtonState.NORMAL);
            }
        }

        internal void Clear()
        {
            betButtonValue = 0;
            gameS.seatBetDict.Remove(seat);
            betHistory.Clear();
            lastBet = 0;
            BetButtonChipUpdate();
            UpdateState(ButtonState.NORMAL);
            // Once no seat has a bet left, the table goes idle: bet controls off, remove mode off,
            // highlight shown, and repeat offered only if a previous bet exists.
            if (gameS.seatBetDict.Count <= 0)
            {               
                gameS.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
                gameS.EnablePlayButton(GameUtils.ButtonType.BET, false);
                gameS.SwitchRepeat(false);

                gameS.removeMode = false;
                if (gameS.betChipsController.showHighlight)                
                    gameS.betChipsController.chipHighlight.gameObject.SetActive(true);

                if (gameS.previousBet.Count > 0)
                {
                    gameS.EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
                    gameS.SwitchRepeat(true);
                }                
            }
        }

        int remaining = 0;
        private void BetButtonChipUpdate()
        {
            // Greedy split from the last chip down, taking each denomination at most once: with
            // chip values 10, 50, 100 a total of 160 gives one of each, and 200 also gives one of
            // each while the remaining 40 gets no image.
            remaining = betButtonValue;
            int[] chipCount = new int[gameS.betChipsController.betChips.Length];
            for (int i = gameS.betChipsController.betChips.Length - 1; i > -1; i--)
            {
                if (remaining >= gameS.betChipsController.betChips[i].GetComponent<BetChip_TZ>().chipValue)
                {
                    chipCount[i]++;
                    remaining -= gameS.betChipsController.betChips[i].GetComponent<BetChip_TZ>().chipValue;
                }
            }
            // Destroy takes effect at the end of the frame, so indexing by childCount stays valid
            // while the old images are removed.
            for (int i = 0; i < ChipContainer.transform.childCount; i++)
            {
                Destroy(ChipContainer.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < chipCount.Length; i++)
            {
                for (int j = 0; j < chipCount[i]; j++)
                {
                    GameObject g;
                    g = Instantiate(chipImage, new Vector3(-50f, -40f, 0f), Quaternion.identity, ChipContainer.transform);
                    g.GetComponent<Image>().sprite = gameS.betChipsController.betChips[i].GetComponent<Image>().sprite;
                    g.transform.localPosition = new Vector3(-40f, -40f, 0f);
                }
            }
        }
    }
}
