/*
 * Drives a tabbed information panel (rules, round history, results, report, pay check) whose
 * content and server queries depend on UIManager.Instance.gameType. Button handlers swap button
 * sprites, move buttonBG, switch tabs through TabsActivate, then start a GET request with WWW and
 * hand it to the loadData or loadResult coroutine. loadData reads one page of rounds into
 * GameController.Instance.gameHistoryList, works out the page count and paging buttons, and
 * PrepareGameHistory then clears and rebuilds the rows. loadResult fills resulthistory, which
 * PrepareResultHistory redraws. OnHistoryPressed and ChangeReportPage share currentOffset and
 * currentpageNumber with loadData, and DetailsPressed reads the round list that the last loadData
 * left behind.
 */
using System.Collections;
using System.Collections.Generic;
using Galnevio;
using LitJson;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

/// <summary>
/// rulesBtn, historyBtn and the row containers are used without null checks, so they must be
/// assigned. reportBtn, resultBtn, buttonBG and the total texts are checked in some branches and
/// not in others, so the game types that skip the check need them too.
/// </summary>
public class InfoPanel : MonoBehaviour {
    /// <summary>
    /// TabsActivate toggles the five tabs as a set and skips any that is unassigned. betDetailsTab
    /// is outside that set: DetailsPressed opens it and OnInfoPressed closes it.
    /// </summary>
    public GameObject rulesTab, payCheckTab, historyTab, resultTab, betDetailsTab, reportTab;
    [Header("Calenders")]
    public CalendarController resultCalendar;
    [Space]
    public Button resultViewBtn;

    /// <summary>
    /// Each container is expected to hold its scrollable content at child 0 of child 0. The Clear
    /// methods destroy the children there, and the Populate methods resize that content and parent
    /// new rows under it. gameHistoryPrefab, resultPrefab and BetDetailsItem are the row templates
    /// copied with Instantiate.
    /// </summary>
    public GameObject gameHistoryPrefab,resultPrefab, BetDetailsItem,
        gameHistoryCont, resultCont, betDetailsConstant;

    public Button rulesBtn, historyBtn,reportBtn, resultBtn, detailsBtn;
    /// <summary>
    /// PressedSprite marks the active tab button and NormalSprite the others. Each handler sets
    /// them by hand, button by button.
    /// </summary>
    public Sprite PressedSprite, NormalSprite;
    /// <summary>
    /// Moved onto the active tab button's position as a highlight behind it.
    /// </summary>
    public Image buttonBG;

    /// <summary>
    /// PopulateGameHistory hides historyLoadingPanel at the end of each of its game-type branches.
    /// PopulateResultHistory hides resultLoadingPanel once its rows are built.
    /// </summary>
    public GameObject historyLoadingPanel,resultLoadingPanel;
    /// <summary>
    /// Cleared and refilled by loadResult on each result response, then drawn by
    /// PrepareResultHistory.
    /// </summary>
    List<ResultHistory> resulthistory = new List<ResultHistory>();

    /// <summary>
    /// DetailsPressed takes every character of this string except the last as the index of a round
    /// in GameController.Instance.gameHistoryList.
    /// </summary>
    public string selectedTicket;

    /// <summary>
    /// totalPages is recomputed by loadData from totalCount in blocks of 100, the steps
    /// currentOffset moves in per page change.
    /// </summary>
    public int totalPages;
    /// <summary>
    /// One-based page number. OnHistoryPressed resets it to 1, and ChangeReportPage moves it by
    /// one. loadData reads it to set the paging buttons and pageNumberTxt.
    /// </summary>
    public int currentpageNumber;
    /// <summary>
    /// loadData resets it to 0, and ChangeReportPage only writes it to the log.
    /// </summary>
    public int totalCurrentEntry;
    /// <summary>
    /// Offset sent to the server, in steps of 100 per page. While only OnHistoryPressed and
    /// ChangeReportPage change it, it equals (currentpageNumber − 1) × 100, so page 3 asks for
    /// offset 200.
    /// </summary>
    public int currentOffset;
    /// <summary>
    /// loadData sets these interactable or not after each page arrives, from currentpageNumber and
    /// totalPages.
    /// </summary>
    public Button increaseBtn, decreaseBtn;
    /// <summary>
    /// Shows currentpageNumber once loadData has processed a page.
    /// </summary>
    public Text pageNumberTxt;
    /// <summary>
    /// Start hides it at launch. ChangeReportPage shows it while a page loads, and loadData hides
    /// it again once the page is processed.
    /// </summary>
    public GameObject blocker;

    /// <summary>
    /// Unity calls this once, when the panel first becomes active. GameJJ52C opens on the rules
    /// tab. The other listed types open on history, which also sends a history request. RT1, ABC1,
    /// SELTEVIO, TFC1, HR1 and any other type fall to default and leave the panel unchanged.
    /// </summary>
    private void Start() {
        blocker.SetActive(false);
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameS2W:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameS2W2:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ16C:
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ52C:
                OnRulesPressed();
                break;
            case GameUtils.GameType.GameJJ2:
                OnHistoryPressed();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides the panel. Unity runs Start on the first activation after this, not here.
    /// </summary>
    public void Init() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves one page forward (increase) or back and requests that page. Going forward needs 0 &lt;
    /// currentpageNumber &lt; totalPages, and going back needs 0 &lt; currentpageNumber ≤
    /// totalPages. Each step moves currentOffset by 100: page 2 of 3 at offset 100 becomes page 3
    /// at offset 200. loadData disables the button whose step would leave the range 1 to
    /// totalPages.
    /// </summary>
    public void ChangeReportPage(bool increase) {
        // This request uses a different path from OnHistoryPressed's queries and carries only the
        // user name and offset, with no gameName.
        string URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/";

        DateTime epochStart = new DateTime(1970, 1, 1);
        TimeSpan timeSpan = new DateTime(System.DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) - epochStart;


        // When a guard fails, the offset and page stay as they were. The request below still goes
        // out, so the current page is reloaded.
        if (increase) {
            if (currentpageNumber < totalPages && currentpageNumber > 0) {
                currentOffset += 100;
                currentpageNumber++;
            }
        } else {

            if (currentpageNumber > 0 && currentpageNumber <= totalPages) {
                Debug.Log(currentpageNumber + " page no " + totalCurrentEntry);
                currentOffset -= 100;
                currentpageNumber--;
            }
        }



        string _url = URL + "playerGamesNew?username=" + GameController.Instance.userName+"&offset="+currentOffset;
        Debug.Log(_url);

        // The WWW constructor starts the download at once. loadData polls isDone every frame, then
        // parses the response and redraws the rows.
        WWW www = new WWW(_url);
        StartCoroutine(loadData(www));

        // Shown here and hidden at the end of loadData, so it covers the whole page load.
        blocker.SetActive(true);
    }

    /// <summary>
    /// Marks the rules button pressed and the other buttons normal, moves buttonBG onto the rules
    /// button, opens the panel and shows only the rules tab. No request is made. reportBtn is made
    /// interactable again when it is assigned.
    /// </summary>
    public void OnRulesPressed() {
        AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

        rulesBtn.GetComponent<Image>().sprite = PressedSprite;
        if(reportBtn) {
            reportBtn.GetComponent<Image>().sprite = NormalSprite;
            reportBtn.interactable = true;
        }
        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        if (resultBtn) {
            resultBtn.GetComponent<Image>().sprite = NormalSprite;
        }
        if (buttonBG) {
            buttonBG.transform.position = rulesBtn.transform.position;
        }
        AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

        gameObject.SetActive(true);
        // TabsActivate takes its flags in the order rules, history, pay check, result, report.
        // That differs from the order the tab fields are declared in.
        TabsActivate(true, false, false,false, false);
    }

    /// <summary>
    /// Sets each assigned tab active or inactive from its flag, so exactly the flagged tabs end up
    /// visible. Unassigned tabs are skipped.
    /// </summary>
    void TabsActivate(bool rules, bool his, bool pay, bool result,bool report) {
        if (rulesTab) {
            rulesTab.SetActive(rules);
        }
        
        if (historyTab) {
            historyTab.SetActive(his);

        }
        if (resultTab) {
            resultTab.SetActive(result);
        }
        if (reportTab) {
            reportTab.SetActive(report);
        }
        if (payCheckTab) {
            payCheckTab.SetActive(pay);
        }
    }

    /// <summary>
    /// Only TRIPLE_CHANCE and DOUBLE_CHANCE reset the button sprites, play the sound and open the
    /// panel. For every other type only the tab switch below runs, so a hidden panel stays hidden.
    /// No button gets the pressed sprite here.
    /// </summary>
    public void OnPayCheckPressed() {
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

                gameObject.SetActive(true);
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

                gameObject.SetActive(true);
                break;
        }

        TabsActivate(false, false, true, false, false);
    }

