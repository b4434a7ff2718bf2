using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SELTEVIO;
using ABC1;
using TFC1;
using HR1;
using GameUtils;
using System.Collections;
using Sfs2X.Entities;

public class UIManager : MonoBehaviour
{
	private GameCentre gc;
	private String currentGameID;

	[HideInInspector]
	public GameType gameType { get; set; }

	public bool isWheelSpinning { get; set; }

	public Sprite redImg
	{
		get
		{
			Sprite _tempImg = null;
			if (game != null)
			{
				switch (gameType)
				{
					case GameType.TRIPLE_CHANCE:
						_tempImg = game.GetComponent<Game>().redImg;
						break;
					case GameType.DOUBLE_CHANCE:
						_tempImg = game.GetComponent<GameDCPrint>().redImg;
						break;
				}
			}
			return _tempImg;
		}
	}
	public Sprite greenImg
	{
		get
		{
			Sprite _tempImg = null;
			if (game != null)
			{
				switch (gameType)
				{
					case GameType.TRIPLE_CHANCE:
						_tempImg = game.GetComponent<Game>().greenImg;
						break;
					case GameType.DOUBLE_CHANCE:
						_tempImg = game.GetComponent<GameDCPrint>().greenImg;
						break;
				}
			}
			return _tempImg;
		}
	}
	public Sprite redSelectedImg
	{
		get
		{
			Sprite _tempImg = null;
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					_tempImg = game.GetComponent<Game>().redSelectedImg;
					break;
				case GameType.DOUBLE_CHANCE:
					_tempImg = game.GetComponent<GameDCPrint>().redSelectedImg;
					break;
			}
			return _tempImg;
		}
	}
	public Sprite greenSelectedImg
	{
		get
		{
			Sprite _tempImg = null;
			if (game != null)
			{
				switch (gameType)
				{
					case GameType.TRIPLE_CHANCE:
						_tempImg = game.GetComponent<Game>().greenSelectedImg;
						break;
					case GameType.DOUBLE_CHANCE:
						_tempImg = game.GetComponent<GameDCPrint>().greenSelectedImg;
						break;
				}
			}
			return _tempImg;
		}
	}
	public bool RemoveMode
	{
		get
		{
			bool _retVal = false;
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					_retVal = game.GetComponent<Game>().RemoveMode;
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					_retVal = game.GetComponent<STW2.GameSpin>().RemoveMode;
					break;
				case GameType.DOUBLE_CHANCE:
					_retVal = game.GetComponent<GameDCPrint>().RemoveMode;
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					_retVal = game.GetComponent<GameJoker>().RemoveMode;
					break;
				case GameType.GameJJ16C:
					_retVal = game.GetComponent<Game16C>().RemoveMode;
					break;
				case GameType.GameJJ52C:
					_retVal = game.GetComponent<Game52C>().RemoveMode;
					break;
				case GameType.RT1:
					_retVal = game.GetComponent<GameR>().RemoveMode;
					break;
			}
			return _retVal;
		}
		set
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent<Game>().RemoveMode = value;
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent<STW2.GameSpin>().RemoveMode = value;
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDCPrint>().RemoveMode = value;
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent<GameJoker>().RemoveMode = value;
					break;
				case GameType.GameJJ16C:
					game.GetComponent<Game16C>().RemoveMode = value;
					break;
				case GameType.GameJJ52C:
					game.GetComponent<Game52C>().RemoveMode = value;
					break;
				case GameType.RT1:
					game.GetComponent<GameR>().RemoveMode = value;
					break;
				case GameType.ABC1:
				case GameType.TFC1:
					break;
			}
		}
	}
	public bool calculateReportFromGameHistory = false;
	public GameObject frontPanel;
	public Header header;

	public GameObject login;
	public GameObject lobby;
	public GameObject gameLoader;
	public GameObject passwordDialog;
	public GameObject keyBtn;
	public GameObject retryConPanel;
	public GameObject networkErrorPanel;
	public GameObject signupPanel;
	public GameObject exitPopup;

	public GameObject game90;
	public GameObject gameS2W;
	public GameObject gameS2W2;
	public GameObject gameJJ;
	public GameObject gameJJ2;
	public GameObject game16C;
	public GameObject game52C;
	public GameObject gameDC1;
	public GameObject gameR;
	public GameObject gameABC;
	public GameObject gameTFC;
	public GameObject gameHR;
	public GameObject gameAB;

	[HideInInspector]
	public GameObject section1WinPS;
	[HideInInspector]
	public GameObject section2WinPS;
	[HideInInspector]
	public GameObject section3WinPS;

	[HideInInspector]
	public GameObject game;

	public bool GameActive;

	//For Backgroung UI and Game.
	public GameObject infoPanel
	{
		get
		{
			return gc.infoPanelR;
		}
	}

	internal int gameTime
	{
		get
		{
			int _tempGameTime = 0;
			if (gc != null)
				_tempGameTime = gc.gameTime;
			return _tempGameTime;
		}
		set
		{
			if (gc != null)
				gc.gameTime = value;
		}
	}

	internal bool powerSpinMode
	{
		get { return gc.powerSpinMode; }
		set { gc.powerSpinMode = value; }
	}

	internal int powerSpinValue
	{
		get { return gc.powerSpinValue; }
		set { gc.powerSpinValue = value; }
	}

	public int curChip
	{
		get
		{
			return gc.curChip;
		}

		set
		{
			gc.curChip = value;
		}
	}

