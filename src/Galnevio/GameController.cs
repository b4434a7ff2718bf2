/*
 * Receives Sfs2X extension responses through SFSConnect, reads each command's fields from the
 * ISFSObject and passes them to UIManager, which holds the on-screen game state and timer.
 * AddListener must run before any responses are handled, and the "stop" command and Disconnect
 * unsubscribe again. Ping results correct UIManager.gameTime once for network lag. Focus and pause
 * callbacks subtract time spent in the background, and send a reconnect request when the round has
 * run out. Outgoing spawn, reconnect and pay-slip requests go through
 * SFSConnect.SendExtensionRequest, with the command name repeated in a "cmd" field.
 */
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
	public class GameController : MonoBehaviour
	{
		/// <summary>
		/// Maps a prize-chip section number to its prize, filled from "prize_chips" on init and
		/// reconnect. The first prize seen for a section is kept, later ones are ignored, and
		/// nothing here clears the map.
		/// </summary>
		public Dictionary<int, int> betPriceMap = new Dictionary<int, int>();

		public List<string> assginedGames = new List<string>();

		[HideInInspector]
		public List<History> gameHistoryList = new List<History>();

		/// <summary>
		/// Cache behind Instance, filled on first access.
		/// </summary>
		private static GameController gameController;

		private bool playstatus;

		private GameManager gameMan;

		public AudioSource wheelSpinSound;

		public GameObject[] notResBtns;

		public Text HandIDTxt;

		private string valueSection;

		public GameObject alertBox;

		public Text alertMsgTxt;

		/// <summary>
		/// Set by the first ping that fits inside the remaining game time, so lag is subtracted
		/// from the timer at most once until something resets this flag.
		/// </summary>
		internal bool lagProcessed;

		/// <summary>
		/// Its host is the one ForceAcceptAll requires the server certificate to match.
		/// </summary>
		public const string baseURL = "http://203.0.113.10:9097/npllivegames/gameHistoryREST/";

		public const string baseURLResult = "http://203.0.113.10:9097/npllivegames/printerGameResultREST/";

		public bool playerBonus;

		/// <summary>
		/// Stamped by SendSpawnRequest; responceTime is stamped when an init or reconnect reply
		/// arrives.
		/// </summary>
		internal System.DateTime requesTime;

		internal System.DateTime responceTime;

		/// <summary>
		/// Counts focus gains; GoToMaximize corrects the timer only from the second gain on, so the
		/// first one is ignored.
		/// </summary>
		private int focusCounter;

		private int pauseCounter;

        public int balance { get; set; }

        public string userName { get; set; }
		
		/// <summary>
		/// Time of the last pause, which GoToMaximize uses to measure how long the app was in the
		/// background.
		/// </summary>
		private System.DateTime lastMinimize;

		private double minimizedSeconds;

		/// <summary>
		/// Returns the cached controller and searches the scene with FindObjectOfType only while
		/// the cache is null; it stays null if no GameController exists.
		/// </summary>
		public static GameController Instance
		{
			get
			{
				if (gameController == null)
				{
					gameController = Object.FindObjectOfType<GameController>();
				}
				return gameController;
			}
		}

		/// <summary>
		/// Ping handling stays subscribed for the object's whole lifetime and is removed in
		/// OnDestroy, so SFSConnect does not keep calling a destroyed component.
		/// </summary>
		private void Awake()
		{
			SFSConnect.Instance.onPingPong += OnPingPong;
		}

		private void OnDestroy()
		{
			SFSConnect.Instance.onPingPong -= OnPingPong;
		}

		private void Start()
		{
			// -1 is SleepTimeout.NeverSleep, which keeps the screen on during play.
			Screen.sleepTimeout = -1;
			// Requires an active object named "Canvas" that carries a GameManager.
			gameMan = GameObject.Find("Canvas").GetComponent<GameManager>();
			wheelSpinSound.Stop();
		}

		public void AddListener()
		{
			// Removing first means repeated calls leave exactly one subscription; removing a
			// handler that is not attached does nothing.
			RemoveListener();
			SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
		}

		public void RemoveListener()
		{
			SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
		}

		public void OnPingPong(int lagValue)
		{
			// Lag is applied only while a round is counting down and has not already been
			// corrected.
			if (UIManager.Instance.gameTime > 0 && !lagProcessed)
			{
				float lagSeconds = lagValue / 1000f;
				// Example: gameTime 30 and lagValue 2300 ms give 2.3 s, rounded up to 3. Since 30
				// - 3 = 27 > 0 and 2.3 is not above 5, gameTime becomes 27. If the rounded lag
				// would use up the remaining time, nothing happens and lagProcessed stays false.
				if ((float)UIManager.Instance.gameTime - Mathf.CeilToInt(lagSeconds) > 0f)
				{
					// Lag above 5 s, with time still left, abandons the round: listeners,
					// coroutines and SFSConnect invokes are stopped, and the login screen is shown
					// with a retry panel and an alert.
					if (lagSeconds > 5f)
					{
						Debug.Log("Lag greater than 5 secs");
						RemoveListener();
						UIManager.Instance.ClearGame();
						UIManager.Instance.StopGame();
						StopAllCoroutines();
						SFSConnect.Instance.CancelInvoke();
						UIManager.Instance.EnableHeader(enable: false);
						UIManager.Instance.RestLoginAndLobby(enableLogin: true, enableLobby: false);
						UIManager.Instance.frontPanel.SetActive(value: true);
						UIManager.Instance.retryConPanel.SetActive(value: true);
						UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
						UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(isEnable: true);
						UIManager.Instance.alertDialog.SetActive(value: true);
					}
					else
					{
						UIManager.Instance.gameTime -= Mathf.CeilToInt(lagSeconds);
					}
					lagProcessed = true;
				}
			}
		}
		

		/// <summary>
		/// Dispatches on the extension command name, and unknown commands are ignored. Any
		/// exception thrown while reading fields or updating the UI is logged, and the rest of that
		/// response is not handled.
		/// </summary>
		private void OnExtensionResponse(string cmd, ISFSObject dt)
		{
			Debug.Log("exception called cmd: " + cmd);
			try
			{
				switch (cmd)
				{
				// init and reconnect read the same fields; they differ only in logging and in
				// which UIManager method receives the values.
				case "init":
				{
					int userId = dt.GetInt("id");
					User user = SFSConnect.Instance.GetUserById(userId);
					userName = user.Name;
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inPlay");
					int seconds = dt.GetInt("sec");
					responceTime = System.DateTime.Now;
					int spinNo = dt.GetInt("spin_no");
					string spinNumber = spinNo.ToString();
					ISFSArray resultArray = dt.GetSFSArray("result");
					List<GameUtils.SpinHistory> spinHistory = new List<GameUtils.SpinHistory>();
					foreach (ISFSObject resultItem in resultArray)
					{
						string time = resultItem.GetText("time");
						GameUtils.SpinHistory history = new GameUtils.SpinHistory(resultItem.GetText("lucky_no"), resultItem.GetInt("bonus"), time);
						spinHistory.Add(history);
					}
					string rules = dt.GetText("rules");
					int singleBetLimit = dt.GetInt("single_bet_limit");
					int doubleBetLimit = dt.GetInt("double_bet_limit");
					int tripleBetLimit = dt.GetInt("triple_bet_limit");
					bool powerSpinMode = dt.GetBool("power_spin_mode");
					// Defaults to 1 when power-spin mode is off, so the UI always gets a
					// multiplier.
					int powerSpinValue = 1;
					if (powerSpinMode)
					{
						powerSpinValue = dt.GetInt("power_spin_value");
					}
					ISFSArray prizeChips = dt.GetSFSArray("prize_chips");
					// Only sections not yet in betPriceMap are added, so prizes from a later init
					// do not replace earlier ones.
					if (prizeChips != null && prizeChips.Count > 0)
					{
						foreach (SFSObject prizeChip in prizeChips)
						{
							int prize = prizeChip.GetInt("prize");
							int section = prizeChip.GetInt("section");
							if (!betPriceMap.ContainsKey(section))
							{
								betPriceMap.Add(section, prize);
							}
						}
					}
					bool started = dt.GetBool("started");
					UIManager.Instance.UpdateInitResponse(userName, currentBalance, inPlay, spinNumber, seconds, rules, singleBetLimit, doubleBetLimit, tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, started, "", "", autoC: false);
					break;
				}
				case "reconnect":
				{
					int userId = dt.GetInt("id");
					User user = SFSConnect.Instance.GetUserById(userId);
					userName = user.Name;
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inPlay");
					int seconds = dt.GetInt("sec");
					responceTime = System.DateTime.Now;
					Debug.Log(seconds + " game Timer init");
					int spinNo = dt.GetInt("spin_no");
					string spinNumber = spinNo.ToString();
					ISFSArray resultArray = dt.GetSFSArray("result");
					List<GameUtils.SpinHistory> spinHistory = new List<GameUtils.SpinHistory>();
					foreach (ISFSObject resultItem in resultArray)
					{
						string time = resultItem.GetText("time");
						GameUtils.SpinHistory history = new GameUtils.SpinHistory(resultItem.GetText("lucky_no"), resultItem.GetInt("bonus"), time);
						spinHistory.Add(history);
					}
					string rules = dt.GetText("rules");
					int singleBetLimit = dt.GetInt("single_bet_limit");
					int doubleBetLimit = dt.GetInt("double_bet_limit");
					int tripleBetLimit = dt.GetInt("triple_bet_limit");
					bool powerSpinMode = dt.GetBool("power_spin_mode");
					int powerSpinValue = 1;
					if (powerSpinMode)
					{
						powerSpinValue = dt.GetInt("power_spin_value");
					}
					Debug.Log("powerSpinMode: " + powerSpinMode);
					Debug.Log("powerSpinValue: " + powerSpinValue);
					ISFSArray prizeChips = dt.GetSFSArray("prize_chips");
					if (prizeChips != null && prizeChips.Count > 0)
					{
						foreach (SFSObject prizeChip in prizeChips)
						{
							int prize = prizeChip.GetInt("prize");
							int section = prizeChip.GetInt("section");
							if (!betPriceMap.ContainsKey(section))
							{
								betPriceMap.Add(section, prize);
							}
						}
					}
					bool started = dt.GetBool("started");
					UIManager.Instance.UpdateReconnectResponse(userName, currentBalance, inPlay, spinNumber, seconds, rules, singleBetLimit, doubleBetLimit, tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, started, "", "", autoC: false);
					break;
				}
				case "lucky":
				{
					int powerSpinValue = dt.GetInt("psv");
					Debug.Log(powerSpinValue + " psv");
					// A multiplier above 1 marks a power-spin round; 1 or less does not.
					bool activeBonus = powerSpinValue > 1;
					string luckyNumber = dt.GetText("tc");
					Debug.Log("Lucky Number: " + luckyNumber);
					bool hasWon = false;
					int winAmount = 0;
					int singleBetWon = 0;
					int doubleBetWon = 0;
					int tripleBetWon = 0;
					int andarBetWon = 0;
					int baharBetWon = 0;
					int currentBalance;
					GameUtils.TotalWinAmount totalWinAmount = new GameUtils.TotalWinAmount();
					// The server sends "win" only for a winning round. In that case the
					// per-bet-type amounts and the new balance are read, and the andar and bahar
					// amounts stay 0 when absent. Otherwise the balance property is passed on
					// unchanged.
					if (dt.ContainsKey("win"))
					{
						hasWon = true;
						winAmount = dt.GetInt("win");
						Debug.Log("Win Amount: " + winAmount);
						singleBetWon = dt.GetInt("single_bet_won");
						doubleBetWon = dt.GetInt("double_bet_won");
						tripleBetWon = dt.GetInt("triple_bet_won");
						totalWinAmount.singleWin = singleBetWon;
						totalWinAmount.doubleWin = doubleBetWon;
						totalWinAmount.tripleWin = tripleBetWon;
						if (dt.ContainsKey("andhar_bet_won"))
						{
							andarBetWon = dt.GetInt("andhar_bet_won");
							totalWinAmount.andarWin = andarBetWon;
						}
						if (dt.ContainsKey("bahar_bet_won"))
						{
							baharBetWon = dt.GetInt("bahar_bet_won");
							totalWinAmount.baharWin = baharBetWon;
						}
						currentBalance = dt.GetInt("balance");
						Debug.Log(currentBalance);
					}
					else
					{
						currentBalance = balance;
					}
					int gameId = dt.GetInt("gid");
					string currentGameId = gameId.ToString();

					ISFSArray luckyNumbers = dt.GetSFSArray("lucky_nos");
					List<GameUtils.SpinHistory> spinHistory = new List<GameUtils.SpinHistory>();
					foreach (ISFSObject luckyItem in luckyNumbers)
					{
						string time = luckyItem.GetText("time");
						GameUtils.SpinHistory history = new GameUtils.SpinHistory(luckyItem.GetText("lucky_no"), luckyItem.GetInt("bonus"), time);
						spinHistory.Add(history);
					}
					int bet = 0;
					// bet is optional and defaults to 0.
					if (dt.ContainsKey("bet"))
					{
						bet = dt.GetInt("bet");
					}

					UIManager.Instance.UpdateLuckyResponse(luckyNumber, hasWon, bet, winAmount, totalWinAmount, spinHistory, currentBalance, currentGameId, activeBonus, powerSpinValue);
					break;
				}
				case "betting":
				{
					int currentBalance = dt.GetInt("balance");
					// Bet-related replies use the lowercase key "inplay", unlike "inPlay" in init
					// and reconnect.
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateBettingResponse(dt, currentBalance, inPlay);
					break;
				}
				case "double":
				{
					ISFSArray seats = dt.GetSFSArray("seats");
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateDoubleResponse(currentBalance, inPlay, seats);
					break;
				}
				case "clear":
				{
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateClearResponse(currentBalance, inPlay);
					break;
				}
				case "stop":
					// Stopping also unsubscribes from extension responses, so nothing more is
					// handled until AddListener runs again.
					StopAllCoroutines();
					SFSConnect.Instance.CancelInvoke();
					RemoveListener();
					UIManager.Instance.UpdateStopResponse();
					break;
				case "bet_not_saved":
				{
					int currentBalance = dt.GetInt("balance");
					UIManager.Instance.UpdateBetNotSavedResponse(currentBalance);
					break;
				}
				case "reset":
				{
					string rules = dt.GetText("rules");
					int singleBetLimit = dt.GetInt("single_bet_limit");
					int doubleBetLimit = dt.GetInt("double_bet_limit");
					int tripleBetLimit = dt.GetInt("triple_bet_limit");
					int spinNo = dt.GetInt("spin_no");
					string spinNumber = spinNo.ToString();
					int seconds = dt.GetInt("sec");
					// The reset game id is read as a long, whereas "lucky" reads "gid" as an int.
					string gameId = dt.GetLong("game_id").ToString();
					UIManager.Instance.UpdateResetResponse(new GameUtils.ResetData(spinNumber, seconds, gameId, "", ""));
					break;
				}
				case "reBet":
				{
					ISFSArray seats = dt.GetSFSArray("seats");
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateRebetResponse(seats, currentBalance, inPlay);
					break;
				}
				case "clrsb":
				{
					int currentBalance = dt.GetInt("balance");
					string seatNo = dt.GetText("seatno");
					int bet = dt.GetInt("bet");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateClrSbResponse(currentBalance, seatNo, bet, inPlay);
					break;
				}
				case "betarr":
				{
					ISFSArray bets = dt.GetSFSArray("bets");
					int inPlay = dt.GetInt("inplay");
					int currentBalance = dt.GetInt("balance");
					UIManager.Instance.UpdateBetArrResponse(bets, inPlay, currentBalance);
					break;
				}
				case "clrmb":
				{
					ISFSArray bets = dt.GetSFSArray("bets");
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateClrMbResponse(bets, currentBalance, inPlay);
					break;
				}
				case "randomBet":
				{
					ISFSArray bets = dt.GetSFSArray("bets");
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateRandomBetResponse(bets, currentBalance, inPlay);
					break;
				}
				case "bet":
				{
					int currentBalance = dt.GetInt("balance");
					int inPlay = dt.GetInt("inplay");
					UIManager.Instance.UpdateBetResponse(currentBalance, inPlay);
					break;
				}
				case "stop_betting":
					UIManager.Instance.UpdateStopBettingResponse();
					break;
				}
			}
			catch (System.Exception ex)
			{
				Debug.Log("Exception handling response: " + ex.Message + " >>> " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Clears a seat's selection in triple- or double-chance games and does nothing for other
		/// game types. A UISetup on "Container/&lt;seatNo&gt;" is cleared directly. Otherwise the
		/// seat value picks a button in notResBtns: "50" maps to index 0, "100" to 1, and each
		/// further hundred one higher up to "900" at 9. Any other value falls back to index 0.
		/// </summary>
		private void revertUISelectionSystem(string seatNo)
		{
			GameUtils.GameType gameType = UIManager.Instance.gameType;
			if (gameType == GameUtils.GameType.TRIPLE_CHANCE)
			{
				if (GameObject.Find("Container/" + seatNo).GetComponent<UISetup>())
				{
					GameObject.Find("Container/" + seatNo).GetComponent<UISetup>().clear();
					return;
				}
				int buttonIndex = 0;
				switch (seatNo)
				{
				case "50":
					buttonIndex = 0;
					break;
				case "100":
					buttonIndex = 1;
					break;
				case "200":
					buttonIndex = 2;
					break;
				case "300":
					buttonIndex = 3;
					break;
				case "400":
					buttonIndex = 4;
					break;
				case "500":
					buttonIndex = 5;
					break;
				case "600":
					buttonIndex = 6;
					break;
				case "700":
					buttonIndex = 7;
					break;
				case "800":
					buttonIndex = 8;
					break;
				case "900":
					buttonIndex = 9;
					break;
				}
				notResBtns[buttonIndex].GetComponent<UISetup>().clear();
			}
			else
			{
				if (gameType != GameUtils.GameType.DOUBLE_CHANCE)
				{
					return;
				}
				if (GameObject.Find("Container/" + seatNo).GetComponent<UISetup>())
				{
					GameObject.Find("Container/" + seatNo).GetComponent<UISetup>().clear();
					return;
				}
				int buttonIndex = 0;
				switch (seatNo)
				{
				case "50":
					buttonIndex = 0;
					break;
				case "100":
					buttonIndex = 1;
					break;
				case "200":
					buttonIndex = 2;
					break;
				case "300":
					buttonIndex = 3;
					break;
				case "400":
					buttonIndex = 4;
					break;
				case "500":
					buttonIndex = 5;
					break;
				case "600":
					buttonIndex = 6;
					break;
				case "700":
					buttonIndex = 7;
					break;
				case "800":
					buttonIndex = 8;
					break;
				case "900":
					buttonIndex = 9;
					break;
				}
				notResBtns[buttonIndex].GetComponent<UISetup>().clear();
			}
		}

		/// <summary>
		/// Walks gameHistoryList and builds newline-separated id, bet and win strings. After each
		/// entry, UIManager gets the ids accumulated so far plus that entry's bet and win, so an
		/// empty list produces no UI calls.
		/// </summary>
		private void HandleHistory(ISFSObject dt)
		{
			string summary = "";
			string gameIds = "";
			string bets = "";
			string wins = "";
			foreach (History gameHistory in gameHistoryList)
			{
				summary = summary + "    > " + gameHistory.gameId + ", " + gameHistory.bet + ", " + gameHistory.win + "\n";
				gameIds = gameIds + gameHistory.gameId + "\n";
				bets = bets + gameHistory.bet + "\n";
				wins = wins + gameHistory.win + "\n";
				UIManager.Instance.UpdateHID(gameIds);
				UIManager.Instance.UpdatePlayForChips(gameHistory.bet);
				UIManager.Instance.UpdateWonChips(gameHistory.win);
			}
		}

		public void SendHistoryRequest()
		{
			HandleHistory(null);
		}

		public void SendPaySlipRequest()
		{
			// The pay-slip request is sent only while playstatus is true.
			if (playstatus)
			{
				SFSObject request = new SFSObject();
				request.PutUtfString("cmd", "paySlip");
				SFSConnect.Instance.SendExtensionRequest("paySlip", request);
			}
		}

		private void UpdateGameHistory(ISFSObject dt)
		{
			// The id string is split at half its length, rounded down, and "TC" is inserted there:
			// "12345" becomes "12TC345", "1234" becomes "12TC34", and a single digit such as "7"
			// becomes "7TC".
			string gameId = dt.GetInt("gid").ToString();
			if (gameId.Length >= 2)
			{
				int half = gameId.Length / 2;
				string firstHalf = gameId.Substring(0, half);
				string secondHalf = gameId.Substring(half, gameId.Length - half);
				gameId = firstHalf + "TC" + secondHalf;
			}
			else
			{
				gameId += "TC";
			}
			dt.GetInt("win");
			dt.GetInt("bet");
			dt.GetInt("balance");
		}

		public void SendSpawnRequest()
		{
			// requesTime is taken just before sending, so it can be compared with responceTime
			// from the init reply.
			requesTime = System.DateTime.Now;
			Debug.Log(requesTime + " : reques time");

			SFSObject request = new SFSObject();

			request.PutUtfString("cmd", "spawnMe");
			
			SFSConnect.Instance.SendExtensionRequest("spawnMe", request);
		}

		/// <summary>
		/// The same string serves as the extension command name and the "cmd" field, for example
		/// "reconnect" from GoToMaximize.
		/// </summary>
		public void SendReconnectRequest(string cmd)
		{
			MonoBehaviour.print("GC: SendReconnectRequest");
			SFSObject request = new SFSObject();
			request.PutUtfString("cmd", cmd);
			SFSConnect.Instance.SendExtensionRequest(cmd, request);
		}

		public void uiUpdate(ISFSObject dt)
		{
		}

		private void OnUserLeaveRoom(BaseEvent evt)
		{
			Debug.Log("OnUserLeaveRoom");
		}

		public void Disconnect()
		{
			Debug.Log("player ------------ Disconnect");
			// Listener removal comes before SFSConnect's shutdown routine, the same one
			// OnApplicationQuit calls.
			RemoveListener();
			SFSConnect.Instance.OnApplicationQuit();
		}

		private void OnApplicationFocus(bool isGameFocus)
		{
			// Only focus gains count here; the minimize time is recorded by OnApplicationPause
			// instead.
			if (isGameFocus)
			{
				focusCounter++;
				GoToMaximize();
			}
		}

		private void OnApplicationPause(bool isGamePause)
		{
			if (isGamePause)
			{
				pauseCounter++;
				GoToMinimize();
			}
		}

		public void GoToMinimize()
		{
			lastMinimize = System.DateTime.Now;
			MonoBehaviour.print("GC: GoToMinimize ");
		}

		public void GoToMaximize()
		{
			MonoBehaviour.print("GC: GoToMaximize");
			// Example: gameTime 60 with 40 s in the background leaves 20, which replaces gameTime.
			// Background time is truncated to whole seconds. Results above 90 are not applied, and
			// 0 or less zeroes the timer and sends a "reconnect" request.
			if (focusCounter >= 2)
			{
				minimizedSeconds = (System.DateTime.Now - lastMinimize).TotalSeconds;
				int secondsLeft = UIManager.Instance.gameTime - (int)minimizedSeconds;
				MonoBehaviour.print("GC: Total Minimized Seconds : " + (int)minimizedSeconds + ", secondsLeft: " + secondsLeft);
				if (secondsLeft <= 0)
				{
					UIManager.Instance.UpdateGameTimer(0);
					SendReconnectRequest("reconnect");
				}
				else if (secondsLeft > 0 && secondsLeft <= 90)
				{
					UIManager.Instance.gameTime = secondsLeft;
				}
			}
		}

		private void OnApplicationQuit()
		{
			MonoBehaviour.print("GC: OnApplicationQuit");
			SFSConnect.Instance.OnApplicationQuit();
		}
	}
}
