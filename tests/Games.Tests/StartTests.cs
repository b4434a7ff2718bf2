/*
 * Tests the start-up path before login: a newer server version downloads the update with visible
 * progress and then quits; a failed version check or download shows its error and stops; an
 * address that gives no answer shows the retry panel and then a network error; a normal start
 * gives a usable login form.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void ANewerServerVersionDownloadsTheUpdateWithProgress()
    {
        string package = System.IO.Path.Combine(Application.persistentDataPath, "NPL-Live.apk");
        // Deleted first so that the File.Exists check at the end proves this run downloaded the
        // package.
        System.IO.File.Delete(package);
        Client client = new Client(s => s.Version = "1.1");
        string screen = client.Do("wait 1");
        Assert.Contains("updateDialog", screen);
        // The progress text must show a percent with one or two whole digits, the first one
        // nonzero, and decimals.
        Assert.Matches("text \"Downloading...\\\\n[1-9][0-9]?\\.[0-9]+ %\"", screen);
        Assert.DoesNotContain("loginButton", screen);
        client.Do("wait 2");
        Assert.True(client.Host.Quit);
        Assert.True(System.IO.File.Exists(package));
    }

    [Fact]
    public void AFailedVersionCheckOrDownloadShowsItsErrorAndGoesNoFurther()
    {
        // With the HTTP port changed the version check fails, so the alert appears and the login
        // form never does.
        string screen = new Client(s => s.HttpPort = 9098).Do("wait 1");
        Assert.Contains("alertDialog\n    messageTxt \"Error Connecting to server\"", screen);
        Assert.DoesNotContain("loginButton", screen);

        Client client = new Client(s => s.Version = "1.1");
        // The update URL is broken after the client starts, so the download gets a 404 whose
        // status line is shown, and the app must not quit.
        Object.FindObjectOfType<Loader>().updateDialog.url += ".missing";
        screen = client.Do("wait 3");
        Assert.Contains("text \"HTTP/1.1 404 Not Found\"", screen);
        Assert.False(client.Host.Quit);
    }

    [Fact]
    public void AnUnansweredAddressShowsRetryThenNetworkError()
    {
        // Within 1.5 s the retry panel shows and login stays disabled; after 5 s more the retry
        // panel has gone and the network error panel has replaced it.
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