#region GC_VARIABLES

	public Dictionary<string, int> seatBetDict
	{
		get{			
			return gc.seatBetDict;
		}
		set{
			gc.seatBetDict = value;
		}
	}

	public Dictionary<string, int> groupBetDict
	{
		get{
			return gc.groupBetDict;
		}
		set{
			gc.groupBetDict = value;
		}
	}

	public Dictionary<string, int> previousBet {
		get {
			return gc.previousBet;
		}
		set {
			gc.previousBet = value;
		}
	}

	public Dictionary<string, int> previousGroupBet {
		get {
			return gc.previousGroupBet;
		}
		set {
			gc.previousGroupBet = value;
		}
	}

	internal int tripleBetTabIndex
	{
		get { return gc.tripleBetTabIndex; }
		set { gc.tripleBetTabIndex = value; }
	}

	internal int inPlay
	{
		get{ return gc.inPlay; }
		set{ gc.inPlay = value; }
	}

#endregion
	public void Mute(bool mute)
	{
		if (game)
		{
			switch (gameType)
			{
				case GameType.ABC1:
				case GameType.TFC1:
					break;
				case GameType.TRIPLE_CHANCE:
					game.GetComponent < Game >().MuteButtonPressed(mute);
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent < GameDCPrint >().MuteButtonPressed(mute);
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent < GameJoker >().MuteBtnPressed(mute);
					break;
				case GameType.GameJJ16C:
					game.GetComponent < Game16C >().MuteBtnPressed(mute);
					break;
				case GameType.GameJJ52C:
					game.GetComponent < Game52C >().MuteBtnPressed(mute);
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent < STW2.GameSpin >().MuteButtonPressed(mute);
					break;
				case GameType.RT1:
					game.GetComponent < GameR >().MuteButtonPressed(mute);
					break;
			}
		}
	}

	public GameObject[] selectedChip
	{
		get
		{
			GameObject[] _tempChip = null;
			if (game != null)
			{
				switch (gameType)
				{
					case GameType.TRIPLE_CHANCE:
						_tempChip = game.GetComponent<Game>().selectedChip;
						break;
					case GameType.DOUBLE_CHANCE:
						_tempChip = game.GetComponent<GameDCPrint>().selectedChip;
						break;
					case GameType.GameS2W:
					case GameType.GameS2W2:
						_tempChip = game.GetComponent<STW2.GameSpin>().selectedChip;
						break;
					case GameType.GameJJ:
					case GameType.GameJJ2:
						_tempChip = game.GetComponent<GameJoker>().selectedChip;
						break;
					case GameType.GameJJ16C:
						_tempChip = game.GetComponent<Game16C>().selectedChip;
						break;
					case GameType.GameJJ52C:
						_tempChip = game.GetComponent<Game52C>().selectedChip;
						break;
					case GameType.RT1:
						_tempChip = game.GetComponent<GameR>().selectedChip;
						break;
				}
			}
			return _tempChip;
		}
	}

	public GameObject GetWinImageTray
	{
		get
		{
			return game.GetComponent<GameR>().winNumberI.transform.parent.gameObject;
		}
		}

	public void SplitIndicatorTxtUpdate(string split2)
	{
		if (game)
			game.GetComponent<GameR>().SplitIndicatorTxtUpdate(split2);
	}

	public bool FirstGame { get; set; }

	public bool rememberMe;

	public GameObject updateDialog;

	private AsyncOperation sceneLoadAsync;

	public GameObject alertDialog;

	static UIManager uiManager;

	public bool muteB;

	// Access the uniy class in java
	AndroidJavaClass unityClass;
	AndroidJavaObject unityActivity;
	AndroidJavaClass customClass;

	public void OnMinimizeButtonClick()
	{
#if UNITY_STANDALONE_WIN
		ShowWindow(GetActiveWindow(), 2);
#endif
	}

	public static UIManager Instance
	{
		get
		{
			if (uiManager == null)
			{
				uiManager = FindObjectOfType<UIManager>();
			}
			return uiManager;
		}
	}

	void Awake()
	{
		exitPopup.SetActive(false);
		Init();
	}

	public void Init()
	{
		isWheelSpinning = false;
		header.gameObject.SetActive(false);
		passwordDialog.SetActive(false);
		gameLoader.SetActive(false);
		signupPanel.GetComponent < Signup >().Init();
		login.GetComponent < Login >().rememberMe.isOn = false;
		rememberMe = false;
		LoadUser();
	}

    #region fields
    public Text[] gameVersion;
    public Toggle rememberMeT;
	public GameObject popUpMsg;

	delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

	[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
	static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);

	[DllImport("user32.dll", EntryPoint = "EnumWindows", SetLastError = true, CharSet = CharSet.Auto)]
	static extern bool EnumWindows(EnumWindowsProc callback, IntPtr extraData);

	[DllImport("user32.dll")]
	static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	static extern IntPtr GetActiveWindow();
	#endregion

	public void UpdateGameVersion()
	{
		foreach (Text _gameVersion in gameVersion)
		{
			_gameVersion.text = "V " + Application.version;
		}
	}

	void Start()
	{
		UpdateGameVersion();
		sendActivityReference("com.as.PJM");
		startService();
	}

	#region JavaAndroidCalls
	void sendActivityReference(string packageName)
	{
		unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		unityActivity = unityClass.GetStatic < AndroidJavaObject >("currentActivity");

		customClass = new AndroidJavaClass(packageName);
		customClass.CallStatic("receiveActivityInstance", unityActivity);
	}

	void startService()
	{
		customClass.CallStatic("StartCheckerService");
	}
	#endregion
	public void UpdateBalance(int balance)
	{
		if (gc != null)
			gc.UpdateBalance(balance);
	}

	public void SaveUser()
	{
		LoginController con = GameObject.Find("Main Camera").GetComponent<LoginController>();
		string _tempStr = con.nameInput.text + "," + (rememberMe ? con.passInput.text : "") + "," + (rememberMe ? "1" : "0");
		Debug.Log("Saving Data : " + con.nameInput.text + "," + (rememberMe ? "1" : "0"));
		PlayerPrefs.SetString(Application.identifier+Application.version, _tempStr);
	}

	public void LoadUser()
	{
		Debug.Log(Application.identifier+Application.version);
		if (PlayerPrefs.HasKey(Application.identifier+Application.version))
		{						
			LoginController con = GameObject.Find("Main Camera").GetComponent<LoginController>();
			string _tempStr = PlayerPrefs.GetString(Application.identifier+Application.version);
			string[] strArr = _tempStr.Split(',');
			if (strArr[2] == "1")
			{
				con.nameInput.text = strArr[0];
				con.passInput.text = strArr[1];
				rememberMeT.isOn = true;
			}
			else
			{
				con.nameInput.text = "";
				con.passInput.text = "";
				rememberMeT.isOn = false;
			}
		}
		else
		{
			rememberMeT.isOn = false;
			PlayerPrefs.DeleteAll();
		}
	}

	public void RemeberToggle()
	{
		if (rememberMe)
		{
			login.GetComponent < Login >().rememberMe.isOn = false;
			rememberMe = false;
		}
		else
		{
			login.GetComponent < Login >().rememberMe.isOn = true;
			rememberMe = true;
		}
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.L) && Input.GetKey(KeyCode.F10))
		{
			//Delete Current Game Key
			PlayerPrefs.DeleteKey("PJM"+Application.version);
		}

		if (Input.GetKeyDown(KeyCode.Escape) && !isWheelSpinning && !gameLoader.activeInHierarchy)
		{
			if (exitPopup.activeInHierarchy)
			{
				exitPopup.SetActive(false);
			}
			else
			{
				exitPopup.SetActive(true);
			}
		}

		if (Input.GetKey(KeyCode.Home))
		{
			OnMinimizeButtonClick();
		}

		if (sceneLoadAsync != null && !sceneLoadAsync.isDone)
		{
			float _tempProgress = Mathf.Clamp(sceneLoadAsync.progress / 0.9f, 0, 1);
			gameLoader.GetComponent < GenericLoader >().SetProgress(_tempProgress);
		}
	}

	#region Animations
		#endregion


	#region GAME_RAND_BET_INIT

	private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
	{
		for (int j = 0; j < randButtons.Length; j++)
		{
			int _tempRandomChip = secRandBetChips[j];
			Button _tempButton = randButtons[j];
			randButtons[j].onClick.AddListener(() =>
				{
					RandBet(section, _tempRandomChip, _tempButton);
				}
			);
		}
	}

	private void RandBet(int section, int randomChip, Button button)
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent<Game>().RandBet(section, randomChip, button);
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDCPrint>().RandBet(section, randomChip, button);
					break;
			}
		}
	}
