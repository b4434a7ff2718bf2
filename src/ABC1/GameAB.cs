/*
 * Drives the client side of a card-dealing betting round in Unity. It keeps local stake
 * dictionaries for single seats (seatBetDict) and group bets (groupBetDict), charges and refunds
 * the shared balance and in-play totals as soon as the player places, doubles, repeats or clears
 * bets, and redraws seat buttons through UpdateChipsOnSeat. Server messages arrive through the
 * Update...Response methods, which overwrite balance, in-play and seat amounts with the server's
 * figures. The StartCountdown coroutine ticks gameTime down each second and moves gameState from
 * COUNTDOWN to STOP_BETTING at five seconds and to STOP_COUNTDOWN at zero, and the bet-placing
 * Send... methods act only during COUNTDOWN. When a result arrives, WaitForGameOver waits for the
 * timer to reach zero, deals the card, highlights the win and then applies any reset data queued
 * in the meantime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace ABC1
{
	/// <summary>
	/// RequireComponent makes Unity add an AudioManager_AB to the same GameObject, so the
	/// audioManager property's GetComponent call finds one.
	/// </summary>
	[RequireComponent(typeof(AudioManager_AB))]
	public class GameAB : MonoBehaviour, GameUtils.GameCentre
	{
		/// <summary>
		/// Every bet-placing Send... method checks this for COUNTDOWN, and PlayMusic stays silent
		/// while it still holds the enum's default value.
		/// </summary>
		private GameUtils.GameState gameState;
		private GameUtils.GameDeviceType deviceType;
		/// <summary>
		/// SESSION while betting is open, SPINNING from the moment a result arrives;
		/// UpdateResetResponse reads it to decide whether a reset can be applied at once or must be
		/// queued.
		/// </summary>
		private GameUtils.GameSpinState gameSpinState;

		public GameUtils.InfoPanelType infoPanelType;
		public int totalGameTime;
		public string gameName;
		public string gameID;
		public string gameIDMark;
		[HideInInspector] public string nextSpin;
		[HideInInspector] public string nextSpinHis;
		[HideInInspector] public string ticketID;

		/// <summary>
		/// Per-seat stake limits chosen by the length of the seat key: one character uses
		/// singleBetLimit, two use doubleBetLimit, three use tripleBetLimit. They stay zero until
		/// UpdateInitResponse or UpdateReconnectResponse sets them.
		/// </summary>
		private int singleBetLimit = 0;
		private int doubleBetLimit = 0;
		private int tripleBetLimit = 0;

		/// <summary>
		/// Looked up again on every access, not cached.
		/// </summary>
		internal AudioManager_AB audioManager => GetComponent<AudioManager_AB>();

		public Text gameVersion;
		public Text balanceTxt;
		public Text usernameTxt;

		public Button clearBtn;
		public Button rebetBtn;
		public Button infoBtn;
		public Button doubleUpBtn;
		public Button betBtn;
		public Button exitBtn;
		public Button removeBtn;
		public Text winTxt, winNameTxt;

		public Text txtInPlay;
		public Image timerBg;
		public Text txtTimer;
		[Space] public GameObject instructionPanel;
		public Text txtMsg;
		public Text txtRoomID;

		public Image ButtonBlocker;
		public Transform[] gamePlayHis;

		public GameObject[] selectedChip;
		public GameObject chipHighLight;
		public GameObject betSlotInfoLayer;
		public Windialog2X winDialog;
		public GameObject infoPanel;
		public Text currentDate;
		public Text currentTime;
		public CardDealer cardDealer;

		public Sprite[] powerSpinImg;
		public Image powerspinImage;

		[Space] public Sprite[] spadeSprites;
		public Sprite[] heartSprites;
		public Sprite[] clubSprites;
		public Sprite[] diamondSprites;

		[Space] [Header("Printer Components")] public GameObject drawTimePanel;
		public Text drawTime;
		public GameObject printerToggles;
		public Toggle autoClaimToggle;
		public Toggle printT;

		[Space] public Sprite rulesPage;
		public GameObject balanceAnim;
		public ParticleSystem coinPS;
		public bool removeMode;

		/// <summary>
		/// Holds a reset that arrived while a round was still being dealt; hasData marks it as
		/// pending until WaitForGameOver or PopulateResetData consumes it.
		/// </summary>
		private GameUtils.ResetData resetData;
		private bool firstGame;
		/// <summary>
		/// Set from the server's in-play figure in UpdateBetResponse and read at three seconds left
		/// to choose the accepted or not-accepted message.
		/// </summary>
		private bool betSaved;
		/// <summary>
		/// Handle to the running StartCountdown coroutine, kept so a later restart can stop it
		/// first.
		/// </summary>
		private IEnumerator countdownTimerCo;
		private IEnumerator waitForGame;

		/// <summary>
		/// Guards the decrement and clamp of gameTime in UpdateGameTimer.
		/// </summary>
		private readonly object lock_ = new object();

		/// <summary>
		/// Keyed by position in the last history list, starting at 0; only keys 0 to 9 reach the
		/// on-screen history slots.
		/// </summary>
		private Dictionary<int, GameUtils.SpinHistory> spinHistoryDict = new Dictionary<int, GameUtils.SpinHistory>();

		public LinkedList<GameUtils.MultiBet> multiBetHistory = new LinkedList<GameUtils.MultiBet>();
		[HideInInspector] public int curChip { get; set; }
		public string spinID { get; set; }
		public int inPlay { get; set; }
		public int gameTime { get; set; }

		public int tripleBetTabIndex { get; set; }

		public string gameNameR
		{
			get { return this.gameName; }
		}

		public bool powerSpinMode { get; set; }
		public int powerSpinValue { get; set; }

		public Dictionary<string, int> seatBetDict { get; set; }
		public Dictionary<string, int> groupBetDict { get; set; }
		/// <summary>
		/// Snapshots of the last round's stakes, replayed by SendRebetRequest; they are refreshed
		/// in EnableBettingState, in the printer path of SendAllBetRequest and at the end of
		/// Highlight.
		/// </summary>
		public Dictionary<string, int> previousBet { get; set; }
		public Dictionary<string, int> previousGroupBet { get; set; }


		public List<History> gameHistoryList { get; set; }
		public List<int> allClaimTickets { get; set; }

		/// <summary>
		/// The balance lives on the shared GameController instance, so every read and write here
		/// changes the value seen by the rest of the program.
		/// </summary>
		public int balance
		{
			get { return Galnevio.GameController.Instance.balance; }
			set { Galnevio.GameController.Instance.balance = value; }
		}

		public GameObject infoPanelR
		{
			get { return this.infoPanel; }
		}

		public int totalBetWinChips { get; set; }

		public void AutoClaimToggle()
		{
			AutoClaim();
		}

		public void PrintToggle()
		{
			UIManager.Instance.SaveUser();
		}

		public void AutoClaim()
		{
			Debug.Log("autoclim");
		}

		public void SendAutoClaimRequest()
		{
		}

		/// <summary>
		/// Hides the version label after filling it in and hides the win amount until a round is
		/// won.
		/// </summary>
		private void Start()
		{
			gameVersion.gameObject.SetActive(false);
			UpdateGameVersion();
			EnableWinLabel(false);
		}

		private void UpdateGameVersion()
		{
			gameVersion.text = "V " + Application.version;
		}

		/// <summary>
		/// Refreshes the date and the 12-hour clock with an AM/PM marker every frame.
		/// </summary>
		private void Update()
		{
			currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
			currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
			currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
			currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
		}


		/// <summary>
		/// Static, so every GameAB in the scene shares these button lists; the buttons are not
		/// registered anywhere in this class.
		/// </summary>
		public static List<BetButtonAB> betButtons = new List<BetButtonAB>();
		public static List<GroupButtonAB> grpBetButtons = new List<GroupButtonAB>();

		/// <summary>
		/// Moves keyboard selection to the neighbouring Selectable and selects it only when that
		/// neighbour carries a BetButtonAB. It reads EventSystem.current.currentSelectedGameObject,
		/// so some object must already be selected. The letter keys map to clear, double, repeat
		/// and info, and Escape to Quit.
		/// </summary>
		private void UpdateKeyMapping()
		{
			if (Input.GetKeyUp(KeyCode.LeftArrow))
			{
				var nextButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject
					.GetComponent<UnityEngine.UI.Selectable>().FindSelectableOnLeft();
				if (nextButton != null)
				{
					if (nextButton.GetComponent<BetButtonAB>())
					{
						nextButton.GetComponent<BetButtonAB>().numberSelection();
					}
				}
			}
			else if (Input.GetKeyUp(KeyCode.RightArrow))
			{
				var nextButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject
					.GetComponent<UnityEngine.UI.Selectable>().FindSelectableOnRight();
				if (nextButton != null)
				{
					if (nextButton.GetComponent<BetButtonAB>())
					{
						nextButton.GetComponent<BetButtonAB>().numberSelection();
					}
				}
			}
			else if (Input.GetKeyUp(KeyCode.UpArrow))
			{
				var nextButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject
					.GetComponent<UnityEngine.UI.Selectable>().FindSelectableOnUp();
				if (nextButton != null)
				{
					if (nextButton.GetComponent<BetButtonAB>())
					{
						nextButton.GetComponent<BetButtonAB>().numberSelection();
					}
				}
			}
			else if (Input.GetKeyUp(KeyCode.DownArrow))
			{
				var nextButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject
					.GetComponent<UnityEngine.UI.Selectable>().FindSelectableOnDown();
				if (nextButton != null)
				{
					if (nextButton.GetComponent<BetButtonAB>())
					{
						nextButton.GetComponent<BetButtonAB>().numberSelection();
					}
				}
			}
			else if (Input.GetKeyUp(KeyCode.C))
			{
				ClearBtnPressed();
			}
			else if (Input.GetKeyUp(KeyCode.D))
			{
				DoubleBtnPressed();
			}
			else if (Input.GetKeyUp(KeyCode.R))
			{
				RepeatBtnPressed();
			}
			else if (Input.GetKeyUp(KeyCode.I))
			{
				InfoBtnPressed();
			}
			else if (Input.GetKeyUp(KeyCode.Escape))
			{
				Quit();
			}
		}

		/// <summary>
		/// Shows the reconnect panel and alert only when the socket is down, but closes the
		/// triple-chance view in either case.
		/// </summary>
		private void Quit()
		{
			if (!Galnevio.SFSConnect.IsConnected)
			{
				UIManager.Instance.retryConPanel.SetActive(true);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
			}

			UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
		}


		public void DisableInputFields()
		{
			foreach (var btn in betButtons)
			{
				btn.DisableInputField();
			}
		}

		/// <summary>
		/// Prepares the table for a new session. The switch reads deviceType, which is set to
		/// NORMAL a few lines above, so the bet button and printer toggles are hidden. AddListener
		/// appends, so calling Init again on the same instance would attach a second handler to
		/// each button. It ends with the first chip selected, every play button disabled and the
		/// message panel hidden.
		/// </summary>
		public void Init(string gID)
		{
			balanceAnim.gameObject.SetActive(false);
			UpdateUserName(Galnevio.GameController.Instance.userName);
			deviceType = GameUtils.GameDeviceType.NORMAL;
			audioManager.Mute(!UIManager.Instance.muteB);
			gameSpinState = GameUtils.GameSpinState.SESSION;
			gameHistoryList = new List<History>();
			allClaimTickets = new List<int>();
			gameID = gID;
			infoPanel.SetActive(false);
			switch (deviceType)
			{
				case GameUtils.GameDeviceType.PRINTER:
					betBtn.gameObject.SetActive(true);
					printerToggles.SetActive(true);

					autoClaimToggle.onValueChanged.RemoveAllListeners();
					// RemoveAllListeners runs only on the auto-claim toggle; the print toggle just
					// gets another listener added.
					autoClaimToggle.onValueChanged.AddListener(delegate(bool changed) { AutoClaimToggle(); });
					printT.onValueChanged.AddListener(delegate(bool changed) { PrintToggle(); });

					break;

				case GameUtils.GameDeviceType.NORMAL:
					betBtn.gameObject.SetActive(false);
					printerToggles.SetActive(false);

					break;
			}

			drawTimePanel.SetActive(false);
			seatBetDict = new Dictionary<string, int>();
			groupBetDict = new Dictionary<string, int>();
			previousBet = new Dictionary<string, int>();
			previousGroupBet = new Dictionary<string, int>();
			balanceAnim.SetActive(false);

			#region BUTTON_EVENTS

			clearBtn.onClick.AddListener(() =>
			{
				PlayMusic(GameUtils.Music.INFO);
				ClearBtnPressed();
			});
			rebetBtn.onClick.AddListener(() =>
			{
				PlayMusic(GameUtils.Music.INFO);
				RepeatBtnPressed();
			});
			doubleUpBtn.onClick.AddListener(() =>
			{
				PlayMusic(GameUtils.Music.INFO);
				DoubleBtnPressed();
			});
			infoBtn.onClick.AddListener(() =>
			{
				PlayMusic(GameUtils.Music.INFO);
				InfoBtnPressed();
			});
			betBtn.onClick.AddListener(() =>
			{
				OnBetBtnClick();
				PlayMusic(GameUtils.Music.CHIPS);
			});
			removeBtn.onClick.AddListener(() =>
			{
				PlayMusic(GameUtils.Music.UNDO);
				OnRemoveBtnClick();
			});
			exitBtn.onClick.AddListener(() =>
			{
				Quit();
			});
#endregion

			EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
			EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
			EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
			EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			EnablePlayButton(GameUtils.ButtonType.TRIPLE, false);
			EnablePlayButton(GameUtils.ButtonType.BET, false);
			powerspinImage.gameObject.SetActive(false);
			HideMsg();
			// The first entry of selectedChip is the default chip: it is enlarged, marked
			// selected, given the highlight and its value becomes curChip.
			selectedChip[0].transform.localScale = new Vector3(1f, 1f, 1f);
			selectedChip[0].GetComponent<BetChipAB>().selected = true;
			chipHighLight.transform.position = selectedChip[0].transform.position;
			curChip = selectedChip[0].GetComponent<BetChipAB>().chips;
			selectedChip[0].GetComponent<BetChipAB>().SelectChip(curChip);
			DisableWinDialog();
			DisableInputFields();
		}


		/// <summary>
		/// A MaxLimitReachedException shows the limit message; every other exception, including
		/// ones not about balance, is reported as not enough points.
		/// </summary>
		public void OnError(Exception e)
		{
			if (e is MaxLimitReachedException)
			{
				UpdateStatusMsg(Constants_AB.MAX_LIMIT_REACHED);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.alertDialog.GetComponent<AlertDialog>()
					.SetText(Constants.MAX_LIMIT_REACHED);
			}
			else
			{
				UpdateStatusMsg(Constants_AB.NOT_ENOUGH_POINTS);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.alertDialog.GetComponent<AlertDialog>()
					.SetText(
						"NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
			}
		}

		public void OnCloseInfoDialog()
		{
		}

		/// <summary>
		/// Sends all stakes first and then clears locally with betClr set, so a printer device
		/// zeroes in-play without refunding it to the balance.
		/// </summary>
		public void OnBetBtnClick()
		{
			EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
			SendAllBetRequest();
			SendClearRequest(true);
		}

		/// <summary>
		/// Only switches into remove mode and hides the chip highlight; the removal itself happens
		/// elsewhere when a seat is tapped.
		/// </summary>
		private void OnRemoveBtnClick()
		{
			removeMode = true;
			EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
			chipHighLight.gameObject.SetActive(false);
		}

		/// <summary>
		/// EVENS, ODDS and TRIPLE have no button here, so enabling or disabling them does nothing.
		/// </summary>
		public void EnablePlayButton(GameUtils.ButtonType bttonType, bool enable)
		{
			switch (bttonType)
			{
				case GameUtils.ButtonType.CLEAR:
					clearBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.DOUBLE:
					doubleUpBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.INFO:
					infoBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.REPEAT:
					rebetBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.REMOVE:
					removeBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.BET:
					betBtn.interactable = enable;
					break;
				case GameUtils.ButtonType.EVENS: break;
				case GameUtils.ButtonType.ODDS: break;
				case GameUtils.ButtonType.TRIPLE: break;
			}
		}

		private void UpdateNextSpinTxt(string data)
		{
			drawTime.text = data;
		}

		/// <summary>
		/// Stopping the previous coroutine first means a new message resets the three-second
		/// display instead of being hidden early by the older message's timer.
		/// </summary>
		public void UpdateStatusMsg(string data)
		{
			if (messageIenum != null)
				StopCoroutine(messageIenum);
			txtMsg.text = data;
			messageIenum = ShowInstructionPanel();
			StartCoroutine(messageIenum);
		}

		IEnumerator messageIenum;

		/// <summary>
		/// Tweens the panel to its local origin at full scale over 0.15 s, waits three seconds,
		/// then calls HideMsg.
		/// </summary>
		IEnumerator ShowInstructionPanel()
		{
			LeanTween.moveLocal(instructionPanel, Vector3.zero, .15f);
			LeanTween.scale(instructionPanel, new Vector3(1f, 1f, 1f), .15f);
			yield return new WaitForSeconds(3f);
			HideMsg();
		}

		/// <summary>
		/// Moves the panel left and down by half its width and height and shrinks it to zero. For a
		/// 400 by 100 panel the target is (-200, -50, 0).
		/// </summary>
		private void HideMsg()
		{
			Vector3 newposition = new Vector3(
				(instructionPanel.GetComponent<RectTransform>().sizeDelta.x / 2) * -1,
				(instructionPanel.GetComponent<RectTransform>().sizeDelta.y / 2) * -1, 0);
			LeanTween.moveLocal(instructionPanel, newposition, .15f);
			LeanTween.scale(instructionPanel, Vector2.zero, .15f);
		}


		/// <summary>
		/// Draws one history slot from an encoded result string. The first digit is the group (1
		/// shows "B", anything else "A"), the second the suit (0 heart, 1 spade, 2 diamond, 3
		/// club), and the rest the card number, shifted down by one except for 0. For "1012": group
		/// 1, hearts, card 12, sprite index 11. For "023": group 0, diamonds, card 3, index 2.
		/// Indexes 10 and above are ignored, and an empty string leaves the card and group text
		/// untouched.
		/// </summary>
		public void UpdateGamePlayHistory(int index, string data, int bonus, string time, bool isWon)
		{
			if (index < 10)
			{
				if (data.Length > 0)
				{
					var group = int.Parse(data.Substring(0, 1));
					var suItIndex = int.Parse(data.Substring(1, 1));
					var cardIndex = int.Parse(data.Substring(2, 1));
					// Four-character strings carry a two-digit card number, so the single digit
					// read above is replaced.
					if (data.Length == 4)
					{
						cardIndex = int.Parse(data.Substring(2, 2));
					}

					cardIndex = cardIndex == 0 ? cardIndex : cardIndex - 1;
					Sprite sprite = null;
					switch (suItIndex)
					{
						case 0:
							sprite = heartSprites[cardIndex];
							break;
						case 1:
							sprite = spadeSprites[cardIndex];
							break;
						case 2:
							sprite = diamondSprites[cardIndex];
							break;
						case 3:
							sprite = clubSprites[cardIndex];
							break;

						default:
							break;
					}

					gamePlayHis[index].GetChild(0).GetComponent<Image>().sprite = sprite;
					gamePlayHis[index].GetChild(1).GetComponent<Text>().text = group == 1 ? "B" : "A";
				}

				// The time text is filled in but its object is kept hidden.
				gamePlayHis[index].GetChild(2).gameObject.SetActive(false);
				gamePlayHis[index].GetChild(2).GetComponent<Text>().text = time;
				// The bonus badge shows only for a bonus above 1 when the player bonus flag is on,
				// yet its sprite is set from powerSpinImg[bonus - 1] in every case, so bonus must
				// be at least 1.
				if (bonus > 1 && Galnevio.GameController.Instance.playerBonus)
				{
					gamePlayHis[index].GetChild(0).GetChild(0).gameObject.SetActive(true);
				}
				else
				{
					gamePlayHis[index].GetChild(0).GetChild(0).gameObject.SetActive(false);
				}

				gamePlayHis[index].GetChild(0).GetChild(0).GetComponent<Image>().sprite = powerSpinImg[bonus - 1];
			}
		}

		public void ClearBtnPressed()
		{
			DisableInputFields();
			SendClearRequest();
		}

		public void RepeatBtnPressed()
		{
			SendRebetRequest(OnError);
		}

		public void InfoBtnPressed()
		{
			infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
		}

		public void DoubleBtnPressed()
		{
			SendDoubleRequest(OnError);
		}

		/// <summary>
		/// Inserts gameIDMark into the middle of the id. "123456" has mid 3 and becomes "123" +
		/// mark + "456"; "12345" has mid 2 and becomes "12" + mark + "345"; a one-character id gets
		/// the mark appended. The label is written only when txtRoomID is assigned.
		/// </summary>
		public void UpdateRoomID(string roomid)
		{
			if (roomid.Length >= 2)
			{
				int mid = roomid.Length / 2;
				var fHlf = roomid.Substring(0, mid);
				var sHlf = roomid.Substring(mid, roomid.Length - mid);
				roomid = fHlf + gameIDMark + sHlf;
			}
			else
			{
				roomid = roomid + gameIDMark;
			}

			if (txtRoomID)
			{
				txtRoomID.text = roomid;
			}
		}

		/// <summary>
		/// Colours the timer green above 15 s, yellow from 15 down to 6, and red at 5 or less, then
		/// drains the fill bar. With totalGameTime 60 and sec 10: yellow, fTime 50, ratio 50/60 ≈
		/// 0.833, fill 0.167.
		/// </summary>
		public void UpdateTimer(int sec)
		{
			txtTimer.text = sec.ToString("D2");


			if (sec <= 15 && sec > 5)
			{
				timerBg.color = Color.yellow;
				txtTimer.color = Color.yellow;
			}
			else if (sec <= 5)
			{
				timerBg.color = new Color32(214, 21, 24, 255);
				txtTimer.color = new Color32(214, 21, 24, 255);
			}
			else
			{
				timerBg.color = Color.green;
				txtTimer.color = Color.green;
			}

			// fTime is a float, so the division below is not integer division; totalGameTime must
			// be non-zero.
			float fTime = totalGameTime - sec;
			UpdateTimerBar(fTime / totalGameTime);
		}

		public void UpdateTimerBar(float time)
		{
			timerBg.fillAmount = 1 - time;
		}

		public void UpdatePlayForChips(int inp)
		{
			txtInPlay.text = Convert.ToString(inp);
		}

		public void UpdateWonChips(int chips)
		{
			winTxt.text = chips.ToString();
		}

		public void EnableWinLabel(bool enable)
		{
			winTxt.gameObject.SetActive(enable);
		}

		/// <summary>
		/// Only COUNTDOWN and STOP_BETTING have messages; other states change nothing.
		/// </summary>
		public void UpdateMsg()
		{
			switch (gameState)
			{
				case GameUtils.GameState.COUNTDOWN:

					UpdateStatusMsg(Constants_AB.PLACE_YOUR_CHIPS);
					PlayMusic(GameUtils.Music.PLACE_BETS);
					EnableBlocker(false);
					break;

				case GameUtils.GameState.STOP_BETTING:
					EnableBlocker(true);
					PlayMusic(GameUtils.Music.NO_MORE_BET);
					break;
			}
		}

		/// <summary>
		/// Opens a new round. Stakes left in the dictionaries are copied into the previous-bet
		/// snapshots before being cleared, so Repeat can replay them. In-play is zeroed without
		/// crediting the balance, and the dealt cards are reset. Only seatBetDict is cleared here;
		/// groupBetDict is cleared only by the call to ClrAction if that leads elsewhere, and
		/// ClrAction itself does not clear it.
		/// </summary>
		private void EnableBettingState()
		{
			if (seatBetDict.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				// Cleared before copying so keys from an older round cannot collide with the Add
				// calls below.
				previousBet.Clear();
				foreach (var seat in seatBetDict)
				{
					previousBet.Add(seat.Key, seat.Value);
				}
			}

			if (groupBetDict.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				previousGroupBet.Clear();
				foreach (var grpBet in groupBetDict)
				{
					previousGroupBet.Add(grpBet.Key, grpBet.Value);
				}
			}

			UpdateBalance(balance);
			inPlay = 0;
			UpdateMsg();
			ClrAction();
			seatBetDict.Clear();
			cardDealer.ResetCards();
			UpdatePlayForChips(inPlay);
			ShowPowerModeOnReset(powerSpinMode, powerSpinValue);
			gameSpinState = GameUtils.GameSpinState.SESSION;
			StartBetButtonGlow();
		}

		public void EnableBlocker(bool enabled)
		{
			ButtonBlocker.gameObject.SetActive(enabled);
		}

		/// <summary>
		/// Replaces the stored history with the new list, keyed 0, 1, 2 in list order.
		/// </summary>
		private void UpdateSpinHistory(List<GameUtils.SpinHistory> dt)
		{
			spinHistoryDict.Clear();
			var idx = 0;
			foreach (var temp in dt)
			{
				spinHistoryDict.Add(idx, temp);
				idx++;
			}
		}

		public void ShowSpinHistory()
		{
			foreach (var temp in spinHistoryDict)
			{
				string luckyNo = temp.Value.luckyNo;
				UpdateGamePlayHistory(temp.Key, luckyNo, temp.Value.bonusSpin,
					temp.Value.drawTime, temp.Value.isBahar);
			}
		}

		/// <summary>
		/// Writes an empty result with bonus 1 into each of the ten slots, which hides every bonus
		/// badge and leaves card sprites as they were.
		/// </summary>
		public void ClearHistory()
		{
			for (var i = 0; i < 10; i++)
				UpdateGamePlayHistory(i, "", 1, "", false);
			spinHistoryDict.Clear();
		}

		/// <summary>
		/// number is used as a GameObject name, so a GroupButtonAB with exactly that name must
		/// exist. A positive win shows the amount and refreshes the balance; a power-spin value
		/// above 1 also opens the win dialog, and a win of 900 or more calls ThrowCoins.
		/// </summary>
		public void HighlightWonNumber(string number, int totaWin, int andarWin, int baharWin, int doubleWin)
		{
			totalBetWinChips = totaWin;
			GameObject.Find(number).GetComponent<GroupButtonAB>().StartGlow();
			if (totalBetWinChips > 0)
			{
				EnableWinLabel(true);
				UpdateStatusMsg(Constants_AB.YOU_WIN);
				balanceAnim.SetActive(false);
				UpdateBalance(balance);
				winDialog.SetWinData(totalBetWinChips.ToString(), powerSpinValue);

				if (powerSpinValue > 1)
				{
					ShowWinDialog();
				}

				if (totalBetWinChips >= 900)
				{
					ThrowCoins();
				}
			}
			else
			{
				UpdateStatusMsg(Constants_AB.GOOD_LUCK_NEXT);
			}

			EnablePlayButton(GameUtils.ButtonType.INFO, true);
		}

		public void ThrowCoins()
		{
		}

		public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
		{
		}

		public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue)
		{
		}

		public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
		{
		}

		public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
		{
		}

		/// <summary>
		/// The dialog closes itself three seconds later through Invoke, which finds
		/// DisableWinDialog by its string name.
		/// </summary>
		public void ShowWinDialog()
		{
			winDialog.EnableDialog(true);
			Invoke("DisableWinDialog", 3.0f);
		}

		public void DisableWinDialog()
		{
			winDialog.EnableDialog(false);
		}

		/// <summary>
		/// Audio plays only once gameState has left its default value.
		/// </summary>
		public void PlayMusic(GameUtils.Music music)
		{
			if (gameState != default(GameUtils.GameState))
			{
				audioManager.PlayMusic(music);
			}
		}

		/// <summary>
		/// Applies a reset that was queued by UpdateResetResponse, using the same steps as that
		/// method's immediate branch: next-spin text, new countdown, COUNTDOWN state, room id,
		/// timer, and finally EnableBettingState. Assumes resetData is not null, since its fields
		/// are read before the null check.
		/// </summary>
		public void PopulateResetData()
		{
			UpdateNextSpinTxt(resetData.nextSpin);
			if (countdownTimerCo != null)
				StopCoroutine(countdownTimerCo);
			countdownTimerCo = StartCountdown();
			gameTime = resetData.gameTime;
			if (previousBet.Count > 0 || previousGroupBet.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
			}

			var gID = resetData.gameID;
			gameState = GameUtils.GameState.COUNTDOWN;
			Debug.Log("reset powerSpinMode: " + powerSpinMode);
			Debug.Log("reset powerSpinValue: " + powerSpinValue);
			UpdateRoomID(resetData.gameID);
			UpdateTimer(gameTime);
			Galnevio.GameController.Instance.lagProcessed = false;
			StopCoroutine(countdownTimerCo);
			StartCoroutine(countdownTimerCo);
			if (resetData != null)
			{
				resetData.hasData = false;
			}

			EnableBettingState();
		}

		public void StartBetButtonGlow()
		{
			foreach (GroupButtonAB t in grpBetButtons)
			{
				t.StartGlow();
			}
		}

		/// <summary>
		/// Deducts an adjustment. If the balance alone covers it, it is subtracted directly. If
		/// only balance plus in-play covers it, the stakes are cleared first; during COUNTDOWN that
		/// refunds in-play. Example: balance 100, in-play 50, deduction 120 gives a refund to 150,
		/// then 30. If neither covers it, nothing is deducted but the message is still shown.
		/// </summary>
		public void UpdateAdjustPointResponse(int data)
		{
			if (balance >= data)
			{
				balance = balance - data;
			}
			else if ((balance < data) && ((balance + inPlay) >= data))
			{
				SendClearRequest();
				balance = balance - data;
			}

			UpdateBalance(balance);
			Debug.Log(data);
			UpdateStatusMsg("Rs." + data + " has been deducted from your balance.");
		}

		/// <summary>
		/// Credits a transfer to the balance and announces the amount.
		/// </summary>
		public void UpdateTransferPointResponse(int data)
		{
			balance = balance + data;
			UpdateBalance(balance);
			Debug.Log(data);
			UpdateStatusMsg("Rs." + data + " has been added to your balance.");
		}

		/// <summary>
		/// Loads a fresh session from the server. The parameter named balance hides the property,
		/// so the server balance is displayed but not written back to GameController. With five
		/// seconds or less left, betting starts closed; otherwise a betting round opens. The
		/// history is stored and drawn, the countdown coroutine is started, and the spin state
		/// returns to SESSION.
		/// </summary>
		public void UpdateInitResponse(int balance, int inplay, string roomID,
			int gameTime, string rules, int singleBetLimit, int doubleBetLimit,
			int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
			List<GameUtils.SpinHistory> spinHistory, bool gameStarted, string spinID,
			string nextSpin, bool autoClaim)
		{
			firstGame = true;
			this.gameTime = gameTime;
			UpdateNextSpinTxt(nextSpin);

			this.singleBetLimit = singleBetLimit;
			this.doubleBetLimit = doubleBetLimit;
			this.tripleBetLimit = tripleBetLimit;
			int idx = 0;
			spinHistoryDict.Clear();
			foreach (GameUtils.SpinHistory spin in spinHistory)
			{
				spinHistoryDict.Add(idx, spin);
				idx++;
			}

			ShowSpinHistory();

			// Five seconds is the same point at which StartCountdown stops betting, so a late join
			// starts in that state.
			if (gameTime <= 5)
			{
				gameState = GameUtils.GameState.STOP_BETTING;
				DisableUI();
			}
			else
			{
				gameState = GameUtils.GameState.COUNTDOWN;
				EnableBettingState();
			}

			UpdateBalance(balance);
			UpdateRoomID(spinID);
			UpdateTimer(gameTime);
			UpdatePlayForChips(inplay);
			UpdateMsg();
			ShowPowerModeBeforeSpin(powerSpinMode, powerSpinValue);
			countdownTimerCo = StartCountdown();
			StartCoroutine(countdownTimerCo);
			gameSpinState = GameUtils.GameSpinState.SESSION;
		}

		/// <summary>
		/// Same steps as UpdateInitResponse, applied after a reconnect; here too the balance
		/// parameter hides the property.
		/// </summary>
		public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules,
			int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
			List<GameUtils.SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
		{
			firstGame = true;
			UpdateNextSpinTxt(nextSpin);
			this.gameTime = gameTime;
			this.singleBetLimit = singleBetLimit;
			this.doubleBetLimit = doubleBetLimit;
			this.tripleBetLimit = tripleBetLimit;
			int idx = 0;
			spinHistoryDict.Clear();
			foreach (GameUtils.SpinHistory spin in spinHistory)
			{
				spinHistoryDict.Add(idx, spin);
				idx++;
			}

			ShowSpinHistory();

			if (gameTime <= 5)
			{
				gameState = GameUtils.GameState.STOP_BETTING;
				DisableUI();
			}
			else
			{
				gameState = GameUtils.GameState.COUNTDOWN;
				EnableBettingState();
			}

			UpdateBalance(balance);
			UpdateRoomID(spinID);
			UpdateTimer(gameTime);
			UpdatePlayForChips(inplay);
			UpdateMsg();
			ShowPowerModeBeforeSpin(powerSpinMode, powerSpinValue);
			countdownTimerCo = StartCountdown();
			StartCoroutine(countdownTimerCo);
			gameSpinState = GameUtils.GameSpinState.SESSION;
		}

		/// <summary>
		/// Resynchronises the clock to the server's seconds and restarts the countdown coroutine
		/// from that value.
		/// </summary>
		public void UpdateCurrentTimeResponse(int sec)
		{
			gameTime = sec;
			UpdateTimer(sec);
			if (countdownTimerCo != null)
				StopCoroutine(countdownTimerCo);
			countdownTimerCo = StartCountdown();
			StopCoroutine(countdownTimerCo);
			StartCoroutine(countdownTimerCo);
		}

		public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
		{
		}

		/// <summary>
		/// Receives the round result while the timer may still be running. It stores the power-spin
		/// values and history, then starts WaitForGameOver, replacing any earlier wait, and marks
		/// the spin state as SPINNING so a reset arriving now gets queued.
		/// </summary>
		public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount,
			GameUtils.TotalWinAmount totalWinValue, List<GameUtils.SpinHistory> spinHistory,
			int bal, string gID, bool powerSpinM, int powerSpinV)
		{
			firstGame = false;
			powerSpinValue = powerSpinV;
			powerSpinMode = powerSpinM;
			UpdateSpinHistory(spinHistory);
			if (waitForGame != null)
				StopCoroutine(waitForGame);
			waitForGame = WaitForGameOver(luckyNumber, winAmount, totalWinValue.andarWin,
				totalWinValue.baharWin,
				totalWinValue.doubleWin, hasWin, bal);
			StartCoroutine(waitForGame);
			gameSpinState = GameUtils.GameSpinState.SPINNING;
		}

		/// <summary>
		/// Polls once per frame until gameTime reaches zero, so the result is revealed only when
		/// the countdown ends. A win sets the balance to the server figure bal; a loss shows 0.
		/// After dealing starts, any queued reset is applied. The final ten-second wait runs after
		/// all the work and only delays the coroutine's end.
		/// </summary>
		private IEnumerator WaitForGameOver(string lucky, int winAmount, int andarWin, int baharWin, int doubleWin,
			bool hasWin, int bal)
		{
			while (gameTime > 0)
			{
				yield return null;
			}

			if (hasWin)
			{
				UpdateWonChips(winAmount);
				balance = bal;
			}
			else
			{
				UpdateWonChips(0);
			}

			StartWheelRotation(lucky, winAmount, andarWin, baharWin, doubleWin);
			if (resetData != null && resetData.hasData)
			{
				PopulateResetData();
			}

			yield return new WaitForSeconds(10f);
		}

		public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// UIUpdate takes seat, bet, balance and in-play from the message; the balance and in-play
		/// passed in are then drawn over them.
		/// </summary>
		public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
		{
			UIUpdate(dt);
			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// Each array entry is an object whose first key is the seat and whose int value is the
		/// doubled stake; the seat's dictionary entry is replaced with that value.
		/// </summary>
		public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
		{
			if (seatsChipsDoubeArr != null && seatsChipsDoubeArr.Count > 0)
			{
				foreach (SFSObject obj in seatsChipsDoubeArr)
				{
					string seatNo = obj.GetKeys()[0];
					int chip = obj.GetInt(seatNo);
					UpdateChipsOnSeat(seatNo, chip);
					seatBetDict.Remove(seatNo);
					seatBetDict.Add(seatNo, chip); //Update with the current bet chips.
				}
			}

			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// The server's balance and in-play are drawn, then the history slots, the stakes and the
		/// chip selection are all reset.
		/// </summary>
		public void UpdateClearResponse(int bal, int betInplay)
		{
			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
			ClearGame();
		}

		public void UpdateStopResponse()
		{
		}

		public void UpdateBonusResponse(bool powerMode, int powerValue)
		{
		}

		/// <summary>
		/// A reset is applied at once when the timer is already at zero or no spin is in progress.
		/// Otherwise it is stored with hasData set, and WaitForGameOver applies it through
		/// PopulateResetData after the card is dealt.
		/// </summary>
		public void UpdateResetResponse(GameUtils.ResetData rData)
		{
			if (gameTime == 0 || gameSpinState == GameUtils.GameSpinState.SESSION)
			{
				UpdateNextSpinTxt(rData.nextSpin);
				if (countdownTimerCo != null)
					StopCoroutine(countdownTimerCo);
				countdownTimerCo = StartCountdown();
				gameTime = rData.gameTime;
				if (previousBet.Count > 0 || previousGroupBet.Count > 0)
				{
					EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				}

				var gID = rData.gameID;
				gameState = GameUtils.GameState.COUNTDOWN;
				Debug.Log("reset powerSpinMode: " + powerSpinMode);
				Debug.Log("reset powerSpinValue: " + powerSpinValue);
				UpdateRoomID(rData.gameID);
				UpdateTimer(gameTime);
				Galnevio.GameController.Instance.lagProcessed = false;
				StopCoroutine(countdownTimerCo);
				StartCoroutine(countdownTimerCo);
				if (resetData != null)
				{
					resetData.hasData = false;
				}

				EnableBettingState();
			}
			else
			{
				resetData = rData;
				resetData.hasData = true;
			}
		}

		public void UpdateHistoryResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// A ticket id of "0" means the server did not save the ticket.
		/// </summary>
		public void UpdateBetSavedResponse(History ticketData, int balance, string ticketID, string nextSpinHis)
		{
			if (ticketID == "0")
			{
				UpdateStatusMsg(Constants_AB.TICKET_SAVED_FAILED);
			}
			else
			{
				UpdateStatusMsg(Constants_AB.TICKET_SAVED + ticketID);
			}

			UpdateBalance(balance);
		}

		/// <summary>
		/// A ticket id of "0" is treated as an invalid claim, and the balance is left unchanged.
		/// </summary>
		public void UpdateClaimTicketResponse(string ticketID, int bal)
		{
			if (ticketID == "0")
			{
				UpdateStatusMsg(Constants_AB.INVALID_CLAIM);
			}
			else
			{
				balance = bal;
				UpdateBalance(bal);
				UpdateStatusMsg(Constants_AB.TICKET_CLAIMED);
			}
		}

		public void UpdateAutoClaimResponse(bool autoC)
		{
			if (autoC)
			{
				UpdateStatusMsg("AUTO CLAIM ENABLED");
			}
			else
			{
				UpdateStatusMsg("AUTO CLAIM DISABLED");
			}

			// Makes the toggle usable again after the server answers.
			autoClaimToggle.interactable = true;
		}

		public void UpdateClaimTodayTicketResponse(int bal)
		{
			UpdateBalance(bal);
			UpdateStatusMsg(Constants_AB.ALL_TICKETS_CLAIMED);
		}

		public void UpdateNotClaimedResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// A ticket id of "0" means the cancellation failed, and the balance is updated only on
		/// success. The ticket is then dropped from multiBetHistory, matched by ticket id; if
		/// several match, the last one found is removed.
		/// </summary>
		public void UpdateDeleteResponse(string tid, int balance)
		{
			if (tid == "0")
			{
				UpdateStatusMsg(Constants_AB.TICKET_CANCEL_FAILED);
			}
			else
			{
				this.balance = balance;
				UpdateBalance(balance);
				UpdateStatusMsg(Constants_AB.TICKET_CANCELED);
			}

			Debug.Log(balance);
			Debug.Log(tid + " delete ticket");
			GameUtils.MultiBet delObj = null;
			foreach (var ticket in multiBetHistory)
			{
				if (ticket.ticketID == tid)
				{
					delObj = ticket;
				}
			}

			multiBetHistory.Remove(delObj);
		}

		/// <summary>
		/// Each array entry carries "seat" and "bet"; the seat's local stake is replaced with the
		/// server's amount.
		/// </summary>
		public void UpdateRebetResponse(ISFSArray seatsChipsArr, int bal, int betInplay)
		{
			if (seatsChipsArr != null && seatsChipsArr.Count > 0)
			{
				foreach (SFSObject obj in seatsChipsArr)
				{
					string seatNo = obj.GetText("seat");
					int chip = obj.GetInt("bet");
					UpdateChipsOnSeat(seatNo, chip);
					seatBetDict.Remove(seatNo);
					seatBetDict.Add(seatNo, chip); //Update with the current bet chips.
				}
			}

			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// A lastBet of zero or less removes the seat; a positive lastBet becomes the seat's stake
		/// and is passed to OnUndo to redraw it.
		/// </summary>
		public void UpdateClrSbResponse(int bal, string seatNo, int lastBet, int betInplay)
		{
			UpdateBalance(bal);

			UpdatePlayForChips(betInplay);
			if (seatBetDict.ContainsKey(seatNo) && lastBet <= 0)
			{
				seatBetDict.Remove(seatNo);
			}

			if (lastBet > 0)
			{
				seatBetDict.Remove(seatNo);
				seatBetDict.Add(seatNo, lastBet);
				OnUndo(seatNo, lastBet);
			}
		}

		public void UpdateBetArrResponse(ISFSArray bets, int betInplay, int bal)
		{
			if (bets != null && bets.Count > 0)
			{
				foreach (SFSObject obj in bets)
				{
					int betAmt = obj.GetInt("bet");
					string seatNo = obj.GetText("seat");
					UpdateChipsOnSeat(seatNo, betAmt);
					seatBetDict.Remove(seatNo);
					seatBetDict.Add(seatNo, betAmt);
				}
			}

			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// Seats whose remaining stake is zero are removed rather than kept at 0, so an empty
		/// dictionary afterwards disables Clear and Double.
		/// </summary>
		public void UpdateClrMbResponse(ISFSArray undobets, int bal, int betInplay)
		{
			if (undobets != null && undobets.Count > 0)
			{
				foreach (SFSObject obj in undobets)
				{
					int betAmt = obj.GetInt("bet");
					string seatNo = obj.GetText("seat");
					UpdateChipsOnSeat(seatNo, betAmt);
					seatBetDict.Remove(seatNo);
					if (betAmt > 0)
					{
						seatBetDict.Add(seatNo, betAmt);
					}
				}
			}

			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
			if (seatBetDict.Count <= 0)
			{
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			}
		}

		public void UpdateRandomBetResponse(ISFSArray betsArray, int bal, int betInplay)
		{
			if (betsArray != null && betsArray.Count > 0)
			{
				foreach (SFSObject bet in betsArray)
				{
					int betAmt = bet.GetInt("bet");
					var seatNo = bet.GetText("seat");
					UpdateChipsOnSeat(seatNo, betAmt);
					seatBetDict.Remove(seatNo);
					seatBetDict.Add(seatNo, betAmt);
				}
			}

			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		public void UpdatePaySlipResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// A positive in-play amount from the server means the stake was recorded. Zero means
		/// nothing was taken, so the server's balance and in-play replace the local ones: betting
		/// has closed by then, so SendClearRequest refunds nothing.
		/// </summary>
		public void UpdateBetResponse(int bal, int betInplay)
		{
			if (betInplay > 0)
			{
				betSaved = true;
			}
			else
			{
				betSaved = false;
				SendClearRequest();
				balance = bal;
				inPlay = betInplay;
				UpdateBalance(balance);
				UpdatePlayForChips(inPlay);
			}
		}

		public void UpdateBetErrorResponse()
		{
			UpdateStatusMsg(Constants_AB.BET_NOT_ACCEPTED);
		}

		/// <summary>
		/// The server took nothing, so its balance replaces the one the stakes were taken from.
		/// </summary>
		public void UpdateBetNotSavedResponse(int bal)
		{
			UpdateStatusMsg(Constants_AB.BET_NOT_ACCEPTED);
			SendClearRequest();
			balance = bal;
			inPlay = 0;
			UpdateBalance(bal);
			UpdatePlayForChips(inPlay);
		}

		/// <summary>
		/// Closes betting without the spoken notice, showing only the blocker. A normal device then
		/// submits all stakes; a printer device sends nothing here.
		/// </summary>
		public void UpdateStopBettingResponse()
		{
			DisableUI(false);
			switch (deviceType)
			{
				case GameUtils.GameDeviceType.PRINTER:
					break;

				case GameUtils.GameDeviceType.NORMAL:
					SendAllBetRequest();
					break;
			}
		}

		/// <summary>
		/// Undoes one chip locally: lastBet goes back to the balance and out of in-play, and the
		/// seat's stored stake is reduced. The dictionary is chosen by whether the seat is in
		/// seatBetDict, otherwise groupBetDict. The SFSObject is built but not sent by this method.
		/// </summary>
		public void SendClearSingleBetRequest(int lastBet, string seat, bool Group = false)
		{
			SFSObject obj = new SFSObject();
			obj.PutText("seatno", seat);
			obj.PutInt("lastbet", lastBet);
			obj.PutUtfString("cmd", "clrsb");
			balance = balance + lastBet;
			inPlay -= lastBet;
			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);
			if (lastBet > 0)
			{
				// When lastBet is positive the seat must already be in seatBetDict or groupBetDict,
				// otherwise the indexer throws.
				Dictionary<string, int> bets = seatBetDict.ContainsKey(seat) ? seatBetDict : groupBetDict;
				int chip = bets[seat];
				chip = chip - lastBet;
				bets[seat] = chip;
				OnUndo(seat, chip);
			}
		}

		private void UpdateUserName(string data)
		{
			usernameTxt.text = data;
		}

		public void UpdateBalance(int bal)
		{
			balanceTxt.text = bal.ToString();
		}

		/// <summary>
		/// Takes back several seats' stakes at once. Each entry's "bet" is subtracted from its seat
		/// in seatBetDict, which must already hold that seat or the indexer throws, and the sum is
		/// credited back to the balance.
		/// </summary>
		public void SendUndoGroupBetRequest(ISFSArray betArray)
		{
			SFSObject obj = new SFSObject();
			int chip = 0;
			obj.PutSFSArray("undobets", betArray);
			obj.PutUtfString("cmd", "clrmb");
			int undoneChips = 0;
			chip = 0;
			if (betArray != null && betArray.Count > 0)
			{
				foreach (SFSObject bet in betArray)
				{
					int singleChip = bet.GetInt("bet");
					var seatNo = bet.GetText("seat");
					undoneChips += singleChip;
					// Seats reduced to zero stay in the dictionary with value 0.
					chip = seatBetDict[seatNo];
					chip = chip - singleChip;

					seatBetDict[seatNo] = chip;
					OnUndo(seatNo, chip);
				}
			}

			balance += undoneChips;
			inPlay -= undoneChips;
			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);
			if (seatBetDict.Count <= 0)
			{
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			}
		}

		/// <summary>
		/// Doubles as many stakes as the balance covers. Seats are taken in dictionary order while
		/// the running total of their stakes stays within the balance, and each candidate is
		/// doubled unless the doubled amount passes its seat-length limit. Example: seats "1":10
		/// and "23":20, balance 25: "1" fits (10), "23" does not (30), so "1" becomes 20, 10 is
		/// charged, and the not-enough message appears because 30 exceeds 25.
		/// </summary>
		public void SendDoubleRequest(Action<Exception> onError)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					ValidateDoubleBet();
					SFSObject obj = new SFSObject();
					obj.PutUtfString("cmd", "double");

					int chipsRequired = 0;
					List<string> seat = new List<string>();

					foreach (KeyValuePair<string, int> seatBT in seatBetDict)
					{
						chipsRequired += seatBT.Value;
						if (chipsRequired <= balance)
						{
							seat.Add(seatBT.Key);
						}
					}

					foreach (KeyValuePair<string, int> grpBT in groupBetDict)
					{
						chipsRequired += grpBT.Value;
						if (chipsRequired <= balance)
						{
							seat.Add(grpBT.Key);
						}
					}

					Debug.Log("chipsRequired after: " + chipsRequired);
					int doubledChips = 0;
					bool maxLimit = false;
					foreach (string betPos in seat)
					{
						bool limitReach = false;
						int chip = 0;
						if (seatBetDict.ContainsKey(betPos))
						{
							chip = seatBetDict[betPos];
						}
						else
						{
							chip = groupBetDict[betPos];
						}

						// The limit applies to the new total stake, while only the added half,
						// chip, is charged below.
						int doubleChip = chip * 2;
						Debug.Log("doubledChips: " + doubleChip + ",tripleBetLimit: " + tripleBetLimit);
						// Group keys longer than three characters skip every limit check.
						switch (betPos.Length)
						{
							case 1:
								if (doubleChip > singleBetLimit)
									limitReach = true;
								break;
							case 2:
								if (doubleChip > doubleBetLimit)
									limitReach = true;
								break;

							case 3:
								if (doubleChip > tripleBetLimit)
									limitReach = true;
								break;
						}

						if (!limitReach)
						{
							UpdateChipsOnSeat(betPos, doubleChip);
							if (seatBetDict.ContainsKey(betPos))
								seatBetDict[betPos] = doubleChip;
							else
								groupBetDict[betPos] = doubleChip;

							doubledChips += chip;
						}
						else
						{
							maxLimit = limitReach;
						}
					}

					Debug.Log("chipsRequired: " + chipsRequired + ", balance: " + balance);
					if (chipsRequired > balance)
					{
						UpdateStatusMsg(Constants_AB.NOT_ENOUGH_POINTS);
					}

					if (maxLimit)
					{
						UpdateStatusMsg(Constants_AB.MAX_LIMIT_REACHED);
					}

					balance -= doubledChips;
					inPlay += doubledChips;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
				}
				catch (Exception ex)
				{
					onError(ex);
				}
			}
		}

		/// <summary>
		/// Works like SendDoubleRequest but only over seatBetDict, setting each accepted stake to
		/// three times its value and charging the extra two thirds. A stake of 10 becomes 30 and
		/// costs 20 more.
		/// </summary>
		public void SendTripleRequest(Action<Exception> onError)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					ValidateTripleBet();
					SFSObject obj = new SFSObject();
					obj.PutUtfString("cmd", "triple");
					int chipsRequired = 0;
					List<string> seat = new List<string>();
					foreach (KeyValuePair<string, int> seatBT in seatBetDict)
					{
						chipsRequired += seatBT.Value;
						if (chipsRequired <= balance)
						{
							seat.Add(seatBT.Key);
						}
					}

					Debug.Log("chipsRequired after: " + chipsRequired);
					int doubledChips = 0;
					bool maxLimit = false;
					foreach (string betPos in seat)
					{
						bool limitReach = false;
						int chip = 0;
						if (seatBetDict.ContainsKey(betPos))
						{
							chip = seatBetDict[betPos];
						}

						int tripleChip = chip * 3;
						Debug.Log("tripledChips: " + tripleChip +
						          ",tripleBetLimit: " + tripleBetLimit);
						switch (betPos.Length)
						{
							case 1:
								if (tripleChip > singleBetLimit)
									limitReach = true;
								break;
							case 2:
								if (tripleChip > doubleBetLimit)
									limitReach = true;
								break;

							case 3:
								if (tripleChip > tripleBetLimit)
									limitReach = true;
								break;
						}

						if (!limitReach)
						{
							UpdateChipsOnSeat(betPos, tripleChip);
							seatBetDict[betPos] = tripleChip;

							doubledChips += (chip * 2);
						}
						else
						{
							maxLimit = limitReach;
						}
					}

					Debug.Log("chipsRequired: " + chipsRequired + ", balance: " + balance);
					if (chipsRequired > balance)
					{
						UpdateStatusMsg(Constants_AB.NOT_ENOUGH_POINTS);
					}

					if (maxLimit)
					{
						UpdateStatusMsg(Constants_AB.MAX_LIMIT_REACHED);
					}

					balance -= doubledChips;
					inPlay += doubledChips;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
				}
				catch (Exception ex)
				{
					onError(ex);
				}
			}
		}

		public void SendHistoryRequest()
		{
		}

		/// <summary>
		/// Sent to the server only while betting is open.
		/// </summary>
		public void SendPaySlipRequest()
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{ 
				SFSObject obj = new SFSObject();
				obj.PutUtfString("cmd", "paySlip");
				Galnevio.SFSConnect.Instance.SendExtensionRequest("paySlip", obj);
			}
		}

		/// <summary>
		/// Replaces the current stakes with last round's. Current stakes are refunded and both
		/// dictionaries cleared, then the previous singles and groups are written back and charged.
		/// Example: 30 on the table and 50 previous with balance 100: balance goes to 130, then 80,
		/// and in-play ends at 50. Repeat is disabled afterwards until a new snapshot re-enables
		/// it.
		/// </summary>
		public void SendRebetRequest(Action<Exception> onError)
		{
			if (gameState == GameUtils.GameState.COUNTDOWN)
			{
				try
				{
					ValidateRebet();
					int inPlayChips = 0;
					int prevBetChips = 0;
					List<string> tempList = new List<string>();
					List<string> tempListGroup = new List<string>();

					foreach (KeyValuePair<string, int> seat in seatBetDict)
					{
						inPlayChips += seat.Value;
						tempList.Add(seat.Key);
					}

					foreach (KeyValuePair<string, int> seat in groupBetDict)
					{
						inPlayChips += seat.Value;
						tempListGroup.Add(seat.Key);
					}

					foreach (string seat in tempList)
					{
						seatBetDict[seat] = 0;
						UpdateChipsOnSeat(seat, 0);
					}

					foreach (string seat in tempListGroup)
					{
						// Group keys are written into seatBetDict here; both dictionaries are
						// cleared just after, so these entries do not survive.
						seatBetDict[seat] = 0;
						UpdateChipsOnSeat(seat, 0);
					}

					balance += inPlayChips;
					inPlay -= inPlayChips;
					seatBetDict.Clear();
					groupBetDict.Clear();

					foreach (KeyValuePair<string, int> prevBet in previousBet)
					{
						int amount = prevBet.Value;
						string seat = prevBet.Key;

						UpdateChipsOnSeat(seat, amount);
						
						seatBetDict[seat] = amount;
						prevBetChips += amount;
					}
					foreach (KeyValuePair<string, int> prevBet in previousGroupBet)
					{
						int amount = prevBet.Value;
						string seat = prevBet.Key;

						UpdateChipsOnSeat(seat, amount);
						
						groupBetDict[seat] = amount;
						prevBetChips += amount;
					}

					balance -= prevBetChips;
					inPlay += prevBetChips;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
					EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
				}
				catch (Exception ex)
				{
					onError(ex);
				}
			}
		}

		/// <summary>
		/// Adds the selected chip on top of the seat's existing stake after validation. Example:
		/// seat holding 20 and chip 10 gives 30, with 10 charged.
		/// </summary>
		public void SendBetRequest(string seat, Action<Exception> onError)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					int currentBet = curChip;
					ValidateSingleBet(currentBet, seat);
					inPlay += currentBet;
					balance -= currentBet;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);

					int lastBetChip = 0;

					if (seatBetDict.ContainsKey(seat))
					{
						lastBetChip = seatBetDict[seat];
					}

					lastBetChip += currentBet;
					seatBetDict[seat] = lastBetChip;

					UpdateChipsOnSeat(seat, lastBetChip);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					onError(ex);
				}
			}
		}

		/// <summary>
		/// Replaces the seat's stake with currentBet instead of adding to it: the old stake is
		/// refunded before the new one is charged. The limit check in ValidateSingleBet still adds
		/// the old stake, so old 20 and new 50 are tested as 70.
		/// </summary>
		public void SendBetRequest(string seat, int currentBet, Action<Exception> onError)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					ValidateSingleBet(currentBet, seat);
					
					if (seatBetDict.ContainsKey(seat))
					{
						inPlay = inPlay - seatBetDict[seat];
						balance = balance + seatBetDict[seat];
					}
					
					inPlay += currentBet;
					balance -= currentBet;
					
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
					seatBetDict[seat] = currentBet;
					UpdateChipsOnSeat(seat, currentBet);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					onError(ex);
				}
			}
		}

		/// <summary>
		/// The click sound plays even when betting is closed. The stake is stored under seat in
		/// groupBetDict but drawn on the object named GroupName, and validation looks the seat up
		/// in seatBetDict, not groupBetDict.
		/// </summary>
		public void SendGroupBetRequest(string seat, string GroupName, Action<Exception> onError)
		{
			PlayMusic(GameUtils.Music.BUTTON);
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					int currentBet = curChip;
					
					ValidateSingleBet(curChip, seat, true);
					inPlay += currentBet;
					balance -= currentBet;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);

					int lastBetChip = 0;

					if (groupBetDict.ContainsKey(seat))
					{
						lastBetChip = groupBetDict[seat];
					}

					lastBetChip += currentBet;
					groupBetDict[seat] = lastBetChip;
					UpdateChipsOnSeat(GroupName, lastBetChip);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					onError(ex);
				}
			}
		}

		/// <summary>
		/// Places the current chip on ten seats in one line. For section 2 a row uses name*10 + i,
		/// and a column uses i*10 + name, as two digits. Section 3 adds tab*100 and uses three
		/// digits. Example: section 2, row, name "3" gives "30" to "39"; column gives "03", "13" up
		/// to "93"; section 3, tab 2, row, name "4" gives "240" to "249". Other section values
		/// leave seat null, and the dictionary lookup then throws, which reaches onError.
		/// </summary>
		public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				try
				{
					int sum = 0;
					int currentBet = curChip;
					string seat = null;
					ValidateMultiBet(section, row, tab, name);

					for (int i = 0; i < 10; i++)
					{
						seat = null;
						if (row)
						{
							if (section == 2)
							{
								seat = (i + (Convert.ToInt32(name) * 10)).ToString("D2");
							}
							else if (section == 3)
							{
								seat = ((tab == 0 ? 0 : tab * 100) + (i + (Convert.ToInt32(name) * 10))).ToString("D3");
							}
						}
						else
						{
							if (section == 2)
							{
								seat = (i * 10 + Convert.ToInt32(name)).ToString("D2");
							}
							else if (section == 3)
							{
								seat = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
							}
						}

						currentBet = curChip;

						if (seatBetDict.ContainsKey(seat))
						{
							currentBet += seatBetDict[seat];
						}

						UpdateChipsOnSeat(seat, currentBet);
						seatBetDict[seat] = currentBet;
						// Only the new chip is charged per seat, so the total charge is curChip
						// times ten.
						sum += curChip;
					}

					balance -= sum;
					inPlay += sum;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					onError(ex);
				}
			}
		}

		/// <summary>
		/// Maps a group bet type to the group id sent to the server; any type not listed falls back
		/// to the SINGLE id.
		/// </summary>
		private string betGroupID(GroupButtonAB.GroupBetType gType)
		{
			string groupID = "AB_GRP4";
			switch (gType)
			{
				case GroupButtonAB.GroupBetType.SINGLE:
					groupID = "AB_GRP4";
					break;
				
				case GroupButtonAB.GroupBetType.PERFECT:
					groupID = "AB_GRPP";
					break;
				
				case GroupButtonAB.GroupBetType.SMALL:
					groupID = "AB_GRPSL";
					break;
                
				case GroupButtonAB.GroupBetType.BIG:
					groupID = "AB_GRPBG";
					break;
                
				case GroupButtonAB.GroupBetType.SPADE:
					groupID = "AB_GRPS";
					break;
                
				case GroupButtonAB.GroupBetType.HEART:
					groupID = "AB_GRPH";
					break;
                
				case GroupButtonAB.GroupBetType.CLUB:
					groupID = "AB_GRPC";
					break;
                
				case GroupButtonAB.GroupBetType.DIAMOND:
					groupID = "AB_GRPD";
					break;
                
				case GroupButtonAB.GroupBetType.RED:
					groupID = "AB_GRPRE";
					break;
                
				case GroupButtonAB.GroupBetType.BLACK:
					groupID = "AB_GRPBL";
					break;
                
				case GroupButtonAB.GroupBetType.ANDAR:
					groupID = "AB_GRPA";
					break;
                
				case GroupButtonAB.GroupBetType.BAHAR:
					groupID = "AB_GRPB";
					break;
			}

			return groupID;
		}

		/// <summary>
		/// Builds one "bets" array for the server. Each single seat becomes its own entry with
		/// group id AB_GRP1 and a one-seat list. Each group bet is resolved through the GameObject
		/// named by its key, which must exist, to get its group id and its connected seats. A
		/// normal device sends the "bet" command. A printer device first snapshots the stakes for
		/// Repeat and sends "PRINTER_BET".
		/// </summary>
		public void SendAllBetRequest()
		{
			ISFSArray betArray = new SFSArray();
			foreach (KeyValuePair<string, int> seatBT in seatBetDict)
			{
				ISFSObject bet = new SFSObject();
				ISFSObject seat = new SFSObject();
				ISFSArray seatArr = new SFSArray();
				bet.PutText("group_id", "AB_GRP1");
				seat.PutText("seat", seatBT.Key);
				seatArr.AddSFSObject(seat);
				bet.PutSFSArray("seats", seatArr);
				bet.PutInt("bet", seatBT.Value);
				betArray.AddSFSObject(bet);
			}

			if (groupBetDict.Count > 0)
			{
				foreach (KeyValuePair<string, int> grpKP in groupBetDict)
				{
					GroupButtonAB grpButton = GameObject.Find(grpKP.Key).GetComponent<GroupButtonAB>();
					ISFSObject bet = new SFSObject();
					ISFSArray seatArr = new SFSArray();
					bet.PutText("group_id", betGroupID(grpButton._groupBetTypes));

					foreach (string s in grpButton.connectButtons)
					{
						ISFSObject seat = new SFSObject();
						seat.PutText("seat", s);
						seatArr.AddSFSObject(seat);
					}

					bet.PutSFSArray("seats", seatArr);
					bet.PutInt("bet", grpKP.Value);
					betArray.AddSFSObject(bet);
				}
			}

			ISFSObject obj = new SFSObject();
			obj.PutSFSArray("bets", betArray);
			obj.PutUtfString("cmd", "bet");
			switch (deviceType)
			{
				case GameUtils.GameDeviceType.NORMAL:
					Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", obj);
					break;

				case GameUtils.GameDeviceType.PRINTER:
					if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
					{
						EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
						previousBet.Clear();
						foreach (KeyValuePair<string, int> seat in seatBetDict)
						{
							previousBet.Add(seat.Key, seat.Value);
						}

						previousGroupBet.Clear();
						foreach (KeyValuePair<string, int> seat in groupBetDict)
						{
							previousGroupBet.Add(seat.Key, seat.Value);
						}
					}

					Debug.Log("sending print bets");
					Galnevio.SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", obj);
					break;
			}
		}
		

		/// <summary>
		/// Seats from the previous random bet are removed only when the new array has entries, and
		/// only then is their stake, prevRandBets, refunded before the new bets are charged. Bets
		/// over their seat limit are dropped and only the accepted ones are charged.
		/// </summary>
		public void SendRandomBetRequest(int section, ISFSArray betArray, int tripleBetTabIndex,
			int prevRandBets, List<string> prevBetSeatList, int reqChips, int prevBet)
		{
			if (gameState == GameUtils.GameState.COUNTDOWN)
			{
				// With an empty array the previous random seats are kept and not refunded, so
				// nothing changes apart from the request object.
				if (betArray.Count > 0)
				{
					foreach (string seatNo in prevBetSeatList)
					{
						seatBetDict.Remove(seatNo);
						UpdateChipsOnSeat(seatNo, 0);
					}
				}

				SFSObject obj = new SFSObject();
				obj.PutSFSArray("bets", betArray);
				obj.PutInt("section", section);
				obj.PutInt("tab_index", tripleBetTabIndex);
				obj.PutUtfString("cmd", "randomBet");
				if (betArray.Count > 0)
				{
					balance += prevRandBets;
					inPlay -= prevRandBets;
				}
				int sum = 0;
				bool maxLimit = false;
				if (betArray != null && betArray.Count > 0)
				{
					foreach (SFSObject bet in betArray)
					{
						bool limitReach = false;
						int chip = bet.GetInt("bet");
						string seat = bet.GetText("seat");
						// Keys of any other length pass without a limit check.
						switch (seat.Length)
						{
							case 1:
								if (chip > singleBetLimit)
									limitReach = true;
								break;
							case 2:
								if (chip > doubleBetLimit)
									limitReach = true;
								break;

							case 3:
								if (chip > tripleBetLimit)
									limitReach = true;
								break;
						}

						if (!limitReach)
						{
							seatBetDict[seat] = chip;
							UpdateChipsOnSeat(seat, chip);
							sum += chip;
						}
						else
						{
							maxLimit = limitReach;
						}
					}
				}

				balance -= sum;
				inPlay += sum;
				UpdateBalance(balance);
				UpdatePlayForChips(inPlay);
				if (maxLimit)
				{
					UpdateStatusMsg(Constants_AB.MAX_LIMIT_REACHED);
				}
			}
		}

		/// <summary>
		/// Acts only during COUNTDOWN. A normal device always refunds in-play to the balance. A
		/// printer device skips the refund when betClr is set, because those stakes were just
		/// submitted by OnBetBtnClick. Both paths then empty the stake dictionaries and reset the
		/// buttons.
		/// </summary>
		public void SendClearRequest(bool betClr = false)
		{
			if ((gameState == GameUtils.GameState.COUNTDOWN))
			{
				switch (deviceType)
				{
					case GameUtils.GameDeviceType.NORMAL:
						balance = balance + inPlay;
						inPlay = 0;
						UpdatePlayForChips(inPlay);
						UpdateBalance(balance);
						break;
					case GameUtils.GameDeviceType.PRINTER:
						if (betClr)
						{
							inPlay = 0;
							UpdatePlayForChips(inPlay);
							UpdateBalance(balance);
						}
						else
						{
							balance = balance + inPlay;
							inPlay = 0;
							UpdatePlayForChips(inPlay);
							UpdateBalance(balance);
						}

						break;
				}

				Clear();
			}
		}

		/// <summary>
		/// Throws NotEnoughCoinsException when the new bet alone exceeds the balance, and
		/// MaxLimitReachedException when the seat's existing single stake plus the new bet exceeds
		/// the limit for its key length. Example: seat "7" holding 40, bet 20, singleBetLimit 50:
		/// 60 &gt; 50 throws. Only seatBetDict is consulted, and keys longer than three characters
		/// have no limit.
		/// </summary>
		public void ValidateSingleBet(int bet, string seat, bool groupB = false)
		{
			int chipsRequired = bet;
			if (chipsRequired > balance)
			{
				throw new NotEnoughCoinsException();
			}

			if (seatBetDict.ContainsKey(seat))
			{
				chipsRequired += seatBetDict[seat];
			}

			switch (seat.Length)
			{
				case 1:
					if (chipsRequired > singleBetLimit)
					{
						throw new MaxLimitReachedException();
					}

					break;
				case 2:
					if (chipsRequired > doubleBetLimit)
					{
						throw new MaxLimitReachedException();
					}

					break;
				case 3:
					if (chipsRequired > tripleBetLimit)
					{
						throw new MaxLimitReachedException();
					}

					break;
			}
		}

		/// <summary>
		/// Checks that five chips fit in the balance, then validates the current chip on seats "0"
		/// to "9" one by one; both name branches produce the same seats.
		/// </summary>
		private void ValidateOEBet(int section, bool row, int tab, string name)
		{
			
			if ((curChip * 5) > balance)
			{
				throw new NotEnoughCoinsException();
			}

			List<string> tempList = new List<string>();
			tempList.Clear();
			for (int i = 0; i < 10; i++)
			{
				string seat = null;
				if (name == "E")
				{
					seat = i.ToString();
					tempList.Add(seat);
				}
				else
				{
					seat = i.ToString();
					tempList.Add(seat);
				}
			}

			foreach (var seat in tempList)
			{
				int currentBet = curChip;
				try
				{
					ValidateSingleBet(currentBet, seat);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					throw ex;
				}
			}
		}

		/// <summary>
		/// Needs ten chips' worth of balance up front and then applies ValidateSingleBet to each of
		/// the ten seats, built with the same rules as SendBetArrayRequest, so a single seat over
		/// its limit rejects the whole line.
		/// </summary>
		public void ValidateMultiBet(int section, bool row, int tab, string name)
		{
			int chipsRequired = curChip * 10;

			string seat = null;
			if (chipsRequired > balance)
			{
				throw new NotEnoughCoinsException();
			}

			for (int i = 0; i < 10; i++)
			{
				seat = null;
				if (row)
				{
					if (section == 2)
					{
						seat = (i + (Convert.ToInt32(name) * 10)).ToString("D2");
					}
					else if (section == 3)
					{
						seat = ((tab == 0 ? 0 : tab * 100) + (i + (Convert.ToInt32(name) * 10))).ToString("D3");
					}
				}
				else
				{
					if (section == 2)
					{
						seat = (i * 10 + Convert.ToInt32(name)).ToString("D2");
					}
					else if (section == 3)
					{
						seat = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
					}
				}

				int currentBet = curChip;

				try
				{
					ValidateSingleBet(currentBet, seat);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
					throw ex;
				}
			}
		}

		/// <summary>
		/// Accepts the double when at least one stake prefix, in dictionary order, fits within the
		/// balance. With a first stake of 50 and balance 40 no prefix fits and it throws, even if
		/// later stakes are small.
		/// </summary>
		public void ValidateDoubleBet()
		{
			int chipsAmt = 0;
			List<string> seats = new List<string>();
			foreach (KeyValuePair<string, int> seatBT in seatBetDict)
			{
				chipsAmt += seatBT.Value;
				Debug.Log(chipsAmt);
				if (chipsAmt <= balance)
				{
					seats.Add(seatBT.Key);
				}
			}
			foreach (KeyValuePair<string, int> grpBT in groupBetDict)
			{
				chipsAmt += grpBT.Value;
				Debug.Log(chipsAmt);
				if (chipsAmt <= balance)
				{
					seats.Add(grpBT.Key);
				}
			}

			if (seats.Count <= 0)
			{
				throw new NotEnoughCoinsException();
			}
		}

		/// <summary>
		/// Same prefix test as ValidateDoubleBet but over single seats only.
		/// </summary>
		public void ValidateTripleBet()
		{
			int chipsAmt = 0;
			List<string> seats = new List<string>();
			foreach (KeyValuePair<string, int> seatBT in seatBetDict)
			{
				chipsAmt += seatBT.Value;
				if (chipsAmt <= balance)
				{
					seats.Add(seatBT.Key);
				}
			}

			if (seats.Count <= 0)
			{
				throw new NotEnoughCoinsException();
			}
		}


		/// <summary>
		/// Throws when last round's total, singles plus groups, exceeds the balance as it stands,
		/// before the current stakes are refunded. Balance 40 with 30 on the table and 60 previous
		/// throws, although 70 would be available after the refund.
		/// </summary>
		public void ValidateRebet()
		{
			int chipsCount = 0;
			foreach (KeyValuePair<string, int> seat in seatBetDict)
			{
				chipsCount += seat.Value;
			}

			int chipsRequired = 0;
			foreach (KeyValuePair<string, int> prevBet in previousBet)
			{
				chipsRequired += prevBet.Value;
			}

			foreach (KeyValuePair<string, int> seat in groupBetDict)
			{
				chipsCount += seat.Value;
			}

			foreach (KeyValuePair<string, int> prevBet in previousGroupBet)
			{
				chipsRequired += prevBet.Value;
			}

			if (chipsRequired > balance)
			{
				throw new NotEnoughCoinsException();
			}
		}

		/// <summary>
		/// Ticks once per second while time remains and the state is COUNTDOWN or STOP_BETTING. At
		/// 15 s it plays the last-chance cue. At 5 s a printer device refunds and clears its
		/// stakes, then betting stops and the no-more-play message is shown. At 3 s a normal device
		/// reports whether the bet was saved. At 0 the state becomes STOP_COUNTDOWN, which ends the
		/// loop.
		/// </summary>
		public IEnumerator StartCountdown()
		{
			while (gameTime > 0 && (gameState == GameUtils.GameState.COUNTDOWN ||
			                        gameState == GameUtils.GameState.STOP_BETTING))
			{
				yield return new WaitForSeconds(1.0f);
				UpdateGameTimer(1, false);
				UpdateTimer(gameTime);
				if (gameTime == 15)
				{
					PlayMusic(GameUtils.Music.FINAL_CHANCE);
					UpdateStatusMsg(Constants_AB.LAST_CHANCE);
				}

				if (gameTime <= 5)
				{
					if (gameTime == 5)
					{
						// Only the printer device has work here; a normal device has already sent
						// its bets when the server stopped betting.
						switch (deviceType)
						{
							case GameUtils.GameDeviceType.PRINTER:
								balance += inPlay;
								seatBetDict.Clear();
								inPlay = 0;
								UpdatePlayForChips(inPlay);
								UpdateBalance(balance);
								Clear();
								break;
						}

						EnableWinLabel(false);

						infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
						gameState = GameUtils.GameState.STOP_BETTING;
						PlayMusic(GameUtils.Music.NO_MORE_BET);
						UpdateStatusMsg(Constants_AB.NO_MORE_PLAY);
					}
				}

				if (gameTime == 3 && deviceType == GameUtils.GameDeviceType.NORMAL)
				{
					if (betSaved)
					{
						UpdateStatusMsg(Constants_AB.BET_ACCEPTED);
					}
					else
					{
						UpdateStatusMsg(Constants_AB.BET_NOT_ACCEPTED);
					}
				}

				if (gameTime <= 0)
				{
					gameState = GameUtils.GameState.STOP_COUNTDOWN;
				}
			}
		}


		/// <summary>
		/// Clamps at zero so that the checks for 15, 5, 3 and 0 seconds still see 0 after an
		/// overshoot; hideTimer is not read.
		/// </summary>
		public void UpdateGameTimer(int seconds, bool hideTimer)
		{
			lock (lock_)
			{
				gameTime -= seconds;
				if (gameTime < 0)
				{
					gameTime = 0;
				}
			}
		}

		/// <summary>
		/// With notification on, UpdateMsg sees STOP_BETTING and both shows the blocker and plays
		/// the no-more-bets cue; with it off, only the blocker appears.
		/// </summary>
		public void DisableUI(bool notification = true)
		{
			DisableInputFields();
			gameState = GameUtils.GameState.STOP_BETTING;
			if (notification)
			{
				UpdateMsg();
			}
			else
			{
				EnableBlocker(true);
			}

			OnCloseInfoDialog();
			EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
			EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			EnablePlayButton(GameUtils.ButtonType.INFO, false);
			EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
			EnablePlayButton(GameUtils.ButtonType.TRIPLE, false);
			powerspinImage.gameObject.SetActive(false);
		}

		/// <summary>
		/// The name must match an active GameObject; group buttons are checked before single-seat
		/// buttons.
		/// </summary>
		public void OnUndo(string seatNo, int chip)
		{
			if (GameObject.Find(seatNo).GetComponent<GroupButtonAB>())
			{
				GameObject.Find(seatNo).GetComponent<GroupButtonAB>().OnUndo(chip);
			}
			else if (GameObject.Find(seatNo).GetComponent<BetButtonAB>())
			{
				GameObject.Find(seatNo).GetComponent<BetButtonAB>().OnUndo(chip);
			}
		}

		/// <summary>
		/// Every chip redraw also blanks and hides the win amount. Single-seat buttons take
		/// priority over group buttons when the same name has both components.
		/// </summary>
		public void UpdateChipsOnSeat(string seatNo, int chip)
		{
			int len = seatNo.Length;
			winTxt.text = "";
			EnableWinLabel(false);

			if (GameObject.Find(seatNo).GetComponent<BetButtonAB>())
			{
				GameObject.Find(seatNo).GetComponent<BetButtonAB>().valueUpdates(chip, false);
			}
			else if (GameObject.Find(seatNo).GetComponent<GroupButtonAB>())
			{
				GameObject.Find(seatNo).GetComponent<GroupButtonAB>().valueUpdates(chip, false, false);
			}
		}

		/// <summary>
		/// Clears the history slots, the stakes and the chip selection.
		/// </summary>
		public void ClearGame()
		{
			ClearHistory();
			Clear();
			Reset();
		}

		/// <summary>
		/// Empties both stake dictionaries without touching balance or in-play; callers refund
		/// first where needed.
		/// </summary>
		public void Clear()
		{
			seatBetDict.Clear();
			groupBetDict.Clear();
			ClrAction();
		}

		/// <summary>
		/// Reads "bet", "seatno", "balance" and "inplay" from the message, stores the balance and
		/// the seat's stake, and redraws the seat only when it is a single-seat button.
		/// </summary>
		public void UIUpdate(ISFSObject dt)
		{
			int bet = dt.GetInt("bet");
			string seatNo = dt.GetText("seatno");
			balance = dt.GetInt("balance");
			UpdateBalance(balance);
			UpdatePlayForChips(dt.GetInt("inplay"));
			seatBetDict[seatNo] = bet;
			if (GameObject.Find(seatNo).GetComponent<BetButtonAB>())
			{
				GameObject.Find(seatNo).GetComponent<BetButtonAB>().valueUpdates(bet, false);
			}
		}

		/// <summary>
		/// Decodes the result string with the same layout as UpdateGamePlayHistory and deals it
		/// without the win flag.
		/// </summary>
		public void StartSpin(string winNum)
		{
			int group = int.Parse(winNum.Substring(0, 1));
			int suItIndex = int.Parse(winNum.Substring(1, 1));
			int cardIndex = int.Parse(winNum.Substring(2, 1));
			if (winNum.Length == 4)
			{
				cardIndex = int.Parse(winNum.Substring(2, 2));
			}

			cardIndex = cardIndex == 0 ? cardIndex : cardIndex - 1;
			cardDealer.StartDealing(group, suItIndex, cardIndex, false);
		}

		/// <summary>
		/// Highlight receives the card number before it is shifted down, so card 12 highlights the
		/// GameObject named "12" while the dealer gets index 11.
		/// </summary>
		public void StartWheelRotation(string luckyNo, int totalWon, int andarW, int baharW, int doubleW)
		{
			int group = int.Parse(luckyNo.Substring(0, 1));
			int suItIndex = int.Parse(luckyNo.Substring(1, 1));
			int cardIndex = int.Parse(luckyNo.Substring(2, 1));
			if (luckyNo.Length == 4)
			{
				cardIndex = int.Parse(luckyNo.Substring(2, 2));
			}
			
			StartCoroutine(Highlight(cardIndex.ToString(), totalWon, andarW, baharW, doubleW));
			cardIndex = cardIndex == 0 ? cardIndex : cardIndex - 1;
			
			cardDealer.StartDealing(group, suItIndex, cardIndex, totalWon > 0);
		}

		/// <summary>
		/// Waits six seconds for the deal, then half a second more before the win sound. Without
		/// power-spin mode the value is forced to 1; with it and the player bonus on, the matching
		/// badge is shown. Four seconds after the highlight, the stakes still on the table are
		/// snapshotted for Repeat and the single-seat buttons are cleared.
		/// </summary>
		IEnumerator Highlight(string outer, int totalWon, int single, int doubleW, int triple)
		{
			yield return new WaitForSeconds(5.0f);
			yield return new WaitForSeconds(1f);

			PlayMusic(GameUtils.Music.WHEEL_STOP);
			ScalePowerModeOnSpin(powerSpinMode, powerSpinValue);
			yield return new WaitForSeconds(0.5f);
			if (totalWon > 0)
			{
				audioManager.StopWheelSpin();
				PlayMusic(GameUtils.Music.WIN);
			}

			if (!powerSpinMode)
			{
				powerSpinValue = 1;
			}
			else if (Galnevio.GameController.Instance.playerBonus)
			{
				powerspinImage.gameObject.SetActive(true);
				powerspinImage.sprite = powerSpinImg[powerSpinValue - 1];
			}

			PlayMusic(GameUtils.Music.WHEEL_STOP);
			HighlightWonNumber(outer, totalWon, single, doubleW, triple);
			ShowPowerModeAfterSpin(powerSpinMode, powerSpinValue);
			ShowSpinHistory();

			yield return new WaitForSeconds(1f);
			timerBg.color = Color.green;
			UpdateTimerBar(0f);

			yield return new WaitForSeconds(3f);
			if (seatBetDict.Count > 0)
			{
				previousBet.Clear();
				foreach (KeyValuePair<string, int> seat in seatBetDict)
				{
					previousBet.Add(seat.Key, seat.Value);
				}
			}
			if (groupBetDict.Count > 0)
			{
				previousGroupBet.Clear();
				foreach (KeyValuePair<string, int> seat in groupBetDict)
				{
					previousGroupBet.Add(seat.Key, seat.Value);
				}
			}


			foreach (BetButtonAB t in betButtons)
			{
				t.Clear();
			}
		}

		/// <summary>
		/// Resets every button and totals the stakes that match button seats in seatBetDict. With a
		/// total of zero, Clear and Double are disabled; Repeat is enabled whenever a snapshot
		/// exists, and Info always is.
		/// </summary>
		public void ClrAction()
		{
			int sum = 0;
			foreach (BetButtonAB t in betButtons)
			{
				t.Clear();
				if (seatBetDict.ContainsKey(t.seat))
				{
					sum += seatBetDict[t.seat];
				}
			}

			foreach (GroupButtonAB t in grpBetButtons)
			{
				t.Clear();
				if (seatBetDict.ContainsKey(t.seat))
				{
					sum += seatBetDict[t.seat];
				}
			}

			if (sum <= 0)
			{
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			}

			if (previousBet.Count > 0 || previousGroupBet.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
			}
			EnablePlayButton(GameUtils.ButtonType.INFO, true);
		}

		/// <summary>
		/// Returns the chip value to the first chip's amount without changing which chip is
		/// highlighted.
		/// </summary>
		public void Reset()
		{
			curChip = selectedChip[0].GetComponent<BetChipAB>().chips;
		}

		/// <summary>
		/// Stops every coroutine on this component, including the countdown, the result wait and
		/// any message timer.
		/// </summary>
		public void StopGame()
		{
			StopAllCoroutines();
			audioManager.StopWheelSpin();
			gameState = GameUtils.GameState.STOP_COUNTDOWN;
		}

		/// <summary>
		/// Builds a history query covering today only. fromDate and toDate are both the local
		/// midnight expressed as milliseconds since 1970, written as a plain integer by the "####"
		/// format, and time is the current UTC timestamp.
		/// </summary>
		public void LoadHistory(GameUtils.PrintType printType)
		{
			System.DateTime today = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month,
				System.DateTime.Now.Day);
			TimeSpan t = today - new DateTime(1970, 1, 1);
			string time = t.TotalMilliseconds.ToString("####");
			var dateString = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff",
				CultureInfo.InvariantCulture);
			var url =
				"http://203.0.113.10:9097/livegames/gameHistoryREST/printerGameResultREST/index?username=" +
				Galnevio.GameController.Instance.userName + "&game=" + gameID +
				"&gametype=2&fromDate=" + time + "&toDate=" + time +
				"&time=" + dateString;
			Debug.Log(url);
			StartCoroutine(LoadData(url, printType));
		}

		/// <summary>
		/// Waits for the request and the download handler to finish, then reads the text once the
		/// request has been disposed. The JSON must have a "data" array whose items carry every
		/// field read below, or the casts throw and the list stays partly filled.
		/// </summary>
		IEnumerator LoadData(string url, GameUtils.PrintType printType)
		{
			string resultData;
			using (UnityWebRequest www = UnityWebRequest.Get(url))
			{
				yield return www.SendWebRequest();

				while (!www.downloadHandler.isDone)
				{
					yield return null;
				}

				resultData = www.downloadHandler.text;
			}

			JsonData itemData = JsonMapper.ToObject(resultData)["data"];

			// Cleared only after the download, so the previous list stays visible while the
			// request is pending.
			gameHistoryList.Clear();
			for (int i = 0; i < itemData.Count; i++)
			{
				string ticketID = (string) itemData[i]["ticketId"];
				int betChips = (int) itemData[i]["playedChips"];
				// The win amount arrives as a double and is truncated toward zero.
				int wonChips = (int) (double) itemData[i]["winChips"];
				bool hasClaim = (bool) itemData[i]["claimed"];
				int gameID = (int) itemData[i]["gameId"];
				var refund = itemData[i]["galrilixPoints"];
				string luckyNum = (string) itemData[i]["luckyNo"];
				var bonusS = itemData[i]["bonusSpinVal"];
				string nullable = nextSpinHis;
				string time = (string) itemData[i]["ticketTime"];
				bool cancelled = (bool) itemData[i]["cancelled"];
				int bSpin = (int) itemData[i]["bonusSpin"];
				int startChips = (int) itemData[i]["startChips"];
				int endChips = (int) itemData[i]["endChips"];

				List<Bets> andarBet = new List<Bets>();
				List<Bets> baharBet = new List<Bets>();
				List<Bets> triple = new List<Bets>();
				List<GroupBets> groupBet = new List<GroupBets>();

				string gID = gameID.ToString();
				// Inserts gameIDMark in the middle of the numeric id as UpdateRoomID does, except
				// that a one-digit id gets the mark in front, because mid is 0.
				int mid = gID.Length / 2;
				var fHlf = gID.Substring(0, mid);
				var sHlf = gID.Substring(mid, gID.Length - mid);

				gID = fHlf + gameIDMark + sHlf;
				string seat;
				int chip;
				double prize;
				for (int j = 0; j < itemData[i]["bets"].Count; j++)
				{
					seat = (string) itemData[i]["bets"][j]["seatNo"];
					chip = (int) itemData[i]["bets"][j]["chips"];
					Debug.Log(itemData[i]["bets"][j]);
					prize = (double) itemData[i]["bets"][j]["prize"];

					Bets bets = new Bets(seat, chip, prize);
					// Bets are sorted into the three lists by seat key length 1, 2 or 3; any other
					// length is dropped.
					if (seat.Length == 1)
					{
						andarBet.Add(bets);
					}
					else if (seat.Length == 2)
					{
						baharBet.Add(bets);
					}
					else if (seat.Length == 3)
					{
						triple.Add(bets);
					}
				}

				// Each list is ordered by the string comparison of seat numbers, so "10" sorts
				// before "9".
				andarBet.Sort((x, y) => { return x.seatNo.CompareTo(y.seatNo); });
				baharBet.Sort((x, y) => { return x.seatNo.CompareTo(y.seatNo); });
				triple.Sort((x, y) => { return x.seatNo.CompareTo(y.seatNo); });


				for (int j = 0; j < itemData[i]["groupBets"].Count; j++)
				{
					string group = (string) itemData[i]["groupBets"][j]["group"];
					seat = (string) itemData[i]["groupBets"][j]["seatNo"];
					chip = (int) itemData[i]["groupBets"][j]["chips"];
					prize = (double) itemData[i]["groupBets"][j]["prize"];
					GroupBets grp = new GroupBets(group, seat, chip, prize);
					groupBet.Add(grp);
				}


				// The fourth argument is the net result, won minus staked: 150 won on 100 staked
				// gives 50.
				History model = new History(gID, wonChips, betChips,
					wonChips - betChips, luckyNum, andarBet, baharBet, triple, groupBet);
				gameHistoryList.Add(model);
			}
		}


		private void PrintTickets(GameUtils.PrintType printType)
		{
		}

		private void PrintAllTickets(GameUtils.PrintType printType)
		{
		}
	}
}
