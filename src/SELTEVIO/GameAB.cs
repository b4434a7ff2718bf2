/*
 * Runs one table of a two-digit wheel betting round in Unity. It builds the andar (first digit),
 * bahar (second digit) and double (two-digit) bet slots and records the chips on each seat in
 * seatBetDict. As the player bets, clears, doubles, repeats or places random bets, it moves chips
 * between the shared balance and inPlay. Init must run first, because it creates the dictionaries
 * that the bet, clear and reply handlers read. A countdown coroutine moves the state from
 * COUNTDOWN to STOP_BETTING at five seconds and to STOP_COUNTDOWN at zero, and the
 * Update...Response methods overwrite local seats, balance and in-play with the server's figures.
 * A lucky-number reply waits for the timer to reach zero, then spins both wheels, highlights the
 * winning slots and shows the win dialog on timed delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using LitJson;
using UnityEngine.Networking;
using System;
using System.Globalization;

namespace SELTEVIO
{
	public class GameAB : MonoBehaviour, GameUtils.GameCentre
	{
		/// <summary>
		/// Guards the gameTime decrement in UpdateGameTimer; no other member of this class locks on
		/// it.
		/// </summary>
		private readonly object lock_ = new object();

		/// <summary>
		/// Seat strings for random bets; section 1 holds "0" to "9". Start fills it through
		/// InitSec1BetSlots, and GenRandomBet and ValidateRandBet copy these lists, so they must be
		/// filled before the first random bet.
		/// </summary>
		public List<string> section1Slots = new List<string>();
		/// <summary>
		/// Section 2 holds "00" to "99"; the random bet buttons wired in Init draw from this
		/// section.
		/// </summary>
		public List<string> section2Slots = new List<string>();
		/// <summary>
		/// Section 3 holds "000" to "999", but random bets in section 3 draw only from entries 100
		/// to 199.
		/// </summary>
		public List<string> section3Slots = new List<string>();
		/// <summary>
		/// Section 4 holds 12 two-digit seats: 00 to 03, 10 to 13 and 20 to 23.
		/// </summary>
		public List<string> section4Slots = new List<string>();

		/// <summary>
		/// Ticket history; UpdateDeleteResponse removes entries from it by ticketID.
		/// </summary>
		public LinkedList<GameUtils.MultiBet> multiBetHistory = new LinkedList<GameUtils.MultiBet>();

		/// <summary>
		/// Server spin history keyed 0, 1, 2… in the order the list arrives. ShowSpinHistory uses
		/// each key as the row index into gamePlayHis and spinTime, so the list may hold no more
		/// entries than those arrays have.
		/// </summary>
		private Dictionary<int, GameUtils.SpinHistory> spinHistoryDict = new Dictionary<int, GameUtils.SpinHistory>();

		// State
		private GameUtils.GameState gameState;
		/// <summary>
		/// Set to NORMAL in Init. The bet, clear and countdown code branches on it between the
		/// print flow (PRINTER_BET, no refund when a submitted board is cleared) and the normal
		/// flow.
		/// </summary>
		private GameUtils.GameDeviceType deviceType;
		/// <summary>
		/// SESSION while bets are open, SPINNING from a lucky-number reply until the next reset is
		/// applied; UpdateResetResponse holds a reset back while this is SPINNING and time remains.
		/// </summary>
		private GameUtils.GameSpinState gameSpinState;

		// Bet Limits
		public int singleBetLimit;
		/// <summary>
		/// Per-seat caps set from the init reply. ValidateSingleBet, SendRandomBetRequest and
		/// SendDoubleRequest pick the cap by seat string length: one character uses singleBetLimit,
		/// two uses doubleBetLimit, three uses tripleBetLimit, and any other length is not capped.
		/// </summary>
		public int doubleBetLimit;
		public int tripleBetLimit;

		/// <summary>
		/// Looked up with GetComponent on each access, so the AudioManager_SELNENOR must sit on the
		/// same GameObject as this component.
		/// </summary>
		internal AudioManager_SELNENOR audioManager { get { return GetComponent<AudioManager_SELNENOR>(); } }

		/// <summary>
		/// Static, so it is shared by every instance of this class; ClearAction calls clear on each
		/// ButtonAB in it and sums their stakes. This class only reads it.
		/// </summary>
		public static List<ButtonAB> betButtons = new List<ButtonAB>();

		/// <summary>
		/// The current board: seat string to the total chips staked on that seat this round. Local
		/// bet, double, rebet and random methods change it directly, and server replies replace
		/// entries with Remove followed by Add.
		/// </summary>
		public Dictionary<string, int> seatBetDict { get; set; }
		/// <summary>
		/// Returns the same dictionary object as seatBetDict, so changes through either name affect
		/// both.
		/// </summary>
		public Dictionary<string, int> seatBetDictR { get { return seatBetDict; } }

		/// <summary>
		/// Snapshot of the last board, used by rebet. EnableBettingState copies seatBetDict into it
		/// before clearing, and SendAllBetRequest does the same in print mode.
		/// </summary>
		public Dictionary<string, int> previousBet { get; set; }

		public Dictionary<string, int> groupBetDict { get; set; }
		public Dictionary<string, int> previousGroupBet { get; set; }

		/// <summary>
		/// Chips staked on the board and already taken out of balance. Every local bet subtracts
		/// from balance and adds here, and clears move the amount back.
		/// </summary>
		public int inPlay { get; set; }

		/// <summary>
		/// Seat counts for the random buttons: button c in secLeftRandom stakes the current chip on
		/// sec2RandBetChips[c] random seats, so secLeftRandom may have at most seven buttons.
		/// </summary>
		private int[] sec2RandBetChips = new int[] { 5, 10, 15, 20, 25, 50, 75 };

		[HideInInspector]
		public int curChip
		{
			get
			{
				// Proxies the chip controller; this value is the stake per seat in all the bet
				// methods.
				return this.betChipsController.curSelectedChip;
			}
			set
			{
				this.betChipsController.curSelectedChip = value;
			}
		}

		/// <summary>
		/// Seconds left in the round. StartCountdown counts it down; the init, reconnect, reset and
		/// current-time replies set it; WaitForGameOver polls it.
		/// </summary>
		public int gameTime { get; set; }

		public int gameTime_I
		{
			get { return this.gameTime; }
			set { this.gameTime = value; }
		}

		public int tripleBetTabIndex { get; set; }

		/// <summary>
		/// The power-spin flag and value are stored from the lucky and reconnect replies and passed
		/// to the wheel during and after the spin and on reset.
		/// </summary>
		internal bool bonusSpin;
		internal int bonusValue;
		public int totalGameTime;

		// Game
		public string gameName;

		public string gameNameR { get { return gameName; } }

		/// <summary>
		/// Set by RemoveBtnPressed. ClearAction, DisableUI and an emptied board clear it. While it
		/// is true, SendBetArrayRequest places no chips.
		/// </summary>
		public bool removeMode;
		public GameObject wheelPanel;
		public UnityEngine.Sprite andarImg;
		public UnityEngine.Sprite baharImg;
		public UnityEngine.Sprite redImg;
		public UnityEngine.Sprite greenImg;

		public Sprite andarSelectedImg;
		public Sprite baharSelectedImg;
		public Sprite redSelectedImg;
		public Sprite greenSelectedImg;

		public GameObject andarBetSlotPrefab;
		public GameObject baharBetSlotPrefab;
		public GameObject doubleBetSlotPrefab;
		/// <summary>
		/// Parent for the win dialog; Init moves the dialog under it.
		/// </summary>
		public GameObject betSlotInfoLayer;
		public GameObject andarBetContainer;
		public GameObject baharBetContainer;
		public GameObject doubleBetContainer;

		// Buttons
		public UnityEngine.Sprite randSpritesDisabled;
		public UnityEngine.Sprite randSpritesEnabled;
		public UnityEngine.UI.Button clearBtn;
		public UnityEngine.UI.Button rebetBtn;
		public UnityEngine.UI.Button infoBtn;
		public UnityEngine.UI.Button doubleUpBtn;
		public UnityEngine.UI.Button removeBtn;
		public UnityEngine.UI.Button betBtn;
		public UnityEngine.UI.Button exitBtn;

		// Button Enabled State
		public Sprite clearBtnEnabled;
		public Sprite rebetBtnEnabled;
		public Sprite removeBtnEnabled;
		public Sprite doubleBtnEnabled;
		public Sprite betBtnEnabled;

		/// <summary>
		/// Random bet buttons, wired in Init by initRandomBetUI to section 2 and the matching entry
		/// of sec2RandBetChips.
		/// </summary>
		public UnityEngine.UI.Button[] secLeftRandom;

		public GameObject wheel;
		public Text winTxt;
		public Highlight highlight;
		private Animator infoAnimator;

		public UnityEngine.UI.Text txtInPlay;
		public UnityEngine.UI.Text txtTimer;
		public UnityEngine.UI.Text txtMsg;
		public UnityEngine.UI.Text txtRoomID;
		public Image ButtonBlocker;
		public Image ButtonBlocker2;
		public Text gameBalTxt;
		public Text usernameTxt;
		public GameObject centreImage;
		public Text nextSpin;
		public Text Result;
		public Transform[] gamePlayHis;
		public Text[] spinTime;
		public BetChipControllerAB betChipsController;

		[HideInInspector]
		public GameObject spinWheelCtrl2;
		[HideInInspector]
		public SpinWheelnew spinScriptCS2;

		[HideInInspector]
		public GameObject spinWheelCtrl3;
		[HideInInspector]
		public SpinWheelnew spinScriptCS3;

		public Animator blinkAnimator;
		public Animator frameSparkle;
		public Animator highlightAnimator;
		public InfoPanel infoPanel;
		public GameObject winDialogPrefab;
		/// <summary>
		/// Inserted into the middle of room and spin IDs by UpdateRoomID and LoadData.
		/// </summary>
		public string gameIDMark;

		[HideInInspector]
		public string nextSpinHis;

		[HideInInspector]
		public string ticketID;

		public Button muteButton;
		public Sprite muteOn;
		public Sprite muteOff;

		public UnityEngine.UI.Text currentDate;
		public UnityEngine.UI.Text currentTime;

		public UnityEngine.UI.Image timerBg;
		public Sprite greenTimerBg;
		public Sprite yellowTimerBg;
		public Sprite redTimerBg;

		public UnityEngine.UI.Text gameVersion;
		public GameObject loadingPanel;
		public GameObject balanceAnim;
		public Text nextSpinTxt;

		// Print Panel
		public InputField ticketIDF;
		public Button claimBtn;
		public Toggle autoClaimToggle;
		public Toggle printT;

		string gameID;

		// Rules
		public Sprite rules;

		// Private fields
		private Coroutine counterCoroutine;
		/// <summary>
		/// Holds the running WaitForGameOver so a new lucky reply can stop the previous one;
		/// counterCoroutine above holds the running StartCountdown in the same way so it can be
		/// stopped before a restart.
		/// </summary>
		private IEnumerator waitForGame;
		/// <summary>
		/// Reads and writes go straight to Galnevio.GameController.Instance.balance, so the balance
		/// is shared with that controller; this class keeps no separate copy.
		/// </summary>
		int balance { 
			get { 
				return Galnevio.GameController.Instance.balance; 
			} 
			set { 
				Galnevio.GameController.Instance.balance = value; 
			} 
		}


		/// <summary>
		/// A reset reply held back while a spin is in progress; WaitForGameOver applies it through
		/// PopulateResetData when hasData is true.
		/// </summary>
		GameUtils.ResetData resetData;
		bool firstGame = false;

		public List<int> allClaimTickets { get; set; }
		public List<History> gameHistoryList { get; set; }

		public string spinID { get; set; }
		/// <summary>
		/// Set by UpdateBetResponse from the stake the server reports, and read by StartCountdown
		/// at three seconds left to show accepted or not accepted.
		/// </summary>
		bool betSaved = false;

		public bool powerSpinMode { get; set; }
		public int powerSpinValue { get; set; }

		public Toggle autoClaimToggleR { get { return autoClaimToggle; } set { autoClaimToggle = value; } }
		public GameObject infoPanelR { get { return infoPanel.gameObject; } }
		public GameObject winDialog { get; set; }
		public int andarBetWinChips { get; set; }
		public int baharBetWinChips { get; set; }
		public int doubleBetWinChips { get; set; }
		public int totalBetWinChips { get; set; }

		public void UpdateGameVersion()
		{
			gameVersion.text = "V " + Application.version;
		}

		/// <summary>
		/// Unity calls this before the first frame. It fills the four slot lists that random bets
		/// copy and hides the version label, whose text is still set. It also sets
		/// UIManager.Instance.FirstGame, which ClearAction reads and the reset paths clear.
		/// </summary>
		private void Start()
		{
			this.InitSec1BetSlots();
			this.InitSec2BetSlots();
			this.InitSec3BetSlots();
			this.InitSec4BetSlots();
			gameVersion.gameObject.SetActive(false);
			this.UpdateGameVersion();
			UIManager.Instance.FirstGame = true;
			this.EnableWinLabel(false);
		}

		/// <summary>
		/// Slides wheelPanel over one second, to local y 0 when opening or 3000 when closing.
		/// Running tweens on the panel are cancelled first so two slides do not fight, and each
		/// completion callback snaps the exact position; the closed panel is also made transparent.
		/// Opening first clears the wheel tweens, highlight, result text and win label left from
		/// the last spin.
		/// </summary>
		public void OpenPanel(bool open)
		{
			LeanTween.cancel(wheelPanel);

			if (open)
			{
				wheel.GetComponent<WheelAB>().CancelTweens();
				highlight.GetComponent<Highlight>().Reset();
				this.UpdateResult("");
				this.EnableWinLabel(false);
				wheelPanel.GetComponent<CanvasGroup>().alpha = 1;
				LeanTween.cancel(wheelPanel);
				LeanTween.moveLocalY(wheelPanel, 0, 1f).setOnComplete(() =>
				{
					LeanTween.cancel(wheelPanel);
					wheelPanel.transform.localPosition = new Vector3(0, 0, 0);
				});

			}
			else
			{
				LeanTween.cancel(wheelPanel);
				LeanTween.moveLocalY(wheelPanel, 3000, 1f).setOnComplete(() =>
				{
					wheelPanel.GetComponent<CanvasGroup>().alpha = 0;
					LeanTween.cancel(wheelPanel);
					wheelPanel.transform.localPosition = new Vector3(0, 3000, 0);
				});
			}

		}


		public void Quit()
		{
			GameManager.instatnce.closeGameRequest();
		}

		/// <summary>
		/// Refreshes the on-screen date and 12-hour clock every frame from the device's local time.
		/// </summary>
		private void Update()
		{
			currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
			currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
		}

		public void Claim()
		{

		}

		public void AutoClaimToggle()
		{
			SendAutoClaimRequest();
		}

		public void SendAutoClaimRequest()
		{

		}

		public void PrintToggle()
		{
			UIManager.Instance.SaveUser();
		}

		internal void UpdateNextSpinTxt(string nextSpin)
		{
			nextSpinTxt.text = nextSpin;
		}

		private void ChangeState(GameUtils.GameState state)
		{
			gameState = state;
		}

		/// <summary>
		/// Must run before any bet method or reply handler, because it creates the board
		/// dictionaries and history lists. It sets NORMAL device mode and the INITIATED state,
		/// which silences PlayMusic. It then wires the button handlers, rebuilds the three slot
		/// grids, finds the two wheel spinners and parks the win dialog under betSlotInfoLayer.
		/// </summary>
		public void Init(string roomID)
		{
			UpdateUserName(Galnevio.GameController.Instance.userName);

			seatBetDict = new Dictionary<string, int>();
			groupBetDict = new Dictionary<string, int>();
			previousBet = new Dictionary<string, int>();
			previousGroupBet = new Dictionary<string, int>();
			gameHistoryList = new List<History>();
			allClaimTickets = new List<int>();

			gameID = roomID;


			// With NORMAL set here, the switch below hides the bet button and the auto-claim and
			// print toggles; the PRINT case would show them.
			deviceType = GameUtils.GameDeviceType.NORMAL;
			gameSpinState = GameUtils.GameSpinState.SESSION;

			ChangeState(GameUtils.GameState.INITIATED);

			switch (deviceType)
			{
				case GameUtils.GameDeviceType.PRINT:
					{
						betBtn.gameObject.SetActive(true);
						autoClaimToggle.gameObject.SetActive(true);
						printT.gameObject.SetActive(true);
						break;
					}
				case GameUtils.GameDeviceType.NORMAL:
					{
						betBtn.gameObject.SetActive(false);
						autoClaimToggle.gameObject.SetActive(false);
						printT.gameObject.SetActive(false);
						break;
					}
			}

			// AutoClaim
			autoClaimToggle.onValueChanged.RemoveAllListeners();
			// The auto-claim toggle drops its old listeners just above, so it fires one handler.
			// The other controls below add their handlers without removing earlier ones.
			autoClaimToggle.onValueChanged.AddListener((bool changed) =>
			{
				AutoClaimToggle();
			});

			printT.onValueChanged.AddListener((bool changed) =>
			{
				PrintToggle();
			});


			InitAndarBetContainer();
			InitBaharBetContainer();
			InitDoubleBetContainer();
			infoPanel.gameObject.SetActive(false);

			this.MuteButtonPressed(UIManager.Instance.muteB);

			clearBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.UNDO);
				ClearBtnPressed();

			});

			rebetBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.BUTTON);
				RepeatBtnPressed();
			});

			doubleUpBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.BUTTON);
				DoubleBtnPressed();
			});

			infoBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.BUTTON);
				InfoBtnPressed();
			});

			removeBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.CHIPS);
				RemoveBtnPressed();
			});

			betBtn.onClick.AddListener(() =>
			{
				this.PlayMusic(GameUtils.Music.BUTTON);
				BetBtnPressed();
			});

			exitBtn.onClick.AddListener(() =>
			{
				Quit();
			});

			// All five play buttons start disabled; the clear, rebet and betting-state paths later
			// re-enable REPEAT and DOUBLE.
			EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
			EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
			EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
			EnablePlayButton(GameUtils.ButtonType.BET, false);

			highlight.gameObject.SetActive(false);
			infoAnimator = infoBtn.GetComponent<Animator>();

			// Binds each random button to section 2 and to its seat count from sec2RandBetChips.
			initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);

			this.betChipsController.ResetChips();
			// Chips are reset and chip 0 is selected, so bets placed before the player picks a
			// chip use the first chip.
			this.betChipsController.SelectChip(0);

			frameSparkle.Play("FrameWinIdle");
			highlightAnimator.Play("HighLightSparkleIdle");

			// wheel must have children named "midWheel" and "innerWheel"; Find returns null
			// otherwise, and the .gameObject access then throws.
			spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
			spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

			spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
			spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

			// The dialog used is the object assigned in the inspector, not a new instance;
			// OnDestroy destroys it together with this component.
			winDialog = winDialogPrefab;
			winDialog.GetComponent<WinDialog>().EnableDialog(false);
			winDialog.transform.SetParent(betSlotInfoLayer.transform);

			SwitchDoubleBtn(true);

		}

		public void GameStarted()
		{
			// Unity's object truth test skips a missing or destroyed loading panel.
			if (loadingPanel)
			{
				loadingPanel.SetActive(false);
			}
		}

		public void ShowScoreCardAnim()
		{

		}

		// Wires each random bet button to its number of random seats
		private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
		{
			for (int c = 0; c < randButtons.Length; c++)
			{
				// randomChip and randButton are copied into locals inside the loop, so each
				// listener keeps its own seat count and button instead of sharing the loop
				// counter.
				int randomChip = secRandBetChips[c];
				Button randButton = randButtons[c];
				randButtons[c].onClick.AddListener(() =>
				{
					RandBet(section, randomChip, randButton);
				});
			}
		}

		// Button clicked event
		public void RandBet(int section, int randomChip, Button button)
		{
			// Play music for button pressed
			this.PlayMusic(GameUtils.Music.BUTTON);
			// GenRandomBet validates the bet, draws the seats and places the stake; a thrown error
			// goes to OnError and comes back as NONE.
			GameUtils.RandomBet randomBetResult = GenRandomBet(section, randomChip, OnError);
			bool randBetEnable = false;
			bool randBetWarning = false;
			switch (randomBetResult)
			{
				case GameUtils.RandomBet.FULL:
					randBetEnable = true;
					break;
				case GameUtils.RandomBet.PARTIAL:
					randBetEnable = true;
					randBetWarning = true;
					break;
				case GameUtils.RandomBet.NONE:
					randBetEnable = false;
					break;
			}

			// On FULL or PARTIAL in section 2, every random button is reset to the disabled sprite
			// before the pressed one is marked, so only one shows as active.
			if (randBetEnable)
			{
				if (section == 2)
				{
					OnClearLeftRandom();
				}

				button.GetComponent<Image>().sprite = randSpritesEnabled;
			}


			// PARTIAL and NONE both show not-enough-points. When GenRandomBet caught an error,
			// OnError has already set its own status text, and this call overwrites it.
			if ((!randBetEnable) || randBetWarning)
			{
				Debug.Log("show warning");
				this.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
			}
		}

		/// <summary>
		/// Only MaxLimitReachedException gets the limit message. Every other exception, including
		/// format or null errors thrown from the bet code, is reported as not enough points.
		/// </summary>
		public void OnError(Exception e)
		{
			if (e is MaxLimitReachedException)
			{
				this.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.ShowAlertDialog(Constants.MAX_LIMIT_REACHED);
			}
			else
			{
				this.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.ShowAlertDialog("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
			}
		}

		public void OnClearLeftRandom()
		{
			foreach (UnityEngine.UI.Button button in secLeftRandom)
			{
				button.GetComponent<Image>().sprite = randSpritesDisabled;
			}
		}

		/// <summary>
		/// Rebuilds ten slots named "A0" to "A9", labelled 0 to 9; HighlightWonNumber finds them by
		/// these names. Destroy takes effect at the end of the frame, so old and new children exist
		/// side by side until then. The stripe string flips on even indexes, so redBtn ends true
		/// for slots 1, 2, 5, 6 and 9, after which every slot's sprite is replaced by andarImg.
		/// </summary>
		public void InitAndarBetContainer()
		{
			foreach (Transform child in andarBetContainer.transform)
			{
				Destroy(child.gameObject);
			}

			string oddColorString = "";
			for (int i = 0; i < 10; i++)
			{

				if (i % 2 == 0)
					oddColorString = oddColorString == "" ? "red" : "";

				GameObject newObject = Instantiate(andarBetSlotPrefab);
				newObject.transform.SetParent(andarBetContainer.transform);
				newObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

				if (oddColorString == "")
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
					else
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
				}
				else
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
					else
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
				}

				newObject.GetComponent<Image>().sprite = andarImg;
				newObject.GetComponent<ButtonAB>().buttonSection = ButtonAB.ButtonSection.ANDAR;
				newObject.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
				newObject.name = "A" + i.ToString();
			}
		}

		/// <summary>
		/// Same build as the andar grid, with slots named "B0" to "B9", the BAHAR section and
		/// baharImg as the final sprite; redBtn again ends true for 1, 2, 5, 6 and 9.
		/// </summary>
		public void InitBaharBetContainer()
		{
			foreach (Transform child in baharBetContainer.transform)
			{
				Destroy(child.gameObject);
			}

			string oddColorString = "";
			for (int i = 0; i < 10; i++)
			{

				if (i % 2 == 0)
					oddColorString = oddColorString == "" ? "red" : "";

				GameObject newObject = Instantiate(baharBetSlotPrefab);
				newObject.transform.SetParent(baharBetContainer.transform);
				newObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

				if (oddColorString == "")
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
					else
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
				}
				else
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
					else
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
				}

				newObject.GetComponent<Image>().sprite = baharImg;
				newObject.GetComponent<ButtonAB>().buttonSection = ButtonAB.ButtonSection.BAHAR;
				newObject.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
				newObject.name = "B" + i.ToString();
			}
		}

		/// <summary>
		/// Builds a hundred slots named "00" to "99" with the "D2" format. The stripe flips every
		/// ten slots and the colour follows index parity, which gives a checkerboard: red when the
		/// row digit plus the column digit is odd, so "01" and "10" are red and "11" is green.
		/// </summary>
		public void InitDoubleBetContainer()
		{
			foreach (Transform child in doubleBetContainer.transform)
			{
				Destroy(child.gameObject);
			}

			string oddColorString = "";
			for (int i = 0; i < 100; i++)
			{

				if (i % 10 == 0)
					oddColorString = oddColorString == "" ? "red" : "";

				GameObject newObject = Instantiate(doubleBetSlotPrefab);
				newObject.transform.SetParent(doubleBetContainer.transform);
				newObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

				if (oddColorString == "")
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
					else
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
				}
				else
				{
					if (i % 2 == 0)
					{
						newObject.GetComponent<Image>().sprite = greenImg;
					}
					else
					{
						newObject.GetComponent<ButtonAB>().redBtn = true;
						newObject.GetComponent<Image>().sprite = redImg;
					}
				}

				newObject.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
				newObject.GetComponent<ButtonAB>().buttonSection = ButtonAB.ButtonSection.DOUBLE;
				newObject.transform.GetChild(0).GetComponent<Outline>().enabled=false;
				newObject.name = i.ToString("D2");
			}
		}

		/// <summary>
		/// GameObject.Find searches active objects by name across the scene and returns the first
		/// match, so seat names must be unique among active objects.
		/// </summary>
		public GameObject GetSeatBySeatNo(string seatNo)
		{
			return GameObject.Find(seatNo);
		}

		/// <summary>
		/// number needs at least two characters: "37" selects "A3", "B7" and slot "37". Win figures
		/// come from twa and totalwin, not from seatBetDict. A slot with a win has its first two
		/// text children blanked and its third shows the amount. ShowWinDialog is scheduled by its
		/// name as a string, so renaming it silently stops the dialog.
		/// </summary>
		public void HighlightWonNumber(string number, int totalwin, GameUtils.TotalWinAmount twa)
		{
			Galnevio.GameController gmcontroller = Galnevio.GameController.Instance;
			andarBetWinChips = 0;
			baharBetWinChips = 0;
			doubleBetWinChips = 0;
			totalBetWinChips = 0;

			string doubleBetNumber = number;

			// Andar Bet
			string andarBetNumber = number.Substring(0, 1);
			string baharBetNumber = number.Substring(1, 1);

			GameObject andarBetObject = andarBetContainer.transform.Find("A" + andarBetNumber).gameObject;
			GameObject baharBetObject = baharBetContainer.transform.Find("B" + baharBetNumber).gameObject;
			GameObject doubleBetObject = doubleBetContainer.transform.Find(doubleBetNumber).gameObject;

			// Winning Chips
			totalBetWinChips = totalwin;
			andarBetWinChips = twa.andarWin;
			baharBetWinChips = twa.baharWin;
			doubleBetWinChips = twa.doubleWin;

			if (andarBetWinChips > 0)
			{
				andarBetObject.transform.GetChild(0).GetComponent<Text>().text = "";
				andarBetObject.transform.GetChild(1).GetComponent<Text>().text = "";
				andarBetObject.transform.GetChild(2).GetComponent<Text>().text = andarBetWinChips.ToString();
			}
			if (baharBetWinChips > 0)
			{
				baharBetObject.transform.GetChild(0).GetComponent<Text>().text = "";
				baharBetObject.transform.GetChild(1).GetComponent<Text>().text = "";
				baharBetObject.transform.GetChild(2).GetComponent<Text>().text = baharBetWinChips.ToString();
			}
			if (doubleBetWinChips > 0)
			{
				doubleBetObject.transform.GetChild(0).GetComponent<Text>().text = "";
				doubleBetObject.transform.GetChild(1).GetComponent<Text>().text = "";
				doubleBetObject.transform.GetChild(2).GetComponent<Text>().text = doubleBetWinChips.ToString();
			}

			wheel.GetComponent<WheelAB>().ShowWinAnim(true);

			if (totalBetWinChips > 0)
			{
				this.UpdateStatusMsg(Constants.YOU_WIN);
				StartCoroutine(winHighLight(1,andarBetWinChips.ToString()));
				StartCoroutine(winHighLight(1,baharBetWinChips.ToString()));
				StartCoroutine(winHighLight(2,doubleBetWinChips.ToString()));
				Invoke("ShowWinDialog", 3f);

				// The coin effect plays for totals of 900 and above.
				if (totalBetWinChips >= 900)
				{
					wheel.GetComponent<WheelAB>().ThrowCoins();
				}
			}

			// Hiding the second blocker and enabling INFO lets the player open history once the
			// result is shown.
			ButtonBlocker2.gameObject.SetActive(false);
			EnablePlayButton(GameUtils.ButtonType.INFO, true);
		}

		private IEnumerator winHighLight(int seat, string bet)
		{
			yield return new WaitForSeconds(3f);
		}

		/// <summary>
		/// Plays the win sound only for totals from 1 to 999. It pops the dialog to 1.3 scale and
		/// back to 1 over 0.45 seconds, then schedules CloseWinDialog by name three seconds later.
		/// </summary>
		public void ShowWinDialog()
		{
			winDialog.SetActive(false);

			WinDialog w = winDialog.GetComponent<WinDialog>();
			w.SetWinData(totalBetWinChips.ToString(), andarBetWinChips.ToString(), baharBetWinChips.ToString(), doubleBetWinChips.ToString());

			w.EnableDialog(true);

			if (totalBetWinChips > 0 && totalBetWinChips < 1000)
			{
				this.PlayMusic(GameUtils.Music.WIN);
			}

			LeanTween.scale(winDialog, new Vector3(1.3f, 1.3f, 1), 0.3f).setOnComplete(() =>
			{
				LeanTween.scale(winDialog, new Vector3(1, 1, 1), 0.15f);
			});
			Invoke("CloseWinDialog", 3f);
		}

		/// <summary>
		/// Shrinks the dialog to 0.1 scale over 0.4 seconds and then disables it.
		/// EnableBettingState calls this too, so it also runs when no dialog is showing.
		/// </summary>
		public void CloseWinDialog()
		{
			LeanTween.scale(winDialog, new Vector3(0.1f, 0.1f, 1), 0.4f).setOnComplete(() =>
			{
				winDialog.GetComponent<WinDialog>().EnableDialog(false);
			});
		}

		/// <summary>
		/// Enabling swaps in the enabled sprite; disabling only clears interactable and leaves the
		/// sprite as it is. INFO has no sprite swap, and types without a case are ignored.
		/// </summary>
		public void EnablePlayButton(GameUtils.ButtonType bttonType, bool enable)
		{
			switch (bttonType)
			{
				case GameUtils.ButtonType.CLEAR:
					{
						if (enable) clearBtn.GetComponent<Image>().sprite = clearBtnEnabled;
						clearBtn.interactable = enable;
						break;
					}
				case GameUtils.ButtonType.REPEAT:
					{
						if (enable) rebetBtn.GetComponent<Image>().sprite = rebetBtnEnabled;
						rebetBtn.interactable = enable;
						break;
					}
				case GameUtils.ButtonType.INFO:
					{
						infoBtn.interactable = enable;
						break;
					}
				case GameUtils.ButtonType.DOUBLE:
					{
						if (enable) doubleUpBtn.GetComponent<Image>().sprite = doubleBtnEnabled;
						doubleUpBtn.interactable = enable;
						break;
					}
				case GameUtils.ButtonType.REMOVE:
					{
						if (enable) removeBtn.GetComponent<Image>().sprite = removeBtnEnabled;
						removeBtn.interactable = enable;
						break;
					}
				case GameUtils.ButtonType.BET:
					{
						if (enable) betBtn.GetComponent<Image>().sprite = betBtnEnabled;
						betBtn.interactable = enable;
						break;
					}
			}
		}

		/// <summary>
		/// CrossFade with a zero duration switches the info button animation at once.
		/// </summary>
		public void EnableInfoAnimation(bool enable)
		{
			if (enable)
				infoAnimator.CrossFade("InfoBtnAnimation", 0);
			else
				infoAnimator.CrossFade("InfoIdleAnimation", 0);
		}

		public void EnableWinLabel(bool enable)
		{
			winTxt.gameObject.SetActive(enable);
		}

		/// <summary>
		/// data "37" fills the mid digit "3", the inner digit "7", the pair "37", a bonus column
		/// and the time. The bonus column shows "N" when playerBonus is off or bonus is 0 or 1,
		/// otherwise the value, so 2 shows "2". Empty or null data leaves the row text unchanged,
		/// but a non-blank time still updates spinTime[index]; index must be valid for both arrays.
		/// </summary>
		public void UpdateGamePlayHistory(int index, string data, int bonus, string time = "")
		{
			if (data != "" && data != null)
			{
				gamePlayHis[index].GetChild(0).GetComponent<Text>().text = data.Substring(0, 1);
				gamePlayHis[index].GetChild(1).GetComponent<Text>().text = data.Substring(1, 1);
				gamePlayHis[index].GetChild(2).GetComponent<Text>().text = data;
				if (Galnevio.GameController.Instance.playerBonus)
					gamePlayHis[index].GetChild(3).GetComponent<Text>().text = bonus == 0 || bonus == 1 ? "N" : $"{bonus}";
				else
					gamePlayHis[index].GetChild(3).GetComponent<Text>().text = "N";

				gamePlayHis[index].GetChild(4).GetComponent<Text>().text = time;
			}

			// Show the spintime
			if (time != null && time.Trim().Length != 0)
			{
				spinTime[index].text = time;
			}
		}

		private void UpdateUserName(string data)
		{
			usernameTxt.text = data;
		}

		/// <summary>
		/// The "F" format shows the int with the culture's default decimals, e.g. 250 becomes
		/// "250.00" where that default is two.
		/// </summary>
		public void UpdateBalance(int bal)
		{
			gameBalTxt.text = $"{bal:F}";
		}

		public void UpdateWonChips(int chips)
		{

		}

		public void UpdateWonChips(int chips, bool clear)
		{
			winTxt.text = (clear) ? "" : $"{chips}";
		}

		/// <summary>
		/// The refund inside SendClearRequest happens only while canBet holds; afterwards REPEAT is
		/// offered if a previous board was saved.
		/// </summary>
		public void ClearBtnPressed()
		{
			SendClearRequest();

			if (previousBet.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				SwitchDoubleBtn(false);
			}
		}

		/// <summary>
		/// DOUBLE is enabled before the rebet, even when ValidateRebet then throws and OnError
		/// reports it.
		/// </summary>
		public void RepeatBtnPressed()
		{


			EnablePlayButton(GameUtils.ButtonType.DOUBLE, true);
			SwitchDoubleBtn(true);


			SendRebetRequest(OnError);

		}

		/// <summary>
		/// The board is sent first and then cleared with betClr true. In print mode that zeroes
		/// inPlay without returning it to balance, because SendAllBetRequest has just submitted
		/// that stake.
		/// </summary>
		public void BetBtnPressed()
		{
			SendAllBetRequest();
			SendClearRequest(true);
		}

		public void InfoBtnPressed()
		{
			infoPanel.OnHistoryPressed();
		}

		public void DoubleBtnPressed()
		{
			SendDoubleRequest(OnError);
		}

		/// <summary>
		/// Hides the chip highlight and disables the remove button; removeMode stays set until
		/// ClearAction, DisableUI or an emptied board resets it.
		/// </summary>
		public void RemoveBtnPressed()
		{
			removeMode = true;
			removeBtn.interactable = false;
			betChipsController.chipHighlight.gameObject.SetActive(false);
		}

		public void MuteButtonPressed(bool mute)
		{
			if (mute)
			{
				muteButton.GetComponent<Image>().sprite = muteOn;
			}
			else
			{
				muteButton.GetComponent<Image>().sprite = muteOff;
			}
		}

		public void UpdateResult(string data)
		{
			Result.text = data;
		}

		public void UpdateStatusMsg(string msg)
		{
			this.txtMsg.text = msg;
			this.Blink();
		}

		private void HideMsg()
		{
			this.txtMsg.text = "";
		}

		public void Blink()
		{
			// Setting blink up
			blinkAnimator.gameObject.SetActive(true);
			blinkAnimator.Play("blinkanim");
		}

		public void SwitchDoubleBtn(bool switchs)
		{
		}

		public void CancelTweens()
		{
			wheel.GetComponent<WheelAB>().CancelTweens();
		}

		public void UpdatePowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
		{
			wheel.GetComponent<WheelAB>().ShowPowerModeAfterSpin(powerSpinMode, powerSpinValue);
		}

		public void UpdatePowerModeOnReset(bool powerSpinMode, int powerSpinValue)
		{
			wheel.GetComponent<WheelAB>().ShowPowerModeOnReset(powerSpinMode, powerSpinValue);
		}

		public void UpdatePowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
		{
			wheel.GetComponent<WheelAB>().ShowPowerModeBeforeSpin(powerSpinMode, powerSpinValue);
		}

		public void UpdatePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
		{
			wheel.GetComponent<WheelAB>().ScalePowerModeOnSpin(powerSpinMode, powerSpinValue);
		}

		/// <summary>
		/// Splits the ID at half its length and inserts gameIDMark: "123456" gives
		/// "123"+mark+"456", and "12345" gives "12"+mark+"345". An ID shorter than two characters
		/// gets the mark appended instead.
		/// </summary>
		public void UpdateRoomID(string roomid)
		{
			if (roomid.Length >= 2)
			{
				int len = roomid.Length / 2;
				string str1 = roomid.Substring(0, len);
				string str2 = roomid.Substring(len, roomid.Length - len);

				roomid = str1 + gameIDMark + str2;
			}
			else
			{
				roomid = roomid + gameIDMark;
			}

			txtRoomID.text = roomid;
		}

		/// <summary>
		/// "D2" pads to two digits, so 7 shows as "07". A missing txtTimer skips the text, but the
		/// colour bar still updates.
		/// </summary>
		public void UpdateTimer(int sec)
		{
			if (txtTimer)
				txtTimer.text = $"{sec:D2}";
			UpdateTimerBar(sec);
		}

		/// <summary>
		/// Picks the timer colour: 5 seconds or less red, 6 to 15 yellow, above 15 green; so 3 is
		/// red, 10 is yellow and 20 is green.
		/// </summary>
		public void UpdateTimerBar(float f)
		{
			if (f <= 5)
			{
				timerBg.sprite = redTimerBg;
			}
			else if (f <= 15 && f > 5)
			{
				timerBg.sprite = yellowTimerBg;
			}
			else
			{
				timerBg.sprite = greenTimerBg;
			}
		}

		public void UpdatePlayForChips(int inp)
		{
			if (txtInPlay != null)
				txtInPlay.text = Convert.ToString(inp);
		}

		/// <summary>
		/// Only COUNTDOWN (blockers off) and STOP_BETTING (blockers on) change anything; other
		/// states leave the blockers as they are.
		/// </summary>
		public void UpdateMsg()
		{
			switch (gameState)
			{
				case GameUtils.GameState.COUNTDOWN:
					EnableBlocker(false);
					break;
				case GameUtils.GameState.STOP_BETTING:
					EnableBlocker(true);
					Debug.Log("blocker active: ");
					break;
			}
		}

		/// <summary>
		/// Closes out the previous round's board. Stakes still in seatBetDict are copied into
		/// previousBet for rebet. inPlay is zeroed before SendClearRequest, so that clear returns
		/// nothing to balance. ClearAction runs while seatBetDict still holds the old stakes, which
		/// leaves the play buttons unchanged if any remain; seatBetDict is emptied only afterwards.
		/// </summary>
		private void EnableBettingState()
		{
			UpdateBalance(balance);

			if (seatBetDict.Count > 0)
			{
				SwitchDoubleBtn(false);
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				previousBet.Clear();
				foreach (KeyValuePair<string, int> entry in seatBetDict)
				{
					previousBet.Add(entry.Key, entry.Value);
				}
			}

			UpdateMsg();
			inPlay = 0;
			OpenPanel(false);
			ClearAction();
			highlight.StopHighlightAnim();
			SendClearRequest();
			EnableBlocker(false);
			seatBetDict.Clear();
			CloseWinDialog();
			UpdatePlayForChips(inPlay);
			UpdatePowerModeOnReset(bonusSpin, bonusValue);

			gameSpinState = GameUtils.GameSpinState.SESSION;
		}

		public void EnableBlocker(bool enabled)
		{
			if (enabled)
			{
				ButtonBlocker.gameObject.SetActive(true);
				ButtonBlocker2.gameObject.SetActive(true);
			}
			else
			{
				ButtonBlocker.gameObject.SetActive(false);
				ButtonBlocker2.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Destroys the win dialog with this component, since Init moved it under another parent
		/// and it would otherwise outlive the game screen.
		/// </summary>
		private void OnDestroy()
		{
			Destroy(winDialog);
		}

		/// <summary>
		/// Stays silent while the state is INITIATED, which covers the time between Init and the
		/// first init, reconnect or reset reply.
		/// </summary>
		public void PlayMusic(GameUtils.Music music)
		{
			if (gameState != GameUtils.GameState.INITIATED)
			{
				audioManager.PlayMusic(music);
			}
		}

		/// <summary>
		/// Ticks once a second while time remains and the state is COUNTDOWN or STOP_BETTING. The
		/// checks run after each decrement, and only exact values trigger them, so a round that
		/// starts at 4 seconds skips the stop-betting step. A restart must first stop the previous
		/// run through counterCoroutine, or two loops would each take a second off per tick.
		/// </summary>
		public IEnumerator StartCountdown()
		{
			print("***StartCountdown***");
			while (gameTime > 0 && ((gameState == GameUtils.GameState.COUNTDOWN) || (gameState == GameUtils.GameState.STOP_BETTING)))
			{
				yield return new WaitForSeconds(1);
				UpdateGameTimer(1, false);

				UpdateTimer(gameTime);

				if (gameTime == 15)
				{
					this.PlayMusic(GameUtils.Music.FINAL_CHANCE);
					this.UpdateStatusMsg(Constants.LAST_CHANCE);
				}

				if (gameTime == 2)
				{
					OpenPanel(true);
				}

				// True only when gameTime is exactly 5, so betting stops once per round.
				if (gameTime <= 5 && gameTime == 5)
				{
					ChangeState(GameUtils.GameState.STOP_BETTING);
					EnableWinLabel(false);
					wheel.GetComponent<WheelAB>().CancelTweens();
					UpdateResult("");

					switch (deviceType)
					{
						case GameUtils.GameDeviceType.NORMAL:
							break;
						case GameUtils.GameDeviceType.PRINT:
							{
								// In print mode the unsubmitted stake goes back to balance, and
								// the board is cleared when betting closes.
								balance += inPlay;
								seatBetDict.Clear();
								inPlay = 0;
								UpdatePlayForChips(inPlay);
								UpdateBalance(balance);
								Clear(true);
								break;
							}
					}
				}

				// In the normal flow, the bets were sent at stop-betting, so betSaved reflects the
				// server's reply by this point.
				if (gameTime == 3 && deviceType == GameUtils.GameDeviceType.NORMAL)
				{
					if (betSaved)
						this.UpdateStatusMsg(Constants.BET_ACCEPTED);
					else
						this.UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
				}

				// STOP_COUNTDOWN ends the loop; WaitForGameOver, which polls gameTime, can then
				// start the spin.
				if (gameTime <= 0)
				{

					ChangeState(GameUtils.GameState.STOP_COUNTDOWN);
				}

			}
		}

		/// <summary>
		/// Clamps at zero, so 2 minus 3 gives 0 rather than -1, and loops testing gameTime &gt; 0
		/// end.
		/// </summary>
		public void UpdateGameTimer(int sec, bool hide)
		{
			lock (lock_)
			{
				gameTime -= sec;
				if (gameTime < 0)
				{
					gameTime = 0;
				}
			}
		}

		/// <summary>
		/// Clears history, then the board, then resets the chip selection.
		/// </summary>
		public void ClearGame()
		{
			ClearHistory();
			Clear();
			Reset();
		}

		public void ClearHistory()
		{
			for (int index = 0; index < 10; index++)
			{
				UpdateGamePlayHistory(index, "", 1, "");
			}

			gameHistoryList.Clear();
			spinHistoryDict.Clear();
		}

		/// <summary>
		/// Rebuilds the dictionary from the list with keys counted from 0, so each call replaces
		/// the whole history.
		/// </summary>
		private void UpdateSpinHistory(List<GameUtils.SpinHistory> dt)
		{
			spinHistoryDict.Clear();
			int dtIndx = 0;
			foreach (var item in dt)
			{
				spinHistoryDict.Add(dtIndx, item);
				dtIndx++;
			}
		}

		/// <summary>
		/// StopAllCoroutines also ends the countdown, WaitForGameOver and the highlight and win
		/// timers on this component. Calls scheduled by name with Invoke are not coroutines, so
		/// they still fire.
		/// </summary>
		public void StopGame()
		{
			wheel.GetComponent<WheelAB>().CancelTweens();
			StopAllCoroutines();
			audioManager.StopWheelSpin();
			AudioManager.Instance.Mute(true);

			ChangeState(GameUtils.GameState.STOP_COUNTDOWN);
		}

		/// <summary>
		/// Unity also calls a method named Reset in the editor when the component is reset from the
		/// inspector.
		/// </summary>
		public void Reset()
		{
			betChipsController.ResetChips();
			betChipsController.SelectChip(0);
		}

		/// <summary>
		/// seatBetDict is emptied before ClearAction, so ClearAction sums no stakes and disables
		/// the play buttons. The balance is not touched here; callers that need a refund make it
		/// first.
		/// </summary>
		public void Clear(bool timeOver = false)
		{
			seatBetDict.Clear();
			ClearAction(timeOver);
		}

		/// <summary>
		/// SendBetRequest, SendBetArrayRequest, SendGroupBetRequest, SendRandomBetRequest,
		/// SendClearRequest, SendDoubleRequest and SendRebetRequest check this first and do nothing
		/// when it is false.
		/// </summary>
		bool canBet()
		{
			bool bet = false;
			if (gameState == GameUtils.GameState.COUNTDOWN || gameState == GameUtils.GameState.LAST_WARNING)
			{
				bet = true;
			}
			return bet;
		}

		/// <summary>
		/// chip is the seat's new total, not an increment, in every caller here. The seat name must
		/// match an active object, because GetComponent on the null that Find returns throws before
		/// the check. The else branch covers an object that lacks ButtonAB.
		/// </summary>
		private void UpdateChipsOnSeat(string seatNo, int chip, bool undo = false)
		{
			EnableWinLabel(false);
			ButtonAB button = GameObject.Find(seatNo).GetComponent<ButtonAB>();
			if (button)
			{
				button.valueUpdates(chip, undo);
			}
			else
			{
				UnityEngine.Debug.Log("KeyNotFound");
			}
		}

		private void InitSec1BetSlots() // creates the 10 slots for the first bet section
		{
			for (int i = 0; i < 10; i++)
			{
				this.section1Slots.Add(i.ToString());
			}
		}

		private void InitSec2BetSlots() // creates the 100 slots for the second bet section
		{
			for (int i = 0; i < 100; i++)
			{
				this.section2Slots.Add(i.ToString("D2"));
			}
		}

		private void InitSec3BetSlots() // creates the 1000 slots for the third bet section
		{
			for (int i = 0; i < 1000; i++)
			{
				this.section3Slots.Add(i.ToString("D3"));
			}
		}

		private void InitSec4BetSlots() // creates the 12 slots for the fourth bet section
		{
			// 0 to 3
			for (int i = 0; i < 4; i++)
			{
				this.section4Slots.Add(i.ToString("D2"));
			}

			// 10 to 13
			for (int i = 10; i < 14; i++)
			{
				this.section4Slots.Add(i.ToString("D2"));
			}

			// 20 to 23
			for (int i = 20; i < 24; i++)
			{
				this.section4Slots.Add(i.ToString("D2"));
			}
		}

		/// <summary>
		/// Polls every frame until the countdown reaches zero, so the spin never starts while time
		/// remains. It then clears the win label, schedules the win amount for 13 seconds later and
		/// applies a reset held back during the spin. Because that reset runs before
		/// StartWheelRotation, the next countdown starts at the same time as the spin animation.
		/// </summary>
		private IEnumerator WaitForGameOver(string lucky, int winAmount, GameUtils.TotalWinAmount twa, bool hasWin)
		{
			Debug.Log("WaitForGameOver");
			while (gameTime > 0)
			{
				yield return null;
			}

			if (hasWin)
			{
				UpdateWonChips(0, true);
				StartCoroutine(updateWin(winAmount));
			}
			else
			{
				Debug.Log("no win");
				UpdateWonChips(0, true);
			}
			highlight.Reset();
			if (resetData != null && resetData.hasData)
			{
				PopulateResetData();
			}


			StartWheelRotation(lucky, winAmount, twa);
		}

		private IEnumerator updateWin(int win)
		{
			// Shows the round's win amount 13 seconds after the spin starts, after the highlight
			// and win dialog have finished.
			yield return new WaitForSeconds(13);
			UpdateWonChips(win, false);
		}

		#region Random bet selection 

		/// <summary>
		/// Generate random bet
		/// </summary>
		/// <param name="section">Section can be 1 to 4 depending on bet section</param>
		/// <param name="chip">Chip is the randbetchips for bet section sec2RandBetChips</param>
		/// <param name="onError">Any type of error caught here</param>
		/// <returns></returns>
		public GameUtils.RandomBet GenRandomBet(int section, int chip, Action<Exception> onError)
		{


			int totalChipsBet = 0;
			ISFSArray array = new SFSArray();
			int seatBetDictTotal = 0;

			try
			{
				// ValidateRandBet throws when not even one drawn seat fits the budget; the catch
				// below passes the error to onError and returns NONE.
				ValidateRandBet(section, chip);

				List<string> currentList = null;
				List<string> addedSlots = new List<string>();

				int n = 0;

				if (section == 1)
				{
					n = this.section1Slots.Count;
					currentList = new List<string>(this.section1Slots);
				}
				else if (section == 2)
				{
					n = this.section2Slots.Count;
					currentList = new List<string>(this.section2Slots);
				}
				else if (section == 3)
				{
					// Section 3 draws from section3Slots[100] to [199], i.e. seats "100" to "199".
					int s = 1 * 100;
					int e = 2 * 100;
					n = 200;
					currentList = new List<string>();
					for (int i = s; i < e; i++)
					{
						currentList.Add(this.section3Slots[i]);
					}
				}
				else if (section == 4)
				{
					n = this.section4Slots.Count;
					currentList = new List<string>(this.section4Slots);
				}

				// Lets get the total chips in the random
				List<string> prevBetSeatList = new List<string>();

				// Stakes already on seats in this section count toward the budget, because
				// SendRandomBetRequest removes those seats and refunds them before placing the new
				// ones.
				foreach (string value in currentList)
				{

					if (seatBetDict.ContainsKey(value))
					{
						seatBetDictTotal += seatBetDict[value];
						prevBetSeatList.Add(value);
					}

				}

				//to generate unique random seats
				for (int i = 0; i < chip; i++)
				{
					// Draws chip distinct seats: Random.Range excludes its upper bound, and each
					// pick is removed from the copy. chip must not exceed the candidate count, or
					// the draw from an emptied list throws and the error reaches onError.
					int randomIndex = UnityEngine.Random.Range(0, currentList.Count);
					string slot = currentList[randomIndex];

					addedSlots.Add(slot);
					currentList.Remove(slot);
				}

				//add bet ticket
			
				foreach (string value in addedSlots)
                {
					// Seats join the array while the running total fits balance plus the existing
					// section stake. With balance 10, chip 10, nothing on the section and 5 seats,
					// the totals are 10, 20, 30, 40 and 50, so only the first seat is sent.
					totalChipsBet += this.betChipsController.curSelectedChip;

					if (totalChipsBet <= balance + seatBetDictTotal)
                    {
						SFSObject obj = new SFSObject();
						obj.PutText("seat", value);
						obj.PutInt("bet", this.betChipsController.curSelectedChip);
						array.AddSFSObject(obj);
					}
                }

				

				// The existing section stake is passed both as the amount to refund and as
				// prevBet, and the tab index is fixed at 1.
				this.SendRandomBetRequest(section, array, 1, seatBetDictTotal, prevBetSeatList, totalChipsBet, seatBetDictTotal);
			}
			catch (Exception e)
			{
				onError(e);
				return GameUtils.RandomBet.NONE;
			}


			// FULL when every drawn seat fit the budget, PARTIAL when only some did, NONE when
			// none did or the bet failed.
			if (totalChipsBet <= balance + seatBetDictTotal)
			{
				// totalChipsBet counts every drawn seat, including those skipped for budget, so it
				// exceeds the budget exactly when at least one seat was left out.
				return GameUtils.RandomBet.FULL;
			}
			else
			{
				if (array.Count > 0)
				{
					return GameUtils.RandomBet.PARTIAL;
				}
				else
				{
					return GameUtils.RandomBet.NONE;
				}
			}

		}

		#endregion

		/// <summary>
		/// Checks the seat by its bare name, then calls OnUndo on the object at path
		/// "Container/"+seatNo; chip is the seat's remaining total.
		/// </summary>
		private void OnUndo(string seatNo, int chip)
		{
			if (GameObject.Find(seatNo).GetComponent<ButtonAB>())
			{
				GameObject.Find("Container/" + seatNo).GetComponent<ButtonAB>().OnUndo(chip);
			}
		}

		/// <summary>
		/// Writes each stored spin into the history row with the same index, with its lucky number,
		/// bonus and draw time.
		/// </summary>
		public void ShowSpinHistory(bool showAnim)
		{

			foreach (var item in spinHistoryDict)
			{

				string lucky = item.Value.luckyNo;
				string drawTime = item.Value.drawTime;

				UpdateGamePlayHistory(item.Key, lucky, item.Value.bonusSpin, drawTime);
			}
		}

		public void GameHistoryItemClicked(string ticketId)
		{

		}

		/// <summary>
		/// Locks the table at stop-betting: it sets STOP_BETTING, which makes canBet false, raises
		/// the blockers through UpdateMsg, closes the info panel and disables every play button
		/// except BET.
		/// </summary>
		private void DisableUI()
		{
			ChangeState(GameUtils.GameState.STOP_BETTING);
			UpdateMsg();
			this.PlayMusic(GameUtils.Music.NO_MORE_BET);
			infoPanel.OnCloseInfoDialog();

			infoPanel.EnablePanel(false);
			EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
			EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
			EnablePlayButton(GameUtils.ButtonType.INFO, false);
			EnablePlayButton(GameUtils.ButtonType.REPEAT, false);
			EnablePlayButton(GameUtils.ButtonType.REMOVE, false);

			removeMode = false;
		}

		/// <summary>
		/// luckyNo "37" turns the mid wheel to 3 and the inner wheel to 7; a non-digit in either
		/// place makes int.Parse throw. On the shared timeline, Res shows the result at 6 seconds
		/// and Highlight marks the winning slots at about 7.6 seconds. The win dialog opens at
		/// about 10.6 seconds and closes at about 13.6.
		/// </summary>
		public void StartWheelRotation(string luckyNo, int totalWon, GameUtils.TotalWinAmount twa)
		{
			wheel.GetComponent<WheelAB>().CancelTweens();

			int midNo = int.Parse(luckyNo.Substring(0, 1));
			int innerNo = int.Parse(luckyNo.Substring(1, 1));

			audioManager.wheelSpinSound.Play();

			Result.GetComponent<Text>().text = " ";

			spinScriptCS2.temp = midNo;
			spinScriptCS3.temp = innerNo;

			ShowResultTxt(luckyNo);

			spinScriptCS2.startRotation(midNo.ToString(), 2);
			spinScriptCS3.startRotation(innerNo.ToString(), 3);

			wheel.GetComponent<WheelAB>().StartCenterWheelRotation("Wheel2Xanim");


			StartCoroutine(Highlight("", midNo.ToString(), innerNo.ToString(), totalWon, twa));
		}

		/// <summary>
		/// Timeline from spin start: at 5 seconds the highlight object appears with its frame
		/// hidden. At 6 seconds the mid digit is highlighted with a stop sound. At 7.6 seconds the
		/// inner digit, frame and winning slots are shown and history is refreshed. At 16.1 seconds
		/// the centre wheel returns to idle. outer is empty, so HighlightWonNumber receives just
		/// the two digits.
		/// </summary>
		private IEnumerator Highlight(string outer, string mid, string inner, int totalWon, GameUtils.TotalWinAmount totalWin)
		{
			yield return new WaitForSeconds(5f);

			highlight.gameObject.SetActive(true);
			highlight.frame.SetActive(false);

			yield return new WaitForSeconds(1f);

			highlight.HighlightG.SetActive(true);
			highlight.midHighlight.SetActive(true);

			this.PlayMusic(GameUtils.Music.WHEEL_STOP);

			highlight.midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;

			UpdatePowerModeOnSpin(bonusSpin, bonusValue);

			yield return new WaitForSeconds(1.6f);

			highlight.frame.SetActive(true);
			highlight.midHighlight.SetActive(false);
			highlight.innerHighlight.SetActive(false);

			this.PlayMusic(GameUtils.Music.WHEEL_STOP);
			highlight.innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
			highlight.PlayHighlightAnim();

			HighlightWonNumber(outer + mid + inner, totalWon, totalWin);

			wheel.GetComponent<WheelAB>().StopCenterWheelRotation("SpinSparkle");

			if (totalBetWinChips >= 900)
			{
				wheel.GetComponent<WheelAB>().ThrowCoins();
			}

			EnableWinLabel(true);
			highlightAnimator.Play("HighLightSparkle");

			UpdatePowerModeAfterSpin(bonusSpin, bonusValue);

			ShowSpinHistory(true);

			yield return new WaitForSeconds(8.5f);
			wheel.GetComponent<WheelAB>().StopCenterWheelRotation("Idle");
		}

		/// <summary>
		/// Sets the result text but keeps it hidden; Res reveals it after the spin.
		/// </summary>
		private void ShowResultTxt(string number, int totalWin = 0)
		{
			Result.gameObject.SetActive(false);

			Result.GetComponent<Text>().text = number;

			EnableWinLabel(false);

			StartCoroutine(Res(number));
		}

		/// <summary>
		/// WaitForSecondsRealtime ignores Time.timeScale, so the reveal comes after six real
		/// seconds. The balance and in-play were already set by the lucky reply; they are displayed
		/// here, once the wheel stops.
		/// </summary>
		private IEnumerator Res(string number, int totalWon = 0)
		{
			yield return new WaitForSecondsRealtime(6f);


			EnablePlayButton(GameUtils.ButtonType.REPEAT, false);

			wheel.GetComponent<WheelAB>().StopCenterWheelRotation("2xAnim");
			if (Galnevio.GameController.Instance.playerBonus)
				wheel.GetComponent<WheelAB>().powerSpinImg.gameObject.SetActive(true);
			else
				wheel.GetComponent<WheelAB>().powerSpinImg.gameObject.SetActive(false);

			audioManager.wheelSpinSound.Stop();

			LeanTween.cancel(Result.gameObject);

			LeanTween.scale(Result.gameObject, new Vector3(0, 0, 0), 0).setOnComplete(() =>
			{
				Result.gameObject.SetActive(true);

				LeanTween.scale(Result.gameObject, new Vector3(1, 1, 1), .3f);
			});

			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);
		}

		/// <summary>
		/// Clears every registered ButtonAB and sums the stakes still recorded for their seats. If
		/// the sum is zero, it disables CLEAR, DOUBLE, REMOVE and BET, leaves remove mode and
		/// re-enables INFO; otherwise it leaves the buttons as they are.
		/// </summary>
		public void ClearAction(bool timeOver = false)
		{
			int bets = 0;

			foreach (ButtonAB b in betButtons)
			{
				b.clear();

				if (seatBetDict.ContainsKey(b.seat))
				{
					bets += seatBetDict[b.seat];
				}
			}

			OnClearLeftRandom();

			if (bets <= 0)
			{
				// Disable all buttons
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
				EnablePlayButton(GameUtils.ButtonType.REMOVE, false);
				EnablePlayButton(GameUtils.ButtonType.BET, false);

				removeMode = false;

				if (UIManager.Instance.FirstGame)
				{
					SwitchDoubleBtn(true);
				}
				else
				{
					SwitchDoubleBtn(false);
				}

				EnablePlayButton(GameUtils.ButtonType.INFO, true);
			}
		}
		/// <summary>
		/// Returns if a given bet on seat number can be added to the current list of seats
		/// </summary>
		/// <param name="bet">how much the player wants to bet</param>
		/// <param name="seat">on which seat</param>
		/// <param name="Group">is a group?</param>
		/// <exception cref="NotEnoughCoinsException">if the player does not have enough coins to bet</exception>
		/// <exception cref="MaxLimitReachedException">if the player has reach the max bet limit on that seat</exception>
		public void ValidateSingleBet(int bet, string seat, bool Group = false)
		{
			// Only the new chip is compared with balance, but the seat's existing stake counts
			// toward the cap. With singleBetLimit 100 and 80 already on seat "4", a bet of 30
			// makes 110 and throws MaxLimitReachedException. Nothing is changed on success.
			int currentbet = bet;
			// Check if the bet amout is below the balance amount
			if (currentbet > balance)
			{
				throw new NotEnoughCoinsException();
			}

			if (seatBetDict.ContainsKey(seat))
			{
				currentbet = currentbet + seatBetDict[seat];
			}

			// Check if the bet amount is above the max bet amount, if so throw an exception
			switch (seat.Length)
			{
				case 1:
					{
						if (currentbet > this.singleBetLimit)
						{
							throw new MaxLimitReachedException();
						}
						break;
					}
				case 2:
					{
						if (currentbet > this.doubleBetLimit)
						{
							throw new MaxLimitReachedException();
						}
						break;

					}
				case 3:
					{
						if (currentbet > this.tripleBetLimit)
						{
							throw new MaxLimitReachedException();
						}
						break;
					}
			}

			return;
		}

		/// <summary>
		/// Able to validate the odd - even button is betting the correct amount.
		/// </summary>
		/// <param name="section">Which section</param>
		/// <param name="row">Rows?</param>
		/// <param name="tab">Tab</param>
		/// <param name="name">Name</param>
		/// <exception cref="NotEnoughCoinsException"></exception>
		/// <exception cref="MaxLimitReachedException"></exception>
		private void ValidateOEBet(int section, bool row, int tab, string name)
		{

			// Requires five chips' worth of balance, then checks each of seats "0" to "9" against
			// its cap; both branches of the name test build the same ten seats.
			if ((this.betChipsController.curSelectedChip * 5) > balance)
			{
				throw new NotEnoughCoinsException();
			}

			List<string> slots = new List<string>();

			slots.Clear();
			for (int i = 0; i < 10; i++)
			{
				string strSeat = null;

				if (name == "E")
				{
					strSeat = i.ToString();
					slots.Add(strSeat);
				}
				else
				{
					strSeat = i.ToString();
					slots.Add(strSeat);
				}
			}

			foreach (string seat in slots)
			{
				int bet = this.betChipsController.curSelectedChip;

				// This calls another method ValidateSingleBet which can throw exceptions
				try
				{
					this.ValidateSingleBet(bet, seat);
				}
				catch (Exception e)
				{
					Debug.Log(e.ToString());
					throw e;
				}
			}
		}

		/// <summary>
		/// Able to validate the multibets is betting the correct amount.
		/// </summary>
		/// <param name="section">Which section</param>
		/// <param name="row">Rows?</param>
		/// <param name="tab">Tab</param>
		/// <param name="name">Name</param>
		/// <exception cref="NotEnoughCoinsException"></exception>
		/// <exception cref="MaxLimitReachedException"></exception>
		public void ValidateMultiBet(int section, bool row, int tab, string name)
		{

			// Requires ten chips' worth of balance, then checks the ten seats of a row or column.
			// In section 2, name "3" as a row gives 30 to 39, and as a column gives 03, 13 … 93.
			// In section 3, tab 2 adds 200, so row "4" gives 240 to 249. A non-numeric name makes
			// Convert.ToInt32 throw.
			if ((this.betChipsController.curSelectedChip * 10) > balance)
			{
				throw new NotEnoughCoinsException();
			}

			string strSeat;

			for (int i = 0; i < 10; i++)
			{
				int bet = this.betChipsController.curSelectedChip;
				strSeat = null;

				if (row)
				{
					if (section == 2)
					{
						strSeat = (i + Convert.ToInt32(name) * 10).ToString("D2");
					}
					else if (section == 3)
					{
						strSeat = ((tab == 0 ? 0 : tab * 100) + (i + Convert.ToInt32(name) * 10)).ToString("D3");
					}
				}
				else
				{
					if (section == 2)
					{
						strSeat = (i * 10 + Convert.ToInt32(name)).ToString("D2");
					}
					else if (section == 3)
					{
						strSeat = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
					}
				}

				try
				{
					this.ValidateSingleBet(bet, strSeat);
				}
				catch (Exception e)
				{
					Debug.Log(e.ToString());
					throw e;
				}
			}

		}

		/// <summary>
		/// Repeats GenRandomBet's selection to check that at least one seat fits balance plus the
		/// section's existing stake, and throws NotEnoughCoinsException if none does. Every seat
		/// costs the same chip, so the count that fits depends on the number drawn, not on which
		/// seats; GenRandomBet's fresh draw therefore fits the same count.
		/// </summary>
		public void ValidateRandBet(int section, int randBetChip)
		{
			List<string> currentList = null;
			List<string> addedSlots = new List<string>();

			int n = 0;

			if (section == 1)
			{
				n = this.section1Slots.Count;
				currentList = new List<string>(this.section1Slots);
			}
			else if (section == 2)
			{
				n = this.section2Slots.Count;
				currentList = new List<string>(this.section2Slots);
			}
			else if (section == 3)
			{
				int s = 1 * 100;
				int e = 2 * 100;
				n = 200;
				currentList = new List<string>();
				for (int i = s; i < e; i++)
				{
					currentList.Add(this.section3Slots[i]);
				}
			}
			else if (section == 4)
			{
				n = this.section4Slots.Count;
				currentList = new List<string>(this.section4Slots);
			}

			// Lets get the total chips in the random
			int seatBetDictTotal = 0;
			foreach (string value in currentList)
			{
				if (seatBetDict.ContainsKey(value))
				{
					seatBetDictTotal += seatBetDict[value];
				}
			}

			//to generate unique random seats
			for (int i = 0; i < randBetChip; i++)
			{
				int randomIndex = UnityEngine.Random.Range(0, currentList.Count);
				string slot = currentList[randomIndex];

				addedSlots.Add(slot);
				currentList.Remove(slot);
			}
			int totalChipsBet = 0;
			int numberBets = 0;
			ISFSArray array = new SFSArray();
			foreach (string value in addedSlots)
			{
				totalChipsBet += this.betChipsController.curSelectedChip;

				// if the bet total is within the the balance plus the chips already on the board add it 
				if (totalChipsBet <= balance + seatBetDictTotal)
				{
					numberBets++;
				}
			}
			if (numberBets <= 0)
			{
				throw new NotEnoughCoinsException();
			}
		}

		/// <summary>
		/// Walks the board in dictionary order with a running total and throws only when even the
		/// first seat's stake exceeds balance. With balance 50 and stakes 20, 20, 20 the totals 20,
		/// 40, 60 admit two seats, so validation passes.
		/// </summary>
		public void ValidateDoubleBet()
		{
			int totalBet = 0;
			List<string> seatList = new List<string>();

			foreach (KeyValuePair<string, int> entry in this.seatBetDict)
			{
				totalBet = totalBet + entry.Value;

				if (totalBet <= balance)
				{
					seatList.Add(entry.Key);
				}
			}

			if (seatList.Count <= 0)
			{
				throw new NotEnoughCoinsException();
			}
		}

		/// <summary>
		/// Compares the saved board's total with balance as it stands, before SendRebetRequest
		/// refunds the current board.
		/// </summary>
		public void ValidateRebet()
		{
			// Lets figure out how many chips are on the bet board
			int ttlBetBoard = 0;
			foreach (KeyValuePair<string, int> entry in this.seatBetDict)
			{
				ttlBetBoard = ttlBetBoard + entry.Value;
			}

			// Lets figure out how many chips are on the bet board from the rebet
			int ttlRepeatBet = 0;
			foreach (KeyValuePair<string, int> entry in this.previousBet)
			{
				ttlRepeatBet = ttlRepeatBet + entry.Value;
			}

			// Check if rebet is going to exceed player balance
			if (ttlRepeatBet > balance)
			{
				throw new NotEnoughCoinsException();
			}

		}

		#region Request Methods - server send

		/// <summary>
		/// Validates one chip on the seat, moves it from balance to inPlay and adds it to the
		/// seat's total. The button then shows the new total, so 10 on a seat that held 20 shows
		/// 30. A validation error leaves balance and the board unchanged.
		/// </summary>
		public void SendBetRequest(string seat, Action<Exception> onError)
		{
			if (canBet())
			{
				try
				{
					int bet = betChipsController.curSelectedChip;

					ValidateSingleBet(bet, seat);
					inPlay += bet;
					balance -= bet;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);

					// For seat bets
					int lastBet = 0;
					if (seatBetDict.ContainsKey(seat))
					{
						lastBet = seatBetDict[seat];
					}

					lastBet += bet;
					seatBetDict[seat] = lastBet;

					UpdateChipsOnSeat(seat, lastBet);
				}
				catch (Exception e)
				{
					Debug.Log(e.ToString());
					onError(e);
				}
			}
		}

		/// <summary>
		/// Validates all ten seats first, so an error changes nothing. Then each seat of the row or
		/// column gets one chip on top of its stake; section 2 row "3" with chip 5 adds 5 to seats
		/// 30 to 39 and moves 50 from balance to inPlay. In remove mode no seats change and
		/// totalChips stays 0.
		/// </summary>
		public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
		{
			if (canBet())
			{
				try
				{
					int totalChips = 0;
					ISFSArray array = new SFSArray();
					string strSeat = null;
					bool remove = removeMode;

					this.ValidateMultiBet(section, row, tab, name);

					for (int i = 0; i < 10; i++)
					{
						strSeat = null;

						if (row)
						{
							if (section == 2)
							{
								strSeat = (i + Convert.ToInt32(name) * 10).ToString("D2");
							}
							else if (section == 3)
							{
								strSeat = ((tab == 0 ? 0 : tab * 100) + (i + Convert.ToInt32(name) * 10)).ToString("D3");
							}
						}
						else
						{
							if (section == 2)
							{
								strSeat = (i * 10 + Convert.ToInt32(name)).ToString("D2");
							}
							else if (section == 3)
							{
								strSeat = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
							}
						}

						// Lets check if we are in remove mode before adding the chips
						int bet = 0;
						if (!remove)
						{
							bet = betChipsController.curSelectedChip;

							if (seatBetDict.ContainsKey(strSeat))
							{
								bet = bet + seatBetDict[strSeat];
							}

							UpdateChipsOnSeat(strSeat, bet);
							seatBetDict[strSeat] = bet;
							totalChips += betChipsController.curSelectedChip;
						}
					}

					balance = balance - totalChips;
					inPlay += totalChips;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);

					GroupBtn.RefreshInfoUI();
				}
				catch (Exception e)
				{
					Debug.Log(e.ToString());
					onError(e);
				}
			}
		}

		/// <summary>
		/// Updates the AB information on the screen when a group button is pressed.
		/// </summary>
		/// <param name="seat">Where</param>
		/// <param name="GroupName">The name of the group</param>
		/// <param name="onError">Callback</param>
		public void SendGroupBetRequest(string seat, string GroupName, Action<Exception> onError)
		{
			// Validates the chip against seat and moves it from balance to inPlay, then refreshes
			// the group button named GroupName with 0; seatBetDict is not changed here.
			this.PlayMusic(GameUtils.Music.BUTTON);
			if (canBet())
			{
				try
				{
					// Validate chip bet
					var curChip = betChipsController.curSelectedChip;
					ValidateSingleBet(betChipsController.curSelectedChip, seat, true);

					inPlay += curChip;
					balance -= curChip;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);

					int chip = 0;

					UpdateChipsOnSeat(GroupName, chip);
				}
				catch (Exception e)
				{
					Debug.Log(e.ToString());
					onError(e);
				}
			}
		}

		/// <summary>
		/// We are just sending a SFS request to ask for the current time remaining at a specific gameid on the server, we expect a return as well from the server.
		/// </summary>
		public void SendCurrentTimeRequest()
		{

			// Asks the server for the seconds left; the reply arrives in
			// UpdateCurrentTimeResponse, which overwrites gameTime.
			SFSObject outObj = new SFSObject();
			outObj.PutUtfString("cmd", "current_time");

			Galnevio.SFSConnect.Instance.SendExtensionRequest("current_time", outObj);
		}

		/// <summary>
		/// Sends all bets on the board right away
		/// </summary>
		public void SendAllBetRequest()
		{
			// Each seat becomes an object with "seat" and "bet" (the seat's total), wrapped under
			// "bets" with cmd "bet". Print mode also snapshots the board into previousBet and
			// sends it as PRINTER_BET.
			ISFSArray bets = new SFSArray();

			foreach (KeyValuePair<string, int> entry in this.seatBetDict)
			{
				ISFSObject obj = new SFSObject();
				obj.PutText("seat", entry.Key);
				obj.PutInt("bet", entry.Value);
				bets.AddSFSObject(obj);
			}

			ISFSObject message = new SFSObject();
			message.PutSFSArray("bets", bets);
			message.PutUtfString("cmd", "bet");

			switch (deviceType)
			{
				case GameUtils.GameDeviceType.PRINT:
					{
						if (seatBetDict.Count > 0)
						{
							previousBet.Clear();
							foreach (KeyValuePair<string, int> entry in this.seatBetDict)
							{
								previousBet.Add(entry.Key, entry.Value);
							}
						}

						Galnevio.SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", message);
						break;
					}
				case GameUtils.GameDeviceType.NORMAL:
					{
						Galnevio.SFSConnect.Instance.SendExtensionRequest("bet", message);
						break;
					}
			}
		}

		/// <summary>
		/// Refunds prevRandBets and, when there are new bets, removes the section's previously
		/// staked seats. It then places each drawn seat at exactly rndBet, skipping any seat whose
		/// stake exceeds its length-based cap. Example: 20 already in the section and five new
		/// seats of 10 give balance +20, then -50, and inPlay -20, then +50.
		/// </summary>
		public void SendRandomBetRequest(int section, ISFSArray betArray, int tripleBetTabIndex, int prevRandBets, List<string> prevBetSeatList, int reqChips, int prevBet)
		{
			if (canBet())
			{
				if (betArray.Count > 0)
				{
					foreach (string seat in prevBetSeatList)
					{
						seatBetDict.Remove(seat);
						UpdateChipsOnSeat(seat, 0);
					}
				}

				ISFSObject message = new SFSObject();
				message.PutSFSArray("bets", betArray);
				message.PutInt("section", section);
				message.PutInt("tab_index", tripleBetTabIndex);
				message.PutUtfString("cmd", "randomBet");

				balance += prevRandBets;
				inPlay -= prevRandBets;

				int bet = 0;
				bool maxLimitReached = false;
				if (betArray != null && betArray.Count > 0)
				{
					foreach (SFSObject item in betArray)
					{
						bool isMaxBetLimitReached = false;
						int rndBet = item.GetInt("bet");
						string seat = item.GetText("seat");
						switch (seat.Length)
						{
							case 1:
								{
									if (rndBet > this.singleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;
								}
							case 2:
								{
									if (rndBet > this.doubleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;

								}
							case 3:
								{
									if (rndBet > this.tripleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;
								}
						}
						if (!isMaxBetLimitReached)
						{
							seatBetDict[seat] = rndBet;
							UpdateChipsOnSeat(seat, rndBet);

							bet += rndBet;
						}
						else
						{
							maxLimitReached = isMaxBetLimitReached;
						}
					}
				}

				balance -= bet;
				inPlay += bet;

				UpdateBalance(balance);
				UpdatePlayForChips(inPlay);

				// Max limit rached
				if (maxLimitReached)
				{
					UIManager.Instance.alertDialog.SetActive(true);
					UIManager.Instance.ShowAlertDialog("MAXIMUN BET LIMIT REACHED");
					this.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
				}
			}
		}

		/// <summary>
		/// Send command for clear the bet 
		/// </summary>
		/// <param name="betClr"></param>
		public void SendClearRequest(bool betClr = false)
		{
			// Does nothing unless canBet holds. In the normal flow, and in print mode without
			// betClr, inPlay returns to balance. Print mode with betClr zeroes inPlay without a
			// refund, because that stake was just submitted. Clear then empties the board either
			// way.
			if (canBet())
			{

				switch (deviceType)
				{
					case GameUtils.GameDeviceType.PRINT:
						{

							if (betClr)
							{
								inPlay = 0;
								UpdatePlayForChips(inPlay);
								UpdateBalance(balance);
							}
							else
							{
								balance += inPlay;
								inPlay = 0;
								UpdatePlayForChips(inPlay);
								UpdateBalance(balance);
							}

							break;
						}
					case GameUtils.GameDeviceType.NORMAL:
						{
							balance += inPlay;
							inPlay = 0;
							UpdatePlayForChips(inPlay);
							UpdateBalance(balance);
							break;
						}
				}


				Clear();
			}
		}

		/// <summary>
		/// Clears a single bet at a specific seat
		/// </summary>
		/// <param name="lastBet">details of the bet</param>
		/// <param name="seat">where the bet needs to be undone</param>
		/// <param name="Group">Does it belong to a group?</param>
		public void SendClearSingleBetRequest(int lastBet, string seat, bool Group = false)
		{
			// Returns lastBet to balance and takes it off inPlay. For a non-group seat with a
			// positive lastBet, the seat must already be in seatBetDict; its total is reduced,
			// e.g. 30 minus 10 leaves 20, and OnUndo shows the remainder. Group undos refund
			// without touching seatBetDict.
			SFSObject message = new SFSObject();
			message.PutText("seatno", seat);
			message.PutInt("lastbet", lastBet);
			message.PutUtfString("cmd", "clrsb");

			var curChip = betChipsController.curSelectedChip;

			balance += lastBet;
			inPlay -= lastBet;

			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);

			if (lastBet > 0 && !Group)
			{
				int bet = seatBetDict[seat];
				bet -= lastBet;
				seatBetDict[seat] = bet;
				OnUndo(seat, bet);
			}
		}

		/// <summary>
		/// Undo all the group bets in AB Game
		/// </summary>
		/// <param name="betArray">Array of bets</param>
		public void SendUndoGroupBetRequest(ISFSArray betArray)
		{
			// Each item's "bet" is taken off its seat, which must already be in seatBetDict, and
			// the sum returns to balance. Seats reduced to 0 stay in the dictionary, so the button
			// reset below runs only when the dictionary is empty.
			ISFSObject message = new SFSObject();
			message.PutSFSArray("undobets", betArray);
			message.PutUtfString("cmd", "clrmb");

			int bet = 0;
			if (betArray != null && betArray.Count > 0)
			{
				foreach (SFSObject item in betArray)
				{
					int undoneBet = item.GetInt("bet");
					string seat = item.GetText("seat");

					bet += undoneBet;
					int seatBet = seatBetDict[seat];
					seatBet -= undoneBet;
					seatBetDict[seat] = seatBet;
					OnUndo(seat, seatBet);
				}
			}

			balance += bet;
			inPlay -= bet;

			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);

			GroupBtn.RefreshInfoUI();

			if (seatBetDict.Count <= 0)
			{
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
				EnablePlayButton(GameUtils.ButtonType.REMOVE, false);

				removeMode = false;
				SwitchDoubleBtn(false);
			}
		}

		/// <summary>
		/// Doubles the seats whose running total, in dictionary order, fits balance. With balance
		/// 50 and stakes 20, 20, 20, the first two become 40 each, balance drops by 40, and the
		/// third seat raises the not-enough alert. A seat whose doubled stake passes its cap keeps
		/// its stake, is not charged and raises the limit alert.
		/// </summary>
		public void SendDoubleRequest(Action<Exception> onError)
		{
			if (canBet())
			{
				try
				{
					this.ValidateDoubleBet();

					ISFSObject message = new SFSObject();

					message.PutUtfString("cmd", "double");

					int totalBet = 0;
					List<string> seatList = new List<string>();

					foreach (KeyValuePair<string, int> entry in this.seatBetDict)
					{
						totalBet += entry.Value;

						if (totalBet <= balance)
						{
							seatList.Add(entry.Key);
						}
					}

					Debug.Log("chipsRequired after: " + totalBet);
					int bet = 0;
					bool maxLimitReached = false;

					foreach (string seat in seatList)
					{
						bool isMaxBetLimitReached = false;

						//Updated to check if seat exists in dictionary
						int originalBet = 0;
						if (seatBetDict.ContainsKey(seat))
						{
							originalBet = seatBetDict[seat];
						}

						int dbl = originalBet * 2;
						switch (seat.Length)
						{
							case 1:
								{
									if (dbl > this.singleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;
								}
							case 2:
								{
									if (dbl > this.doubleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;

								}
							case 3:
								{
									if (dbl > this.tripleBetLimit)
									{
										isMaxBetLimitReached = true;
									}
									break;
								}
						}


						if (!isMaxBetLimitReached)
						{
							UpdateChipsOnSeat(seat, dbl);

							if (seatBetDict.ContainsKey(seat))
							{
								seatBetDict[seat] = dbl;
							}

							bet += originalBet;
						}
						else
						{
							maxLimitReached = isMaxBetLimitReached;
						}
					}
					if (totalBet > balance)
					{
						this.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);

						UIManager.Instance.alertDialog.SetActive(true);
						UIManager.Instance.ShowAlertDialog("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
					}

					if (maxLimitReached)
					{
						UIManager.Instance.alertDialog.SetActive(true);
						UIManager.Instance.ShowAlertDialog("MAXIMUN BET LIMIT REACHED");
						this.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);

					}

					balance -= bet;
					inPlay += bet;
					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
				}
				catch (Exception e)
				{
					onError(e);
				}
			}

		}

		/// <summary>
		/// Refunds the whole current board, then places previousBet in its place. With balance 100,
		/// 30 on the board and 50 saved, balance goes 100 to 130 to 80 and inPlay goes 30 to 0 to
		/// 50. A validation error leaves everything unchanged.
		/// </summary>
		public void SendRebetRequest(Action<Exception> onError)
		{
			if (canBet())
			{
				try
				{
					ValidateRebet();
					// Let's release all chips on the board
					List<string> addedSeats = new List<string>();

					int currentBetOnBoard = 0;
					int rebet = 0;

					foreach (KeyValuePair<string, int> entry in this.seatBetDict)
					{
						currentBetOnBoard += entry.Value;
						addedSeats.Add(entry.Key);
					}

					foreach (string seat in addedSeats)
					{
						seatBetDict[seat] = 0;
						UpdateChipsOnSeat(seat, 0);
					}

					balance += currentBetOnBoard;
					inPlay -= currentBetOnBoard;


					// Now lets get the rebet amounts and add the chips
					seatBetDict.Clear();
					foreach (KeyValuePair<string, int> entry in this.previousBet)
					{
						int bet = entry.Value;
						string seat = entry.Key;

						UpdateChipsOnSeat(seat, bet);

						seatBetDict[seat] = bet;
						rebet += bet;
					}

					balance -= rebet;
					inPlay += rebet;

					UpdateBalance(balance);
					UpdatePlayForChips(inPlay);
				}
				catch (Exception e)
				{
					onError(e);
				}
			}
		}

		#endregion

		#region Request Methods = board save
		/// <summary>
		/// Applies a reset held back during the spin: it marks the first game done, sets COUNTDOWN
		/// and the room ID, and restarts the countdown from the stored time. It then asks the
		/// server for the current time to correct any drift.
		/// </summary>
		public void PopulateResetData()
		{
			Debug.Log(resetData.nextSpin + " ext spin");
			UpdateNextSpinTxt(resetData.nextSpin);
			if (UIManager.Instance.FirstGame)
			{
				UIManager.Instance.FirstGame = false;
			}

			ChangeState(GameUtils.GameState.COUNTDOWN);

			UpdateNextSpinTxt(resetData.nextSpin);
			UpdateRoomID(resetData.gameID);
			gameTime = resetData.gameTime;
			UpdateTimer(gameTime);
			StopCoroutine(StartCountdown());
			if (counterCoroutine != null)
			{
				StopCoroutine(counterCoroutine);
			}
			counterCoroutine = StartCoroutine(StartCountdown());
			SendCurrentTimeRequest();
		}

		/// <summary>
		/// Deducts from balance when it covers the amount. Otherwise, if balance plus inPlay covers
		/// it, the board is cleared first; with balance 40, inPlay 30 and 60 to deduct, the clear
		/// gives 70 and the deduction leaves 10. That clear refunds only while canBet holds. If
		/// neither covers the amount, the balance is left unchanged.
		/// </summary>
		public void UpdateAdjustPointResponse(int adjustPoints)
		{
			if (balance >= adjustPoints)
			{
				balance -= adjustPoints;
			}
			else if (balance < adjustPoints && (balance + inPlay) >= adjustPoints)
			{
				SendClearRequest();
				balance -= adjustPoints;
			}
			UpdateBalance(balance);

			Debug.Log(adjustPoints);
			this.UpdateStatusMsg("Rs." + adjustPoints + " has been deducted from your balance.");
		}

		/// <summary>
		/// Adds the transferred points to the shared balance and shows them.
		/// </summary>
		public void UpdateTransferPointResponse(int transferPoints)
		{
			balance += transferPoints;
			UpdateBalance(balance);

			Debug.Log(transferPoints);
			this.UpdateStatusMsg("Rs." + transferPoints + " has been added to your balance.");
		}

		/// <summary>
		/// Sets the caps, empties both boards and loads spin history. Its first entry turns the
		/// wheels straight to that result. The round resumes in STOP_BETTING at 5 seconds or less
		/// and in COUNTDOWN otherwise. inPlay is assigned after EnableBettingState because that
		/// method zeroes it. The parameter named balance hides the property, so the closing
		/// UpdateBalance shows the server's value without storing it.
		/// </summary>
		public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit,
			bool powerSpinMode, int powerSpinValue, List<GameUtils.SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
		{
			this.singleBetLimit = singleBetLimit;
			this.doubleBetLimit = doubleBetLimit;
			this.tripleBetLimit = tripleBetLimit;

			firstGame = true;

			this.seatBetDict.Clear();
			this.previousBet.Clear();

			string spinhisObj;
			int index = 0;

			this.gameTime = gameTime;

			spinHistoryDict.Clear();

			// if game is running set it into the correct state
			if (gameTime < 3)
			{
				this.OpenPanel(true);
			}
			else
			{
				this.OpenPanel(false);
			}

			index = 0;
			foreach (GameUtils.SpinHistory thisSpinHistory in spinHistory)
			{
				spinhisObj = thisSpinHistory.luckyNo;
				spinHistoryDict.Add(index, thisSpinHistory);
				if (index == 0)
				{
					int midNo = Convert.ToInt32(spinhisObj.Substring(0, 1));
					int innerNo = Convert.ToInt32(spinhisObj.Substring(1, 1));
					spinScriptCS2.temp = midNo;
					spinScriptCS3.temp = innerNo;
					

					spinScriptCS2.startRotationImmediate(spinhisObj.Substring(0, 1), 2);
					spinScriptCS3.startRotationImmediate(spinhisObj.Substring(1, 1), 3);
				}
				index++;
			}

			this.ShowSpinHistory(false);

			if (gameTime <= 5)
			{
				ChangeState(GameUtils.GameState.STOP_BETTING);
				DisableUI();
			}
			else
			{
				ChangeState(GameUtils.GameState.COUNTDOWN);
				EnableBettingState();
			}

			// Update UI
			inPlay = inplay;
			UpdateRoomID(spinID);
			UpdateTimer(gameTime);

			UpdatePlayForChips(inplay);

			Debug.Log("next spin " + nextSpin);

			int len = spinID.Length / 2;
			string str1 = spinID.Substring(0, len);
			string str2 = spinID.Substring(len, spinID.Length - len);
			
			Debug.Log(spinID + " :spinID");
			UpdateNextSpinTxt(nextSpin);

			UpdatePowerModeBeforeSpin(powerSpinMode, powerSpinValue);

			UpdateBalance(balance);
			UpdateWonChips(0, false);

			StopCoroutine(StartCountdown());
			if (counterCoroutine != null)
			{
				StopCoroutine(counterCoroutine);
			}

			counterCoroutine = StartCoroutine(StartCountdown());
			GameStarted();

			gameSpinState = GameUtils.GameSpinState.SESSION;
		}


		/// <summary>
		/// Update the reconnection response which we get from the server after a request
		/// </summary>
		/// <param name="balance">user balance</param>
		/// <param name="inplay">user inplay</param>
		/// <param name="roomID">user roomID</param>
		/// <param name="gTime">gameTime</param>
		/// <param name="rules">rules</param>
		/// <param name="singleBetL"></param>
		/// <param name="doubleBetL"></param>
		/// <param name="tripleBetL"></param>
		/// <param name="powerSpinMode"></param>
		/// <param name="powerSpinValue"></param>
		/// <param name="spinHistory">previous spin results</param>
		/// <param name="gameStarted">is the game started</param>
		/// <param name="spinID">user session Id</param>
		/// <param name="nextSpin">where does the wheel spin to</param>
		/// <param name="autoClaim">enable or disable claim button</param>
		public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gTime, string rules, int singleBetL, int doubleBetL, int tripleBetL,
			bool powerSpinMode, int powerSpinValue, List<GameUtils.SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim)
		{
			// Works like the init reply, but clears the board through Clear first, so Init must
			// have run. It stores the power-spin values for the next spin and keeps the caps set
			// earlier. As there, the balance parameter hides the property, so it is displayed but
			// not stored.
			firstGame = true;
			Clear();
			gameTime = gTime;

			this.seatBetDict.Clear();
			this.previousBet.Clear();

			string spinhisObj;
			int index = 0;
			spinHistoryDict.Clear();
			// if game is running set it into the correct state
			if (gameTime < 3)
			{
				this.OpenPanel(true);
			}
			else
			{
				this.OpenPanel(false);
			}

			foreach (GameUtils.SpinHistory thisSpinHistory in spinHistory)
			{
				spinhisObj = thisSpinHistory.luckyNo;
				spinHistoryDict.Add(index, thisSpinHistory);
				if (index == 0)
				{
					int midNo = Convert.ToInt32(spinhisObj.Substring(0, 1));
					int innerNo = Convert.ToInt32(spinhisObj.Substring(1, 1));
					spinScriptCS2.temp = midNo;
					spinScriptCS3.temp = innerNo;

					spinScriptCS2.startRotationImmediate(spinhisObj.Substring(0, 1), 2);
					spinScriptCS3.startRotationImmediate(spinhisObj.Substring(1, 1), 3);
				}
				index++;
			}

			this.ShowSpinHistory(false);

			if (gameTime <= 5)
			{
				ChangeState(GameUtils.GameState.STOP_BETTING);
				DisableUI();
			}
			else
			{
				ChangeState(GameUtils.GameState.COUNTDOWN);
				EnableBettingState();
			}

			// Update UI
			inPlay = inplay;
			UpdateRoomID(spinID);
			UpdateTimer(gameTime);
			UpdatePlayForChips(inplay);
			UpdateMsg();

			int len = spinID.Length / 2;
			string str1 = spinID.Substring(0, len);
			string str2 = spinID.Substring(len, spinID.Length - len);

			// Powerspin Changed
			bonusValue = powerSpinValue;
			bonusSpin = powerSpinMode;
			UpdatePowerModeBeforeSpin(powerSpinMode, powerSpinValue);

			UpdateBalance(balance);
			UpdateWonChips(0, false);

			StopCoroutine(StartCountdown());
			if (counterCoroutine != null)
			{
				StopCoroutine(counterCoroutine);
			}
			counterCoroutine = StartCoroutine(StartCountdown());

			gameSpinState = GameUtils.GameSpinState.SESSION;
		}

		/// <summary>
		/// Notification for bet error
		/// </summary>
		public void UpdateBetErrorResponse()
		{
			// Only the normal flow shows the not-accepted message.
			switch (deviceType)
			{
				case GameUtils.GameDeviceType.NORMAL:
					{
						this.UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
						break;
					}
			}
		}

		public void UpdateCurrentTimeResponse(int sec)
		{
			// The running countdown continues from this value on its next tick.
			gameTime = sec;
			UpdateTimer(sec);
		}

		public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
		{

		}

		/// <summary>
		/// Stores the shared balance now, though Res shows it only after the wheel stops. Any
		/// earlier WaitForGameOver is stopped so one spin runs per result. SPINNING makes an
		/// incoming reset wait until the spin has started.
		/// </summary>
		public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, GameUtils.TotalWinAmount totalWinAmount,
			List<GameUtils.SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
		{
			firstGame = false;
			bonusSpin = powerSpinM;
			bonusValue = powerSpinV;

			balance = bal;
			UpdateSpinHistory(spinHistory);

			if (waitForGame != null)
			{
				StopCoroutine(waitForGame);
			}
			waitForGame = WaitForGameOver(luckyNumber, winAmount, totalWinAmount, hasWin);

			StopCoroutine(waitForGame);
			StartCoroutine(waitForGame);

			// Update gamestate so we on't do functions
			gameSpinState = GameUtils.GameSpinState.SPINNING;
		}

		public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// Updates the amount and the balance when we get the account response.
		/// </summary>
		/// <param name="dt">contains the bet data</param>
		/// <param name="bal">player balance</param>
		/// <param name="betInplay">bet amount</param>
		public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
		{
			// Displays the local balance and the in-play figure from the reply.
			UpdateBalance(balance);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// Updates the double response from the server and updates the amount and board display
		/// </summary>
		/// <param name="bal"></param>
		/// <param name="betInplay"></param>
		/// <param name="seatsChipsDoubeArr"></param>
		public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
		{
			// Each item holds a single key, the seat, whose int value is the seat's new total; the
			// entry is replaced, not added to.
			if (seatsChipsDoubeArr != null && seatsChipsDoubeArr.Count > 0)
			{
				// Lets update the amounts.
				foreach (SFSObject item in seatsChipsDoubeArr)
				{
					string keyString = item.GetKeys()[0];
					int chips = item.GetInt(keyString);
					UpdateChipsOnSeat(keyString, chips);

					this.seatBetDict.Remove(keyString);
					this.seatBetDict.Add(keyString, chips);
				}
			}
			UpdateBalance(bal);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// Updates the board display and the balance when the clear is sent from the server.
		/// </summary>
		/// <param name="bal"></param>
		/// <param name="betInplay"></param>
		public void UpdateClearResponse(int bal, int betInplay)
		{
			// Shows the server's balance and in-play, then empties the board; the shared balance
			// property is not assigned here.
			UpdatePlayForChips(betInplay);
			UpdateBalance(bal);
			Clear();
		}

		public void UpdateStopResponse()
		{
		}

		public void UpdateBonusResponse(bool powerMode, int powerValue)
		{

		}

		/// <summary>
		/// Updates the reset data and starts the countdown.
		/// </summary>
		/// <param name="rData"></param>
		public void UpdateResetResponse(GameUtils.ResetData rData)
		{
			// Applies the reset at once when time has run out or bets are still open; otherwise it
			// keeps rData for WaitForGameOver. EnableBettingState runs before the state becomes
			// COUNTDOWN, so its UpdateMsg and SendClearRequest see the previous state. After a
			// round that counted down to zero, that state is STOP_COUNTDOWN, and the clear does
			// nothing.
			if (gameTime == 0 || (gameSpinState == GameUtils.GameSpinState.SESSION))
			{
				EnableBettingState();

				Debug.Log(rData.nextSpin + " ext spin");
				UpdateNextSpinTxt(rData.nextSpin);
				if (UIManager.Instance.FirstGame)
				{
					UIManager.Instance.FirstGame = false;
				}

				ChangeState(GameUtils.GameState.COUNTDOWN);

				UpdateRoomID(rData.gameID);

				gameTime = rData.gameTime;

				UpdateTimer(gameTime);

				StopCoroutine(StartCountdown());
				if (counterCoroutine != null)
				{
					StopCoroutine(counterCoroutine);
				}

				counterCoroutine = StartCoroutine(StartCountdown());
				SendCurrentTimeRequest();

				// Drops any reset still held, so WaitForGameOver does not apply an older one
				// later.
				if (resetData != null) resetData.hasData = false;
			}
			else
			{
				// Save reset data for populate
				resetData = rData;
				resetData.hasData = true;
			}

		}

		public void UpdateHistoryResponse(string cmd, SFSObject obj)
		{
		}

		public void UpdateBetSavedResponse(History ticketData, int bal, string ticketID, string nextSpinHis)
		{

			// A saved previous board lets the player repeat it once the ticket is stored.
			if (previousBet.Count > 0)
			{
				EnablePlayButton(GameUtils.ButtonType.REPEAT, true);
				SwitchDoubleBtn(false);
			}

			// A ticket ID of "0" means the save failed; any other value is shown after the saved
			// message.
			if (ticketID == "0")
			{
				this.UpdateStatusMsg(Constants.TICKET_SAVED_FAILED);
			}
			else
			{
				this.UpdateStatusMsg(Constants.TICKET_SAVED + ticketID);
			}

			var ticketTime = DateTime.Now.ToString("MM-dd-yyyy hh:mm tt");
			balance = bal;
			UpdateBalance(this.balance);
		}

		public void UpdateClaimTicketResponse(string ticketID, int bal)
		{
			// A ticket ID of "0" marks an invalid claim, and the balance is left as it is;
			// otherwise the server's balance replaces it.
			if (ticketID == "0")
			{
				this.UpdateStatusMsg(Constants.INVALID_CLAIM);
			}
			else
			{
				balance = bal;
				UpdateBalance(this.balance);
				this.UpdateStatusMsg(Constants.TICKET_CLAIMED);
			}
		}

		public void UpdateAutoClaimResponse(bool autoC)
		{

			if (autoC)
			{
				this.UpdateStatusMsg("AUTO CLAIM ENABLED");
			}
			else
			{
				this.UpdateStatusMsg("AUTO CLAIM DISABLED");
			}

			// Unlocks the toggle again once the server confirms the setting.
			autoClaimToggle.interactable = true;
		}

		public void UpdateClaimTodayTicketResponse(int bal)
		{
			UpdateBalance(bal);

			UpdateStatusMsg(Constants.ALL_TICKETS_CLAIMED);
		}

		/// <summary>
		/// Updates the not claimed response.
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="obj"></param>
		public void UpdateNotClaimedResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// The balance changes only when the cancel succeeds. The loop keeps the last ticket in
		/// list order whose ID matches, and that one is removed from multiBetHistory.
		/// </summary>
		public void UpdateDeleteResponse(string tid, int bal)
		{
			if (tid == "0")
			{
				this.UpdateStatusMsg(Constants.TICKET_CANCEL_FAILED);
			}
			else
			{
				balance = bal;
				UpdateBalance(this.balance);
				this.UpdateStatusMsg(Constants.TICKET_CANCELED);
			}

			Debug.Log(balance);
			Debug.Log(tid + " delete ticket");

			GameUtils.MultiBet removeMultiBet = null;
			foreach (GameUtils.MultiBet bet in this.multiBetHistory)
			{
				if (bet.ticketID == tid)
				{
					removeMultiBet = bet;
				}
			}

			this.multiBetHistory.Remove(removeMultiBet);

		}

		/// <summary>
		/// Each server seat replaces the local entry and button total; the server's balance and
		/// in-play overwrite the local ones.
		/// </summary>
		public void UpdateRebetResponse(ISFSArray seatsChipsArr, int bal, int betInplay)
		{
			if (seatsChipsArr != null && seatsChipsArr.Count > 0)
			{
				foreach (SFSObject item in seatsChipsArr)
				{
					string key = item.GetText("seat");
					int val = item.GetInt("bet");
					UpdateChipsOnSeat(key, val);
					this.seatBetDict.Remove(key);
					this.seatBetDict.Add(key, val);
				}
			}
			balance = bal;
			UpdateBalance(balance);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// lastBet 0 or less drops the seat from the board. A positive lastBet becomes the seat's
		/// new total and is shown through OnUndo.
		/// </summary>
		public void UpdateClrSbResponse(int bal, string seatNo, int lastBet, int betInplay)
		{
			balance = bal;
			UpdateBalance(balance);
			UpdatePlayForChips(betInplay);

			if (this.seatBetDict.ContainsKey(seatNo) && lastBet <= 0)
			{
				this.seatBetDict.Remove(seatNo);
			}

			if (lastBet > 0)
			{
				this.seatBetDict.Remove(seatNo);
				this.seatBetDict.Add(seatNo, lastBet);
				OnUndo(seatNo, lastBet);
			}
		}

		/// <summary>
		/// Each returned seat gets the server's total, replacing any local entry; the balance and
		/// in-play come from the server.
		/// </summary>
		public void UpdateBetArrResponse(ISFSArray bets, int betInplay, int bal)
		{
			// Update the seats with the chips coming back
			if (bets != null && bets.Count > 0)
			{
				foreach (SFSObject item in bets)
				{
					int bet = item.GetInt("bet");
					string seat = item.GetText("seat");
					UpdateChipsOnSeat(seat, bet);

					this.seatBetDict.Remove(seat);
					this.seatBetDict.Add(seat, bet);
				}
			}

			// Update balance amount
			balance = bal;
			UpdateBalance(this.balance);
			UpdatePlayForChips(betInplay);
		}

		/// <summary>
		/// A seat returned with 0 is dropped from the board; any other value replaces its total. An
		/// emptied board disables CLEAR, DOUBLE and REMOVE and leaves remove mode.
		/// </summary>
		public void UpdateClrMbResponse(ISFSArray undobets, int bal, int betInplay)
		{
			// Update the bets from undo removal 
			if (undobets != null && undobets.Count > 0)
			{
				foreach (SFSObject item in undobets)
				{
					int bet = item.GetInt("bet");
					string seat = item.GetText("seat");
					UpdateChipsOnSeat(seat, bet);

					this.seatBetDict.Remove(seat);

					// If bet value is more than 0 re-add the bet seat
					if (bet > 0)
					{
						this.seatBetDict.Add(seat, bet);
					}
				}
			}

			balance = bal;

			Debug.Log("OnExtensionResponse : clrmb Ack..... " + betInplay);

			// Update balance and betchips in play
			UpdateBalance(balance);
			UpdatePlayForChips(betInplay);

			if (seatBetDict.Count <= 0)
			{
				EnablePlayButton(GameUtils.ButtonType.CLEAR, false);
				EnablePlayButton(GameUtils.ButtonType.DOUBLE, false);
				EnablePlayButton(GameUtils.ButtonType.REMOVE, false);

				removeMode = false;
				SwitchDoubleBtn(false);
			}
		}

		/// <summary>
		/// Each returned seat gets the server's total, replacing any local entry, and the server's
		/// balance overwrites the local one.
		/// </summary>
		public void UpdateRandomBetResponse(ISFSArray randomBets, int bal, int betInplay)
		{
			// Update UI 
			if (randomBets != null && randomBets.Count > 0)
			{
				foreach (SFSObject item in randomBets)
				{
					int bet = item.GetInt("bet");
					string seat = item.GetText("seat");
					UpdateChipsOnSeat(seat, bet);
					this.seatBetDict.Remove(seat);
					this.seatBetDict.Add(seat, bet);
				}
			}

			// Update balance amount
			balance = bal;
			UpdateBalance(this.balance);
			UpdatePlayForChips(betInplay);
		}

		public void UpdatePaySlipResponse(string cmd, SFSObject obj)
		{
		}

		/// <summary>
		/// A positive stake means the server saved the bet. Otherwise the board is cleared and the
		/// stake returned, provided betting is still open; the server's balance and in-play replace
		/// the local ones either way.
		/// </summary>
		public void UpdateBetResponse(int bal, int betInplay)
		{
			// betSaved is read by StartCountdown at three seconds left. The refund inside
			// SendClearRequest applies only while canBet holds, and bal overwrites the balance
			// afterwards.
			if (betInplay > 0)
			{
				betSaved = true;
			}
			else
			{
				betSaved = false;
				this.SendClearRequest();
				balance = bal;
				inPlay = betInplay;
				UpdateBalance(balance);
				UpdatePlayForChips(inPlay);
			}

		}

		/// <summary>
		/// Locks the UI first, so canBet is already false while the normal flow submits the board.
		/// </summary>
		public void UpdateStopBettingResponse()
		{
			DisableUI();

			switch (deviceType)
			{
				case GameUtils.GameDeviceType.NORMAL:
					SendAllBetRequest();
					break;
			}
		}

		/// <summary>
		/// The server took nothing, so its balance replaces the one the stakes were taken from.
		/// </summary>
		public void UpdateBetNotSavedResponse(int bal)
		{
			this.UpdateStatusMsg(Constants.BET_NOT_ACCEPTED);
			// The refund inside SendClearRequest applies only while canBet holds; bal then
			// overwrites the balance in either case.
			SendClearRequest();
			balance = bal;
			inPlay = 0;
			UpdateBalance(balance);
			UpdatePlayForChips(inPlay);
		}

		/// <summary>
		/// Asks the history service for today's tickets. The local day start, as milliseconds since
		/// 1970 formatted with "####" as a whole number, is sent as both the from and the to date,
		/// along with the user name, game ID and current UTC time. The reply is parsed in LoadData.
		/// </summary>
		public void LoadHistory(GameUtils.PrintType printType)
		{
			DateTime originTime = new DateTime(1970, 1, 1);
			DateTime dayBegin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			TimeSpan diff = dayBegin - originTime;
			string timeMillisecond = diff.TotalMilliseconds.ToString("####");

			var now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			string url = "http://203.0.113.10:9097/livegames/gameHistoryREST/printerGameResultREST/index?username=" + Galnevio.GameController.Instance.userName + "&game=" + gameID + "&gametype=2&fromDate=" + timeMillisecond + "&toDate=" + timeMillisecond + "&time=" + now;
			Debug.Log(url);
			StartCoroutine(LoadData(url, printType));
		}


		/// <summary>
		/// Waits for the request and its download, then reads the "data" array. For each ticket it
		/// inserts gameIDMark into the spin ID the way UpdateRoomID does, splits the bets into
		/// three lists by seat length 1, 2 or 3 and sorts each list by seat string. The explicit
		/// casts expect each field in the stated JSON type.
		/// </summary>
		IEnumerator LoadData(string url, GameUtils.PrintType printType)
		{
			using (UnityWebRequest www = UnityWebRequest.Get(url))
			{
				yield return www.SendWebRequest();

				while (!www.downloadHandler.isDone)
				{
					yield return null;
				}

				string res = www.downloadHandler.text;

				JsonData data = JsonMapper.ToObject(res)["data"];

				gameHistoryList.Clear();
				for (int i = 0; i < data.Count; i++)
				{
					string ticket_id = (string)data[i]["ticketId"];
					string playedChip = (string)data[i]["playedChips"];
					string winChips = (string)data[i]["winChips"];
					string claimed = (string)data[i]["claimed"];
					int spinID = (int)data[i]["gameId"];
					string stokesPoints = (string)data[i]["stokezPoints"];
					string lucky_no = (string)data[i]["luckyNo"];
					string bonusSpinVal = (string)data[i]["bonusSpinVal"];
					string nextSpin = nextSpinHis != null ? nextSpinHis : "";
					string standardTicketTime = (string)data[i]["ticketTime"];
					string cancelled = (string)data[i]["cancelled"];
					string bonusSpin = (string)data[i]["bonusSpin"];
					string startChips = (string)data[i]["startChips"];
					string endChips = (string)data[i]["endChips"];


					List<Bets> andarBets = new List<Bets>();
					List<Bets> baharBets = new List<Bets>();
					List<Bets> doubleBets = new List<Bets>();
					List<GroupBets> groupBets = new List<GroupBets>();

                    string d = spinID.ToString();
                    var len = d.Length / 2;
                    string str1 = d.Substring(0, len);
					string str2 = d.Substring(len, d.Length - len);
					d = str1 + gameIDMark + str2;

					for (int j = 0; j < data[i]["bets"].Count; j++)
					{
						string seatNo = (string)data[i]["bets"][j]["seatNo"];
						int chips = (int)data[i]["bets"][j]["chips"];
						Debug.Log(data[i]["bets"][j]);
						double prize = (double)data[i]["bets"][j]["prize"];
						Bets bets = new Bets(seatNo, chips, prize);
						if (seatNo.Length == 1)
						{
							andarBets.Add(bets);
						}
						else if (seatNo.Length == 2)
						{
							baharBets.Add(bets);
						}
						else if (seatNo.Length == 3)
						{
							doubleBets.Add(bets);
						}
					}

					andarBets.Sort(delegate (Bets x, Bets y) {
						return x.seatNo.CompareTo(y.seatNo);
					});

					baharBets.Sort(delegate (Bets x, Bets y) {
						return x.seatNo.CompareTo(y.seatNo);
					});

					doubleBets.Sort(delegate (Bets x, Bets y) {
						return x.seatNo.CompareTo(y.seatNo);
					});

					for (int j = 0; j < data[i]["groupBets"].Count; j++)
					{
						string group = (string)data[i]["groupBets"][j]["group"];
						string seatNo = (string)data[i]["groupBets"][j]["seatNo"];
						int chips = (int)data[i]["groupBets"][j]["chips"];
						double prize = (double)data[i]["groupBets"][j]["prize"];
						GroupBets group_bets = new GroupBets(group, seatNo, chips, prize);
						groupBets.Add(group_bets);
					}
				}
			}
		}

		private void PrintTickets(GameUtils.PrintType printType)
		{

		}

		private void PrintAllTickets(GameUtils.PrintType printType)
		{

		}
		#endregion
	}
}
