// The info panel every game prefab carries (InfoPanel; HR1's also InfoPanel_TZ): the tab buttons,
// the rules, history, bet details, results, report and paycheck tabs, the row prefabs and the day
// picker of the results.
using System.Collections.Generic;
using HR1;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Gives the panel (made for the game's field) an InfoPanel and what it reads; the panel starts
    /// hidden. tz: HR1's panel, whose InfoPanel_TZ shares the tabs and the history list.
    /// </summary>
    static InfoPanel BuildInfoPanel(GameObject panel, bool tz = false)
    {
        InfoPanel info = panel.AddComponent<InfoPanel>();
        foreach (Button tab in new[] { info.rulesBtn, info.historyBtn, info.resultBtn, info.reportBtn })
            tab.gameObject.AddComponent<Image>();
        UnityEventTools.AddPersistentListener(info.rulesBtn.onClick, info.OnRulesPressed);
        UnityEventTools.AddPersistentListener(info.historyBtn.onClick, info.OnHistoryPressed);
        UnityEventTools.AddPersistentListener(info.resultBtn.onClick, info.OnResultPressed);
        UnityEventTools.AddPersistentListener(info.reportBtn.onClick, info.OnReportPressed);
        Button close = Btn(panel.transform, "closeBtn", info.OnCloseInfoDialog);
        info.rulesTab.AddComponent<Image>().sprite = new Sprite("rulesPage");

        // History: the rows, the page buttons and number, the totals and the Details button.
        Under(info.historyTab, info.gameHistoryCont, info.historyLoadingPanel, info.pageNumberTxt.gameObject, info.increaseBtn.gameObject, info.decreaseBtn.gameObject,
            info.detailsBtn.gameObject, info.totalPlayTxt.gameObject, info.totalWinTxt.gameObject, info.totalEndpointTxt.gameObject);
        UnityEventTools.AddPersistentListener(info.increaseBtn.onClick, () => info.ChangeReportPage(true));
        UnityEventTools.AddPersistentListener(info.decreaseBtn.onClick, () => info.ChangeReportPage(false));
        UnityEventTools.AddPersistentListener(info.detailsBtn.onClick, info.DetailsPressed);
        info.detailsBtn.interactable = false;

        // Bet details of the selected round, over the history, with its own close button.
        Under(info.betDetailsTab, info.betDetailsConstant);
        Btn(info.betDetailsTab.transform, "closeBtn", () => info.betDetailsTab.SetActive(false));
        info.betDetailsTab.SetActive(false);

        // Results: the rows, the View button and the day picker, whose popup (child 0) steps the day.
        Under(info.resultTab, info.resultCont, info.resultLoadingPanel, info.resultViewBtn.gameObject);
        UnityEventTools.AddPersistentListener(info.resultViewBtn.onClick, () => info.viewResultPressed(true));
        GameObject calendar = Obj("resultCalendar", info.resultTab.transform);
        GameObject popup = Obj("popup", calendar.transform);
        info.resultCalendar = calendar.AddComponent<CalendarController>();
        Btn(popup.transform, "previousDay", () => info.resultCalendar.ChangeDay(-1));
        Btn(popup.transform, "nextDay", () => info.resultCalendar.ChangeDay(1));
        Btn(calendar.transform, "dateBtn", () => popup.SetActive(true));
        popup.SetActive(false);

        info.reportTab.AddComponent<Report>();

        // Each container's rows go under its child 0's child 0.
        foreach (GameObject container in new[] { info.gameHistoryCont, info.resultCont, info.betDetailsConstant })
            Obj("content", Obj("viewport", container.transform).transform);
        foreach (GameObject loading in new[] { info.historyLoadingPanel, info.resultLoadingPanel })
        {
            Label(loading.transform, "msg", "Loading...");
            loading.SetActive(false);
        }

        // Row prefabs, kept under an inactive holder. A history row selects itself; its child 0 is
        // the background DC tints, then the texts every game fills (FC1's under its own names, its
        // result a card). A result row: Time, and Result (a text, or for the card games a card as
        // child 0 and a text as child 1). A bet row: the bet, the chips, the prize.
        GameObject prefabs = Obj("prefabs", panel.transform);
        Under(prefabs, info.gameHistoryPrefab, info.resultPrefab, info.BetDetailsItem);
        prefabs.SetActive(false);
        info.gameHistoryPrefab.AddComponent<Image>();
        UnityEventTools.AddPersistentListener(info.gameHistoryPrefab.AddComponent<Button>().onClick, info.gameHistoryPrefab.AddComponent<GameHistoryItem>().selectButton);
        Obj("bg", info.gameHistoryPrefab.transform, typeof(Image));
        foreach (string name in new[] { "SNOTxt", "GameIdTxt", "BetTxt", "WonTxt", "BalTxt", "ResultTxt", "S.No", "HandID", "Play", "Won", "End" })
            Label(info.gameHistoryPrefab.transform, name, "");
        Obj("Result", info.gameHistoryPrefab.transform, typeof(Image));
        Label(info.resultPrefab.transform, "Time", "");
        Text result = Label(info.resultPrefab.transform, "Result", "");
        Obj("card", result.transform, typeof(Image));
        Label(result.transform, "text", "");
        foreach (string name in new[] { "bet", "chips", "prize" })
            Label(info.BetDetailsItem.transform, name, "");

        // Cards as the JJ games ("KS") and FC1 ("S10") name their results.
        string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
        List<Sprite> cards = new List<Sprite>();
        foreach (string suit in new[] { "H", "S", "D", "C" })
            foreach (string rank in ranks)
            {
                cards.Add(new Sprite(rank + suit));
                cards.Add(new Sprite(suit + rank));
            }
        info.resultImages = cards.ToArray();

        if (tz)
        {
            // InfoPanel_TZ's own blank objects give way to the shared ones; its Awake adds its
            // listeners to the tab buttons after InfoPanel's, which are the prefab's and stay. Its
            // rows are HistoryItem_TZ.
            InfoPanel_TZ panelTZ = panel.AddComponent<InfoPanel_TZ>();
            foreach (Component c in new Component[] { panelTZ.closeBtn, panelTZ.historyBtn, panelTZ.resultBtn, panelTZ.rulesBtn, panelTZ.reportBtn, panelTZ.detailsBtn,
                panelTZ.playTotalT, panelTZ.wonTotalT, panelTZ.endPTotalT })
                Object.Destroy(c.gameObject);
            foreach (GameObject go in new[] { panelTZ.historyPanel, panelTZ.resultPanel, panelTZ.rulesPanel, panelTZ.reportPanel, panelTZ.historyloadingpanel,
                panelTZ.resultPrefab, panelTZ.gameHistoryCont, panelTZ.resultCont })
                Object.Destroy(go);
            panelTZ.closeBtn = close;
            panelTZ.historyBtn = info.historyBtn;
            panelTZ.resultBtn = info.resultBtn;
            panelTZ.rulesBtn = info.rulesBtn;
            panelTZ.reportBtn = info.reportBtn;
            panelTZ.detailsBtn = info.detailsBtn;
            panelTZ.historyPanel = info.historyTab;
            panelTZ.resultPanel = info.resultTab;
            panelTZ.rulesPanel = info.rulesTab;
            panelTZ.reportPanel = info.reportTab;
            panelTZ.historyloadingpanel = info.historyLoadingPanel;
            panelTZ.resultPrefab = info.resultPrefab;
            panelTZ.gameHistoryCont = info.gameHistoryCont;
            panelTZ.resultCont = info.resultCont;
            panelTZ.playTotalT = info.totalPlayTxt;
            panelTZ.wonTotalT = info.totalWinTxt;
            panelTZ.endPTotalT = info.totalEndpointTxt;
            Under(prefabs, panelTZ.historyPrefab);
            panelTZ.historyPrefab.AddComponent<HistoryItem_TZ>();
        }
        panel.SetActive(false);
        return info;
    }
}
