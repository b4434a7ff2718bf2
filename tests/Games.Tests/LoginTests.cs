/*
 * Checks the login screen and the lobby header: a good login with name, balance and room tiles,
 * each login error's message, remember-me refilling the form after a restart, logout and exit,
 * muting, and a dropped connection that returns to the login and retries.
 */
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LogInLeadsToTheLobbyWithNameAndBalance()
    {
        Client client = new Client();
        string screen = client.LogIn();
        Assert.Contains("usernameTxt \"Welcome, PLAYER1\"", screen);
        Assert.Contains("balChipTxt \"5000\"", screen);
        Assert.Contains("ABC1 <", screen);
        Assert.DoesNotContain("loginButton", screen);
        // The login is saved under the app's identifier and version as a comma-separated entry.
        Assert.Equal("player1,,0", PlayerPrefs.GetString(Application.identifier + Application.version));
    }

    /// <summary>
    /// Each row gives a name and password pair and the message the login shows for it.
    /// </summary>
    [Theory]
    [InlineData("player1", "", "All fields are required.")]
    [InlineData("player1", "wrong", "Incorrect pasword")]
    [InlineData("nobody", "pass1", "Invalid Username")]
    public void LoginErrorsShowTheirMessage(string name, string password, string message)
    {
        Client client = new Client();
        string screen = client.LogIn(name, password);
        Assert.Contains("loginErrorTxt \"" + message + "\"", screen);
        Assert.DoesNotContain("gameTiles", screen);
    }

    [Fact]
    public void RememberMeRefillsTheFormAtTheNextStart()
    {
        Client client = new Client();
        // The toggle is set before LogIn, whose first wait 2 only lets the form settle.
        client.Do("wait 2\ntoggle rememberMe");
        client.LogIn();
        // Starting the host again stands for the next app start; PlayerPrefs keep the saved login,
        // as only the Client constructor deletes them.
        client.Host.Start(client.Settings);
        string screen = client.Do("wait 2");
        Assert.Contains("nameInput [input \"player1\"]", screen);
        Assert.Contains("rememberMe [toggle on]", screen);
    }

    [Fact]
    public void LogOutReturnsToTheLoginAndExitQuits()
    {
        Client client = new Client();
        client.LogIn();
        // After logout the header is gone; a new login then reaches the lobby again, where exit
        // quits.
        string screen = client.Do("click logoutBtn\nwait 0.5");
        Assert.Contains("loginButton [button]", screen);
        Assert.DoesNotContain("header", screen);
        client.LogIn();
        client.Do("click exitBtn");
        Assert.True(client.Host.Quit);
    }

    [Fact]
    public void MuteSilencesTheSounds()
    {
        Client client = new Client();
        client.LogIn();
        // Each click flips the effects source's mute.
        client.Do("click muteBtn");
        Assert.True(AudioManager.Instance.effectsAudioSource.mute);
        client.Do("click muteBtn");
        Assert.False(AudioManager.Instance.effectsAudioSource.mute);
    }

    [Fact]
    public void ALostConnectionBringsBackTheLoginAndReconnects()
    {
        Client client = new Client();
        client.LogIn();
        // After the drop, the retry panel sits over the login form.
        string screen = client.Do("drop\nwait 0.5");
        Assert.Contains("retryConPanel", screen);
        Assert.Contains("loginButton", screen);
        Assert.DoesNotContain("gameTiles", screen);
        // Within 4 s the retry ends and the login button can be used again.
        screen = client.Do("wait 4");
        Assert.DoesNotContain("retryConPanel", screen);
        Assert.Contains("loginButton [button]", screen);
    }
}