    /// <summary>
    /// Returns the response body once the request has finished, and the literal "not loaded"
    /// otherwise. Both coroutines call it only after waiting for isDone, so they get the body.
    /// </summary>
    string jsonData(WWW url) {
        if (url.isDone) {
            return url.text;
        }
        return "not loaded";
    }

    /// <summary>
    /// Shows the report tab, resets the other buttons and hands control to the Report component on
    /// reportTab with false. It does not open the panel or move buttonBG. reportBtn, resultBtn and
    /// reportTab are used unchecked here.
    /// </summary>
    public void OnReportPressed() {
        TabsActivate(false, false, false, false, true);
        rulesBtn.GetComponent<Image>().sprite = NormalSprite;
        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        resultBtn.GetComponent<Image>().sprite = NormalSprite;
        reportBtn.GetComponent<Image>().sprite = PressedSprite;
        reportTab.GetComponent<Report>().OnReportPressed(false);
    }

    /// <summary>
    /// Last response body, written by both loadData and loadResult. Whichever finishes last
    /// overwrites it.
    /// </summary>
    string data;
    /// <summary>
    /// PopulateGameHistory resets these to zero and rebuilds them on each redraw, so they cover the
    /// rounds on the current page, not the player's whole history.
    /// </summary>
    int totalPlay=0,totalWin=0,totalEndpoint=0;

    /// <summary>
    /// The TRIPLE_CHANCE, DOUBLE_CHANCE and GameJJ52C branches of PopulateGameHistory write these
    /// without a null check. The other branches write them only when assigned.
    /// </summary>
    public Text totalPlayTxt, totalWinTxt, totalEndpointTxt;
    /// <summary>
    /// Card sprites looked up by name. JJResultProcess looks for rank then suit, such as "QD".
    /// ResultProcess52C looks for suit then rank, such as "D10". The array needs sprites named in
    /// the pattern each game type uses.
    /// </summary>
    public Sprite[] resultImages;

    /// <summary>
    /// Waits for the page request, then parses a JSON object holding totalCount and a data array.
    /// Each element is read for playedChips, winChips, gameId, luckyNo, bets and groupBets. The
    /// method replaces the round list with one History per element, sets totalPages, the paging
    /// buttons and the page label, hides the blocker and rebuilds the rows.
    /// </summary>
    IEnumerator loadData(WWW url) {
        while (!url.isDone)
            yield return null;

        data = this.jsonData(url);
        // The body has already been copied into data, so the request can be disposed of before
        // parsing.
        url.Dispose();
        JsonData jsonData = JsonMapper.ToObject(data);

        // The shared list is emptied first, so afterwards it holds only this page. The row names
        // and DetailsPressed index into it.
        GameController.Instance.gameHistoryList.Clear();

        totalCurrentEntry = 0;

        int playedChips, winChips, gameID;
        string luckyNo;

        // totalPages is the number of 100-entry blocks, rounded up. 250 runs the loop twice (250,
        // 150), leaves 50 and gives 3. Exactly 200 leaves 100 and gives 2. 0 gives 0.
        int playerGamesCountTotal = (int)jsonData["totalCount"];

        totalPages = 0;

        Debug.Log(playerGamesCountTotal + " total entrys");

        while (playerGamesCountTotal > 100 ) {
            totalPages++;
            playerGamesCountTotal -= 100;
        }

        if (playerGamesCountTotal > 0) {
            totalPages++;
        }

        JsonData gameHistories = jsonData["data"];

        // One iteration per round on this page.
        for (int i = 0; i < gameHistories.Count; i++) {
            playedChips = (int)gameHistories[i]["playedChips"];
            winChips = (int)gameHistories[i]["winChips"];




        // gameId is read as an int and turned back into text below for the display id.
        gameID = (int)gameHistories[i]["gameId"];

            // luckyNo is kept as the raw string. The display code converts it per game type with
            // JJResultProcessTxt or ResultProcess52C, or shows it as it is.
            luckyNo = (string)gameHistories[i]["luckyNo"];

            // The round's bets are split by seat length into these three lists. Group bets go to a
            // separate list.
            List<Bets> singleBets = new List<Bets>();
            List<Bets> doubleBets = new List<Bets>();
            List<Bets> tripleBets = new List<Bets>();


            
            // The numeric gameId is shown split at the middle with a two-letter game code
            // inserted. On odd lengths the second half takes the extra digit, so 12345 under
            // TRIPLE_CHANCE becomes 12TC345. Types without a case here (ABC1, SELTEVIO, TFC1, HR1)
            // keep the plain digits.
            string strGameID = (gameID).ToString();

            int gameIdDiv = strGameID.Length / 2;
            string gameId1 = strGameID.Substring(0, gameIdDiv);
            string gameId2 = strGameID.Substring(gameIdDiv, strGameID.Length - gameIdDiv);

            switch (UIManager.Instance.gameType) {
                case GameUtils.GameType.TRIPLE_CHANCE:
                    strGameID = gameId1 + "TC" + gameId2;
                    break;
                case GameUtils.GameType.GameS2W:
                    strGameID = gameId1 + "SW" + gameId2;
                    break;
                case GameUtils.GameType.GameS2W2:
                    strGameID = gameId1 + "SW"+ gameId2;
                    break;
                case GameUtils.GameType.DOUBLE_CHANCE:
                    strGameID = gameId1 + "DC" + gameId2;
                    break;
                case GameUtils.GameType.GameJJ:
                    strGameID = gameId1 + "JJ" + gameId2;
                    break;
                case GameUtils.GameType.GameJJ16C:
                    strGameID = gameId1 + "SC" + gameId2;
                    break;
                case GameUtils.GameType.GameJJ52C:
                    strGameID = gameId1 + "FC" + gameId2;
                    break;
                case GameUtils.GameType.GameJJ2:
                    strGameID = gameId1 + "JJ" + gameId2;
                    break;
                case GameUtils.GameType.RT1:
                    strGameID = gameId1 + "RT"+ gameId2;
                    break;
            }


            // Each bet carries seatNo, chips read as an int and prize read as a double.
            for (int j = 0; j < gameHistories[i]["bets"].Count; j++) {
                string seatNo = (string)gameHistories[i]["bets"][j]["seatNo"];
                int chips = (int)gameHistories[i]["bets"][j]["chips"];
                double prize = (double)gameHistories[i]["bets"][j]["prize"];

                Bets _bet = new Bets(seatNo, chips, prize);
                
                // A seat of length 1, 2 or 3 goes to the single, double or triple list. A seat of
                // any other length is read but kept in none of them.
                if (seatNo.Length == 1) {
                    singleBets.Add(_bet);
                } else if(seatNo.Length == 2) {
                    doubleBets.Add(_bet);
                } else if (seatNo.Length == 3) {
                    tripleBets.Add(_bet);
                }
                
            }

            // Each list is sorted in place, and the returned list is the same instance.
            sort(singleBets);
            sort(doubleBets);
            sort(tripleBets);

            // Group bets keep the order the response lists them in. Only the three seat lists are
            // sorted.
            List<GroupBets> grpbets = new List<GroupBets>();

            for (int j = 0; j < gameHistories[i]["groupBets"].Count; j++) {
                string groupID = (string)gameHistories[i]["groupBets"][j]["group"];
                string seatNo = (string)gameHistories[i]["groupBets"][j]["seatNo"];
                int chips = (int)gameHistories[i]["groupBets"][j]["chips"];
                double prize = (double)gameHistories[i]["groupBets"][j]["prize"];

                GroupBets _bet = new GroupBets(groupID, seatNo , chips, prize);
                
                grpbets.Add(_bet);
                
            }


            // Chips played minus chips won: 500 played and 200 won give 300. A win larger than the
            // stake gives a negative value.
            int unMatch = playedChips - winChips;

            // The display id string built above is stored, not the numeric gameId.
            History lastGameHis = new History(strGameID, winChips, playedChips, unMatch, luckyNo, singleBets, doubleBets, tripleBets,grpbets);
            GameController.Instance.gameHistoryList.Add(lastGameHis);
        }

        
        // The paging buttons follow the page state only when this page holds a round. With none
        // both stay disabled.
        if (GameController.Instance.gameHistoryList.Count > 0) {
            

            // With totalPages 3: page 1 disables back and enables forward, page 2 falls to the
            // last branch and enables both, and page 3 enables back only. With totalPages 1, page
            // 1 disables both.
            if (currentpageNumber == 1 && currentpageNumber < totalPages) {
                decreaseBtn.interactable = false;
                increaseBtn.interactable = true;
            } else if (currentpageNumber == totalPages && currentpageNumber == 1) {
                decreaseBtn.interactable = false;
                increaseBtn.interactable = false;
            } else if (currentpageNumber == totalPages && currentpageNumber > 1) {
                decreaseBtn.interactable = true;
                increaseBtn.interactable = false;
            } else {
                decreaseBtn.interactable = true;
                increaseBtn.interactable = true;
            }
        } else {
            decreaseBtn.interactable = false;
            increaseBtn.interactable = false;
            pageNumberTxt.text = "0";
        }

        pageNumberTxt.text = currentpageNumber.ToString();
        // The blocker is lowered before the rows are rebuilt. PrepareGameHistory runs in the same
        // frame.
        blocker.SetActive(false);
        
        // Rebuilds the rows from the list just filled.
        PrepareGameHistory();

    }

