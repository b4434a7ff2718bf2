/*
 * Plays ABC1 rounds through the scripted Client and checks the board, the dealt card, the history
 * and the balance, both on screen and on the server reached through client.Host.Server. Expected
 * wins are rebuilt from the server's ABC1 odds table, and the Card helper identifies a card by its
 * sprite's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ABC1Tests
{
    [Fact]
    public void ARoundDealsTheCardPaysTheServersWinAndOpensTheNext()
    {
        Client client = new Client();
        client.LogIn();
        client.Do("click ABC1\nwait 2\nclick chip50\nclick S7\nclick ANDAR\nclick BAHAR\nclick BAHAR");
        string lastCard = Card("gamePlayHis/his0/card");
        // 50 each on S7 and ANDAR and 100 on BAHAR make 200 staked, which leaves 4800 of 5000.
        Assert.Equal("4800", Client.Text("balanceTxt"));

        // Betting stops, the bets go to the server, the card is dealt and shown.
        string screen = client.Do("wait 23");
        string side = Client.Text("gamePlayHis/his0/side");
        string card = Card("gamePlayHis/his0/card");
        Dictionary<string, int> odds = client.Host.Server.Settings.Odds["ABC1"];
        // Only one side's bet pays: ANDAR's 50 at AB_GRPA or BAHAR's 100 at AB_GRPB; S7 adds 50 at
        // AB_GRP1 only when the card's sprite is spade7.
        int win = (side == "A" ? 50 * odds["AB_GRPA"] : 100 * odds["AB_GRPB"]) + (card == "spade7" ? 50 * odds["AB_GRP1"] : 0);
        Assert.Equal(card, Card("cardDealer/" + (side == "A" ? "andar" : "bahar") + "/card2"));
        // The card that was newest in the history before this round has moved down to his1.
        Assert.Equal(lastCard, Card("gamePlayHis/his1/card"));
        Assert.Contains("txtMsg \"YOU WIN\"", screen);
        Assert.Contains("winTxt \"" + win + "\"", screen);
        Assert.Contains("balanceTxt \"" + (4800 + win) + "\"", screen);
        Assert.Equal(4800 + win, client.Host.Server.Balance("player1"));

        // Three seconds later a new round opens, with nothing in play, rebet offered and no dealer
        // on screen.
        screen = client.Do("wait 3");
        Assert.Contains("txtMsg \"Place your chips\"", screen);
        Assert.Contains("txtInPlay \"0\"", screen);
        Assert.Contains("rebetBtn [button]", screen);
        Assert.DoesNotContain("cardDealer", screen);
    }

    [Theory]
    [InlineData("S7", "rclick S7")]
    [InlineData("7", "click removeBtn\nclick 7")]
    public void TakingTheLastChipBackRefundsItAndTheRestIsBet(string spot, string undo)
    {
        Client client = new Client();
        client.LogIn();
        string screen = client.Do("click ABC1\nwait 2\nclick chip50\nclick " + spot + "\nclick chip100\nclick " + spot + "\n" + undo);
        // The undo takes back the 100 placed last, so 50 stays and 4950 shows; after the wait the
        // server's balance also reads 4950.
        Assert.Equal("50", Client.Text(spot + "/bet/chips"));
        Assert.Contains("balanceTxt \"4950\"", screen);
        client.Do("wait 11");
        Assert.Equal(4950, client.Host.Server.Balance("player1"));
    }

    [Theory]
    [InlineData("player2", "pass2", "click chip100\nclick S7\nclick S7", "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT")]
    [InlineData("player1", "pass1", "click chip50\nclick S7\nclick S7\nclick S7", "Maximum bet limit reached")]
    public void ABetPastTheBalanceOrTheLimitShowsItsMessage(string name, string password, string clicks, string message)
    {
        // A long round, so no countdown notice replaces the message.
        Client client = new Client(settings => { settings.RoundSeconds = 60; settings.DoubleBetLimit = 100; });
        client.LogIn(name, password);
        string screen = client.Do("click ABC1\nwait 2\n" + clicks);
        Assert.Contains("txtMsg \"" + message + "\"", screen);
        // player2 holds 100, so its second 100 chip is refused for the balance, and player1's
        // third 50 would make 150, past the limit of 100; either way S7 keeps 100.
        Assert.Equal("100", Client.Text("S7/bet/chips"));
    }

    /// <summary>
    /// The client goes to the background 6 s before the round ends and comes back after it: its
    /// board goes out late, the server refuses it, and the stake comes back.
    /// </summary>
    [Theory]
    [InlineData("ABC1", "click chip50\nclick ANDAR\nclick S7", "balanceTxt", "5000", "txtInPlay")]
    [InlineData("TFC1", "click chip50\nclick 00\nclick 10", "balTxt", "5000", "inplayTxt")]
    [InlineData("AB1", "click chip50\nclick A5\nclick 45", "gameBalTxt", "5000.00", "txtInPlay")]
    public void ABoardTheServerRefusesIsGivenBack(string room, string bets, string balance, string shown, string inPlay)
    {
        Client client = new Client();
        client.LogIn();
        client.Do("click " + room + "\nwait 11\n" + bets + "\nleave 7\nwait 20");
        // The screen balance, the amount in play and the server balance all end back where they
        // started.
        Assert.Equal(shown, Client.Text(balance));
        Assert.Equal("0", Client.Text(inPlay));
        Assert.Equal(5000, client.Host.Server.Balance("player1"));
    }

    static string Card(string path)
    {
        // The object at path must exist and carry an Image with a sprite.
        return GameObject.Find(path).GetComponent<Image>().sprite.name;
    }
}
