using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JJTests
{
    static Client Enter(string room, string name = "player1", string password = "pass1")
    {
        Client client = new Client(s =>
        {
            s.Rooms = new List<string> { "JJ1", "JJ2" };
            s.SingleBetLimit = 100;
        });
        client.LogIn(name, password);
        client.Do("click " + room + "\nwait 2");
        return client;
    }

    /// <summary>Seed 7 draws the king of diamonds ("22") in JJ1's first round.</summary>
    [Fact]
    public void RoundFromTheLobbyBackToIt()
    {
        Client client = new Client(s => s.Rooms = new List<string> { "JJ1" });
        client.LogIn();
        string screen = client.Do("click JJ1\nwait 2\nclick chip10\nclick random4");
        Assert.Contains("txtInPlay \"40\"", screen);
        Assert.Contains("random4 <randSpritesEnabled>", screen);

        // 50 on 22 and on the diamonds row (02, 12, 22); two 10s on 00, one taken back by a right
        // click; the row's chip taken off 02 in remove mode; then everything doubled.
        screen = client.Do("click clearBtn\nclick chip50\nclick 22\nclick AD\nclick chip10\nclick 00\nclick 00\nrclick 00\nclick removeBtn\nclick 02\nclick doubleUpBtn");
        Assert.Equal("200", Client.Text("22/chip/amount"));
        Assert.Equal("100", Client.Text("12/chip/amount"));
        Assert.Equal("Play", Client.Text("02/chip/amount"));
        Assert.Equal("20", Client.Text("00/chip/amount"));
        Assert.Contains("balanceTxt \"4680\"", screen);

        screen = client.Do("wait 13");
        Assert.Contains("doubleUpBtn [button disabled]", screen);
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);

        screen = client.Do("wait 7");
        Assert.Contains("Result <KD>", screen);
        Assert.Equal("WinAnim", GameObject.Find("22").GetComponent<Animator>().currentState);
        Assert.Equal("2000", Client.Text("winDialog/winTxt"));
        Assert.Contains("balanceTxt \"6680\"", screen);
        Assert.Contains("his0 <KD>", screen);

        screen = client.Do("wait 7\nclick rebetBtn");
        Assert.Contains("txtTimer \"18\"", screen);
        Assert.Equal("200", Client.Text("22/chip/amount"));
        Assert.Contains("balanceTxt \"6360\"", screen);

        screen = client.Do("click closeBtn\nwait 3");
        Assert.Contains("gameTiles", screen);
    }

    /// <summary>Every round a power spin: as the wheel stops, JJ1's multiplier comes back to its place.</summary>
    [Fact]
    public void APowerSpinShowsItsMultiplierInItsPlace()
    {
        Client client = new Client(s => { s.Rooms = new List<string> { "JJ1" }; s.PowerSpinChance = 1; });
        client.LogIn();
        client.Do("click JJ1\nwait 2");
        for (int i = 0; i < 300 && GameObject.Find("powerSpinImg") != null; i++) client.Do("wait 0.1");
        for (int i = 0; i < 300 && GameObject.Find("powerSpinImg") == null; i++) client.Do("wait 0.1");
        client.Do("wait 0.2");
        Assert.Equal(65f, GameObject.Find("powerSpinImg").transform.localPosition.y);
    }

    /// <summary>
    /// AS is the spades row (01, 11, 21). Each undo takes back the newest chip on the card, so a
    /// single chip placed after an undone group chip leaves the group's total alone; a group undo
    /// takes its chip off each card.
    /// </summary>
    [Fact]
    public void UndoTakesBackTheNewestChipOfTheCard()
    {
        Client client = Enter("JJ1");
        client.Do("click 21\nclick AS\nclick AS\nclick removeBtn\nclick 21\nclick chip10\nclick 21\nclick removeBtn\nclick 21");
        Assert.Equal("20", Client.Text("21/chip/amount"));
        Assert.Equal("10", Client.Text("AS/chip/amount"));

        string screen = client.Do("click AS");
        Assert.Equal("10", Client.Text("01/chip/amount"));
        Assert.Equal("10", Client.Text("21/chip/amount"));
        Assert.Contains("balanceTxt \"4970\"", screen);
    }

    /// <summary>
    /// AS is the spades row (01, 11, 21). An undo of 21 whose newest chip is the row's takes the
    /// row's chip off AS too: by a right click, or in remove mode after a chip refused at the
    /// limit (100 a card). AS in remove mode with no chip of its own takes nothing back.
    /// </summary>
    [Theory]
    [InlineData("click 21\nclick AS\nrclick 21", "10")]
    [InlineData("click chip50\nclick 21\nclick AS\nclick 21\nclick removeBtn\nclick 21", "50")]
    [InlineData("click 21\nclick removeBtn\nclick AS", "10")]
    public void AnUndoKeepsTheCardAndItsRowInStep(string commands, string stake)
    {
        Client client = Enter("JJ1");
        client.Do(commands);
        Assert.Equal(stake, Client.Text("21/chip/amount"));
        Assert.Equal("Play", Client.Text("AS/chip/amount"));
    }

    /// <summary>
    /// Once betting has closed and the board is sent, a right click takes nothing back. Seed 7
    /// draws the jack of spades ("01") in this round.
    /// </summary>
    [Fact]
    public void NoTakeBackAfterBettingHasClosed()
    {
        Client client = Enter("JJ1");
        string screen = client.Do("click chip50\nclick 21\nclick 21\nwait 13\nrclick 21");
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);
        Assert.Equal("100", Client.Text("21/chip/amount"));

        screen = client.Do("wait 7");
        Assert.Contains("Result <JS>", screen);
        Assert.Contains("balanceTxt \"4900\"", screen);
        Assert.Equal(4900, client.Host.Server.Balance("player1"));
    }

    /// <summary>The limit is 100 a card and player2 has 100; a refused group places no chip.</summary>
    [Theory]
    [InlineData("JJ1", "player1", "pass1", "21", "Maximum bet limit reached")]
    [InlineData("JJ2", "player2", "pass2", "AS", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    public void BetsPastTheLimitOrTheBalanceAreRefused(string room, string name, string password, string spot, string message)
    {
        Client client = Enter(room, name, password);
        client.Do("click chip50\nclick 21\nclick 21\nclick " + spot);
        Assert.Equal(message, Client.Text("txtMsg"));
        Assert.Equal("100", Client.Text("21/chip/amount"));
        Assert.Equal("Play", Client.Text("01/chip/amount"));
    }
}
