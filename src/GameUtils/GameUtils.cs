/*
 * Declares serializable data holders, enums and the GameCentre interface used across the games.
 * The classes only store what their constructors receive: bets, previous-spin state, reset data,
 * multi-bet tickets, spin history and win totals. The enums name game types, round states, device
 * types, buttons, sounds and display options. GameCentre is the contract a game screen implements,
 * so UIManager can drive any game through the same members.
 */
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameUtils
{

    /// <summary>
    /// The two-argument constructor leaves groupID null; only the three-argument one sets a group.
    /// </summary>
    [Serializable]
    public class BetDetails
    {
        public string groupID;
        public string seatName;
        public int betAmount;

        public BetDetails(string sName, int bet)
        {
            this.seatName = sName;
            this.betAmount = bet;
        }

        public BetDetails(string gID, string sName, int bet)
        {
            this.groupID = gID;
            this.seatName = sName;
            this.betAmount = bet;
        }
    }

    /// <summary>
    /// The constructor replaces the initial empty list with the caller's list reference. A null
    /// argument therefore leaves lastbetArray null, and later changes to the caller's list show up
    /// here.
    /// </summary>
    [Serializable]
    public class PreviousSpinDetails
    {
        public bool betClaimed;
        public int unClaimedAmount;
        public List<BetDetails> lastbetArray = new List<BetDetails>();
        public long currentGameID;
        public long lastGameID;

        public PreviousSpinDetails(bool isClaimed, int unclaimedA, List<BetDetails> betDetails, long cGID, long lGID)
        {
            this.betClaimed = isClaimed;
            this.unClaimedAmount = unclaimedA;
            this.lastbetArray = betDetails;
            this.currentGameID = cGID;
            this.lastGameID = lGID;
        }
    }

    /// <summary>
    /// The constructor never sets hasData, so it stays false until assigned afterwards.
    /// </summary>
    [Serializable]
    public class ResetData
    {
        public string spinNo;
        public int gameTime;
        public string gameID;
        public bool hasData;
        public string nextSpin;
        public string cardData;

        public ResetData(string sN, int gTime, string gID, string nS, string cardData)
        {
            spinNo = sN;
            gameTime = gTime;
            gameID = gID;
            nextSpin = nS;
            this.cardData = cardData;
        }

    }

    /// <summary>
    /// The caller's dictionary replaces the initial one by reference rather than being copied, and
    /// a null argument leaves multibetDict null.
    /// </summary>
    [Serializable]
    public class MultiBet
    {
        public string ticketID;
        public string gameID;
        public string ticketTime;
        public Dictionary<string, int> multibetDict = new Dictionary<string, int>();

        public MultiBet(string gId, string tickID, Dictionary<string, int> dict, string tickTime)
        {
            this.gameID = gId;
            this.ticketID = tickID;
            this.multibetDict = dict;
            this.ticketTime = tickTime;
        }
    }

    /// <summary>
    /// The three-argument constructor leaves isBahar false; only the four-argument one sets it.
    /// </summary>
    [Serializable]
    public class SpinHistory
    {
        public string luckyNo;
        public int bonusSpin;
        public string drawTime;
        public bool isBahar;

        public SpinHistory(string lNo, int bonus, string drawT)
        {
            this.drawTime = drawT;
            this.luckyNo = lNo;
            this.bonusSpin = bonus;
        }  

        public SpinHistory(string lNo, int bonus, string dTime, bool bahar) 
        {
            this.drawTime = dTime;
            this.luckyNo = lNo;
            this.bonusSpin = bonus;
            this.isBahar = bahar;
        }
    }

    [Serializable]
    public class TotalWinAmount
    {
        /// <summary>
        /// All five totals start at 0 and are filled in field by field after construction.
        /// </summary>
        public int singleWin = 0;
        public int doubleWin = 0;
        public int tripleWin = 0;
        public int andarWin = 0;
        public int baharWin = 0;
    }

    /// <summary>
    /// LoginController.OnRoomJoined picks one of these from the joined room's name; GameS2W is not
    /// reached from there.
    /// </summary>
    public enum GameType
    {
        TRIPLE_CHANCE, DOUBLE_CHANCE, GameS2W, GameS2W2, GameJJ, GameJJ2, GameJJ16C, GameJJ52C, RT1, ABC1, TFC1, HR1, SELTEVIO
    }

    /// <summary>
    /// INITIATED comes first: a new game's state is INITIATED until its first round starts.
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// Underlying values follow the declared order, from INITIATED = 0 to SHOWING_RESULT = 6,
        /// so any numeric comparison follows this sequence.
        /// </summary>
        INITIATED, COUNTDOWN, LAST_WARNING, STOP_BETTING, STOP_COUNTDOWN, SPINNING, SHOWING_RESULT
    }

    public enum GameDeviceType
    {
        NORMAL, PRINTER, PRINT, MULTI
    }

    public enum GameSpinState
    {
        SESSION, SPINNING
    }

    public enum ButtonType
    {
        BET, CLEAR, REPEAT, DOUBLE, TRIPLE, REMOVE, INFO, ODDS, EVENS
    }

    public enum Music
    {
        BUTTON, BUTTON_R, CHIPS, UNDO, TAB, INFO, PLACE_BETS, FINAL_CHANCE, NO_MORE_BET, COUNTDOWN,
        WHEEL_SPIN, WHEEL_STOP, WIN, COIN_ANIMATION, HOUSE_CARD, ANDAR, BAHAR
    }

    public enum Effects
    {
        COIN_ANIMATION, WIN_R, NO_WIN_R
    }

    public enum RandomBet
    {
        NONE, PARTIAL, FULL
    }

    public enum PrintType
    {
        NONE, LAST, ALL
    }

    public enum InfoPanelType
    {
        NORMAL, PRINTER
    }

    public enum TimeFormat
    {
        SEC, MIN_SEC
    }

    /// <summary>
    /// What UIManager drives every game through: the server's responses come in through the
    /// Update* members, and the seat buttons' bets go out through the Send* members.
    /// </summary>
    public interface GameCentre
    {
        /// <summary>
        /// Read-only here, unlike the other properties, which callers can also assign.
        /// </summary>
        UnityEngine.GameObject infoPanelR { get; }
        int gameTime { get; set; }
        bool powerSpinMode { get; set; }
        int powerSpinValue { get; set; }
        int curChip { get; set; }
        /// <summary>
        /// The dictionaries are keyed by string with int values. previousBet and previousGroupBet
        /// mirror seatBetDict and groupBetDict for the previous round.
        /// </summary>
        Dictionary<string, int> seatBetDict { get; set; }
        Dictionary<string, int> groupBetDict { get; set; }
        Dictionary<string, int> previousBet { get; set; }
        Dictionary<string, int> previousGroupBet { get; set; }
        int tripleBetTabIndex { get; set; }
        int inPlay { get; set; }

        void Init(string gID);
        void UpdateBalance(int bal);
        void UpdateStatusMsg(string msg);
        void UpdatePlayForChips(int chips);
        void UpdateWonChips(int chips);
        void UpdateTimer(int sec);
        void UpdateAdjustPointResponse(int points);
        void UpdateTransferPointResponse(int points);
        /// <summary>
        /// Has exactly the same parameter list as UpdateReconnectResponse, so one decoding of the
        /// server data can feed either call.
        /// </summary>
        void UpdateInitResponse(int balance, int inplay, string roomID, int gameTime, string rules,
            int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim);
        void UpdateReconnectResponse(int balance, int inplay, string roomID, int gameTime, string rules,
            int singleBetLimit, int doubleBetLimit, int tripleBetLimit, bool powerSpinMode, int powerSpinValue,
            List<SpinHistory> spinHistory, bool gameStarted, string spinID, string nextSpin, bool autoClaim);
        void UpdateCurrentTimeResponse(int sec);
        void UpdateRoundTwoResponse(int sec, Dictionary<string, int> seatBet);
        void UpdateLuckyResponse(string luckyNumber, bool hasWin, int betAmount, int winAmount,
            TotalWinAmount totalWin, List<SpinHistory> spinHistory, int bal, string gID, bool powerSpinM, int powerSpinV);
        void UpdateCheckNetworkResponse(string cmd, SFSObject obj);
        void UpdateBettingResponse(ISFSObject dt, int bal, int betInplay);
        void UpdateDoubleResponse(int bal, int betInplay, ISFSArray seatsChipsDoubeArr);
        void UpdateClearResponse(int bal, int betInplay);
        void StopGame();
        void ClearGame();
        void UpdateStopResponse();
        void UpdateBonusResponse(bool powerMode, int powerValue);
        void UpdateResetResponse(ResetData rData);
        /// <summary>
        /// global:: resolves History from the global namespace rather than from GameUtils.
        /// </summary>
        void UpdateBetSavedResponse(global::History ticketData, int bal, string ticketID, string nextSpinHis);
        void UpdateClaimTicketResponse(string ticketID, int bal);
        void UpdateAutoClaimResponse(bool autoC);
        void UpdateClaimTodayTicketResponse(int bal);
        void UpdateNotClaimedResponse(string cmd, SFSObject obj);
        void UpdateDeleteResponse(string tid, int bal);
        void UpdateBetResponse(int bal, int betInplay);
        void UpdateBetErrorResponse();
        void UpdateBetNotSavedResponse(int bal);
        void UpdateStopBettingResponse();
        /// <summary>
        /// Failures are handed back through the onError callback rather than a return value;
        /// SendBetArrayRequest and SendGroupBetRequest take the same kind of callback.
        /// </summary>
        void SendBetRequest(string seat, Action<Exception> onError);
        /// <summary>
        /// Without an explicit group argument, the clear applies to a single-seat bet.
        /// </summary>
        void SendClearSingleBetRequest(int lastBet, string seat, bool group = false);
        void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError);
        void SendUndoGroupBetRequest(ISFSArray betArray);
        void SendGroupBetRequest(string seat, string groupName, Action<Exception> onError);
    }

}
