using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RT1Tests
{
    static Client Enter(string name = "player1", string password = "pass1")
    {
        Client client = new Client(s =>
        {
            s.Rooms = new List<string> { "RT1" };
            s.ResultSeconds = 15;
            s.SingleBetLimit = 100;
        });
        client.LogIn(name, password);
        client.Do("click RT1\nwait 2");
        return client;
    }

    /// <summary>Seed 7 lands the ball on 28 (even, black) in the first round.</summary>
    [Fact]
    public void RoundFromTheLobbyBackToIt()
    {
        Client client = Enter();
        // 50 twice on 28, one taken back by a right click; 50 on EVEN taken back in remove mode;
        // 10 on 5 cleared; then 10 on 28 and on BLACK doubled, and 100 more on 28 past its limit.
        string screen = client.Do("click chip50\nclick 28\nclick 28\nclick EVEN\nrclick 28\nclick removeBtn\nclick EVEN\nclick chip10\nclick 5\nclick clearBtn\nclick 28\nclick BLACK\nclick doubleUpBtn\nclick chip100\nclick 28");
        Assert.Equal("20", Client.Text("28/betChip(Clone)/value"));
        Assert.Equal("20", Client.Text("BLACK/BLACKCV/value"));
        Assert.Contains("balanceTxt \"4960\"", screen);
        Assert.Contains("txtMsg \"Maximum bet limit reached\"", screen);

        screen = client.Do("wait 13");
        Assert.Contains("doubleUpBtn [button disabled]", screen);
        Assert.Contains("txtMsg \"Your bet have been accepted\"", screen);

        // 28 pays 36 times, BLACK twice.
        screen = client.Do("wait 12");
        Assert.Contains("Result \"28\"", screen);
        Assert.Contains("cell28 <winGlow>", screen);
        Assert.Equal("760.00", Client.Text("winDialog/winTxt"));
        Assert.Contains("balanceTxt \"5720\"", screen);
        Assert.Contains("his0 \"28\"", screen);

        screen = client.Do("wait 5\nclick rebetBtn");
        Assert.Contains("txtTimer \"20\"", screen);
        Assert.Equal("20", Client.Text("28/betChip(Clone)/value"));
        Assert.Contains("balanceTxt \"5680\"", screen);
        Quaternion turned = GameObject.Find("wheelPanel/wheel").transform.localRotation;
        client.Do("wait 2");
        Assert.NotEqual(turned, GameObject.Find("wheelPanel/wheel").transform.localRotation);

        screen = client.Do("click closeBtn\nwait 3");
        Assert.Contains("gameTiles", screen);
    }

    /// <summary>
    /// An undo takes back the newest chip of the spot (after a double, the doubling). Remove mode
    /// lasts while any bet is left, and ends with the last one.
    /// </summary>
    [Fact]
    public void UndoTakesBackTheNewestChipUntilTheTableIsEmpty()
    {
        Client client = Enter();
        string screen = client.Do("click chip50\nclick 17\nclick RED\nclick BLACK\nclick doubleUpBtn\nrclick 17\nrclick RED");
        Assert.Equal("50", Client.Text("17/betChip(Clone)/value"));
        Assert.Equal("50", Client.Text("RED/REDCV/value"));
        Assert.Equal("100", Client.Text("BLACK/BLACKCV/value"));
        Assert.Contains("balanceTxt \"4800\"", screen);

        screen = client.Do("click removeBtn\nclick RED\nclick BLACK");
        Assert.DoesNotContain("REDCV", screen);
        Assert.Equal("50", Client.Text("BLACK/BLACKCV/value"));

        screen = client.Do("click BLACK\nclick 17\nclick 17");
        Assert.DoesNotContain("BLACKCV", screen);
        Assert.Equal("50", Client.Text("17/betChip(Clone)/value"));
        Assert.Contains("balanceTxt \"4950\"", screen);
    }

    /// <summary>The limit is 100 a number and player2 has 100; a refused double changes nothing.</summary>
    [Theory]
    [InlineData("player1", "pass1", "4900", "Maximum bet limit reached")]
    [InlineData("player2", "pass2", "0", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    public void BetsPastTheLimitOrTheBalanceAreRefused(string name, string password, string balance, string message)
    {
        Client client = Enter(name, password);
        client.Do("click chip50\nclick 17\nclick 17\nclick 17");
        Assert.Equal(message, Client.Text("txtMsg"));
        string screen = client.Do("click chip10\nclick doubleUpBtn");
        Assert.Equal(message, Client.Text("txtMsg"));
        Assert.Equal("100", Client.Text("17/betChip(Clone)/value"));
        Assert.Contains("balanceTxt \"" + balance + "\"", screen);
    }
}
