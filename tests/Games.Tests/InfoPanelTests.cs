using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The info panel a game's info button opens: history pages, bet details, results by day, the
/// report, rules and close. Rounds of 20 s (betting until 15 s) and 10 s of result.
/// </summary>
public class InfoPanelTests
{
    /// <summary>
    /// TC1 alone, so that seed 7 draws 747 and then 565: 10 on 7 and on 47 in the first round
    /// (both win, 990), 10 on 5 in the second (wins 90); the panel opens in the third.
    /// </summary>
    static Client TwoRoundsInTC1()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "TC1" });
        client.LogIn();
        client.Do("click TC1\nwait 2\nclick chips/chip10\nclick Container/7\nclick Container/47\nwait 30\nclick Container/5\nwait 30\nclick infoBtn\nwait 1");
        return client;
    }

    [Fact]
    public void TheInfoButtonOpensTheHistoryOfThePlayersRoundsNewestFirst()
    {
        string screen = TwoRoundsInTC1().Host.Screen();
        Assert.Contains("historyBtn <PressedSprite>", screen);
        Assert.Contains("0H [button]\n                SNOTxt \"1\"\n                GameIdTxt \"TC2\"\n                BetTxt \"10\"\n                WonTxt \"90\"\n                BalTxt \"-80\"\n                ResultTxt \"565\"", screen);
        Assert.Contains("1H [button]\n                SNOTxt \"2\"\n                GameIdTxt \"TC1\"\n                BetTxt \"20\"\n                WonTxt \"990\"\n                BalTxt \"-970\"\n                ResultTxt \"747\"", screen);
        Assert.Contains("totalPlayTxt \"30\"", screen);
        Assert.Contains("totalWinTxt \"1080\"", screen);
    }

    /// <summary>
    /// ABC1 alone, so that seed 7 deals the seven of hearts on Bahar and then the two of hearts on
    /// Andar: 50 on Andar and on Bahar in the first round, 50 on the seven of spades in the second.
    /// </summary>
    [Fact]
    public void ASelectedRoundShowsItsBets()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "ABC1" });
        client.LogIn();
        string screen = client.Do("click ABC1\nwait 2\nclick chip50\nclick ANDAR\nclick BAHAR\nwait 30\nclick S7\nwait 30\nclick infoBtn\nwait 1");
        Assert.Contains("detailsBtn [button disabled]", screen);

        screen = client.Do("click content/1H\nclick detailsBtn");
        Assert.Contains("bet \"AB_GRPA\"\n                chips \"50\"\n                prize \"0\"", screen);
        Assert.Contains("bet \"AB_GRPB\"\n                chips \"50\"\n                prize \"100\"", screen);
        Assert.DoesNotContain("AB_GRP1", screen);

        screen = client.Do("click betDetailsTab/closeBtn\nclick content/0H\nclick detailsBtn");
        Assert.Contains("S7D\n                bet \"AB_GRP1\"\n                chips \"50\"\n                prize \"0\"", screen);
        Assert.DoesNotContain("AB_GRPA", screen);
    }

    [Fact]
    public void TheReportSumsThePlayedAndWonChips()
    {
        string screen = TwoRoundsInTC1().Do("click reportBtn");
        Assert.Contains("reportTab\n        playedTxt \"30\"\n        wonTxt \"1080\"", screen);
        Assert.DoesNotContain("historyTab", screen);
    }

    /// <summary>
    /// 101 rounds with a bet in JJ1 (rounds of 8 s, betting for the first 3, and 4 s of result):
    /// a page holds 100, the second the first round alone.
    /// </summary>
    [Fact]
    public void NextAndPreviousPage()
    {
        Client client = new Client(s => { s.Rooms = new List<string> { "JJ1" }; s.RoundSeconds = 8; s.ResultSeconds = 4; });
        client.LogIn();
        client.Do("click JJ1\nwait 1\nclick chip10\nwait 8.8");
        for (int i = 0; i < 101; i++) client.Do("click 22\nwait 11.96");   // 12 s with the click's frame

        string screen = client.Do("click infoBtn\nwait 1");
        Assert.Contains("99H [button]", screen);
        Assert.DoesNotContain("100H", screen);
        Assert.Contains("pageNumberTxt \"1\"\n        increaseBtn [button]\n        decreaseBtn [button disabled]", screen);

        screen = client.Do("click increaseBtn\nwait 1");
        Assert.Contains("0H [button]\n                SNOTxt \"1\"\n                GameIdTxt \"JJ2\"", screen);
        Assert.DoesNotContain("1H [button]", screen);
        Assert.Contains("pageNumberTxt \"2\"\n        increaseBtn [button disabled]\n        decreaseBtn [button]", screen);

        screen = client.Do("click decreaseBtn\nwait 1");
        Assert.Contains("99H [button]", screen);
        Assert.Contains("pageNumberTxt \"1\"", screen);
    }

    /// <summary>ABC1 alone: its results are the server's 20 past draws of today, as its strip shows them.</summary>
    [Fact]
    public void ResultsOfTodayAndOfAChosenDay()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "ABC1" });
        client.LogIn();
        string screen = client.Do("click ABC1\nwait 2\nclick infoBtn\nwait 1\nclick resultBtn\nwait 1");
        Assert.Contains("19R", screen);
        Assert.DoesNotContain("20R", screen);
        for (int k = 0; k < 10; k++)
        {
            string result = Client.Text("content/" + k + "R/Result");
            Assert.Equal(result[0] == '1' ? "B" : "A", Client.Text("gamePlayHis/his" + k + "/side"));
            string[] suits = { "heart", "spade", "diamond", "club" };
            Assert.Equal(suits[result[1] - '0'] + result.Substring(2), GameObject.Find("gamePlayHis/his" + k + "/card").GetComponent<Image>().sprite.name);
        }
        string today = Client.Text("resultCalendar/dayTxt");
        string newest = Client.Text("content/0R/Time") + " " + Client.Text("content/0R/Result");

        screen = client.Do("click dateBtn\nclick previousDay\nclick resultViewBtn\nwait 1");
        Assert.NotEqual(today, Client.Text("resultCalendar/dayTxt"));
        Assert.DoesNotContain("0R", screen);
        Assert.Contains("resultViewBtn [button]", screen);

        screen = client.Do("click dateBtn\nclick nextDay\nclick resultViewBtn\nwait 1");
        Assert.Equal(today, Client.Text("resultCalendar/dayTxt"));
        Assert.Contains("19R", screen);
        Assert.Equal(newest, Client.Text("content/0R/Time") + " " + Client.Text("content/0R/Result"));
    }

    [Fact]
    public void RulesThenClose()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "ABC1" });
        client.LogIn();
        string screen = client.Do("click ABC1\nwait 2\nclick infoBtn\nwait 1\nclick rulesBtn");
        Assert.Contains("infoPanel\n      rulesTab <rulesPage>\n      rulesBtn <PressedSprite> [button]\n      historyBtn <NormalSprite> [button]", screen);

        screen = client.Do("click infoPanel/closeBtn");
        Assert.DoesNotContain("infoPanel", screen);
        Assert.Contains("infoBtn [button]", screen);
    }
}