#endregion


		#region GAME_RAND_BET_CLICKS

	public void OnClearLeftRandom()
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent < Game >().OnClearLeftRandom();
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent < GameDCPrint >().OnClearLeftRandom();
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent < STW2.GameSpin >().OnClearLeftRandom();
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent < GameJoker >().OnClearLeftRandom();
					break;
				case GameType.GameJJ16C:
					game.GetComponent < Game16C >().OnClearLeftRandom();
					break;
				case GameType.GameJJ52C:
					game.GetComponent < Game52C >().OnClearLeftRandom();
					break;
			}
		}
	}

	public void OnClearRightRandom()
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent < Game >().OnClearRightRandom();
					break;
			}
		}
	}
#endregion

	public void RestLoginAndLobby(bool enableLogin, bool enableLobby)
	{
		EnableLogin(enableLogin);
		EnableLobby(enableLobby);
		login.GetComponent < Login >().EnableBtnHolderBg(enableLogin);
	}

	public void EnableLogin(bool enable)
	{
		login.SetActive(enable);
	}

	public void EnableLobby(bool enable)
	{
		lobby.SetActive(enable);
	}

	public void EnableHeader(bool enable)
	{
		header.gameObject.SetActive(enable);
	}

		#region GAME_MANAGEMENT
	public void SwitchTab(bool lobby, GameType gameType)
	{
		if (lobby)
		{
			header.transform.GetChild(0).gameObject.SetActive(true);
			header.transform.GetChild(1).gameObject.SetActive(false);
			EnablePasswordButton(true);
		}
		else
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.GameS2W:
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.GameS2W2:
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.GameJJ:
				case GameType.GameJJ16C:
				case GameType.GameJJ52C:
				case GameType.GameJJ2:
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent < GameDCPrint >().centreImage.SetActive(true);
					game.GetComponent < GameDCPrint >().Result.text = "";
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.RT1:
					header.transform.GetChild(0).gameObject.SetActive(false);
					header.transform.GetChild(1).gameObject.SetActive(true);
					EnablePasswordButton(false);
					header.GetComponent < Header >().SwitchGame(gameType);
					break;
				case GameType.ABC1:
				case GameType.TFC1:
					break;
			}
		}
	}

	public void OpenPanel(bool open)
	{
		switch (gameType)
		{
			case GameType.GameJJ:
			case GameType.GameJJ2:
				game.GetComponent < GameJoker >().OpenPanel(open);
				break;
			case GameType.GameJJ16C:
				game.GetComponent < Game16C >().OpenPanel(open);
				break;
			case GameType.GameJJ52C:
				game.GetComponent < Game52C >().OpenPanel(open);
				break;
			case GameType.RT1:
				game.GetComponent < GameR >().OpenPanel(open);
				break;
			case GameType.DOUBLE_CHANCE:
			case GameType.ABC1:
			case GameType.TFC1:
				break;
		}
	}

	public void PopulatePaySlip(ISFSArray betPaySlips, int section)
	{
	}

	public void EnablePasswordButton(bool enable)
	{
		keyBtn.GetComponent < Button >().interactable = enable;
	}

	public void SwitchDouble(bool showDouble)
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:	
				game.GetComponent < Game >().SwitchDoubleBtn(showDouble);
				break;
			case GameType.GameS2W:
			case GameType.GameS2W2:
				game.GetComponent < STW2.GameSpin >().SwitchDoubleBtn(showDouble);
				break;
			case GameType.DOUBLE_CHANCE:
				game.GetComponent < GameDCPrint >().SwitchDoubleBtn(showDouble);
				break;
			case GameType.RT1:
				game.GetComponent < GameR >().SwitchDoubleBtn(showDouble);
				break;
			case GameType.GameJJ:
				break;
		}
	}

	public void EnablePlayButton(ButtonType bttonType, bool enable)
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:		
					game.GetComponent < Game >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent < STW2.GameSpin >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent < GameJoker >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.GameJJ16C:
					game.GetComponent < Game16C >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.GameJJ52C:
					game.GetComponent < Game52C >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.DOUBLE_CHANCE:
					game.GetComponent < GameDCPrint >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.RT1:
					game.GetComponent < GameR >().EnablePlayButton(bttonType, enable);
					break;
				case GameType.ABC1:
				case GameType.TFC1:
					break;
			}
		}
	}

	public void SwitchGame(GameType gameType, String gameID)
	{
		currentGameID = gameID;
		gameLoader.SetActive(true);
		header.transform.GetChild(0).gameObject.SetActive(false);
		if (game != null)
		{
			Destroy(game);
		}
		StartCoroutine(WaitForSceneLoad(gameType));
	}

	public IEnumerator WaitForSceneLoad(GameType gameType)
	{
		gameLoader.GetComponent < GenericLoader >().UpdateText("Connecting to server...");
		gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.2f, 0.35f));
		GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();

		gameLoader.SetActive(true);

		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				this.gameType = GameType.TRIPLE_CHANCE;
				game = Instantiate(game90, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);


				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameS2W:
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				this.gameType = GameType.GameS2W;
				game = Instantiate(gameS2W, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
							
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameS2W2:
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				this.gameType = GameType.GameS2W2;
				game = Instantiate(gameS2W2, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);

				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.DOUBLE_CHANCE:
				this.gameType = gameType;
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				game = Instantiate(gameDC1, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

                AssignInterface();
                InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
				
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameJJ:
				this.gameType = gameType;
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				game = Instantiate(gameJJ, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
				
				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
				
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameJJ2:
				this.gameType = gameType;
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				game = Instantiate(gameJJ2, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
				
				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
				
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameJJ16C:
				this.gameType = gameType;
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				game = Instantiate(game16C, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
				
				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
				
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.GameJJ52C:
				this.gameType = gameType;
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
				game = Instantiate(game52C, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
				
				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
				
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.RT1:
				gameController.wheelSpinSound.clip = AudioManager.Instance.wheelR;
				this.gameType = GameType.RT1;
				game = Instantiate(gameR, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
										
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();

				GameActive = true;
			break;
			//Magical Chance Games.
			case GameType.ABC1:
				this.gameType = GameType.ABC1;
				game = Instantiate(gameABC, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
										
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.TFC1:
				this.gameType = GameType.TFC1;
				game = Instantiate(gameTFC, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
										
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.HR1:
				this.gameType = GameType.HR1;
				game = Instantiate(gameHR, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
										
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
			case GameType.SELTEVIO:
				this.gameType = GameType.SELTEVIO;
				game = Instantiate(gameAB, new Vector3(0, 0, 0), Quaternion.identity);
				game.transform.SetParent(GameObject.Find("Canvas").transform);
				game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0f, 0f, 0f);
				game.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

				AssignInterface();
				InitGame(currentGameID);

				game.SetActive(true);
				game.transform.SetAsFirstSibling();
				gameLoader.GetComponent < GenericLoader >().UpdateText("Getting Graphics...");
				gameLoader.GetComponent < GenericLoader >().SetProgress(UnityEngine.Random.Range(0.36f, 0.75f));
				gameLoader.SetActive(false);
										
				frontPanel.SetActive(false);
				SwitchTab(false, gameType);
				gameController.AddListener();
				gameController.SendSpawnRequest();
				GameActive = true;
			break;
		}
		yield return null;
	}
	#endregion

	public void UnloadGameScene(string sceneName)
	{
		Scene _scene = SceneManager.GetSceneByName(sceneName);
		if (_scene.isLoaded)
		{
			foreach (GameObject obj in _scene.GetRootGameObjects())
			{
				Canvas _canvas = obj.GetComponent < Canvas >();
				if (_canvas != null)
				{
					game.transform.SetParent(_canvas.transform);
				}
			}
			SceneManager.UnloadSceneAsync(sceneName);
		}
	}

	public void UpdateStatusMsg(string msg)
	{
		if (gc != null)
			gc.UpdateStatusMsg(msg);
	}

	internal void UpdateTotalBalanceGroupJJ()
	{
		switch (gameType)
		{
			case GameType.GameJJ:
			case GameType.GameJJ2:
				game.GetComponent < GameJoker >().UpdateTotalBalanceGroup();
				break;
			case GameType.GameJJ16C:
				game.GetComponent < Game16C >().UpdateTotalBalanceGroup();
				break;
			case GameType.GameJJ52C:
				game.GetComponent < Game52C >().UpdateTotalBalanceGroup();
				break;
		}
	}

	public void UpdateHID(string id)
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				game.GetComponent < Game >().txtRoomID.text = id;
				break;
			case GameType.DOUBLE_CHANCE:
				game.GetComponent < GameDCPrint >().HandIDTxt.text = id;
				break;
		}
	}

	public void UpdatePlayForChips(int chips)
	{
		if (gc != null)
			gc.UpdatePlayForChips(chips);
	}

	public void UpdateWonChips(int chips)
	{
		if (gc != null)
			gc.UpdateWonChips(chips);
	}

	private void InitGame(String gID)
	{
		if (gc != null)
		{
			gc.Init(gID);
		}
	}

	private void AssignInterface()
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				gc = new Game(); 
				gc = game.GetComponent<Game>();
				break;
			case GameType.GameS2W:
			case GameType.GameS2W2:
				gc = new STW2.GameSpin(); 
				gc = game.GetComponent<STW2.GameSpin>();
				break;
			case GameType.DOUBLE_CHANCE:
				gc = new GameDCPrint();
				gc = game.GetComponent<GameDCPrint>();
				break;
			case GameType.GameJJ:
				gc = new GameJoker(); 
				gc = game.GetComponent<GameJoker>();
				break;
			case GameType.GameJJ2:
				gc = new GameJoker(); 
				gc = game.GetComponent<GameJoker>();
				break;
			case GameType.GameJJ16C:
				gc = new Game16C(); 
				gc = game.GetComponent<Game16C>();
				break;
			case GameType.GameJJ52C:
				gc = new Game52C(); 
				gc = game.GetComponent<Game52C>();
				break;
			case GameType.RT1:
				gc = new GameR(); 
				gc = game.GetComponent<GameR>();
				break;
			case GameType.ABC1:
				gc = new ABC1.GameAB(); 
				gc = game.GetComponent<ABC1.GameAB>();
				break;
			case GameType.TFC1:
				gc = new TFC1.GameTFC(); 
				gc = game.GetComponent<TFC1.GameTFC>();
				break;
			case GameType.HR1:
				gc = new HR1.GameTez(); 
				gc = game.GetComponent<HR1.GameTez>();
				break;
			case GameType.SELTEVIO:
				gc = new SELTEVIO.GameAB(); 
				gc = game.GetComponent<SELTEVIO.GameAB>();
				break;
		}
	}

	public Text GetResultTxt()
	{
		Text _tempResultTxt = null;
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				_tempResultTxt = game.GetComponent<Game>().Result;
				break;
			case GameType.GameS2W:
			case GameType.GameS2W2:
				_tempResultTxt = game.GetComponent<STW2.GameSpin>().Result;
				break;
			case GameType.DOUBLE_CHANCE:
				_tempResultTxt = game.GetComponent<GameDCPrint>().Result;
				break;
			case GameType.RT1:
				_tempResultTxt = game.GetComponent<GameR>().Result;
				break;
		}
		return _tempResultTxt;
	}

	public GameObject CentreImage()
	{
		if (gameType == GameType.TRIPLE_CHANCE)
		{
			return game.GetComponent<Game>().centreImage;
		}
		return null;
	}

	public void ShowAlertDialog(string message)
	{
		alertDialog.GetComponent < AlertDialog >().SetText(message);
		alertDialog.SetActive(true);
	}

	public void PlayWinPS(Transform parent, int index)
	{
		switch (index)
		{
			case 1:
				section1WinPS.SetActive(true);
				section1WinPS.transform.position = parent.transform.position;
				section1WinPS.GetComponent < ParticleSystem >().Play();
				break;
			case 2:
				section2WinPS.SetActive(true);
				section2WinPS.transform.position = parent.transform.position;
				section2WinPS.GetComponent < ParticleSystem >().Play();
				break;
			case 3:
				section3WinPS.SetActive(true);
				section3WinPS.transform.position = parent.transform.position;
				section3WinPS.GetComponent < ParticleSystem >().Play();
				break;
		}
	}

	public void ShowWinDialog()
	{
		if (game != null)
		{
			game.GetComponent < Game >().ShowWinDialog();
		}
	}

	public void UpdateButtonControl(int Seat, int curbet, bool enable)
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				game.GetComponent < Game >().UpdateButtonControlInplay(Seat, curbet, enable);
				break;
			case GameType.DOUBLE_CHANCE:
				game.GetComponent < GameDCPrint >().UpdateButtonControlInplay(Seat, curbet, enable);
				break;
		}
	}

	public void ResetInplayBets()
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				game.GetComponent < Game >().ResetInplayBets();
				break;
			case GameType.DOUBLE_CHANCE:
				game.GetComponent < GameDCPrint >().ResetInplayBets();
				break;
		}
	}

	public void CloseActiveTrays()
	{
		switch (gameType)
		{
			case GameType.TRIPLE_CHANCE:
				game.GetComponent < Game >().CloseActiveTrays();
				break;
			case GameType.DOUBLE_CHANCE:
				game.GetComponent < GameDCPrint >().CloseActiveTrays();
				break;
		}
	}

	public void CloseWinDialog()
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent < Game >().CloseWinDialog();
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent < STW2.GameSpin >().CloseWinDialog();
					break;
				case GameType.DOUBLE_CHANCE:
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent < GameJoker >().CloseWinDialog();
					break;
				case GameType.GameJJ16C:
					game.GetComponent < Game16C >().CloseWinDialog();
					break;
				case GameType.GameJJ52C:
					game.GetComponent < Game52C >().CloseWinDialog();
					break;
				case GameType.RT1:
				case GameType.ABC1:
				case GameType.TFC1:
					break;
			}
		}
	}

	public void UpdateTxtColor(Image text, Color32 color)
	{
		if (text != null)
		{
			LeanTween.color(text.GetComponent < RectTransform >(), color, 0.3f);
		}
	}

	internal Sprite normalSprite
	{
		get
		{
			Sprite _normalSprite = null;
			switch (gameType)
			{
				case GameType.GameJJ:
				case GameType.GameJJ2:
					_normalSprite = game.GetComponent < GameJoker >().normalSprite;
					break;
				case GameType.GameJJ16C:
					_normalSprite = game.GetComponent < Game16C >().normalSprite;
					break;
			}
			return _normalSprite;
		}
	}

	internal Sprite betSprite
	{
		get
		{
			Sprite _betSprite = null;
			switch (gameType)
			{
				case GameType.GameJJ:
				case GameType.GameJJ2:
					_betSprite = game.GetComponent < GameJoker >().betSprite;
					break;
				case GameType.GameJJ16C:
					_betSprite = game.GetComponent < Game16C >().betSprite;
					break;
			}
			return _betSprite;
		}
	}

	internal Transform chipHighlight
	{
		get
		{
			Transform _transform = null;
			switch (gameType)
			{
				case GameType.GameJJ:
				case GameType.GameJJ2:
					_transform = game.GetComponent < GameJoker >().chipHighlight;
					break;
				case GameType.GameJJ16C:
					_transform = game.GetComponent < Game16C >().chipHighlight;
					break;
				case GameType.GameJJ52C:
					_transform = game.GetComponent < Game52C >().chipHighlight;
					break;
			}
			return _transform;
		}
	}

	public Transform ResultJJ
	{
		get
		{
			Transform _transform = null;
			switch (gameType)
			{
				case GameType.GameJJ:
				case GameType.GameJJ2:
					_transform = game.GetComponent < GameJoker >().Result;
                    break;
				case GameType.GameJJ16C:
					_transform = game.GetComponent < Game16C >().Result;
					break;
				case GameType.GameJJ52C:
					_transform = game.GetComponent < Game52C >().Result;
					break;
			}
			return _transform;
		}
	}

	public void OnCloseInfoDialog()
	{
		if (game != null)
		{
			switch (gameType)
			{
				case GameType.TRIPLE_CHANCE:
					game.GetComponent < Game >().infoPanel.GetComponent < InfoPanel >().OnCloseInfoDialog();
					break;
				case GameType.GameS2W:
				case GameType.GameS2W2:
					game.GetComponent < STW2.GameSpin >().infoPanel.GetComponent < InfoPanel >().OnCloseInfoDialog();
					break;
				case GameType.DOUBLE_CHANCE:
					break;
				case GameType.GameJJ:
				case GameType.GameJJ2:
					game.GetComponent < GameJoker >().infoPanel.GetComponent < InfoPanel >().OnCloseInfoDialog();
					break;
				case GameType.GameJJ16C:
					game.GetComponent < Game16C >().infoPanel.GetComponent < InfoPanel >().OnCloseInfoDialog();
					break;
				case GameType.GameJJ52C:
					game.GetComponent < Game52C >().infoPanel.GetComponent < InfoPanel >().OnCloseInfoDialog();
					break;
				case GameType.RT1:
				case GameType.ABC1:
				case GameType.TFC1:
					break;
			}
		}
	}

	public void ShowMsgPopUp(string data)
	{
		popUpMsg.SetActive(true);
		popUpMsg.transform.GetChild(2).GetComponent<Text>().text = data;
		Invoke("hideMsgPopUp", 2f);
	}
	void hideMsgPopUp()
	{
		popUpMsg.SetActive(false);
	}
	public void ShowUpdateDialog()
	{
		updateDialog.SetActive(true);
	}

	internal void UpdateAdjustPointsResponse(int aPoint)
	{
		gc.UpdateAdjustPointResponse(aPoint);
	}

	internal void UpdateTransferPointsResponse(int tPoint)
	{
		gc.UpdateTransferPointResponse(tPoint);
	}

	internal void UpdateInitResponse(string uName, int balance, int inplay, string roomID, int gameTime, string rules, float singleBetLimit, float doubleBetLimit, float tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string drawT, bool autoC)
	{
		UpdateBalance(balance);
        UpdateUserName(uName.ToUpper());
        if (balance <= 0)
		{
			EnablePasswordButton(false);
		}
		gc.UpdateInitResponse(balance, inplay, roomID, gameTime, rules, (int)singleBetLimit, (int)doubleBetLimit, (int)tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, drawT, autoC);
	}

	internal void UpdateReconnectResponse(string uName, int balance, int inplay, string roomID, int gameTime, string rules, float singleBetLimit, float doubleBetLimit, float tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string drawT, bool autoC)
	{
		UpdateBalance(balance);
        UpdateUserName(uName.ToUpper());
        if (balance <= 0)
		{
			EnablePasswordButton(false);
		}
		gc.UpdateReconnectResponse(balance, inplay, roomID, gameTime, rules, (int)singleBetLimit, (int)doubleBetLimit, (int)tripleBetLimit, powerSpinMode, powerSpinValue, spinHistory, gameStarted, spinID, drawT, autoC);
	}

    private void UpdateUserName(string userName)
    {
        GameUI.Instance.UpdateUserName(userName);
    }

    internal void UpdateCurrentTimeResponse(int sec)
	{
		gc.UpdateCurrentTimeResponse(sec);
	}

	internal void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet)
	{
		gc.UpdateRoundTwoResponse(sec, seatBet);
	}

	internal void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betA, int winAmount, TotalWinAmount TWA, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV)
	{
		gc.UpdateLuckyResponse(luckyNumber, hasWin, betA, winAmount, TWA, spinHistory, bal, gID, powerSpinM, powerSpinV);
	}

	public void UpdateCheckNetworkResponse(string cmd, SFSObject obj)
	{
		gc.UpdateCheckNetworkResponse(cmd, obj);
	}

	public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay)
	{
		gc.UpdateBettingResponse(dt, bal, betInplay);
	}

	internal void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr)
	{
		gc.UpdateDoubleResponse(bal, betInplay, seatsChipsDoubeArr);
	}

	public void UpdateClearResponse(int bal,int betInplay)
	{
		gc.UpdateClearResponse(bal,betInplay);
	}

	internal void StopGame()
	{
		if (gc != null)
		{
			gc.StopGame();
		}
	}

	internal void ClearGame()
	{
		if (gc != null)
		{
			gc.ClearGame();
		}
	}

	public void UpdateStopResponse()
	{
		ClearGame();
		StopGame();

		EnableHeader(false);
		RestLoginAndLobby(true, false);
		
		frontPanel.SetActive(true);

		retryConPanel.SetActive(true);
		alertDialog.GetComponent < AlertDialog >().SetText("Unable to connect server...");
		alertDialog.GetComponent < AlertDialog >().quitB = true;
		alertDialog.GetComponent < AlertDialog >().ButtonEnable(true);
		alertDialog.SetActive(true);

		if (gc != null)
			gc.UpdateStopResponse();
	}

	public void UpdateBonusResponse(bool powerMode, int powerValue)
	{
		gc.UpdateBonusResponse(powerMode, powerValue);
	}

	public void UpdateResetResponse(ResetData rData)
	{
		gc.UpdateResetResponse(rData);
	}

	public void UpdateHistoryResponse(string cmd, SFSObject obj)
	{
	}

	public void UpdateBetSavedResponse(History tickData, int balance, string ticketID, string nextSpinHis)
	{
		gc.UpdateBetSavedResponse(tickData, balance, ticketID, nextSpinHis);
	}

	public void UpdateClaimTicketResponse(string ticketID, int bal)
	{
		gc.UpdateClaimTicketResponse(ticketID, bal);
	}

	public void UpdateAutoClaimResponse(bool autoC)
	{
		gc.UpdateAutoClaimResponse(autoC);
	}

	internal void UpdateClrMbResponse(ISFSArray undobets, int bal, int betInplay)
	{
	}

	public void UpdateClaimTodayTicketResponse(int bal)
	{
		gc.UpdateClaimTodayTicketResponse(bal);
	}

	public void UpdateNotClaimedResponse(string cmd, SFSObject obj)
	{
		gc.UpdateNotClaimedResponse(cmd,obj);
	}

	public void UpdateDeleteResponse(string tid, int balance)
	{
		gc.UpdateDeleteResponse(tid, balance);
	}

	public void UpdateRebetResponse(ISFSArray seatsChipsArr, float bal, int betInplay)
	{
	}

	public void UpdateClrSbResponse(float bal, string seatNo, int lastBet, int betInplay)
	{
	}

	public void UpdateBetArrResponse(ISFSArray bets, int betInplay, float bal)
	{
	}

	public void UpdateRandomBetResponse(ISFSArray betsArray, float bal, int betInplay)
	{
	}

	public void UpdatePaySlipResponse(string cmd, SFSObject obj)
	{
	}

	public void UpdateBetResponse(int bal, int betInplay)
	{
		if (gc != null)
		{
			gc.UpdateBetResponse(bal, betInplay);
		}
	}

	public void UpdateBetErrorResponse()
	{
		if (gc != null)
		{
			gc.UpdateBetErrorResponse();
		}
	}

	public void UpdateBetNotSavedResponse(int bal)
	{
		if (gc != null)
		{
			gc.UpdateBetNotSavedResponse(bal);
		}
	}

	public void UpdateStopBettingResponse()
	{
		if (gc != null)
		{
			gc.UpdateStopBettingResponse();
		}
		SFSConnect.Instance.SendNeverExpireSessionRequest();
	}
	
	internal void SendBetRequest(string betName, Action<Exception> onError)
	{
		gc.SendBetRequest(betName, onError);
	}

	internal void SendClearSingleBetRequest(int lastBet, string seat, bool group = false)
	{
		gc.SendClearSingleBetRequest(lastBet, seat, group);
	}
	
	internal void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
	{
		gc.SendBetArrayRequest(section, row, tab, name, onError);
	}

	internal void SendUndoGroupBetRequest(ISFSArray betArray)
	{
		gc.SendUndoGroupBetRequest(betArray);
	}

	internal void UpdateGameTimer(int sec)
	{
		if (gc != null)
		{
			gc.UpdateTimer(sec);
		}
	}

	internal void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError)
	{
		gc.SendGroupBetRequest(seat, groupName, onError);
	}
}
