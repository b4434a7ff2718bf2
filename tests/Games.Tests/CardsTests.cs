using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardsTests
{
    static Client Enter(string room, string name = "player1", string password = "pass1")
    {
        Client client = new Client(s =>
        {
            s.Rooms = new List<string> { room };
            s.SingleBetLimit = 100;
        });
        client.LogIn(name, password);
        client.Do("click " + room + "\nwait 2");
        return client;
    }

    /// <summary>The stake on a card: child "chip" of a ButtonJJ, "bet/chip" of a Button52C.</summary>
    static string Stake(string seat)
    {
        return (GameObject.Find(seat + "/chip/amount") ?? GameObject.Find(seat + "/bet/chip/amount")).GetComponent<Text>().text;
    }

    /// <summary>
    /// Seed 7 draws KD ("32", rank then suit) in SC1's first round and C9 ("38", suit then rank)
    /// in FC1's; group holds drawn and groupCard.
    /// </summary>
    [Theory]
    [InlineData("SC1", "32", "KD", "AD", "02", 14)]
    [InlineData("FC1", "38", "C9", "A9", "08", 45)]
    public void RoundFromTheLobbyBackToIt(string room, string drawn, string card, string group, string groupCard, int odds)
    {
        Client client = new Client(s => s.Rooms = new List<string> { room });
        client.LogIn();
        string screen = client.Do("click " + room + "\nwait 2\nclick chip10\nclick random4");
        Assert.Contains("txtInPlay \"40\"", screen);
        Assert.Contains("random4 <randSpritesEnabled>", screen);

        // 50 on the drawn card and on its group; two 10s on 00, one taken back by a right click;
        // the group's chip taken off groupCard in remove mode; then everything doubled.
        screen = client.Do("click clearBtn\nclick chip50\nclick " + drawn + "\nclick " + group + "\nclick chip10\nclick 00\nclick 00\nrclick 00\nclick removeBtn\nclick " + groupCard + "\nclick doubleUpBtn");
        Assert.Equal("200", Stake(drawn));
        Assert.Equal("20", Stake("00"));
        Assert.Equal(Stake("01"), Stake(groupCard));
        Assert.Contains("balanceTxt \"4580\"", screen);

        screen = client.Do("wait 13");
        Assert.Contains("doubleUpBtn [button disabled]", screen);
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);

        screen = client.Do("wait 7");
        int win = 200 * odds;
        Assert.Contains("Result <" + card + ">", screen);
        if (room == "SC1") Assert.Equal("WinAnim", GameObject.Find(drawn).GetComponent<Animator>().currentState);
        else Assert.Equal(GameObject.Find("w" + drawn).transform.position, GameObject.Find("frame").transform.position);
        Assert.Equal(win.ToString(), Client.Text("winDialog/winTxt"));
        Assert.Contains("balanceTxt \"" + (4580 + win) + "\"", screen);
        Assert.Contains("his0 <" + card + ">", screen);

        screen = client.Do("wait 7\nclick rebetBtn");
        Assert.Equal("200", Stake(drawn));
        Assert.Contains("balanceTxt \"" + (4160 + win) + "\"", screen);
        Assert.Contains("gameTiles", client.Do("click closeBtn\nwait 3"));
    }

    /// <summary>
    /// A9 is the nines row (08, 18, 28, 38). An undo takes back the newest chip of the card, so a
    /// single chip placed after an undone group chip leaves the row's total alone; the total shows
    /// only while each of the four cards holds a chip.
    /// </summary>
    [Fact]
    public void UndoTakesBackTheNewestChipOfTheCard()
    {
        Client client = Enter("FC1");
        client.Do("click 08\nclick A9\nclick A9\nclick removeBtn\nclick 08\nclick chip10\nclick 08\nclick removeBtn\nclick 08");
        Assert.Equal("20", Stake("08"));
        Assert.Equal("10", Client.Text("A9/chip/amount"));

        string screen = client.Do("rclick 38\nrclick 38");
        Assert.Equal("Play", Client.Text("A9/chip/amount"));
        Assert.Contains("balanceTxt \"4940\"", screen);
    }

    /// <summary>
    /// AK is FC1's kings row (012, 112, 212, 312). Once a card's undo has taken the row's chip off
    /// 012, the row's undo takes each other card's own last chip.
    /// </summary>
    [Fact]
    public void GroupUndoAfterACardUndoTakesBackTheOtherCards()
    {
        Client client = Enter("FC1");
        string screen = client.Do("click chip10\nclick AK\nclick removeBtn\nclick 012\nclick AK");
        Assert.Equal("", Stake("312"));
        Assert.Contains("balanceTxt \"5000\"", screen);
        Assert.Contains("txtInPlay \"0\"", screen);
    }

    /// <summary>
    /// An undo of 08 whose newest chip is the nines row's takes the row's chip off A9 too: by a
    /// right click, or in remove mode after a chip refused at the limit (100 a card).
    /// </summary>
    [Theory]
    [InlineData("click 08\nclick A9\nrclick 08", "10")]
    [InlineData("click chip50\nclick 08\nclick A9\nclick 08\nclick removeBtn\nclick 08", "50")]
    public void AnUndoOfACardTakesTheRowsChipOffTheRow(string commands, string stake)
    {
        Client client = Enter("FC1");
        client.Do(commands);
        Assert.Equal(stake, Stake("08"));
        Assert.Equal("Play", Client.Text("A9/chip/amount"));
    }

    /// <summary>The limit is 100 a card and player2 has 100; a refused group places no chip.</summary>
    [Theory]
    [InlineData("SC1", "player1", "pass1", "32", "AD", "02", "Maximum bet limit reached")]
    [InlineData("FC1", "player2", "pass2", "38", "A9", "08", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    public void BetsPastTheLimitOrTheBalanceAreRefused(string room, string name, string password, string seat, string group, string groupCard, string message)
    {
        Client client = Enter(room, name, password);
        client.Do("click chip50\nclick " + seat + "\nclick " + seat + "\nclick " + group);
        Assert.Equal(message, Client.Text("txtMsg"));
        Assert.Equal("100", Stake(seat));
        Assert.Equal(Stake("01"), Stake(groupCard));
    }
}
