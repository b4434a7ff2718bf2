using System;
using TFC1;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TFC1Tests
{
    static readonly string[] Values = { "A", "K", "Q", "J", "10", "9" };
    static readonly string[] Suits = { "heart", "spade", "diamond", "club" };

    static Client Enter(Action<GameServer.Settings> configure = null, string name = "player1", string password = "pass1")
    {
        Client client = new Client(configure);
        client.LogIn(name, password);
        client.Do("click TFC1\nwait 2");
        return client;
    }

    [Fact]
    public void ARoundFromTheLobbyPaysTheDrawnCardOnItsSeat()
    {
        Client client = Enter();
        // 31 gets 50 twice and loses one in remove mode; the hearts row 50 a card, taken back on 10
        // (K♥) by right click; then all doubles.
        string screen = client.Do("click chip50\nclick 31\nclick 31\nclick AH\nrclick 10\nclick removeBtn\nclick 31\nclick doubleBtn");
        Assert.Contains("balTxt \"4400\"", screen);
        Assert.Contains("inplayTxt \"600\"", screen);
        Assert.Equal("100", Client.Text("31/chip/amount"));
        Assert.Equal("", Client.Text("10/chip/amount"));
        Assert.Contains("balTxt \"5000\"", client.Do("click clearBtn"));

        // Every card carries a bet: 10 on hearts and clubs, 50 on spades, 100 on diamonds.
        int[] stakes = { 10, 50, 100, 10 };
        screen = client.Do("click chip10\nclick AH\nclick AC\nclick chip50\nclick AS\nclick chip100\nclick AD\nwait 22");
        int suit = Array.IndexOf(Suits, GameObject.Find("resultObj/suit").GetComponent<Image>().sprite.name);
        string seat = Array.IndexOf(Values, Client.Text("resultObj/value")) + "" + suit;
        int win = stakes[suit] * 20;
        Assert.Contains("clearBtn [button disabled]", screen);
        Assert.Equal(win.ToString(), Client.Text(seat + "/winPanel/amount"));
        Assert.Contains("winDialog\n      winTxt \"" + win + "\"", screen);
        Assert.Contains("balTxt \"" + (3980 + win) + "\"", screen);
        Assert.Equal(3980 + win, client.Host.Server.Balance("player1"));
        Assert.Equal(Client.Text("resultObj/value"), Client.Text("his0/value"));

        // The next round opens with the last bets to repeat; the exit leads to the lobby.
        screen = client.Do("wait 5\nclick repeatBtn");
        Assert.Contains("inplayTxt \"1020\"", screen);
        Assert.Contains("balTxt \"" + (2960 + win) + "\"", screen);
        Assert.Contains("gameTiles", client.Do("click exitBtn\nwait 2"));
    }

    [Fact]
    public void UndoTakesBackChipsAndTheGroupCounts()
    {
        Client client = Enter();
        GroupBtn_TFC hearts = GameObject.Find("AH").GetComponent<GroupBtn_TFC>();
        GroupBtn_TFC aces = GameObject.Find("AA").GetComponent<GroupBtn_TFC>();

        // Two chips on the hearts row; a right click on K♥ (value 1) lowers the row's count 1.
        client.Do("click chip10\nclick AH\nclick AH\nrclick 10");
        Assert.Equal(new[] { 2, 1, 2, 2, 2, 2 }, hearts.childBetValue);
        Assert.Equal("10", Client.Text("10/chip/amount"));

        // The row's undo takes its chip from each seat; the aces column's right click on A♠ (suit 1).
        string screen = client.Do("rclick AH\nclick AA\nrclick 01");
        Assert.Equal(new[] { 1, 0, 1, 1, 1, 1 }, hearts.childBetValue);
        Assert.Equal(new[] { 1, 0, 1, 1 }, aces.childBetValue);
        Assert.Equal("20", Client.Text("00/chip/amount"));
        Assert.Equal("", Client.Text("10/chip/amount"));
        Assert.Equal("", Client.Text("01/chip/amount"));
        Assert.Contains("balTxt \"4920\"", screen);

        // Remove mode takes the last chip of the seat clicked.
        screen = client.Do("click removeBtn\nclick 00");
        Assert.Equal("10", Client.Text("00/chip/amount"));
        Assert.Contains("balTxt \"4930\"", screen);
        Assert.Contains("inplayTxt \"70\"", screen);
    }

    /// <summary>
    /// A right click on a card finds who placed its newest chip, also after an earlier right click:
    /// 10 on the hearts row (AH) and 10 on A♥ (00), that 10 taken back, then 50 on the row; the
    /// right click on 00 takes the row's 50, so the row's undo takes its 10 off each card.
    /// </summary>
    [Fact]
    public void UndoAfterAnUndoneChipFindsWhoPlacedTheNewest()
    {
        Client client = Enter();
        string screen = client.Do("click chip10\nclick AH\nclick 00\nrclick 00\nclick chip50\nclick AH\nrclick 00\nrclick AH");
        Assert.Equal("", Client.Text("00/chip/amount"));
        Assert.Equal("50", Client.Text("10/chip/amount"));
        Assert.Contains("balTxt \"4750\"", screen);
        Assert.Contains("inplayTxt \"250\"", screen);
    }

    /// <summary>
    /// A group's undo takes its own chip off each card, not a newer one on it: JJ1's spades row
    /// (AS) under 10 on K♠ (21), TFC1's hearts row (AH) under 50 on A♥ (00). The right click on the
    /// card then takes the card's own chip, and the table is empty.
    /// </summary>
    [Theory]
    [InlineData("JJ1", "click chip50\nclick AS\nclick chip10\nclick 21\nclick removeBtn\nclick AS\nrclick 21", "balanceTxt", "txtInPlay")]
    [InlineData("TFC1", "click chip10\nclick AH\nclick chip50\nclick 00\nrclick AH\nrclick 00", "balTxt", "inplayTxt")]
    public void GroupUndoTakesTheGroupsChipUnderANewerOne(string room, string clicks, string balance, string inPlay)
    {
        Client client = new Client();
        client.LogIn();
        string screen = client.Do("click " + room + "\nwait 2\n" + clicks);
        Assert.Contains(balance + " \"5000\"", screen);
        Assert.Contains(inPlay + " \"0\"", screen);
    }

    [Fact]
    public void BetsPastTheLimitAreRefusedWhole()
    {
        Client client = Enter(s => s.SingleBetLimit = 100);
        string screen = client.Do("click chip50\nclick 00\nclick 00\nclick 00");
        Assert.Contains("statusMsgTxt \"Maximum bet limit reached\"", screen);
        Assert.Equal("100", Client.Text("00/chip/amount"));

        // The aces column would take 00 past the limit, so none of its seats gets a chip.
        screen = client.Do("click AA\nclick doubleBtn");
        Assert.Contains("statusMsgTxt \"Maximum bet limit reached\"", screen);
        Assert.Equal("", Client.Text("01/chip/amount"));
        Assert.Equal("100", Client.Text("00/chip/amount"));
        Assert.Contains("balTxt \"4900\"", screen);
    }

    [Fact]
    public void BetsPastTheBalanceAreRefused()
    {
        Client client = Enter(name: "player2", password: "pass2");
        string screen = client.Do("click chip50\nclick AH\nclick 00\nclick 00\nclick 00");
        Assert.Contains("statusMsgTxt \"NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT\"", screen);
        Assert.Equal("", Client.Text("10/chip/amount"));
        Assert.Equal("100", Client.Text("00/chip/amount"));
        Assert.Contains("balTxt \"0\"", screen);
    }
}
