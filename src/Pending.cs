// Temporary scaffold (see DESIGN.md): the classes whose own issues write them, declared with the
// members the other files use. Each issue that writes a class deletes its part here.
using System;
using System.Collections.Generic;
using GameUtils;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Every member of GameCentre, throwing until the game's own controller is written.</summary>
public abstract class PendingGame : MonoBehaviour, GameCentre
{
    public GameObject infoPanelR { get; }
    public int gameTime { get; set; }
    public bool powerSpinMode { get; set; }
    public int powerSpinValue { get; set; }
    public int curChip { get; set; }
    public Dictionary<string, int> seatBetDict { get; set; }
    public Dictionary<string, int> groupBetDict { get; set; }
    public Dictionary<string, int> previousBet { get; set; }
    public Dictionary<string, int> previousGroupBet { get; set; }
    public int tripleBetTabIndex { get; set; }
    public int inPlay { get; set; }
    public void Init(string gID) { throw new NotImplementedException(); }
    public void UpdateBalance(int bal) { throw new NotImplementedException(); }
    public void UpdateStatusMsg(string msg) { throw new NotImplementedException(); }
    public void UpdatePlayForChips(int chips) { throw new NotImplementedException(); }
    public void UpdateWonChips(int chips) { throw new NotImplementedException(); }
    public void UpdateTimer(int sec) { throw new NotImplementedException(); }
    public void UpdateAdjustPointResponse(int points) { throw new NotImplementedException(); }
    public void UpdateTransferPointResponse(int points) { throw new NotImplementedException(); }
    public void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim) { throw new NotImplementedException(); }
    public void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules, int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue, List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim) { throw new NotImplementedException(); }
    public void UpdateCurrentTimeResponse(int sec) { throw new NotImplementedException(); }
    public void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet) { throw new NotImplementedException(); }
    public void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount, TotalWinAmount totalWin, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV) { throw new NotImplementedException(); }
    public void UpdateCheckNetworkResponse(string cmd, SFSObject obj) { throw new NotImplementedException(); }
    public void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay) { throw new NotImplementedException(); }
    public void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr) { throw new NotImplementedException(); }
    public void UpdateClearResponse(int bal, int betInplay) { throw new NotImplementedException(); }
    public void StopGame() { throw new NotImplementedException(); }
    public void ClearGame() { throw new NotImplementedException(); }
    public void UpdateStopResponse() { throw new NotImplementedException(); }
    public void UpdateBonusResponse(bool powerMode, int powerValue) { throw new NotImplementedException(); }
    public void UpdateResetResponse(ResetData rData) { throw new NotImplementedException(); }
    public void UpdateBetSavedResponse(History ticketData, int bal, string ticketID, string nextSpinHis) { throw new NotImplementedException(); }
    public void UpdateClaimTicketResponse(string ticketID, int bal) { throw new NotImplementedException(); }
    public void UpdateAutoClaimResponse(bool autoC) { throw new NotImplementedException(); }
    public void UpdateClaimTodayTicketResponse(int bal) { throw new NotImplementedException(); }
    public void UpdateNotClaimedResponse(string cmd, SFSObject obj) { throw new NotImplementedException(); }
    public void UpdateDeleteResponse(string tid, int bal) { throw new NotImplementedException(); }
    public void UpdateBetResponse(int bal, int betInplay) { throw new NotImplementedException(); }
    public void UpdateBetErrorResponse() { throw new NotImplementedException(); }
    public void UpdateBetNotSavedResponse(int bal) { throw new NotImplementedException(); }
    public void UpdateStopBettingResponse() { throw new NotImplementedException(); }
    public void SendBetRequest(string seat, Action<Exception> onError) { throw new NotImplementedException(); }
    public void SendClearSingleBetRequest(int lastBet, string seat, bool group = false) { throw new NotImplementedException(); }
    public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError) { throw new NotImplementedException(); }
    public void SendUndoGroupBetRequest(ISFSArray betArray) { throw new NotImplementedException(); }
    public void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError) { throw new NotImplementedException(); }
}

