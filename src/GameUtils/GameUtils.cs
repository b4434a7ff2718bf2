using System;
using System.Collections.Generic;

namespace GameUtils
{

    [Serializable]
    public class BetDetails
    {
        public string groupID;
        public string seatName;
        public int betAmount;

        /// <summary>
        /// groupID stays null with this constructor.
        /// </summary>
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

    [Serializable]
    public class PreviousSpinDetails
    {
        public bool betClaimed;
        public int unClaimedAmount;
        public List<BetDetails> lastbetArray = new List<BetDetails>();
        public long currentGameID;
        public long lastGameID;

        /// <summary>
        /// The given list is stored as is, not copied, and replaces the field's initial empty list.
        /// Passing null leaves it null.
        /// </summary>
        public PreviousSpinDetails(bool isClaimed, int unclaimedA, List<BetDetails> betDetails, long cGID, long lGID)
        {
            this.betClaimed = isClaimed;
            this.unClaimedAmount = unclaimedA;
            this.lastbetArray = betDetails;
            this.currentGameID = cGID;
            this.lastGameID = lGID;
        }
    }

    [Serializable]
    public class ResetData
    {
        public string spinNo;
        public int gameTime;
        public string gameID;
        public bool hasData;
        public string nextSpin;
        public string cardData;

        /// <summary>
        /// hasData is not set here and stays false.
        /// </summary>
        public ResetData(string sN, int gTime, string gID, string nS, string cardData)
        {
            spinNo = sN;
            gameTime = gTime;
            gameID = gID;
            nextSpin = nS;
            this.cardData = cardData;
        }

    }

    [Serializable]
    public class MultiBet
    {
        public string ticketID;
        public string gameID;
        public string ticketTime;
        public Dictionary<string, int> multibetDict = new Dictionary<string, int>();

        /// <summary>
        /// The dictionary is stored as is and replaces the initial empty one. Passing null leaves
        /// it null.
        /// </summary>
        public MultiBet(string gId, string tickID, Dictionary<string, int> dict, string tickTime)
        {
            this.gameID = gId;
            this.ticketID = tickID;
            this.multibetDict = dict;
            this.ticketTime = tickTime;
        }
    }

    [Serializable]
    public class SpinHistory
    {
        public string luckyNo;
        public int bonusSpin;
        public string drawTime;
        public bool isBahar;

        /// <summary>
        /// isBahar stays false with this constructor.
        /// </summary>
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

    /// <summary>
    /// All totals start at zero.
    /// </summary>
    [Serializable]
    public class TotalWinAmount
    {
        public int singleWin = 0;
        public int doubleWin = 0;
        public int tripleWin = 0;
        public int andarWin = 0;
        public int baharWin = 0;
    }

}