    /// <summary>
    /// Bubble sort ascending by the integer value of seatNo, done in place. Equal values are never
    /// swapped, so their order from the response is kept. Seats "7", "2", "5" end as "2", "5", "7".
    /// A pair in which a seat is not a number (AB1's "A3", "B7") goes by name.
    /// </summary>
    public List<Bets> sort(List<Bets> array) {
        // After pass i the largest i items sit at the end, so each inner pass stops i places
        // earlier. n items take n passes, and the last pass makes no comparisons. An empty or
        // one-item list comes back unchanged.
        for (int i = 1; i <= array.Count; i++) {
            for (int j = 0; j < array.Count - i; j++) {
                int seat, nextSeat;
                if (int.TryParse(array[j].seatNo, out seat) && int.TryParse(array[j + 1].seatNo, out nextSeat) ? seat > nextSeat
                    : string.CompareOrdinal(array[j].seatNo, array[j + 1].seatNo) > 0) {
                    Bets swapped = array[j];
                    array[j] = array[j + 1];
                    array[j + 1] = swapped;
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Opens the history tab on page 1 and requests the first page for the current game type.
    /// GameS2W and GameS2W2 both query STW1; ABC1 and SELTEVIO query the room they are in.
    /// </summary>
    public void OnHistoryPressed() {

        // reportBtn is made interactable again on every history open when it is assigned.
        if (reportBtn) {
            reportBtn.interactable = true;
        }

        // Paging restarts here. Each history open asks for offset 0, and ChangeReportPage steps on
        // from page 1.
        currentOffset = 0;
        currentpageNumber = 1;

        // The branches share one pattern: set the sprites, play the sound, open the panel and send
        // a request naming the game for this type. TRIPLE_CHANCE, GameS2W/GameS2W2 and
        // DOUBLE_CHANCE also raise historyLoadingPanel first, and they start the coroutine before
        // gameObject.SetActive(true). Unity starts coroutines only on an active object, so those
        // branches rely on the panel already being active. It is active when Start or
        // OnInfoPressed makes the call.
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
                historyLoadingPanel.SetActive(true);
                // TRIPLE_CHANCE queries gameName TC1. It is the only branch that moves buttonBG
                // without a null check.
                string url = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName+ "&gameName=TC1" + "&offset=" + currentOffset;
                Debug.Log(url);
                    
                WWW www = new WWW(url);
                StartCoroutine(loadData(www));

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                buttonBG.transform.position = historyBtn.transform.position;

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                historyLoadingPanel.SetActive(true);
                string URL3 = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=STW1" + "&offset=" + currentOffset;
                Debug.Log(URL3);
                
                WWW www3 = new WWW(URL3);
                StartCoroutine(loadData(www3));

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                if(buttonBG) {
                    buttonBG.transform.position = historyBtn.transform.position;
                }
                gameObject.SetActive(true);
                break;
            // DOUBLE_CHANCE queries DC1 and leaves buttonBG where it was.
            case GameUtils.GameType.DOUBLE_CHANCE:

                historyLoadingPanel.SetActive(true);
                string URL2 = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=DC1" + "&offset=" + currentOffset;
                Debug.Log(URL2);
                
                WWW www2 = new WWW(URL2);
                StartCoroutine(loadData(www2));

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

                gameObject.SetActive(true);
                break;
            // The GameJJ, GameJJ2, GameJJ16C and GameJJ52C branches open the panel before starting
            // their request and query JJ1, JJ2, SC1 and FC1. They neither raise
            // historyLoadingPanel nor move buttonBG, though PopulateGameHistory still lowers the
            // panel.
            case GameUtils.GameType.GameJJ:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string jjURL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=JJ1" + "&offset=" + currentOffset;
                Debug.Log(jjURL);
                
                WWW www4 = new WWW(jjURL);
                StartCoroutine(loadData(www4));
                break;
            case GameUtils.GameType.GameJJ2:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string jjURL2 = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=JJ2" + "&offset=" + currentOffset;
                Debug.Log(jjURL2);
                
                WWW www5 = new WWW(jjURL2);
                StartCoroutine(loadData(www5));
                break;
            case GameUtils.GameType.GameJJ16C:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string sc1URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=SC1" + "&offset=" + currentOffset;
                Debug.Log(sc1URL);
                
                WWW www6 = new WWW(sc1URL);
                StartCoroutine(loadData(www6));
                break;
            case GameUtils.GameType.GameJJ52C:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string fc1URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=FC1" + "&offset=" + currentOffset;
                Debug.Log(fc1URL);

                WWW wwwFC1 = new WWW(fc1URL);
                StartCoroutine(loadData(wwwFC1));
                break;
            // The RT1, ABC1/SELTEVIO, TFC1 and HR1 branches check resultBtn and reportBtn before
            // using them, so those buttons may be left unassigned for these types.
            case GameUtils.GameType.RT1:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                if (resultBtn) {
                    resultBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                if (reportBtn) {
                    reportBtn.GetComponent<Image>().sprite = NormalSprite;
                }
                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string rtURL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=RT1" + "&offset=" + currentOffset;
                Debug.Log(rtURL);

                WWW wwwRT1 = new WWW(rtURL);
                StartCoroutine(loadData(wwwRT1));
                break;
            case GameUtils.GameType.SELTEVIO:
            case GameUtils.GameType.ABC1:

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                if (resultBtn) {
                    resultBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                if (reportBtn) {
                    reportBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string ABC2URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=" + SFSConnect.Instance.GetLastJoinedRoomName() + "&offset=" + currentOffset;

                Debug.Log(ABC2URL);
                WWW wwwABC2 = new WWW(ABC2URL);
                StartCoroutine(loadData(wwwABC2));
                break;

            case GameUtils.GameType.TFC1:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                if (resultBtn) {
                    resultBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                if (reportBtn) {
                    reportBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string TFC2URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=TFC1" + "&offset=" + currentOffset;

                Debug.Log(TFC2URL);
                WWW wwwTFC2 = new WWW(TFC2URL);
                StartCoroutine(loadData(wwwTFC2));
                break;
            case GameUtils.GameType.HR1:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                if (resultBtn) {
                    resultBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                if (reportBtn) {
                    reportBtn.GetComponent<Image>().sprite = NormalSprite;
                }

                AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);
                gameObject.SetActive(true);

                string HR1URL = "http://203.0.113.10:9097/gameserver/gameHistoryREST/index?username=" + GameController.Instance.userName + "&gameName=HR1" + "&offset=" + currentOffset;

                Debug.Log(HR1URL);
                WWW wwwHR1 = new WWW(HR1URL);
                StartCoroutine(loadData(wwwHR1));
                break;
            // Other types only open the panel. No request runs, so the rows and gameHistoryList
            // stay as the last load left them.
            default:
                gameObject.SetActive(true);
                break;
        }
        // The history tab is shown for every type, default included.
        TabsActivate(false, true, false,false,false);       
    }

    /// <summary>
    /// Requests the result list for the single day chosen in resultCalendar, sending its date as
    /// both fromDate and toDate. resultViewBtn stays disabled and resultLoadingPanel stays up until
    /// loadResult finishes.
    /// </summary>
    public void viewResultPressed(bool history) {

        resultViewBtn.interactable = false;
        resultLoadingPanel.SetActive(true);

        string date = resultCalendar.date;

        resultCalendar.transform.GetChild(0).gameObject.SetActive(false); // only set it false when the view button is pressed

        string mURL = "";
        // Current UTC time in "yyyy-MM-dd HH:mm:ss.fff" with the invariant culture, so the digits
        // and separators don't change with the device locale. It is sent with every result query.
        string time = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        // TRIPLE_CHANCE and any type without its own case ask for the room last joined through
        // SFSConnect. The other types use a fixed game code, with GameS2W and GameS2W2 sharing
        // STW1.
        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
            default:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=" + SFSConnect.Instance.GetLastJoinedRoomName() + "&fromDate=" + date + "&toDate=" + date+"&time="+time;
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=DC1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ2:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ2&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ16C:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=SC1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ52C:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=FC1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
            case GameUtils.GameType.RT1:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=RT1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                break;
        }

        WWW www = new WWW(mURL);
        StartCoroutine(loadResult(www));
    }

    /// <summary>
    /// Waits for the result request, then expects a JSON array whose items have spinTime, luckyNo
    /// and bonusSpinVal. Each item becomes a ResultHistory holding the time string, the raw result
    /// and a bonus label. The result rows are then rebuilt and resultViewBtn is enabled.
    /// </summary>
    IEnumerator loadResult(WWW url) {
        while (!url.isDone)
            yield return null;

        Debug.Log(url.url);

        // Cleared before parsing, so a response replaces the list on screen rather than extending
        // it.
        resulthistory.Clear();

        data = this.jsonData(url);
        url.Dispose();


        JsonData jsonData = JsonMapper.ToObject(data);

        for (int i = 0; i < jsonData.Count; i++) {
            // spinTime is shown as the server sends it, in the row's Time cell.
            string date = (string)jsonData[i]["spinTime"];
            string result = (string)jsonData[i]["luckyNo"];
            int bonusSpinVal = (int)jsonData[i]["bonusSpinVal"];

            string bonusSpinLabel;
            // Multiplier label: 1 shows "N", and any other value shows the number followed by "X",
            // so 3 gives "3X" and 0 gives "0X".
            if (bonusSpinVal == 1) {
                bonusSpinLabel = "N";
            } else {
                bonusSpinLabel = bonusSpinVal + "X";
            }

            resulthistory.Add(new ResultHistory(date, result, bonusSpinLabel));
            
        }

        PrepareResultHistory();

        resultViewBtn.interactable = true;
    }

    /// <summary>
    /// Shows the result tab and requests results with no date range, unlike viewResultPressed,
    /// which sends the calendar date. It disables resultViewBtn and raises resultLoadingPanel until
    /// loadResult finishes.
    /// </summary>
    public void OnResultPressed() {

        resultViewBtn.interactable = false;

        resultLoadingPanel.SetActive(true);

        TabsActivate(false,false, false,true,false);

        string mURL = "";

        string time = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
            // default shares this branch, so any game type without its own case requests the
            // results of the room it is in. buttonBG must be assigned here, because it is used
            // before the null check below.
            default:
                buttonBG.transform.position = resultBtn.transform.position;
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=" + SFSConnect.Instance.GetLastJoinedRoomName() + "&time="+time;
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW1" + "&time=" + time;
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=DC1" + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ1" + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ2:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ2" + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ16C:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=SC1" + "&time=" + time;
                break;
            case GameUtils.GameType.GameJJ52C:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=FC1" + "&time=" + time;
                break;
            case GameUtils.GameType.RT1:
                mURL = "http://203.0.113.10:9097/gameserver/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=RT1" + "&time=" + time;
                break;
        }            

        WWW www = new WWW(mURL);
        StartCoroutine(loadResult(www));

        // reportBtn, rulesBtn, historyBtn and resultBtn are used unchecked here. Only the buttonBG
        // move is guarded, and the TRIPLE_CHANCE/default branch above has already moved it.
        reportBtn.interactable = true;
        rulesBtn.GetComponent<Image>().sprite = NormalSprite;
        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        resultBtn.GetComponent<Image>().sprite = PressedSprite;
        reportBtn.GetComponent<Image>().sprite = NormalSprite;
        if (buttonBG) {
            buttonBG.transform.position = resultBtn.transform.position;
        }
    }

    /// <summary>
    /// Entry point for opening the panel. It hides betDetailsTab, then for each listed game type
    /// marks history pressed, opens the panel and calls OnHistoryPressed, which repeats the sprite
    /// and tab work and sends the history request. For SELTEVIO, HR1 and any type not listed, only
    /// betDetailsTab is hidden.
    /// </summary>
    public void OnInfoPressed() {

        if (betDetailsTab) {
            betDetailsTab.SetActive(false);
        }

        if(reportBtn) {
            reportBtn.interactable = true;
        }

        switch (UIManager.Instance.gameType) {
            case GameUtils.GameType.TRIPLE_CHANCE:
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;

                // TRIPLE_CHANCE and DOUBLE_CHANCE also close UIManager's active trays before
                // opening.
                buttonBG.transform.position = historyBtn.transform.position;
                UIManager.Instance.CloseActiveTrays();
                gameObject.SetActive(true);


                TabsActivate(false, true, false,false,false);
                OnHistoryPressed();

                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                if (buttonBG) {
                    // These branches put buttonBG on rulesBtn. OnHistoryPressed then moves it to
                    // historyBtn for GameS2W and GameS2W2, but for the JJ types it stays on
                    // rulesBtn.
                    buttonBG.transform.position = rulesBtn.transform.position;
                }

                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                if (buttonBG) {
                    buttonBG.transform.position = rulesBtn.transform.position;
                }

                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ2:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                if (buttonBG) {
                    buttonBG.transform.position = rulesBtn.transform.position;
                }

                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ16C:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                if (buttonBG) {
                    buttonBG.transform.position = rulesBtn.transform.position;
                }

                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.GameJJ52C:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                if (buttonBG) {
                    buttonBG.transform.position = rulesBtn.transform.position;
                }

                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;

                UIManager.Instance.CloseActiveTrays();
                gameObject.SetActive(true);


                TabsActivate(false, true, false, false, false);
                OnHistoryPressed();
                break;

            // RT1, ABC1 and TFC1 leave all the sprite work to OnHistoryPressed.
            case GameUtils.GameType.RT1:
                gameObject.SetActive(true);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.ABC1:
                gameObject.SetActive(true);
                OnHistoryPressed();
                break;
            case GameUtils.GameType.TFC1:
                gameObject.SetActive(true);
                OnHistoryPressed();
                break;
        }

    }

    /// <summary>
    /// Plays the chips sound and hides the panel. The rows and gameHistoryList are kept for the
    /// next opening.
    /// </summary>
    public void OnCloseInfoDialog() {
        AudioManager.Instance.PlayMusic(GameUtils.Music.CHIPS);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the panel with no sound and no data load.
    /// </summary>
    public void EnablePanel(bool enable) {
        gameObject.SetActive(enable);
    }

    /// <summary>
    /// Fills betDetailsTab with one round's bets. The round index is selectedTicket without its
    /// last character, which matches the "nH" names PopulateGameHistory gives its rows: "7H" gives
    /// 7 and "12H" gives 12. A length outside 2 to 5, or a failed parse, leaves the index at 0, the
    /// page's first round. Rows list singles, doubles and triples, then group bets.
    /// </summary>
    public void DetailsPressed() {
        betDetailsTab.SetActive(true);
        ClearGameHistory(betDetailsConstant);

        // Shared by the four loops, so each row continues down the list instead of restarting at
        // the top.
        int detailsNo = 0;

        // 644 is the content width and 50 the height unit used for sizing below.
        Vector2 rtCont = new Vector2(644, 50);
        List<GameObject> spawnedHistoryItems = new List<GameObject>();

        int selectedBetNumber = 0;

        if(selectedTicket.Length == 2) {
            int.TryParse(selectedTicket.Substring(0, 1), out selectedBetNumber);
        } else if(selectedTicket.Length == 3) {
            int.TryParse(selectedTicket.Substring(0, 2), out selectedBetNumber);
        } else if (selectedTicket.Length == 4) {
            int.TryParse(selectedTicket.Substring(0, 3), out selectedBetNumber);
        } else if (selectedTicket.Length == 5) {
            int.TryParse(selectedTicket.Substring(0, 4), out selectedBetNumber);
        }

        Debug.Log(selectedBetNumber +"selected bet");

        // Height is 50 × 36 × (BetS.Count + GroupBs.Count). Two singles and one group bet give
        // 5400.
        betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
    new Vector2(rtCont.x, rtCont.y * (GameController.Instance.gameHistoryList[selectedBetNumber].BetS.Count +
    GameController.Instance.gameHistoryList[selectedBetNumber].BetS.Count * 35 +
    (GameController.Instance.gameHistoryList[selectedBetNumber].GroupBs.Count +
    GameController.Instance.gameHistoryList[selectedBetNumber].GroupBs.Count * 35)));

        // Puts the content back at its origin, so the list opens at the top.
        betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition
            = new Vector3(0f, 0f, 0f);

        foreach (Bets _gh in GameController.Instance.gameHistoryList[selectedBetNumber].BetS) {
            GameObject newRTSlot = Instantiate(BetDetailsItem);
            // SetParent with false keeps the prefab's local values. Scale and position are then
            // set explicitly below.
            newRTSlot.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);

            string betType ="";
            // The type label depends only on the seat length. Other lengths get an empty label.
            if (_gh.seatNo.Length == 1) {
                betType = "Single : ";
            }else if (_gh.seatNo.Length == 2) {
                betType = "Double : ";
            }else if (_gh.seatNo.Length == 3) {
                betType = "Triple :";
            }


            newRTSlot.transform.GetChild(0).GetComponent<Text>().text = betType + _gh.seatNo;
            newRTSlot.transform.GetChild(1).GetComponent<Text>().text = _gh.chips.ToString();
            newRTSlot.transform.GetChild(2).GetComponent<Text>().text = _gh.prize.ToString();
            // Rows are named seatNo + "D".
            newRTSlot.name = _gh.seatNo + "D";
            spawnedHistoryItems.Add(newRTSlot);

            newRTSlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Row n sits at y = -(n × h + n × 10 + 20), where h is the row's own height. For h =
            // 40, rows land at -20, -70 and -120. x is fixed at 322.
            newRTSlot.transform.localPosition = new Vector3(322, -(detailsNo * (newRTSlot.GetComponent<RectTransform>().sizeDelta.y) + detailsNo * 10 + 20), 0f);
            detailsNo += 1;
        }

        // Double bets use the same row layout and continue the shared counter.
        foreach (Bets _gh in GameController.Instance.gameHistoryList[selectedBetNumber].BetD) {
            GameObject newRTSlot = Instantiate(BetDetailsItem);
            newRTSlot.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);

            string betType = "";
            if (_gh.seatNo.Length == 1) {
                betType = "Single : ";
            } else if (_gh.seatNo.Length == 2) {
                betType = "Double : ";
            } else if (_gh.seatNo.Length == 3) {
                betType = "Triple :";
            }

            newRTSlot.transform.GetChild(0).GetComponent<Text>().text = betType + _gh.seatNo;
            newRTSlot.transform.GetChild(1).GetComponent<Text>().text = _gh.chips.ToString();
            newRTSlot.transform.GetChild(2).GetComponent<Text>().text = _gh.prize.ToString();
            newRTSlot.name = _gh.seatNo + "D";
            spawnedHistoryItems.Add(newRTSlot);

            newRTSlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            newRTSlot.transform.localPosition = new Vector3(322, -(detailsNo * (newRTSlot.GetComponent<RectTransform>().sizeDelta.y) + detailsNo * 10 + 20), 0f);
            detailsNo += 1;
        }

        // Triple bets follow the same way, still on the shared counter.
        foreach (Bets _gh in GameController.Instance.gameHistoryList[selectedBetNumber].BetT) {
            GameObject newRTSlot = Instantiate(BetDetailsItem);
            newRTSlot.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);
            string betType = "";
            if (_gh.seatNo.Length == 1) {
                betType = "Single : ";
            } else if (_gh.seatNo.Length == 2) {
                betType = "Double : ";
            } else if (_gh.seatNo.Length == 3) {
                betType = "Triple :";
            }
            newRTSlot.transform.GetChild(0).GetComponent<Text>().text = betType + _gh.seatNo;
            newRTSlot.transform.GetChild(1).GetComponent<Text>().text = _gh.chips.ToString();
            newRTSlot.transform.GetChild(2).GetComponent<Text>().text = _gh.prize.ToString();
            newRTSlot.name = _gh.seatNo + "D";
            spawnedHistoryItems.Add(newRTSlot);

            newRTSlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            newRTSlot.transform.localPosition = new Vector3(322, -(detailsNo * (newRTSlot.GetComponent<RectTransform>().sizeDelta.y) + detailsNo * 10 + 20), 0f);
            detailsNo += 1;
        }

        // Group bets show a card sprite in child 0 for the JJ types and the group id for the
        // others.
        foreach (GroupBets _gh in GameController.Instance.gameHistoryList[selectedBetNumber].GroupBs) {
            GameObject newRTSlot = Instantiate(BetDetailsItem);
            newRTSlot.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);
            string groupID = _gh.groupID;
            switch (UIManager.Instance.gameType) {
                case GameUtils.GameType.GameJJ:
                case GameUtils.GameType.GameJJ16C:
                case GameUtils.GameType.GameJJ2:
                    // For GameJJ, GameJJ16C and GameJJ2, child 0 must carry an Image for the card
                    // sprite, and for GameJJ52C ResultProcess52C picks the sprite. Other types
                    // need a Text in child 0 for the group id.
                    newRTSlot.transform.GetChild(0).GetComponent<Image>().sprite = JJResultProcess(_gh.seatNo);
                    break;
                case GameUtils.GameType.GameJJ52C:
                    newRTSlot.transform.GetChild(0).GetComponent<Image>().sprite = ResultProcess52C(_gh.seatNo);
                    break;
                default:
                    newRTSlot.transform.GetChild(0).GetComponent<Text>().text = groupID;
                    break;
            }

            newRTSlot.transform.GetChild(1).GetComponent<Text>().text = _gh.chips.ToString();
            newRTSlot.transform.GetChild(2).GetComponent<Text>().text = _gh.prize.ToString();
            newRTSlot.name = _gh.seatNo + "D";
            spawnedHistoryItems.Add(newRTSlot);

            

            newRTSlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            newRTSlot.transform.localPosition = new Vector3(322, -(detailsNo * (newRTSlot.GetComponent<RectTransform>().sizeDelta.y) + detailsNo * 10 + 20), 0f);
            detailsNo += 1;
        }

    }

    private void PreparePayslip() {
        LinkedList<PayslipSlot> singleSeats = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> doubleSeats = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> tripleSeats = new LinkedList<PayslipSlot>();

        GameController gameController = GameController.Instance;
        Dictionary<string, int> betMap = UIManager.Instance.seatBetDict;

        foreach (string seat in betMap.Keys) {
            int betCount = betMap[seat];
            int betPrice = gameController.betPriceMap[seat.Length];
            PayslipSlot slot = new PayslipSlot(seat, betCount, betCount * betPrice);

            switch (seat.Length) {
                case 1:
                    singleSeats.AddLast(slot);
                    break;
                case 2:
                    doubleSeats.AddLast(slot);
                    break;
                case 3:
                    tripleSeats.AddLast(slot);
                    break;
            }

        }
        List<PayslipSlot> singles = singleSeats.OrderBy(t => System.Convert.ToInt32(t.seat)).ToList();
        List<PayslipSlot> doubles = doubleSeats.OrderBy(t => System.Convert.ToInt32(t.seat)).ToList();
        List<PayslipSlot> triples = tripleSeats.OrderBy(t => System.Convert.ToInt32(t.seat)).ToList();

        PopulatePaySlip(singles, 1);
        PopulatePaySlip(doubles, 2);
        PopulatePaySlip(triples, 3);
    }

    private void ClearPayslip(GameObject payslipContainer) {
        foreach (Transform child in payslipContainer.transform.GetChild(0).GetChild(0)) {
            Destroy(child.gameObject);
        }

    }

    /// <summary>
    /// Destroys the old result rows, then builds new ones from resulthistory.
    /// </summary>
    private void PrepareResultHistory() {
        ClearResultHistory(resultCont);
        PopulateResultHistory(resulthistory);
    }

    /// <summary>
    /// Destroy only marks each child. Unity removes them at the end of the frame, so until then old
    /// and new rows share the content.
    /// </summary>
    private void ClearResultHistory(GameObject resultConstant) {
        foreach (Transform child in resultConstant.transform.GetChild(0).GetChild(0)) {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Clears the history rows and draws the rounds now in GameController.Instance.gameHistoryList.
    /// ToList hands PopulateGameHistory a copy, so row order and indexes match the list as it is at
    /// this moment.
    /// </summary>
    private void PrepareGameHistory() {
        ClearGameHistory(gameHistoryCont);
        GameController gameController = GameController.Instance;

        PopulateGameHistory(gameController.gameHistoryList.ToList());
    }

    /// <summary>
    /// Uses the same deferred Destroy. DetailsPressed also calls it on betDetailsConstant, and
    /// OnDestroy on gameHistoryCont.
    /// </summary>
    private void ClearGameHistory(GameObject gameHistoryContainer) {
        foreach (Transform child in gameHistoryContainer.transform.GetChild(0).GetChild(0)) {
            Destroy(child.gameObject);
        }
    }

    public void PopulatePaySlip(List<PayslipSlot> payslipSlots, int section) {
    }

    /// <summary>
    /// Draws one row per round in the given order and sums the page totals. Content height is 50 ×
    /// 11 per row (n + n × 10), so 20 rounds give 11000, and the current width is kept. Row n goes
    /// to y = -(n × h + n × 10) - 45, where h is the row height, so with h = 50 rows sit at -45,
    /// -105 and -165. x is 780, 850 or 600 depending on type.
    /// </summary>
    void PopulateGameHistory(List<History> gameHistoryList) {
        int gameHistoryObjCount = 0;

        // Reset at the start, so each redraw counts only this page.
        totalPlay = 0;
        totalWin = 0;
        totalEndpoint = 0;

        Vector2 rtCont = new Vector2(gameHistoryCont.transform.GetChild(0).GetChild(0).
                GetComponent<RectTransform>().sizeDelta.x, 50);

        Debug.Log("count: " + gameHistoryList.Count);
        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
            new Vector2(rtCont.x, rtCont.y * (gameHistoryList.Count + gameHistoryList.Count * 10));

        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition 
            = new Vector3(0f, 0f, 0f);


        // There is no default case. A type without a branch gets no rows, and historyLoadingPanel
        // keeps its state.
        switch (UIManager.Instance.gameType) {
            
            case GameUtils.GameType.TRIPLE_CHANCE:
                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    // SetParent with true keeps the world position. localScale and localPosition
                    // are overwritten below, so the final layout comes from those lines.
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    // Serial numbers restart at 1 on each page, because the counter starts at 0 on
                    // every call.
                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = _gh.gameId;
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = _gh.luckyNo;

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(780f, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    // The names "0H", "1H" and so on are the index into gameHistoryList that
                    // DetailsPressed parses back from selectedTicket.
                    newHistorySlot.name = gameHistoryObjCount + "H";

                    gameHistoryObjCount += 1;

                    // TRIPLE_CHANCE and DOUBLE_CHANCE write the totals inside the loop, so on an
                    // empty page the texts keep their previous values.
                    totalPlayTxt.text = totalPlay.ToString();
                    totalWinTxt.text = totalWin.ToString();
                    totalEndpointTxt.text = totalEndpoint.ToString();
                }
                historyLoadingPanel.SetActive(false);
                break;
            case GameUtils.GameType.GameS2W:
            case GameUtils.GameType.GameS2W2:
                
                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = _gh.gameId;
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = _gh.luckyNo;

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    // GameS2W types place rows at x = 850 and log each row's world x.
                    newHistorySlot.transform.localPosition = new Vector3(850f, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10)-45, 0f);
                    Debug.Log(newHistorySlot.transform.position.x);
                    newHistorySlot.name = gameHistoryObjCount + "H";

                    gameHistoryObjCount += 1;
                }

                // GameS2W types write the totals after the loop, so an empty page shows 0.
                if (totalPlayTxt) {
                    totalPlayTxt.text = totalPlay.ToString();
                }
                if (totalWinTxt) {
                    totalWinTxt.text = totalWin.ToString();
                }
                if (totalEndpointTxt) {
                    totalEndpointTxt.text = totalEndpoint.ToString();
                }
                gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition
            = new Vector3(0f, 0f, 0f);
                historyLoadingPanel.SetActive(false);
                break;
            case GameUtils.GameType.DOUBLE_CHANCE:
                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    // DOUBLE_CHANCE rows tint child 0 black before their texts are filled.
                    newHistorySlot.transform.GetChild(0).GetComponent<Image>().color = Color.black;
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = _gh.gameId;
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = _gh.luckyNo;

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(780, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";

                    gameHistoryObjCount += 1;

                    totalPlayTxt.text = totalPlay.ToString();
                    totalWinTxt.text = totalWin.ToString();
                    totalEndpointTxt.text = totalEndpoint.ToString();
                }
                historyLoadingPanel.SetActive(false);
                break;
            case GameUtils.GameType.GameJJ:
            case GameUtils.GameType.GameJJ16C:
            case GameUtils.GameType.GameJJ2:
                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = (_gh.gameId);
                    // JJ types show the card as text: "12" becomes "QD" for GameJJ. These branches
                    // leave the total texts unchanged.
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = JJResultProcessTxt(_gh.luckyNo);
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";

                    gameHistoryObjCount += 1;
                }

                historyLoadingPanel.SetActive(false);
                break;
            case GameUtils.GameType.GameJJ52C:
                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    // GameJJ52C's row prefab uses different child names and an Image for the
                    // result. Only the play and win totals are written afterwards.
                    newHistorySlot.transform.Find("S.No").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("HandID").GetComponent<Text>().text = (_gh.gameId);
                    newHistorySlot.transform.Find("Result").GetComponent<Image>().sprite = ResultProcess52C(_gh.luckyNo);
                    newHistorySlot.transform.Find("Play").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("Won").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("End").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";

                    gameHistoryObjCount += 1;
                }

                historyLoadingPanel.SetActive(false);
                totalPlayTxt.text = totalPlay.ToString();
                totalWinTxt.text = totalWin.ToString();
                break;
            case GameUtils.GameType.RT1:
                // RT1, ABC1, SELTEVIO, TFC1 and HR1 size the content at 60 × 2 per row with zero
                // width, so 10 rows give 1200.
                rtCont = new Vector2(0, 60);


                gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
                    new Vector2(rtCont.x, rtCont.y * (gameHistoryList.Count + gameHistoryList.Count));

                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = (_gh.gameId);
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = (_gh.luckyNo);
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;
                    

                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";
                    gameHistoryObjCount += 1;
                }


                historyLoadingPanel.SetActive(false);
                // RT1, ABC1/SELTEVIO, TFC1 and HR1 write the play and win totals when the texts
                // are assigned, and leave totalEndpointTxt unchanged.
                if (totalPlayTxt) {
                    totalPlayTxt.text = totalPlay.ToString();
                }
                if (totalWinTxt) {
                    totalWinTxt.text = totalWin.ToString();
                }
                break;
            case GameUtils.GameType.SELTEVIO:
            case GameUtils.GameType.ABC1:
                rtCont = new Vector2(0, 60);


                gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
                    new Vector2(rtCont.x, rtCont.y * (gameHistoryList.Count + gameHistoryList.Count));

                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = (_gh.gameId);
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = (_gh.luckyNo);
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";
                    gameHistoryObjCount += 1;
                }


                historyLoadingPanel.SetActive(false);
                if (totalPlayTxt) {
                    totalPlayTxt.text = totalPlay.ToString();
                }
                if (totalWinTxt) {
                    totalWinTxt.text = totalWin.ToString();
                }
                break;
            case GameUtils.GameType.TFC1:
                rtCont = new Vector2(0, 60);


                gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
                    new Vector2(rtCont.x, rtCont.y * (gameHistoryList.Count + gameHistoryList.Count));

                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = (_gh.gameId);
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = (_gh.luckyNo);
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";
                    gameHistoryObjCount += 1;
                }


