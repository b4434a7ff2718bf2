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

public class Report : MonoBehaviour { public void OnReportPressed(bool history) { throw new NotImplementedException(); } }

public class CalendarController : MonoBehaviour { public string date; }
