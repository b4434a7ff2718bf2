using Xunit;

public class HostTests
{
    [Fact]
    public void StartsAndAnswersScreenAndQuit()
    {
        Host host = new Host();
        host.Start();
        Assert.Equal("unknown command jump\n", host.Execute("jump"));
        host.Execute("screen");
        host.Execute("quit");
        Assert.True(host.Quit);
    }
}
