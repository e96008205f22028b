/*
 * Each test takes an ingredient to a station with Player.Cook and plays that station's minigame by
 * commands, reading the result from the inventory text on screen. Chopping, grating, sauteeing and
 * reducing add a qualifier such as (minced) or (burnt) only after enough actions or time.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MinigameTests
{
    [Fact]
    public void ChoppingSplitsTheWordUntilItIsMinced()
    {
        Player.ToKitchen();
        Assert.Contains("| GARLIC", Player.Cook("Garlic", "CuttingBoard"));
        // Four chops split GARLIC into 'G A R L IC', still unqualified; the fifth chop turns it
        // into minced garlic.
        var chopped = Player.Play("send ChopMinigame Chop", "send ChopMinigame Chop", "send ChopMinigame Chop", "send ChopMinigame Chop");
        Assert.Contains("| G A R L IC", chopped);
        Assert.DoesNotContain("(minced)", chopped);
        Assert.Contains("1  Garlic (minced)", Player.Play("send ChopMinigame Chop"));
    }

    [Fact]
    public void GratingScrapesALetterEachPassUntilTheWordIsGone()
    {
        Player.ToKitchen();
        Assert.Contains("| GINGER", Player.Cook("Ginger", "GraterStation"));
        Player.Play(Player.PointAt("GrateFoodTMP", "GINGER"), "down");
        // Each pass drags the pointer from x 50 to 60 on row 30. Five passes leave five
        // GratedLetter objects and an 'R' still shown, and a sixth pass followed by the release
        // gives grated ginger.
        for (int pass = 0; pass < 5; pass++)
        {
            Player.Play("mouse 50 30 0.2", "mouse 60 30 0.2");
        }
        var scraped = Commands.Screen();
        Assert.Equal(5, Regex.Matches(scraped, "GratedLetter").Count);
        Assert.Contains("| R", scraped);
        Assert.DoesNotContain("(grated)", scraped);
        Assert.Contains("1  Ginger (grated)", Player.Play("mouse 50 30 0.2", "mouse 60 30 0.2", "up"));
    }

    [Fact]
    public void SauteedLettersBurnAtRestAndCookWhenStirred()
    {
        Player.ToKitchen();
        Player.Cook("Garlic", "SauteeStation");
        // Left alone on the pan for 4 seconds, the garlic burns.
        Assert.Contains("1  Garlic (burnt)", Player.Play("wait 4"));

        Player.Drag("PlayerInventoryRender", "Garlic", "RoomRender", "SauteeStation");
        // Back on the pan, the garlic is stirred between x 40 and 52 on row 24. It becomes sauteed
        // only after 2 more seconds.
        var stirred = Player.Play("mouse 33 24", "mouse 52 24 0.5", "mouse 40 24 1", "mouse 52 24 1", "mouse 40 24 1", "mouse 52 24 1");
        Assert.DoesNotContain("(sauteed)", stirred);
        Assert.Contains("1  Garlic (sauteed)", Player.Play("wait 2"));
    }

    [Fact]
    public void ReducedLettersBurnOnThePanAndCookOnceTheWaterIsOut()
    {
        Player.ToKitchen();
        Player.Cook("Rice", "ReducerStation");
        Assert.Contains("1  Rice (burnt)", Player.Play("wait 4"));

        Player.Drag("PlayerInventoryRender", "Rice", "RoomRender", "ReducerStation");
        // Moving the pointer from x 33 to 68 on row 28 leaves no WaterLetter on screen, yet the
        // rice is not cooked at that point.
        var poured = Player.Play("mouse 33 28", "mouse 68 28 1");
        Assert.DoesNotContain("WaterLetter", poured);
        Assert.DoesNotContain("(cooked)", poured);
        // Lifted off the pan before it burns, the rice is cooked 6 s after it went in.
        Assert.Contains("1  Rice (cooked)", Player.Play("mouse 33 22", "mouse 52 22 0.5", "mouse 52 26 0.2", "wait 4.5"));
    }
}