public class Game : PendingGame
{
    public Sprite redImg;
    public Sprite greenImg;
    public Sprite redSelectedImg;
    public Sprite greenSelectedImg;
    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    public GameObject rightPanel;
    public GameObject centreImage;
    public GameObject infoPanel;
    public Text txtRoomID;
    public Text Result;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteButtonPressed(bool mute) { throw new NotImplementedException(); }
    public void RandBet(int section, int randomChip, Button button) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void OnClearRightRandom() { throw new NotImplementedException(); }
    public void SwitchDoubleBtn(bool switchs) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void ShowWinDialog() { throw new NotImplementedException(); }
    public void CloseWinDialog() { throw new NotImplementedException(); }
    public void UpdateButtonControlInplay(int seat, int curbet, bool enable) { throw new NotImplementedException(); }
    public void ResetInplayBets() { throw new NotImplementedException(); }
    public void CloseActiveTrays() { throw new NotImplementedException(); }
}

public class GameDCPrint : PendingGame
{
    public Sprite redImg;
    public Sprite greenImg;
    public Sprite redSelectedImg;
    public Sprite greenSelectedImg;
    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    public GameObject centreImage;
    public Text HandIDTxt;
    public Text Result;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteButtonPressed(bool mute) { throw new NotImplementedException(); }
    public void RandBet(int section, int randomChip, Button button) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void SwitchDoubleBtn(bool switchs) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void UpdateButtonControlInplay(int seat, int curbet, bool enable) { throw new NotImplementedException(); }
    public void ResetInplayBets() { throw new NotImplementedException(); }
    public void CloseActiveTrays() { throw new NotImplementedException(); }
}

public class GameSpin : PendingGame
{
    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    public GameObject infoPanel;
    public Text Result;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteButtonPressed(bool mute) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void SwitchDoubleBtn(bool switchs) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void CloseWinDialog() { throw new NotImplementedException(); }
}

public class GameJoker : PendingGame
{
    public GameObject[] selectedChip;
    public GameObject infoPanel;
    public Transform chipHighlight;
    public Transform Result;
    public Sprite normalSprite;
    public Sprite betSprite;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteBtnPressed(bool mute) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void OpenPanel(bool open) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void UpdateTotalBalanceGroup() { throw new NotImplementedException(); }
    public void CloseWinDialog() { throw new NotImplementedException(); }
}

public class Game16C : PendingGame
{
    public GameObject[] selectedChip;
    public GameObject infoPanel;
    public Transform chipHighlight;
    public Transform Result;
    public Sprite normalSprite;
    public Sprite betSprite;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteBtnPressed(bool mute) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void OpenPanel(bool open) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void UpdateTotalBalanceGroup() { throw new NotImplementedException(); }
    public void CloseWinDialog() { throw new NotImplementedException(); }
}

public class Game52C : PendingGame
{
    public GameObject[] selectedChip;
    public GameObject infoPanel;
    public Transform chipHighlight;
    public Transform Result;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteBtnPressed(bool mute) { throw new NotImplementedException(); }
    public void OnClearLeftRandom() { throw new NotImplementedException(); }
    public void OpenPanel(bool open) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void UpdateTotalBalanceGroup() { throw new NotImplementedException(); }
    public void CloseWinDialog() { throw new NotImplementedException(); }
}

public class GameR : PendingGame
{
    public GameObject[] selectedChip;
    public GameObject betChipPrefab;
    public GameObject wheelBetChipPrefab;
    public Transform chipHightLight;
    public Image winNumberI;
    public Text Result;
    public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void MuteButtonPressed(bool mute) { throw new NotImplementedException(); }
    public void SplitIndicatorTxtUpdate(string split2) { throw new NotImplementedException(); }
    public void OpenPanel(bool open) { throw new NotImplementedException(); }
    public void SwitchDoubleBtn(bool switchs) { throw new NotImplementedException(); }
    public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
    public void SetChipHighLightPos(Transform chip) { throw new NotImplementedException(); }
    public void ShowWindialog(string winChips) { throw new NotImplementedException(); }
}


public class Report : MonoBehaviour { public void OnReportPressed(bool history) { throw new NotImplementedException(); } }
public class Ball : MonoBehaviour { public Transform target; }
public class WheelSTW : MonoBehaviour { public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode) { throw new NotImplementedException(); } }
public class Wheel52C : MonoBehaviour { public void ShowPowerModeOnSpin(bool powerSpinMode, int powerSpinValue) { throw new NotImplementedException(); } }

public class ButtonDC : MonoBehaviour
{
    public LinkedList<int> betHistory;
    public void clear() { throw new NotImplementedException(); }
}

public class CalendarController : MonoBehaviour { public string date; }
public class BallR : MonoBehaviour { public void SetballParameters(float speed1, float speed2, float duration) { throw new NotImplementedException(); } }

