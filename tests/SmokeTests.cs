using Xunit;

public class SmokeTests
{
    [Fact]
    public void StartShowsTheMenu()
    {
        Assert.Contains("scene Menu", Play.Run("show"));
    }
}
