/*
 * Plays the AB1 room through a scripted Client: each test logs in, passes Do a newline-separated
 * list of commands (click, rclick, wait), then reads single values with Client.Text or searches
 * the screen text that Do returns. A settings callback given to the Client constructor changes
 * round lengths, the room list or the limits before the run.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class AB1Tests
{
    /// <summary>
    /// Builds one click per index from 0 to count-1, each index written in the given numeric
    /// format: Clicks("", 3, "D2") gives click 00, click 01 and click 02 on separate lines, and
    /// Clicks("A", 2) gives click A0 and click A1.
    /// </summary>
    static string Clicks(string prefix, int count, string format = "")
    {
        return string.Join("\n", Enumerable.Range(0, count).Select(i => "click " + prefix + i.ToString(format)));
    }

    [Fact]
    public void ARoundFromTheLobbyPaysEachWinningSeatAndTheExitLeadsBack()
    {
        Client client = new Client(s => s.ResultSeconds = 16);
        client.LogIn();
        client.Do("click AB1\nwait 2\nclick chip100\nclick A5\nclick A5\nclick B5\nrclick A5\nclick removeBtn\nclick B5");
        // player1 starts at 5000: the right click undid A5's second 100 and remove mode took B5's
        // chip back, so only 100 is staked.
        Assert.Equal("100", Client.Text("A5/chips"));
        Assert.Equal("", Client.Text("B5/chips"));
        Assert.Equal("4900.00", Client.Text("gameBalTxt"));

        // Every seat at 10, five random seats at 10 more, all doubled: each kind wins once.
        client.Do("click clearBtn\nclick chip10\nclick random5\n" + Clicks("", 100, "D2") + "\n" + Clicks("A", 10) + "\n" + Clicks("B", 10) + "\nclick doubleUpBtn");
        // The 100 number seats plus A0-A9 and B0-B9 make 120 seats at 10, which is 1200; random5
        // adds 50, making 1250, and doubling gives 2500.
        Assert.Equal("2500", Client.Text("txtInPlay"));
        Assert.Equal("2500.00", Client.Text("gameBalTxt"));

        string screen = client.Do("wait 23");
        string result = Client.Text("Result");
        Assert.Contains("txtMsg \"YOU WIN\"", screen);
        // The result is a two-digit number: its first digit picks the winning A seat and its
        // second the winning B seat.
        Assert.Equal("180", Client.Text("A" + result[0] + "/win"));
        Assert.Equal("180", Client.Text("B" + result[1] + "/win"));
        Assert.Equal(Client.Text("winDialog/winTripleTxt"), Client.Text(result + "/win"));
        int win = int.Parse(Client.Text("winDialog/winTxt"));
        // The dialog's total is 180 from each of the two digit seats plus what the number seat
        // paid.
        Assert.Equal(360 + int.Parse(Client.Text(result + "/win")), win);
        Assert.Equal((2500 + win) + ".00", Client.Text("gameBalTxt"));
        Assert.Equal(result, Client.Text("his0/number"));

        // After seven more seconds the wins and stakes are cleared; rebet restores the last board
        // with the doubling, so A0 holds 20.
        client.Do("wait 7");
        Assert.Equal("", Client.Text(result + "/win"));
        Assert.Equal("0", Client.Text("txtInPlay"));
        client.Do("click rebetBtn");
        Assert.Equal("2500", Client.Text("txtInPlay"));
        Assert.Equal("20", Client.Text("A0/chips"));

        screen = client.Do("click gameAB(Clone)/exitBtn\nwait 3");
        Assert.Contains("AB1 <", screen);
    }

    /// <summary>
    /// AB1 alone, so that seed 7 draws 74 and then 56: 10 on B9, A7 and 45 in the first round (A7
    /// wins 90), 50 on 56 in the second (wins 4500); the panel opens in the third.
    /// </summary>
    [Fact]
    public void TheInfoPanelListsTheRoundsWithTheirSeatsAndTheReportSumsThem()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "AB1" });
        client.LogIn();
        string screen = client.Do("click AB1\nwait 2\nclick chip10\nclick B9\nclick A7\nclick 45\nwait 30\nclick chip50\nclick 56\nwait 30\nclick infoBtn\nwait 1");
        // Rows run newest first, and BalTxt is the bet minus the win: 50 - 4500 = -4450 and 30 -
        // 90 = -60.
        Assert.Contains("0H [button]\n                SNOTxt \"1\"\n                GameIdTxt \"2\"\n                BetTxt \"50\"\n                WonTxt \"4500\"\n                BalTxt \"-4450\"\n                ResultTxt \"56\"", screen);
        Assert.Contains("1H [button]\n                SNOTxt \"2\"\n                GameIdTxt \"1\"\n                BetTxt \"30\"\n                WonTxt \"90\"\n                BalTxt \"-60\"\n                ResultTxt \"74\"", screen);

        screen = client.Do("click content/1H\nclick detailsBtn");
        Assert.Contains("45D\n                bet \"Double : 45\"\n                chips \"10\"\n                prize \"0\"\n              A7D\n                bet \"Double : A7\"\n                chips \"10\"\n                prize \"90\"\n              B9D\n                bet \"Double : B9\"\n                chips \"10\"\n                prize \"0\"", screen);

        screen = client.Do("click reportBtn");
        // The report sums both rounds: 50 + 30 = 80 played and 4500 + 90 = 4590 won.
        Assert.Contains("reportTab\n        playedTxt \"80\"\n        wonTxt \"4590\"", screen);
    }

    [Fact]
    public void UndoTakesBackOneStepAtATimeAndAnEmptiedBoardEndsRemoveMode()
    {
        Client client = new Client();
        client.LogIn();
        client.Do("click AB1\nwait 2\nclick chip10\nclick A5\nclick chip50\nclick A5\nclick doubleUpBtn\nrclick A5");
        // 10 and then 50 on A5 make 60, doubling makes 120, and the right click undoes the
        // doubling, which leaves 4940.
        Assert.Equal("60", Client.Text("A5/chips"));
        Assert.Equal("4940.00", Client.Text("gameBalTxt"));

        client.Do("click removeBtn\nclick A5\nclick A5");
        Assert.Equal("", Client.Text("A5/chips"));
        Assert.Equal("0", Client.Text("txtInPlay"));
        Assert.Equal("5000.00", Client.Text("gameBalTxt"));
        // Once the board is empty, remove mode is over, so this click places the selected 50 chip
        // again.
        client.Do("click A5");
        Assert.Equal("50", Client.Text("A5/chips"));
    }

    [Fact]
    public void ChipsPastTheSeatLimitOrTheBalanceAreRefusedWithTheirMessage()
    {
        Client client = new Client(s => { s.RoundSeconds = 40; s.DoubleBetLimit = 60; });
        client.LogIn("player2", "pass2");
        // Under a limit of 60, a second 50 on 58 would make 100 and is refused; player2 has 50
        // left after the first chip.
        client.Do("click AB1\nwait 2\nclick chip50\nclick 58\nclick 58");
        Assert.Equal("Maximum bet limit reached", Client.Text("txtMsg"));
        Assert.Equal("50", Client.Text("58/chips"));

        client.Do("click chip100\nclick 59");
        Assert.Equal("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", Client.Text("txtMsg"));
        Assert.Equal("", Client.Text("59/chips"));

        // Doubling would take 58 to 100, past the limit, so the stake and the 50 balance stay as
        // they were.
        client.Do("click doubleUpBtn");
        Assert.Equal("Maximum bet limit reached", Client.Text("txtMsg"));
        Assert.Equal("50", Client.Text("58/chips"));
        Assert.Equal("50.00", Client.Text("gameBalTxt"));
    }
}
