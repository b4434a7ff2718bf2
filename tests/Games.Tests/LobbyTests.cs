/*
 * Checks the lobby and its links to a game: entering and leaving ABC1 with balance and timer
 * shown, a room left with bets whose win still reaches the lobby balance, a server stop that
 * returns to the login, and how a return from the background sets the timer or reconnects.
 */
using System;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void PickingABC1OpensItWithBalanceAndTimerAndItsExitLeadsBack()
    {
        Client client = new Client();
        client.LogIn();
        string screen = client.Do("click ABC1\nwait 1");
        Assert.Contains("balanceTxt \"5000\"", screen);
        // Any timer from 10 to 19 passes.
        Assert.Matches("txtTimer \"1[0-9]\"", screen);
        Assert.DoesNotContain("gameTiles", screen);
        screen = client.Do("click exitBtn\nwait 1");
        Assert.Contains("gameTiles", screen);
        Assert.Contains("balChipTxt \"5000\"", screen);
    }

    [Fact]
    public void AWinOfARoomLeftWithBetsInPlayShowsInTheLobbyBalance()
    {
        Client client = new Client();
        client.LogIn();
        // 100 on Andar and on Bahar leaves 4800; the room is left before the result.
        client.Do("click ABC1\nwait 2\nclick chip100\nclick ANDAR\nclick BAHAR\nwait 11\nclick exitBtn\nwait 0.5");
        Assert.Equal("4800", Client.Text("balChipTxt"));
        client.Do("wait 5");
        // One side wins and pays 200, bringing the balance back to 5000 on both client and server.
        Assert.Equal("5000", Client.Text("balChipTxt"));
        Assert.Equal(5000, client.Host.Server.Balance("player1"));
    }

    [Fact]
    public void AServerStopBringsBackTheLoginWithTheAlert()
    {
        Client client = new Client();
        client.LogIn();
        client.Do("click ABC1\nwait 1");
        // Stopping the server brings the alert over the login form; its OK button then quits the
        // app.
        string screen = client.Do("stop\nwait 0.5");
        Assert.Contains("messageTxt \"Unable to connect server...\"", screen);
        Assert.Contains("loginButton", screen);
        client.Do("click okBtn");
        Assert.True(client.Host.Quit);
    }

    /// <summary>The first return only counts; later returns take the time away off the timer, or ask the server again once the betting is over.</summary>
    [Fact]
    public void ComingBackFromTheBackgroundCorrectsTheTimerOrReconnects()
    {
        // Rounds of 14 s let the later return of 6 s carry the app past the close of betting.
        Client client = new Client(s => s.RoundSeconds = 14);
        client.LogIn();
        client.Do("click ABC1\nwait 1\nleave 1\nleave 2");
        int shown = int.Parse(Client.Text("txtTimer"));
        // The timer must match the time left in the round to within one second after the 2 s away.
        Assert.InRange(14 - Time.time - shown, -1f, 1f);
        client.Do("leave 6\nwait 0.5");
        Assert.Equal("00", Client.Text("txtTimer"));
    }
}
