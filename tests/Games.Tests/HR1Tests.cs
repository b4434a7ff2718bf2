/*
 * Drives the horse race room HR1 through the Client harness: bets with undo, remove mode and
 * double, the race and its win, repeating bets, the info panel's results and report, a return from
 * the background, a history request that fails, and bets refused at the balance or the single bet
 * limit. Enter sets the server's only room, its result time and single bet limit, logs in and
 * opens the room.
 */
using System.Collections.Generic;
using Xunit;

public class HR1Tests
{
    /// <summary>
    /// Logs in and enters the horse race, the server's only room (so the seed alone sets its
    /// draws); `reset` comes after the race and the win dialog.
    /// </summary>
    static Client Enter(string name = "player1", string password = "pass1", int limit = 5000, int resultSeconds = 25)
    {
        // Only the background test shortens the result time, so its next round comes sooner.
        Client client = new Client(s => { s.Rooms = new List<string> { "HR1" }; s.ResultSeconds = resultSeconds; s.SingleBetLimit = limit; });
        client.LogIn(name, password);
        client.Do("click HR1\nwait 1");
        return client;
    }

    [Fact]
    public void ARaceFromTheBetsToTheWinAndBackToTheLobby()
    {
        Client client = Enter();
        // Trace with chip50: 1 gets 50 twice, 3 gets 50, and the right click takes 1 back to 50;
        // remove mode takes 3 off; the double makes 1 100, leaving 5000 - 100 = 4900.
        client.Do("click chip50\nclick 1\nclick 1\nclick 3\nrclick 1\nclick removeBtn\nclick 3\nclick doubleBtn");
        Assert.Equal("100", Client.Text("1/stake/amount"));
        Assert.Equal("4900", Client.Text("gameHR(Clone)/balTxt"));
        // After clearing, 100 on 5 and on 2 leaves 4800.
        client.Do("click clearBtn\nclick chip100\nclick 5\nclick 2");
        Assert.Equal("4800", Client.Text("gameHR(Clone)/balTxt"));

        // Thirteen seconds in, betting has closed and the clear button is off.
        string screen = client.Do("wait 13");
        Assert.Contains("clearBtn [button disabled]", screen);
        screen = client.Do("wait 18");
        Assert.Contains("statusMsgTxt \"YOU WIN\"", screen);
        Assert.Contains("horseTxt \"Horse 5\"", screen);
        // Horse 5 pays 5 times its 100, and the lost 100 on 2 is not counted.
        Assert.Contains("winTxt \"500\"", screen);
        Assert.Contains("his0\n        horse \"Horse 5\"", screen);

        client.Do("wait 10\nclick repeatBtn");
        // 4800 + 500 = 5300, and the repeated 100 on 5 and on 2 take it to 5100.
        Assert.Equal("5100", Client.Text("gameHR(Clone)/balTxt"));
        Assert.Equal("100", Client.Text("2/stake/amount"));
        Assert.Contains("gameTiles", client.Do("click exitBtn\nwait 1"));
    }

    /// <summary>Seed 7 draws horse 5 and then horse 4: 10 on 1 and on 5 (wins 50), then 50 on 4 (wins 250).</summary>
    [Fact]
    public void TheInfoPanelShowsTodaysResultsAtOnceAndTheReportSumsTheRounds()
    {
        Client client = Enter();
        client.Do("click chip10\nclick 1\nclick 5\nwait 45\nclick chip50\nclick 4\nwait 45\nclick infoBtn\nwait 1");
        string screen = client.Do("click resultBtn\nwait 1");
        // The times are read back from the rows themselves, so only the order of results, newest
        // first, is pinned: 4, then 5.
        Assert.Contains("0R\n                Time \"" + Client.Text("his0/time") + "\"\n                Result \"4\"\n              1R\n                Time \"" + Client.Text("his1/time") + "\"\n                Result \"5\"", screen);

        screen = client.Do("click reportBtn");
        // Played is 20 + 50 = 70; won is 50 + 250 = 300.
        Assert.Contains("reportTab\n        playedTxt \"70\"\n        wonTxt \"300\"", screen);
    }

