/*
 * Tests drive the STW1 room through a Client that runs scripted clicks and waits, and check the
 * rendered screen text, single widget texts and the server balance. Each test enters through
 * Enter, which logs in and opens the room, and AllSeats supplies a script covering seats 0 to 9.
 * The tests cover a full round with its payout and rebet, a power spin, taking chips back, and
 * refusals at the balance or bet limit.
 */
using Xunit;

/// <summary>
/// Room STW1 (Spin to Win): rounds of 20 s, betting until 15 s, the result at about 25 s and the
/// next round at 30 s.
/// </summary>
public class STW1Tests
{
    /// <summary>
    /// Logs in, opens the room and waits 1 s so the table exists before the test's clicks; it
    /// returns the same client so calls can be chained.
    /// </summary>
    static Client Enter(Client client, string name = "player1", string password = "pass1")
    {
        client.LogIn(name, password);
        client.Do("click STW1\nwait 1");
        return client;
    }

    /// <summary>
    /// One click on each of seats 0 to 9; with chip10 selected this puts 100 in play.
    /// </summary>
    static string AllSeats()
    {
        return "click Container/0\nclick Container/1\nclick Container/2\nclick Container/3\nclick Container/4\nclick Container/5\nclick Container/6\nclick Container/7\nclick Container/8\nclick Container/9";
    }

    [Fact]
    public void ARoundFromBetsToTheWinAndTheRepeatedBetsOfTheNextRound()
    {
        Client client = Enter(new Client());
        string screen = client.Do("click chip10\nclick random1");
        Assert.Contains("txtInPlay \"30\"", screen);
        Assert.Contains("random1 <randSpritesEnabled>", screen);

        // Clear, then 10 on each of the ten seats (100); seat 0 goes to 20 and its right click
        // takes the last 10 back; remove mode empties seat 1, leaving 90 staked, so 5000 - 90 =
        // 4910.
        screen = client.Do("click clearBtn\n" + AllSeats() + "\nclick Container/0\nrclick Container/0\nclick removeBtn\nclick Container/1\nclick chip10");
        Assert.Equal("10", Client.Text("Container/0/bet/amount"));
        Assert.Equal("", Client.Text("Container/1/bet/amount"));
        Assert.Contains("gameBalTxt \"4910\"", screen);

        // Seat 1 brings the stake back to 100 and the double makes every seat 20, so 4800; by 11 s
        // betting is closed and clear is disabled.
        screen = client.Do("click Container/1\nclick doubleUpBtn\nwait 11");
        Assert.Contains("gameBalTxt \"4800\"", screen);
        Assert.Contains("clearBtn [button disabled]", screen);

        // The winning seat's 20 shows 180 (9 times the stake), and 4800 + 180 = 4980.
        screen = client.Do("wait 10.5");
        string lucky = Client.Text("gameS2W2(Clone)/Result");
        Assert.Equal("180", Client.Text("Container/" + lucky + "/bet/amount"));
        Assert.Contains("winTxt \"180.00\"", screen);
        Assert.Contains("gameBalTxt \"4980\"", screen);
        Assert.Contains("his0 \"" + lucky + "\"", screen);

        // Rebet repeats the 200 of the last round, so 4980 - 200 = 4780.
        screen = client.Do("wait 4\nclick rebetBtn");
        Assert.Contains("txtMsg \"Place your chips\"", screen);
        Assert.Contains("txtInPlay \"200\"", screen);
        Assert.Contains("gameBalTxt \"4780\"", screen);

        Assert.Contains("gameTiles", client.Do("click gameBar/closeBtn\nwait 3"));
    }

    /// <summary>Every round a power spin: seed 7 draws a multiplier of 3 for the first.</summary>
    [Fact]
    public void APowerSpinRoundPaysTheWinTimesItsMultiplier()
    {
        Client client = Enter(new Client(s => s.PowerSpinChance = 1));
        // Ten seats of 10 leave 4900, and 21.5 s gets past the result: 9 × 10 = 90, times 3 is
        // 270, and 4900 + 270 = 5170, which the server balance must match too.
        string screen = client.Do("click chip10\n" + AllSeats() + "\nwait 21.5");
        Assert.Contains("powerSpinImg <x3>", screen);
        Assert.Contains("winDialog2\n        winAmout \"90.00\"\n        totalWinAmout \"270.00\"\n        powerSpinImage <x3>", screen);
        Assert.Contains("gameBalTxt \"5170\"", screen);
        Assert.Equal(5170, client.Host.Server.Balance("player1"));
    }

    [Fact]
    public void TakingAChipBackRefundsTheLastIncrementWhileBettingIsOpen()
    {
        Client client = Enter(new Client());
        // Seat 4 takes 10 and then 50 (60); the right click refunds only the last 50, so 10 stays
        // and the balance is 4990.
        client.Do("click chip10\nclick Container/4\nclick chip50\nclick Container/4\nrclick Container/4");
        Assert.Equal("10", Client.Text("Container/4/bet/amount"));
        Assert.Equal("4990", Client.Text("gameBalTxt"));

        string screen = client.Do("click removeBtn\nclick Container/4");
        Assert.Equal("", Client.Text("Container/4/bet/amount"));
        Assert.Contains("gameBalTxt \"5000\"", screen);
        Assert.Contains("clearBtn [button disabled]", screen);

        // After 11 s betting is closed, so the right click refunds nothing.
        client.Do("click chip10\nclick Container/4\nwait 11\nrclick Container/4");
        Assert.Equal("10", Client.Text("Container/4/bet/amount"));
        Assert.Equal("4990", Client.Text("gameBalTxt"));
    }

    [Theory]
    [InlineData("player2", "pass2", 5000, "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", "0")]
    [InlineData("player1", "pass1", 100, "Maximum bet limit reached", "4900")]
    public void BetsAndDoublesPastTheBalanceOrTheLimitAreRefused(string name, string password, int limit, string message, string balance)
    {
        // Two chips of 50 make 100 and the third is refused, whether by the balance (player2 ends
        // at 0) or by a limit of 100; the double is refused too and 100 stays on seat 2.
        Client client = Enter(new Client(s => s.SingleBetLimit = limit), name, password);
        string screen = client.Do("click chip50\nclick Container/2\nclick Container/2\nclick Container/2");
        Assert.Contains("txtMsg \"" + message + "\"", screen);
        Assert.Equal("100", Client.Text("Container/2/bet/amount"));

        screen = client.Do("click doubleUpBtn");
        Assert.Equal("100", Client.Text("Container/2/bet/amount"));
        Assert.Contains("gameBalTxt \"" + balance + "\"", screen);
    }
}
