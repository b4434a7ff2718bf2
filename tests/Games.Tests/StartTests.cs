using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void ANewerServerVersionDownloadsTheUpdateWithProgress()
    {
        Client client = new Client(s => s.Version = "1.1");
        string screen = client.Do("wait 1");
        Assert.Contains("updateDialog", screen);
        Assert.Matches("text \"Downloading...\\\\n[1-9][0-9]?\\.[0-9]+ %\"", screen);
        Assert.DoesNotContain("loginButton", screen);
        client.Do("wait 2");
        Assert.True(client.Host.Quit);
    }

    [Fact]
    public void AnUnansweredAddressShowsRetryThenNetworkError()
    {
        Client client = new Client(s => s.Port = 9938);
        string screen = client.Do("wait 1.5");
        Assert.Contains("retryConPanel", screen);
        Assert.Contains("loginButton [button disabled]", screen);
        screen = client.Do("wait 5");
        Assert.DoesNotContain("retryConPanel", screen);
        Assert.Contains("networkErrorPanel", screen);
    }

    [Fact]
    public void TheLoginFormIsUsableOnceConnected()
    {
        string screen = new Client().Do("wait 2");
        Assert.Contains("nameInput [input \"\"]", screen);
        Assert.Contains("loginButton [button]", screen);
        Assert.DoesNotContain("retryConPanel", screen);
    }
}
