/*
 * Tests the TC1 room through scripted clicks and waits: a full round with its payouts and rebet,
 * taking chips back from seats, rows and remove mode, and refusals at the balance or bet limit.
 * NewClient builds a client with TC1 as the only room and a chosen triple bet limit, and Enter
 * logs in and opens the room.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Room TC1 (Triple Chance), the only room, so that seed 7 draws 747 first: rounds of 20 s,
/// betting until 15 s, the result at about 25 s and the next round at 30 s.
/// </summary>
public class TC1Tests
{
    /// <summary>
    /// Waits 2 s after opening the room so the table exists before the test's clicks.
    /// </summary>
    static Client Enter(Client client, string name = "player1", string password = "pass1")
    {
        client.LogIn(name, password);
        client.Do("click TC1\nwait 2");
        return client;
    }

    /// <summary>
    /// The triple bet limit defaults to 5000; the refusal tests pass 100 or 5000.
    /// </summary>
    static Client NewClient(int tripleBetLimit = 5000)
    {
        return new Client(s => { s.Rooms = new List<string> { "TC1" }; s.TripleBetLimit = tripleBetLimit; });
    }

    [Fact]
    public void ARoundFromBetsToTheWinsAndTheRepeatedBetsOfTheNextRound()
    {
        Client client = Enter(NewClient());
        // After a row bet, the random pick leaves 50 in play and seat 45 stays empty.
        string screen = client.Do("click chips/chip10\nclick game90(Clone)/rows/4\nclick LeftRandom/random5");
        Assert.Contains("txtInPlay \"50\"", screen);
        Assert.Equal("", Client.Text("Container/45/amount"));

        // Seat 7 goes 10, 20, then back to 10 by right click; seats 47, 74 and 4 and triple 747
        // each take 10; remove mode empties seat 4; the double makes 7, 47, 74 and 747 each 20, so
        // 80 is staked and 5000 - 80 = 4920.
        screen = client.Do("click clearBtn\nclick Container/7\nclick Container/7\nrclick Container/7\nclick Container/47\nclick Container/74\nclick Container/4"
            + "\nclick Triple/tab7\nclick Triple/panel7/InnerFrame/747\nclick removeBtn\nclick Container/4\nclick chips/chip10\nclick doubleUpBtn");
        Assert.Equal("20", Client.Text("Triple/panel7/InnerFrame/747/amount"));
        Assert.Equal("", Client.Text("Container/4/amount"));
        Assert.Contains("gameBalTxt \"4920\"", screen);

        // By 10 s betting is closed: the bet is accepted and clear is disabled.
        screen = client.Do("wait 10");
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);
        Assert.Contains("clearBtn [button disabled]", screen);

        // With result 747: seat 7 pays 180 (9×20), seat 47 pays 1800 (90×20), seat 74 keeps its 20
        // unpaid and triple 747 pays 18000 (900×20). 180 + 1800 + 18000 = 19980, and 4920 + 19980
        // = 24900.
        screen = client.Do("wait 10.5");
        Assert.Contains("Result \"747\"", screen);
        Assert.Equal("180", Client.Text("Container/7/amount"));
        Assert.Equal("1800", Client.Text("Container/47/amount"));
        Assert.Equal("20", Client.Text("Container/74/amount"));
        Assert.Equal("18000", Client.Text("Triple/panel7/InnerFrame/747/amount"));
        Assert.Contains("winTxt \"19980\"", screen);
        Assert.Contains("gameBalTxt \"24900\"", screen);
        Assert.Contains("his0 \"747\"", screen);

        // Rebet repeats the 80 staked last round: 24900 - 80 = 24820.
        screen = client.Do("wait 4.5\nclick rebetBtn");
        Assert.Contains("txtMsg \"Place your chips\"", screen);
        Assert.Contains("txtInPlay \"80\"", screen);
        Assert.Contains("gameBalTxt \"24820\"", screen);

        Assert.Contains("gameTiles", client.Do("click gameBar/closeBtn\nwait 3"));
    }

    [Fact]
    public void TakingChipsBackRefundsTheLastIncrementOfEachSeat()
    {
        Client client = Enter(NewClient());
        // Each right click refunds only the latest chip on seat 5 (50, then 5), so 10 stays and
        // the balance is 4990.
        client.Do("click chips/chip10\nclick Container/5\nclick chips/chip50\nclick Container/5\nrclick Container/5\nclick chips/chip5\nclick Container/5\nrclick Container/5");
        Assert.Equal("10", Client.Text("Container/5/amount"));
        Assert.Equal("4990", Client.Text("gameBalTxt"));

        // Row 4 gets 5 on each seat, and a 10 on the row is taken back by right click; seat 45
        // then takes 10, making 15, while seat 44 keeps the row's 5.
        client.Do("click game90(Clone)/rows/4\nclick chips/chip10\nclick game90(Clone)/rows/4\nrclick game90(Clone)/rows/4\nclick Container/45");
        Assert.Equal("15", Client.Text("Container/45/amount"));
        Assert.Equal("5", Client.Text("Container/44/amount"));

        // Remove mode takes the row's chips, seat 45 and seat 5 back to 5000; with nothing left to
        // remove the button disables.
        string screen = client.Do("click removeBtn\nclick game90(Clone)/rows/4\nclick Container/45\nclick Container/5");
        Assert.Equal("", Client.Text("Container/44/amount"));
        Assert.Contains("gameBalTxt \"5000\"", screen);
        Assert.Contains("removeBtn [button disabled]", screen);
        Assert.Contains("chipHighLight <chipHighLight>", screen);

        // After betting closes, the right click leaves seat 5's 10 in place.
        client.Do("click chips/chip10\nclick Container/5\nwait 11\nrclick Container/5");
        Assert.Equal("10", Client.Text("Container/5/amount"));
    }

    [Theory]
    [InlineData("player2", "pass2", 5000, "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", "0")]
    [InlineData("player1", "pass1", 100, "Maximum bet limit reached", "4900")]
    public void BetsRowsAndDoublesPastTheBalanceOrTheLimitAreRefused(string name, string password, int limit, string message, string balance)
    {
        Client client = Enter(NewClient(limit), name, password);
        string screen = client.Do("click chips/chip50\nclick Triple/panel0/InnerFrame/012\nclick Triple/panel0/InnerFrame/012\nclick Triple/panel0/InnerFrame/012");
        Assert.Contains("txtMsg \"" + message + "\"", screen);
        Assert.Equal("100", Client.Text("Triple/panel0/InnerFrame/012/amount"));

        // After the alert is dismissed, a row of 1-point chips on panel 0 and the double are both
        // refused whole: seat 013 stays empty and 012 keeps 100.
        screen = client.Do("click alertDialog/okBtn\nclick chips/chip1\nclick Triple/panel0/rows/1\nclick doubleUpBtn");
        Assert.Contains("messageTxt \"" + message + "\"", screen);
        Assert.Equal("", Client.Text("Triple/panel0/InnerFrame/013/amount"));
        Assert.Equal("100", Client.Text("Triple/panel0/InnerFrame/012/amount"));
        Assert.Contains("gameBalTxt \"" + balance + "\"", screen);
    }
}