namespace ABC1
{
    public class CardDealer : MonoBehaviour
    {
        public void StartDealing(int group, int suitIndex, int cardIndex, bool win) { throw new NotImplementedException(); }
        public void ResetCards() { throw new NotImplementedException(); }
    }
}

namespace HR1
{
    public class AudioManager_TZ : MonoBehaviour
    {
        public void PlayMusic(Music music) { throw new NotImplementedException(); }
        public void Mute(bool mute) { throw new NotImplementedException(); }
        public void StartWheelSpin() { throw new NotImplementedException(); }
        public void StopWheelSpin() { throw new NotImplementedException(); }
    }
}

namespace STW2
{
    public class GameSpin : PendingGame
    {
        public GameObject[] selectedChip;
        public GameObject chipHighLight;
        public GameObject infoPanel;
        public Text Result;
        public bool RemoveMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public void MuteButtonPressed(bool mute) { throw new NotImplementedException(); }
        public void OnClearLeftRandom() { throw new NotImplementedException(); }
        public void SwitchDoubleBtn(bool switchs) { throw new NotImplementedException(); }
        public void EnablePlayButton(ButtonType bttonType, bool enable) { throw new NotImplementedException(); }
        public void CloseWinDialog() { throw new NotImplementedException(); }
    }
}

namespace SELTEVIO
{
    public class WheelAB : MonoBehaviour
    {
        public Image powerSpinImg;
        public void StartCenterWheelRotation(string clip) { throw new NotImplementedException(); }
        public void StopCenterWheelRotation(string clip) { throw new NotImplementedException(); }
        public void CancelTweens() { throw new NotImplementedException(); }
        public void ThrowCoins() { throw new NotImplementedException(); }
        public void ShowWinAnim(bool show) { throw new NotImplementedException(); }
        public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue) { throw new NotImplementedException(); }
        public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue) { throw new NotImplementedException(); }
        public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue) { throw new NotImplementedException(); }
        public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue) { throw new NotImplementedException(); }
    }

    public class WinDialogAB : MonoBehaviour
    {
        public void SetWinData(string winChips, string andarWinChips, string baharWinChips, string doubleWinChips) { throw new NotImplementedException(); }
        public void EnableDialog(bool enable) { throw new NotImplementedException(); }
    }

    public class GroupBtnAB : MonoBehaviour { public static void RefreshInfoUI() { throw new NotImplementedException(); } }

    public class HighLightAB : MonoBehaviour
    {
        public GameObject frame;
        public GameObject HighlightG;
        public GameObject midHighlight;
        public GameObject innerHighlight;
        public void Reset() { throw new NotImplementedException(); }
        public void PlayHighlightAnim() { throw new NotImplementedException(); }
        public void StopHighlightAnim() { throw new NotImplementedException(); }
    }

    public class SpinWheelnew : MonoBehaviour
    {
        public int temp;
        public void startRotation(string number, int wheelIndex) { throw new NotImplementedException(); }
        public void startRotationImmediate(string number, int wheelIndex) { throw new NotImplementedException(); }
    }
}

namespace TFC1
{
    public class GameTFC : PendingGame
    {
        public static List<Button_TFC> betButtons;
        public static List<GroupBtn_TFC> grpBetButtons;
        public BetChipController_TFC betChipsController;
        public AudioManager_TFC audioManager;
        public bool removeMode;
        public void PlayMusic(Music music) { throw new NotImplementedException(); }
        public void EnableGameButtons(ButtonType buttonType, bool enable) { throw new NotImplementedException(); }
        public void UpdateTotalBalanceGroup() { throw new NotImplementedException(); }
        public void SpinComplete() { throw new NotImplementedException(); }
        public void SendBetRequest(string seat, int currentBet, Action<Exception> onError) { throw new NotImplementedException(); }
        public void SendUndoGroupBetRequest(Dictionary<string, int> betArray) { throw new NotImplementedException(); }
    }

    public class Wheel_TFC : MonoBehaviour
    {
        public System.Action<string> OnSpinComplete;
        public void StartRotation(string number) { throw new NotImplementedException(); }
        public void StartRotationImmediate(string number) { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
    }

    public class Highlight_TFC : MonoBehaviour
    {
        public void ShowResult(int index, string winNumber) { throw new NotImplementedException(); }
        public void ResetResult() { throw new NotImplementedException(); }
    }
}