    /// <summary>
    /// Away from 8 seconds before the end until just after it (the timer stands still meanwhile): the
    /// bet sent on return is refused, and the next round's reset comes while the timer still runs.
    /// </summary>
    [Fact]
    public void ABetRefusedAfterTheBackgroundComesOffAndTheRoundAfterTheLateResetTakesBets()
    {
        // The 50 on 1 goes down early; after 8 s the app is away for 9 s, and on return the bet is
        // refused and its 50 refunded.
        Client client = Enter(resultSeconds: 6);
        client.Do("click chip50\nclick 1\nwait 8\nleave 9\nwait 4.5");
        Assert.Equal("0", Client.Text("gameHR(Clone)/inplayTxt"));
        Assert.Equal("5000", Client.Text("gameHR(Clone)/balTxt"));

        // Thirty seconds on, the next round takes a bet of 50 on 2.
        client.Do("wait 30\nclick chip50\nclick 2");
        Assert.Equal("50", Client.Text("2/stake/amount"));
    }

    [Fact]
    public void TheHistoryTabDropsItsLoadingPanelWhenTheServerCannotBeReached()
    {
        Client client = Enter();
        // With the server list emptied, the history request cannot reach a server.
        UnityEngine.Networking.WebHosts.Servers.Clear();
        string screen = client.Do("click infoBtn\nwait 1\nclick historyBtn\nwait 1");
        Assert.Contains("historyBtn <enableBtnBg>", screen);
        Assert.DoesNotContain("historyLoadingPanel", screen);
    }

    [Fact]
    public void UndoTakesBackOneStepAndRemoveModeEndsWithTheLastChip()
    {
        Client client = Enter();
        // Trace: 10 then 50 on 2 make 60, the double makes 120, and the right click takes the
        // doubling back to 60.
        client.Do("click chip10\nclick 2\nclick chip50\nclick 2\nclick doubleBtn\nrclick 2");
        Assert.Equal("60", Client.Text("2/stake/amount"));
        // The right click takes the 50 back, remove mode takes the 10, and the last right click
        // finds nothing left.
        client.Do("rclick 2\nclick removeBtn\nclick 2\nrclick 2");
        Assert.Equal("5000", Client.Text("gameHR(Clone)/balTxt"));
        Assert.Equal("0", Client.Text("gameHR(Clone)/inplayTxt"));
        // The click places a chip, so remove mode ended with the last chip.
        client.Do("click 2");
        Assert.Equal("50", Client.Text("2/stake/amount"));
    }

    /// <summary>
    /// Rows: player2 has 100, so 500 is refused outright and a double of 100 to 200 is refused
    /// after it is placed; player1 at a limit of 100 or 150 cannot reach 200 on one horse.
    /// </summary>
    [Theory]
    [InlineData("player2", "pass2", 5000, "click chip500\nclick 1", "", "100", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    [InlineData("player2", "pass2", 5000, "click chip100\nclick 1\nclick doubleBtn", "100", "0", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    [InlineData("player1", "pass1", 100, "click chip100\nclick 1\nclick 1", "100", "4900", "Maximum bet limit reached")]
    [InlineData("player1", "pass1", 150, "click chip100\nclick 1\nclick doubleBtn", "100", "4900", "Maximum bet limit reached")]
    public void ABetPastTheBalanceOrTheLimitShowsItsMessage(string name, string password, int limit, string clicks, string stake, string balance, string message)
    {
        Client client = Enter(name, password, limit);
        client.Do(clicks);
        Assert.Equal(stake, Client.Text("1/stake/amount"));
        Assert.Equal(balance, Client.Text("gameHR(Clone)/balTxt"));
        Assert.Equal(message, Client.Text("statusMsgTxt"));
    }
}