                historyLoadingPanel.SetActive(false);
                if (totalPlayTxt) {
                    totalPlayTxt.text = totalPlay.ToString();
                }
                if (totalWinTxt) {
                    totalWinTxt.text = totalWin.ToString();
                }
                break;
            case GameUtils.GameType.HR1:
                rtCont = new Vector2(0, 60);


                gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
                    new Vector2(rtCont.x, rtCont.y * (gameHistoryList.Count + gameHistoryList.Count));

                foreach (History _gh in gameHistoryList) {
                    GameObject newHistorySlot = Instantiate(gameHistoryPrefab);
                    newHistorySlot.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);

                    newHistorySlot.transform.Find("SNOTxt").GetComponent<Text>().text = (gameHistoryObjCount + 1).ToString();
                    newHistorySlot.transform.Find("GameIdTxt").GetComponent<Text>().text = (_gh.gameId);
                    newHistorySlot.transform.Find("ResultTxt").GetComponent<Text>().text = (_gh.luckyNo);
                    newHistorySlot.transform.Find("BetTxt").GetComponent<Text>().text = _gh.bet.ToString();
                    newHistorySlot.transform.Find("WonTxt").GetComponent<Text>().text = _gh.win.ToString();
                    int unMatch = _gh.bet - _gh.win;
                    newHistorySlot.transform.Find("BalTxt").GetComponent<Text>().text = unMatch.ToString();

