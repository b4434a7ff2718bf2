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
    }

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
}
