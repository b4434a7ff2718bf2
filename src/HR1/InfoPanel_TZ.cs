/*
 * Runs the game's information window with four tabs (history, result, rules, report): each tab
 * button plays the chips sound, and EnablePanel shows only that tab's panel and highlights its
 * button. The history tab fetches the player's records over HTTP for the current game and parses
 * the JSON with LitJson into History objects kept in GameTez.gameHistoryList. It then rebuilds the
 * scrolling list by destroying the old rows and instantiating one HistoryItem_TZ per record,
 * summing play, win and end totals. Opening or closing the window through EnablePanel(bool) always
 * selects the rules tab.
 */
namespace HR1
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using LitJson;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.Networking;
    using UnityEngine.UI;

    public class InfoPanel_TZ : MonoBehaviour
    {
        [Space]
        public UnityEngine.UI.Button closeBtn;
        [Header("Buttons")]
        public UnityEngine.UI.Button historyBtn;
        public UnityEngine.UI.Button resultBtn;
        public UnityEngine.UI.Button rulesBtn;
        public UnityEngine.UI.Button reportBtn;
        [Header("Sprite")]
        public Sprite enableBtnBg;
        public Sprite disableBtnBg;
        [Header("Panels")]
        public GameObject historyPanel;
        public GameObject resultPanel;
        public GameObject rulesPanel;
        public GameObject reportPanel;
        [Header("Loading panels")]
        public GameObject historyloadingpanel;
        [Header("Prefabs")]
        public GameObject historyPrefab;
        public GameObject resultPrefab;
        [Header("Constants")]
        public GameObject gameHistoryCont;
        public GameObject resultCont;

        public UnityEngine.UI.Text playTotalT;
        public UnityEngine.UI.Text wonTotalT;
        public UnityEngine.UI.Text endPTotalT;
        /// <summary>
        /// Pages of up to 200 entries in the server's totalCount, set in LoadData; e.g. 450 entries
        /// give 3.
        /// </summary>
        public int totalPages;
        public int currentpageNumber;
        public int totalCurrentEntry;
        public int currentOffset;

        /// <summary>
        /// Becomes clickable once GameHistoryClciked stores a ticket id in selectedTicket.
        /// </summary>
        public UnityEngine.UI.Button detailsBtn;
        public string selectedTicket;

        /// <summary>
        /// Looked up through the parents on every access, so this panel must sit under a GameTez.
        /// </summary>
        private GameTez gameS => GetComponentInParent<GameTez>();

        private void Awake()
        {
            // Clearing runtime listeners first leaves each tab button with exactly one handler,
            // even if Awake's bindings were added before.
            historyBtn.onClick.RemoveAllListeners();
            resultBtn.onClick.RemoveAllListeners();
            rulesBtn.onClick.RemoveAllListeners();
            reportBtn.onClick.RemoveAllListeners();

            historyBtn.onClick.AddListener(OnHistoryClicked);
            resultBtn.onClick.AddListener(OnResultClicked);
            rulesBtn.onClick.AddListener(OnRuleClicked);
            reportBtn.onClick.AddListener(OnReportClicked);
            closeBtn.onClick.AddListener(() =>
            {
                // Closing goes through EnablePanel(bool), which hides the window and then switches
                // to the rules tab.
                EnablePanel(false);
            });
        }

        public void GameHistoryClciked(string id)
        {
            selectedTicket = id;
            detailsBtn.interactable = true;
        }

        /// <summary>
        /// Opens the history tab with the loading overlay up. The overlay comes down at the end of
        /// PopulateGameHistory, or in LoadData when the request fails.
        /// </summary>
        internal void OnHistoryClicked()
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            EnablePanel(PanelState.HISTORY, true);

            historyloadingpanel.SetActive(true);

            // Both values count milliseconds from the Unix epoch to the start of today; "####"
            // prints them without decimals. They are only logged, not added to the request.
            System.DateTime datumStart = new System.DateTime(1970, 1, 1);

            var yesterday = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            var tomorrow = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            var yesterdayDoubleString = yesterday.Subtract(datumStart).TotalMilliseconds.ToString("####");

            var tomorrowDoubleString = tomorrow.Subtract(datumStart).TotalMilliseconds.ToString("####");
            Debug.Log(yesterdayDoubleString + " " + tomorrowDoubleString);
            //set the url

            historyloadingpanel.SetActive(true);
            // The query carries the user name from the shared GameController and this game's
            // gameID.
            string url = "http://203.0.113.10:9097/history/gameHistoryREST/gameHistoryREST/index?username=" + Galnevio.GameController.Instance.userName + "&gameName=" + gameS.gameID;
            Debug.Log(url);
            // The window must be active here because Unity cannot start a coroutine on an inactive
            // GameObject.
            gameObject.SetActive(true);
            StartCoroutine(LoadData(url));
        }

        private void OnResultClicked()
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            EnablePanel(PanelState.RESULT, true);
        }

        private void OnRuleClicked()
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            EnablePanel(PanelState.RULES, true);
        }

        private void OnReportClicked()
        {
            gameS.PlayMusic(GameUtils.Music.CHIPS);
            EnablePanel(PanelState.REPORT, true);
        }

        /// <summary>
        /// Downloads the history JSON and turns each entry into a History record. The response must
        /// be an object with a "data" array and a "totalCount" number. The using block disposes the
        /// request after parsing finishes.
        /// </summary>
        IEnumerator LoadData(string url)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                yield return www.SendWebRequest();

                // Polls once per frame until the download handler also reports done.
                while (!www.downloadHandler.isDone)
                {
                    yield return null;
                }

                // A failed request has nothing to parse: the overlay comes down and the rows stay.
                if (!string.IsNullOrEmpty(www.error))
                {
                    historyloadingpanel.SetActive(false);
                    yield break;
                }

                string json = www.downloadHandler.text;
                JsonData dataSet = LitJson.JsonMapper.ToObject(json);

                // The shared list is emptied only after a successful request, so a failed fetch
                // keeps the earlier records.
                gameS.gameHistoryList.Clear();

                totalCurrentEntry = 0;

                JsonData data = dataSet["data"];

                // Each cast must match how LitJson read the field: counts, ids and seat chips as
                // int, chip totals and prizes as double, seat numbers and groups as strings.
                int totalEntryCount = (int)dataSet["totalCount"];
                totalPages = 0;
                Debug.Log(totalEntryCount + " total entrys");
                // Counts pages of 200: the loop adds one page for each 200 beyond the first, and
                // the check below adds the last. E.g. 450 gives 2 + 1 = 3, 200 gives 0 + 1 = 1,
                // and 0 gives 0.
                for (int allcount = totalEntryCount; allcount > 200; allcount -= 200)
                {

                    totalPages++;
                }
                if (totalEntryCount > 0)
                {

                    totalPages++;
                }
                for (int i = 0; i < data.Count; i++)
                {
                    double totalPlayedChips = (double)data[i]["playedChips"];
                    double totalWinChips = (double)data[i]["winChips"];
                    int gameId = (int)data[i]["gameId"];
                    double bonus = (double)data[i]["bonusSpinVal"];

                    double luckyNo = (double)data[i]["luckyNo"];
                    double startChips = (double)data[i]["startChips"];
                    double endChips = (double)data[i]["endChips"];

                    List<Bets> OneBets10xSeats = new List<Bets>();
                    List<Bets> FiveBets50xSeats = new List<Bets>();
                    List<Bets> FourBets100xSeats = new List<Bets>();

                    string sGameid = gameId.ToString();

                    // Puts "TZ" in the middle of the id's digits, with the extra digit in the
                    // second half on odd lengths, e.g. 12345 becomes "12TZ345" and 1234 becomes
                    // "12TZ34".
                    int gameStrLength = sGameid.Length;
                    int gameStringHalf = gameStrLength / 2;
                    string sFirstHalf = sGameid.Substring(0, gameStringHalf);
                    string sSecondHalf = sGameid.Substring(gameStringHalf, gameStrLength - gameStringHalf);

                    sGameid = sFirstHalf + "TZ" + sSecondHalf;

                    for (int j = 0; j < data[i]["bets"].Count; j++)
                    {
                        string seatNo = (string)data[i]["bets"][j]["seatNo"];
                        int chipPerSeat = (int)data[i]["bets"][j]["chips"];
                        double prizePerSeat = (double)data[i]["bets"][j]["prize"];
                        Bets tempBet = new Bets(seatNo, chipPerSeat, prizePerSeat);
                        // Bets are grouped by seatNo length: one, two or three characters go to
                        // the three lists in turn; seats of any other length are not kept.
                        if (seatNo.Length == 1)
                        {
                            OneBets10xSeats.Add(tempBet);
                        }
                        else if (seatNo.Length == 2)
                        {
                            FiveBets50xSeats.Add(tempBet);
                        }
                        else if (seatNo.Length == 3)
                        {
                            FourBets100xSeats.Add(tempBet);
                        }
                    }

                    // Each list holds seats of one length, so string order matches numeric order
                    // for digit seats, e.g. "07" before "12".
                    OneBets10xSeats.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));
                    FiveBets50xSeats.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));
                    FourBets100xSeats.Sort((x, y) => x.seatNo.CompareTo(y.seatNo));


                    // Group bets stay in the order the server sent them.
                    List<GroupBets> m_groupBet = new List<GroupBets>();
                    for (int j = 0; j < data[i]["groupBets"].Count; j++)
                    {
                        string m_group = (string)data[i]["groupBets"][j]["group"];
                        string m_seatNo = (string)data[i]["groupBets"][j]["seatNo"];
                        int m_chipPerSeat = (int)data[i]["groupBets"][j]["chips"];
                        double m_prizePerSeat = (double)data[i]["groupBets"][j]["prize"];
                        GroupBets tempGroupBet = new GroupBets(m_group, m_seatNo, m_chipPerSeat, m_prizePerSeat);
                        m_groupBet.Add(tempGroupBet);
                    }
                    // Chip values are truncated to int. The fourth value is played minus won, e.g.
                    // 500 played and 120 won give 380.
                    gameS.gameHistoryList.Add(new History(sGameid, (int)totalWinChips, (int)totalPlayedChips, (int)(totalPlayedChips - totalWinChips), luckyNo.ToString(), OneBets10xSeats, FiveBets50xSeats, FourBets100xSeats, m_groupBet));
                }

                PrepareGameHistory();
            }
        }


        /// <summary>
        /// Old rows go first, then new ones are added to the same content object. Destroy takes
        /// effect at the end of the frame, but the new rows are positioned explicitly, so the old
        /// rows do not shift them.
        /// </summary>
        void PrepareGameHistory()
        {
            ClearGameHistory(gameHistoryCont);
            PopulateGameHistory(gameS.gameHistoryList);
        }

        void ClearGameHistory(GameObject gameHistoryContainer)
        {
            // Rows live under the first child of the container's first child, the same path
            // PopulateGameHistory fills and resizes.
            foreach (Transform child in gameHistoryContainer.transform.GetChild(0).GetChild(0).transform)
            {
                Destroy(child.gameObject);
            }
        }

        void PopulateGameHistory(List<History> gameHistoryList)
        {
            int count = 0;
            float totalp = 0;
            double totalw = 0;
            double totalendP = 0;

            // Keeps the content width and uses 50 as the per-record height unit.
            Vector2 historyTicketSize = new Vector2(gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta.x, 50.0f);
            Debug.Log("count: " + gameHistoryList.Count);

            // The content is 50 × (n + 10n) = 550 units tall per record, e.g. 4 records make it
            // 2200.
            gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(historyTicketSize.x, historyTicketSize.y * (gameHistoryList.Count + gameHistoryList.Count*10));

            foreach (History his in gameHistoryList)
            {
                GameObject historyobj = Instantiate(historyPrefab);
                historyobj.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), false);
                historyobj.GetComponent<HistoryItem_TZ>().UpdateHistory(count + 1, his);
                totalp = totalp + his.bet;
                totalw = totalw + his.win;
                // Each row's end value is its stake minus its win, summed into totalendP.
                double endP = his.bet - his.win;
                totalendP = totalendP + endP;

                historyobj.name = count + "H";
                historyobj.GetComponent<RectTransform>().transform.localScale = new Vector3(1, 1, 1);
                // Rows sit at x 50 and step down by their own height plus 10 each, e.g. row 2 of a
                // 40-high prefab lands at y = −(80 + 20) = −100.
                historyobj.transform.localPosition = new Vector3(50, -(count * historyobj.GetComponent<RectTransform>().sizeDelta.y + (count * 10)), 0);

                count++;
            }
            // The total labels are optional; Unity's null check skips any that are not assigned.
            if (playTotalT)
            {
                playTotalT.text = "" + totalp.ToString();
            }
            if (wonTotalT)
            {
                wonTotalT.text = "" + totalw.ToString();
            }
            if (endPTotalT)
            {
                endPTotalT.text = "" + totalendP.ToString();
            }

            // This is the success path's end for the loading overlay that OnHistoryClicked raised.
            historyloadingpanel.SetActive(false);
        }

        /// <summary>
        /// Every panel is hidden and every button greyed first, then only the chosen tab is set.
        /// With enable false all panels stay hidden, but the chosen button still gets the enabled
        /// sprite.
        /// </summary>
        void EnablePanel(PanelState panelState, bool enable)
        {
            historyPanel.SetActive(false);
            resultPanel.SetActive(false);
            rulesPanel.SetActive(false);
            reportPanel.SetActive(false);

            historyBtn.image.sprite = disableBtnBg;
            resultBtn.image.sprite = disableBtnBg;
            rulesBtn.image.sprite = disableBtnBg;
            reportBtn.image.sprite = disableBtnBg;

            switch (panelState)
            {
                case PanelState.HISTORY:
                    historyPanel.SetActive(enable);
                    historyBtn.image.sprite = enableBtnBg;
                    break;
                case PanelState.RESULT:
                    resultPanel.SetActive(enable);
                    resultBtn.image.sprite = enableBtnBg;
                    break;
                case PanelState.RULES:
                    rulesPanel.SetActive(enable);
                    rulesBtn.image.sprite = enableBtnBg;
                    break;
                case PanelState.REPORT:
                    reportPanel.SetActive(enable);
                    reportBtn.image.sprite = enableBtnBg;
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the whole window, then selects the rules tab, which also plays the chips
        /// sound.
        /// </summary>
        internal void EnablePanel(bool enable)
        {
            gameObject.SetActive(enable);
            OnRuleClicked();
        }
        private enum PanelState
        {
            HISTORY,
            RESULT,
            RULES,
            REPORT
        }
    }
}
