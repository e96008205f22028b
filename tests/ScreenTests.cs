using Xunit;

public class ScreenTests
{
    [Fact]
    public void NavLinksLeadThroughTheFourScreensAndBack()
    {
        Assert.Contains("[ Begin ]", Player.Start());
        Assert.Contains("IntroMainText", Player.Click("IntroNavText", "Begin"));
        var main = Player.Click("IntroNavText", "kitchen");
        Assert.Contains("MOVE TO:", main);
        Assert.Contains("I have:", main);
        Assert.Contains("│ [Rice]", main);
        var end = Player.Click("MainNavText", "Taste");
        Assert.Contains("I’m done cooking!", end);
        Assert.DoesNotContain("MOVE TO:", end);
        // The end screen's title link brings back [ Begin ] and takes the end text off the screen.
        var title = Player.Click("IntroNavText", "title");
        Assert.Contains("[ Begin ]", title);
        Assert.DoesNotContain("I’m done cooking!", title);
    }

    [Fact]
    public void IntroTellsTheRecipeAndItsHint()
    {
        Player.Start();
        var intro = Player.Click("IntroNavText", "Begin");
        Assert.Contains("If only I could have some of Ba Ngoai rice porridge.", intro);
        Assert.Contains("It has rice, green onions, eggs, and is a little soupy.", intro);
    }
}