                    totalPlay += _gh.bet;
                    totalWin += _gh.win;
                    totalEndpoint += unMatch;


                    newHistorySlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    newHistorySlot.transform.localPosition = new Vector3(600, -(gameHistoryObjCount * (newHistorySlot.GetComponent<RectTransform>().sizeDelta.y) + gameHistoryObjCount * 10) - 45, 0f);
                    newHistorySlot.name = gameHistoryObjCount + "H";
                    gameHistoryObjCount += 1;
                }


                historyLoadingPanel.SetActive(false);
                if (totalPlayTxt) {
                    totalPlayTxt.text = totalPlay.ToString();
                }
                if (totalWinTxt) {
                    totalWinTxt.text = totalWin.ToString();
                }
                break;
        }

    }

    /// <summary>
    /// Content is 1560 wide and 70 per result, so 12 results give 840. Row n sits at y = -(n × h +
    /// n × 10), where h is the row's own height.
    /// </summary>
    void PopulateResultHistory(List<ResultHistory> resultHis) {
        int resultHistoryObjCount = 0;

        Vector2 rtCont = new Vector2(1560, 70);

        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
            new Vector2(rtCont.x, rtCont.y * resultHis.Count);
        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        foreach (ResultHistory _gh in resultHis) {
            GameObject newRTSlot = Instantiate(resultPrefab);
            // Parented with false, so the prefab's local layout is kept until the row is
            // repositioned.
            newRTSlot.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);

            newRTSlot.transform.Find("Time").GetComponent<Text>().text = _gh.date;

            // JJ types put the card sprite on Result's child 0 Image and blank its child 1 Text.
            // DOUBLE_CHANCE and the default write the result text on Result itself, so those
            // prefabs are built differently.
            switch (UIManager.Instance.gameType) {
                case GameUtils.GameType.GameJJ:
                case GameUtils.GameType.GameJJ16C:
                case GameUtils.GameType.GameJJ2:
                    newRTSlot.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = JJResultProcess(_gh.result);
                    newRTSlot.transform.Find("Result").GetChild(1).GetComponent<Text>().text = "";
                    break;
                case GameUtils.GameType.DOUBLE_CHANCE:
                    newRTSlot.transform.Find("Result").GetComponent<Text>().text = _gh.result;
                    break;
                case GameUtils.GameType.GameJJ52C:
                    newRTSlot.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = ResultProcess52C(_gh.result);
                    newRTSlot.transform.Find("Result").GetChild(1).GetComponent<Text>().text = "";
                    break;
                default:
                    newRTSlot.transform.Find("Result").GetComponent<Text>().text = _gh.result;
                    break;
            }

            newRTSlot.name = resultHistoryObjCount + "R";

            newRTSlot.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            newRTSlot.transform.localPosition = new Vector3(0, -(resultHistoryObjCount * (newRTSlot.GetComponent<RectTransform>().sizeDelta.y) + resultHistoryObjCount * 10), 0f);
            resultHistoryObjCount += 1;
        }

        // Lowered only after every result row is built.
        resultLoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Turns a two-character JJ result into rank plus suit. The first digit is a rank whose table
    /// depends on the game type (GameJJ and GameJJ2: 0 J, 1 Q, 2 K; GameJJ16C: 0 A, 1 J, 2 Q, 3 K).
    /// The second digit is a suit (0 H, 1 S, 2 D, 3 C). "02" in GameJJ16C gives "AD". Any other
    /// length returns "", and a digit outside a table leaves that part empty.
    /// </summary>
    string JJResultProcessTxt(string data) {
        string num = "";
        string suit = "";
        if (data.Length == 2) {
            switch (UIManager.Instance.gameType) {
                case GameUtils.GameType.GameJJ:
                case GameUtils.GameType.GameJJ2:
                    switch (data.Substring(0, 1)) {
                        case "0": num = "J"; break;
                        case "1": num = "Q"; break;
                        case "2": num = "K"; break;
                    }
                    break;
                case GameUtils.GameType.GameJJ16C:
                    switch (data.Substring(0, 1)) {
                        case "0": num = "A"; break;
                        case "1": num = "J"; break;
                        case "2": num = "Q"; break;
                        case "3": num = "K"; break;
                    }
                    break;
            }

            switch (data.Substring(1, 1)) {
                case "0": suit = "H"; break;
                case "1": suit = "S"; break;
                case "2": suit = "D"; break;
                case "3": suit = "C"; break;
            }

        }
        return num + suit;
    }

    /// <summary>
    /// Applies the same mapping as JJResultProcessTxt, then returns the sprite from resultImages
    /// named rank plus suit. If several sprites share the name the last one wins, and with no match
    /// or a length other than 2 it returns null.
    /// </summary>
    Sprite JJResultProcess(string data) {
        string num="";
        string suit="";
        Sprite selectedSprite = null;

        if (data.Length == 2) {
            

            switch (UIManager.Instance.gameType) {
                case GameUtils.GameType.GameJJ:
                case GameUtils.GameType.GameJJ2:
                    switch (data.Substring(0, 1)) {
                        case "0": num = "J"; break;
                        case "1": num = "Q"; break;
                        case "2": num = "K"; break;
                    }
                    break;
                case GameUtils.GameType.GameJJ16C:
                    switch (data.Substring(0, 1)) {
                        case "0": num = "A"; break;
                        case "1": num = "J"; break;
                        case "2": num = "Q"; break;
                        case "3": num = "K"; break;
                    }
                    break;
            }

            switch (data.Substring(1, 1)) {
                case "0": suit = "H"; break;
                case "1": suit = "S"; break;
                case "2": suit = "D"; break;
                case "3": suit = "C"; break;
            }

            foreach(Sprite sprite in resultImages) {
                if(sprite.name == num+suit) {
                    selectedSprite = sprite;
                }
            }
           
        }

        return selectedSprite;
    }

    /// <summary>
    /// Reads a 52-card result. The first character is the suit (0 H, 1 S, 2 D, 3 C), and the rest
    /// is a rank index from 0 to 12 mapped to A, 2–10, J, Q, K. A three-character value takes two
    /// rank digits, so "211" gives suit D, rank Q and the sprite name "DQ", while "19" gives "S10".
    /// The value needs at least two characters, because Substring(1, 1) runs before the length
    /// check.
    /// </summary>
    Sprite ResultProcess52C(string data) {
        string num = "";
        string suit = "";
        Sprite selectedSprite = null;

        string cardType = data.Substring(0, 1);
        string cardNo;

        cardNo = data.Substring(1, 1);

        if (data.Length == 3) {

            cardNo = data.Substring(1, 2);
        }



        switch (cardType) {
        
            case "0": suit = "H"; break;
            case "1": suit = "S"; break;
            case "2": suit = "D"; break;
            case "3": suit = "C"; break;
        }

        switch (cardNo) {
                case "0": num = "A"; break;
                case "1": num = "2"; break;
                case "2": num = "3"; break;
                case "3": num = "4"; break;
                case "4": num = "5"; break;
                case "5": num = "6"; break;
                case "6": num = "7"; break;
            case "7": num = "8"; break;
            case "8": num = "9"; break;
            case "9": num = "10"; break;

            case "10": num = "J"; break;
            case "11": num = "Q"; break;
            case "12": num = "K"; break;
            }

        

        // The last sprite with a matching name wins. With no match the result stays null.
        foreach (Sprite sprite in resultImages) {
            if (sprite.name == suit + num) {
                selectedSprite = sprite;
            }
        }

        return selectedSprite;
    }


    /// <summary>
    /// Destroys the history rows along with the panel.
    /// </summary>
    private void OnDestroy() {
        ClearGameHistory(gameHistoryCont);
    }
}
