/*
 * Drives the Double Chance room through the Client harness and checks the screen dump and named
 * Text objects after each batch of commands. Each test starts from Enter, which limits the server
 * to DC1, sets the double bet limit, logs in and opens the room. Tests cover a full paid round
 * with its rebet, taking a group back in remove mode, and groups refused whole at the balance or
 * the limit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Room DC1 (Double Chance), the only room, so that seed 7 draws 74 first: rounds of 20 s,
/// betting until 15 s, the result at about 25 s and the next round at 30 s.
/// </summary>
public class DC1Tests
{
    /// <summary>
    /// doubleBetLimit goes straight into Settings.DoubleBetLimit; only the limit theory row lowers
    /// it, to 50.
    /// </summary>
    static Client Enter(string name = "player1", string password = "pass1", int doubleBetLimit = 5000)
    {
        Client client = new Client(s => { s.Rooms = new List<string> { "DC1" }; s.DoubleBetLimit = doubleBetLimit; });
        client.LogIn(name, password);
        client.Do("click DC1\nwait 2");
        return client;
    }

    [Fact]
    public void ARoundFromBetsToTheWinsOnBothDigitsAndTheRepeatedBetsOfTheNextRound()
    {
        Client client = Enter();
        // Only the total in play and the random button's lit state are checked, since the random
        // picks follow the seed; clearBtn below wipes them before the bets that get paid.
        string screen = client.Do("click chips/chip10\nclick rows/7\nclick LeftRandom/random5");
        Assert.Contains("txtInPlay \"50\"", screen);
        Assert.Contains("random5 <randSpritesEnabled>", screen);

        // Trace with chip10: 4 gets 10 twice, then the right click takes one back to 10; 74, 47
        // and 7 get 10 each; remove mode takes 7 off; the double makes 4, 74 and 47 each 20, so 60
        // in play and 5000 - 60 = 4940.
        screen = client.Do("click clearBtn\nclick Container/4\nclick Container/4\nrclick Container/4\nclick Container/74\nclick Container/47\nclick Container/7"
            + "\nclick removeBtn\nclick Container/7\nclick chips/chip10\nclick doubleUpBtn");
        Assert.Equal("", Client.Text("Container/7/amount"));
        Assert.Equal("20", Client.Text("Container/74/amount"));
        Assert.Contains("gameBalTxt \"4940\"", screen);

        // Ten more seconds pass the 15 s close of betting, so the board has been sent and clearing
        // is off.
        screen = client.Do("wait 10");
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);
        Assert.Contains("clearBtn [button disabled]", screen);

        screen = client.Do("wait 10.5");
        Assert.Contains("Result \"74\"", screen);
        Assert.Equal("7", Client.Text("midHighlight/digit"));
        Assert.Equal("4", Client.Text("innerHighlight/digit"));
        // 74 puts 4 inside, so its 20 pays 9 times (180) and 74 pays 90 times (1800); 47 loses and
        // still shows its 20; 180 + 1800 = 1980 and 4940 + 1980 = 6920.
        Assert.Equal("180", Client.Text("Container/4/amount"));
        Assert.Equal("1800", Client.Text("Container/74/amount"));
        Assert.Equal("20", Client.Text("Container/47/amount"));
        Assert.Contains("winTxt \"1980\"", screen);
        Assert.Contains("gameBalTxt \"6920\"", screen);
        Assert.Contains("his0 \"74\"", screen);
        // After 1.3 s the result text has finished scaling and rests at one.
        client.Do("wait 1.3");
        Assert.Equal(Vector3.one, UIManager.Instance.GetResultTxt().transform.localScale);

        // This reaches the next round at 30 s; rebet places the same 60 again, so 6920 - 60 =
        // 6860.
        screen = client.Do("wait 3.2\nclick rebetBtn");
        Assert.Contains("txtMsg \"Place your chips\"", screen);
        Assert.Contains("txtInPlay \"60\"", screen);
        Assert.Contains("gameBalTxt \"6860\"", screen);

        Assert.Contains("gameTiles", client.Do("click gameBar/closeBtn\nwait 3"));
    }

    [Fact]
    public void TakingAGroupBackRefundsTheLastIncrementOfEachOfItsSeats()
    {
        Client client = Enter();
        // The column group gets 5 then 10 on each seat, and the right click takes the 10 back; 54
        // then gets its own 10, so 54 is 15 and 44 is 5.
        client.Do("click chips/chip5\nclick columns/4\nclick chips/chip10\nclick columns/4\nrclick columns/4\nclick Container/54");
        Assert.Equal("15", Client.Text("Container/54/amount"));
        Assert.Equal("5", Client.Text("Container/44/amount"));

        // Remove mode takes each seat's newest chip: 54 loses its own 10 and 44 its 5.
        client.Do("click removeBtn\nclick columns/4");
        Assert.Equal("5", Client.Text("Container/54/amount"));
        Assert.Equal("", Client.Text("Container/44/amount"));

        // Taking the last chip off ends remove mode and returns the chip highlight, with the whole
        // 5000 back.
        string screen = client.Do("click Container/54");
        Assert.Contains("gameBalTxt \"5000\"", screen);
        Assert.Contains("removeBtn [button disabled]", screen);
        Assert.Contains("chipHighLight <chipHighLight>", screen);
    }

    /// <summary>
    /// player2 holds 100, so after the 50 on 13 only 50 is left; player1 instead meets a double
    /// limit of 50.
    /// </summary>
    [Theory]
    [InlineData("player2", "pass2", 5000, "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", "50")]
    [InlineData("player1", "pass1", 50, "MAXIMUN BET LIMIT REACHED", "4950")]
    public void AGroupPastTheBalanceOrTheDoubleLimitIsRefusedWhole(string name, string password, int limit, string message, string balance)
    {
        Client client = Enter(name, password, limit);
        string screen = client.Do("click chips/chip50\nclick Container/13\nclick chips/chip10\nclick rows/1");
        // The message is matched only up to its end, without the closing quote.
        Assert.Contains("messageTxt \"" + message, screen);
        Assert.Equal("", Client.Text("Container/12/amount"));
        Assert.Contains("gameBalTxt \"" + balance + "\"", screen);
    }
}
