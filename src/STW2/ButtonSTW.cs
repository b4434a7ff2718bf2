/*
 * Drives one bet seat button. A left click asks the UI manager to bet on the seat named after this
 * object, and a right click, or a click in remove mode, asks it to take back the last increment.
 * valueUpdates receives the seat's new total: it updates the labels, rebuilds the stack of chip
 * images and records the increment in betHistory. After an undo, OnUndo drops the last increment.
 * Together, betHistory and lastBet let each undo step back by exactly the amount that was added.
 * Each instance registers in GameManager.clearbtnSTW2 on Start and removes itself on destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galnevio;

namespace STW2
{
    public class ButtonSTW : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool redBtn;
        private Animator animator;
        [HideInInspector]
        public string seat;
        Galnevio.GameController gameController;
        bool onMouseOver;
        /// <summary>
        /// Total currently bet on this seat, as last passed to valueUpdates; it is zero after
        /// clear.
        /// </summary>
        [HideInInspector] public int chipValue { get; set; }
        /// <summary>
        /// Seat total at the last recorded bet, used to turn a new total into the increment stored
        /// in betHistory.
        /// </summary>
        private int lastBet;
        /// <summary>
        /// Increments added to this seat, oldest first; the last entry is what an undo takes back.
        /// </summary>
        public LinkedList<int> betHistory { get; set; }
        
        public GameObject ChipContainer;
        public GameObject chipImage;
        /// <summary>
        /// Running leftover while BetButtonChipUpdate breaks the total into chips.
        /// </summary>
        int remaining;

        #region Unity Callbacks

        /// <summary>
        /// seat takes the object's name, which is also the seat name sent with bet requests.
        /// </summary>
        void Start()
        {
            gameController = GameController.Instance;
            GameManager.clearbtnSTW2.Add(this);
            GetComponent<Button>().onClick.AddListener(numberSelection);
            seat = name;
            betHistory = new LinkedList<int>();
        }

        void OnEnable()
        {
            if (animator != null)
            {
                animator.gameObject.SetActive(false);
            }
        }
        void OnDisable()
        {
            if (animator != null)
            {
                animator.gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            if(betHistory!=null){
                betHistory.Clear();
            }
            GameManager.clearbtnSTW2.Remove(this);
        }
        #endregion

        #region game logic
        /// <summary>
        /// In remove mode, a click undoes instead of betting. Otherwise the repeat button is
        /// disabled because a new bet has started, and OnError reports a refused request.
        /// </summary>
        public void numberSelection()
        {
            if (UIManager.Instance.game.GetComponent<GameSpin>().RemoveMode)
            {
                UndoBet();
                return;
            }

            AudioManager.Instance.PlayMusic(GameUtils.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
            UIManager.Instance.SendBetRequest(gameObject.name, OnError);
        }

        /// <summary>
        /// Only asks for the last increment to be cleared; betHistory itself changes when OnUndo
        /// runs. With an empty history, nothing is sent.
        /// </summary>
        public void UndoBet()
        {
            AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);
			int bet = 0;
			if (betHistory.Count > 0)
			{
				bet = betHistory.LastOrDefault();
				UIManager.Instance.SendClearSingleBetRequest(bet, seat);
			}
        }

        /// <summary>
        /// Only not-enough-coins and max-limit errors show a message; any other exception is
        /// ignored here.
        /// </summary>
        public void OnError(System.Exception e)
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

        /// <summary>
        /// chip is the seat's new total, not the amount added. Each new total is recorded as its
        /// difference from lastBet: totals of 10 then 25 store 10 and 15 and leave lastBet at 25.
        /// With undo set, the history is left to OnUndo. A total of zero or less clears the seat.
        /// </summary>
        public void valueUpdates(int chip, bool undo = false)
        {
            gameObject.transform.GetChild(0).GetComponent<Text>().text = name;

			gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
			chipValue = chip;
            BetButtonChipUpdate();

            if (chip > 0)
            {
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, true);
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, true);
                UIManager.Instance.SwitchDouble(true);

				if (!undo)
				{
					betHistory.AddLast(chip - lastBet);

					lastBet = chip;
				}
			}
            else
            {
                clear();
            }

            RefreshSuggestionBox();
        }

        /// <summary>
        /// Breaks chipValue into chip images using the denominations in GameSpin's selectedChip
        /// list. Any remainder smaller than every denomination is not shown: with chips 5 and 10, a
        /// total of 23 shows two 10s and drops the 3.
        /// </summary>
        void BetButtonChipUpdate()
        {
            remaining = chipValue;
            int[] numberOfChips = new int[UIManager.Instance.game.GetComponent<GameSpin>().selectedChip.Length];
            // Walks the denominations from the last index down, taking each as often as it fits.
            // With chips 1, 5 and 10, a value of 20 shows two chips of 10.
            for (int i = UIManager.Instance.game.GetComponent<GameSpin>().selectedChip.Length - 1; i > -1; i--)
            {
                while (remaining >= UIManager.Instance.game.GetComponent<GameSpin>().selectedChip[i].GetComponent<HoverButton>().chips)
                {
                    numberOfChips[i]++;
                    remaining = remaining - (UIManager.Instance.game.GetComponent<GameSpin>().selectedChip[i].GetComponent<HoverButton>().chips);
                }
            }
            // Destroy takes effect at the end of the frame, so the children stay in place and
            // indexing up to childCount still reaches each one.
            for (int i = 0; i < ChipContainer.transform.childCount; i++)
            {
                Destroy(ChipContainer.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < numberOfChips.Length; i++)
            {
                for (int j = 0; j < numberOfChips[i]; j++)
                {
                    var chip = Instantiate(chipImage, new Vector3(-50, -40, 0), Quaternion.identity, ChipContainer.transform);
                    chip.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameSpin>().selectedChip[i].GetComponent<Image>().sprite;
                    // Every chip gets the same local position, so they stack on one spot.
                    chip.transform.localPosition = new Vector3(-40, -40, 0);
                }
            }
        }

        /// <summary>
        /// Picks the green or red selected sprite depending on redBtn.
        /// </summary>
        public void changeBtnBG()
        {
            UIManager refObj = UIManager.Instance;
            if (!redBtn)
            {
                GetComponent<Image>().sprite = refObj.greenSelectedImg;
            }
            else
            {
                GetComponent<Image>().sprite = refObj.redSelectedImg;
            }
        }

        /// <summary>
        /// Resets the labels, chips, total and history for this seat and drops it from seatBetDict.
        /// Once no seat holds a bet, the remove, clear and double buttons are disabled.
        /// </summary>
        public void clear()
        {
            // The label is recentred and its RectTransform offsetMax is set to zero, so it shows
            // only the seat name again.
            gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
            gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;

            gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

            gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";

            for (int i = 0; i < ChipContainer.transform.childCount; i++)
            {
                Destroy(ChipContainer.transform.GetChild(i).gameObject);
            }

            chipValue = 0;
            UIManager.Instance.seatBetDict.Remove(seat); // Remove if this button is cleared.
            RefreshSuggestionBox();

			betHistory.Clear();
			lastBet = 0;

			if (UIManager.Instance.seatBetDict.Count <= 0)
            {
				UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
				UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
                UIManager.Instance.EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
            }
        }

        /// <summary>
        /// chip is the total after the undo. The last increment is removed and subtracted from
        /// lastBet, then valueUpdates shows the new total without recording it: a history of 10 and
        /// 15 with lastBet 25 becomes 10 with lastBet 10. RemoveLast throws on an empty LinkedList,
        /// so this needs at least one entry.
        /// </summary>
        public void OnUndo(int chip)
        {
            int curBet = betHistory.LastOrDefault();
            betHistory.RemoveLast();
			Debug.Log($"OnUndo curBet: {curBet}");
			this.lastBet -= curBet;
            valueUpdates(chip, true);

            // Once the last increment is gone, the seat is reset entirely.
            if (betHistory.Count <= 0)
            {
                clear();
				UIManager.Instance.seatBetDict.Remove(seat);
			}
		}
        #endregion

        #region Pointer Interface

        /// <summary>
        /// Left clicks are handled by the Button onClick listener set in Start. A right click
        /// undoes the last increment like UndoBet, whatever the remove mode.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left || eventData.button == PointerEventData.InputButton.Middle)
            {
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                AudioManager.Instance.PlayMusic(GameUtils.Music.UNDO);

				int bet = 0;
				if (betHistory.Count > 0)
				{
					bet = betHistory.LastOrDefault();
					UIManager.Instance.SendClearSingleBetRequest(bet, seat);
				}
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{

		}

        /// <summary>
        /// Has no body, though it is called after every total change and clear.
        /// </summary>
        private void RefreshSuggestionBox()
        {
        }
        public void OnPointerExit(PointerEventData eventData)
        {

        }

        #endregion
    }
}
