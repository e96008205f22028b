/*
 * Each test enters the kitchen through Player.ToKitchen, which builds a fresh scene. It then works
 * on the screen text and on the shared WelvavelGameController.Instance. The tests cover room links
 * that move the player, dragging a word onto 'I have:' to add it to the inventory, and Taste,
 * which compares the inventory with the target recipe.
 */
using Xunit;

public class KitchenTests
{
    [Fact]
    public void RoomLinksMoveThePlayerAndShowTheRoom()
    {
        var kitchen = Player.ToKitchen();
        foreach (var room in new[] { "Pantry", "Refridgerator", "Stove", "CuttingBoard", "GraterStation", "ReducerStation", "SauteeStation" })
        {
            Assert.Contains(" >> " + room, kitchen);
        }
        // A room link's name becomes the header on row 38, and each room shows its own words, such
        // as the stove's [WhitePepper] or the cutting board's ChopText.
        var stove = Player.Click("NavRender", "Stove");
        Assert.Contains("    38 | Stove", stove);
        Assert.Contains("│ [WhitePepper]", stove);
        var cuttingBoard = Player.Click("NavRender", "CuttingBoard");
        Assert.Contains("    38 | CuttingBoard", cuttingBoard);
        Assert.Contains("ChopText at", cuttingBoard);
        var grater = Player.Click("NavRender", "GraterStation");
        Assert.Contains("GrateFoodTMP at", grater);
        // Leaving the cutting board takes its ChopText off the screen, so the grater shows only
        // its own minigame text.
        Assert.DoesNotContain("ChopText at", grater);
    }

    [Fact]
    public void DraggingAWordOntoTheInventoryTakesOne()
    {
        Player.ToKitchen();
        Assert.Contains("1  Rice", Player.Drag("RoomRender", "Rice", "PlayerInventoryRender", "I have:"));
        Player.Drag("RoomRender", "Garlic", "PlayerInventoryRender", "I have:");
        var twice = Player.Drag("RoomRender", "Rice", "PlayerInventoryRender", "I have:");
        // Rice taken twice shows as one line with count 2, on the row above Garlic's single line.
        Assert.Contains("I have:\n    27 | 2  Rice\n    26 | 1  Garlic\n", twice);
        Player.Click("RoomRender", "Rice");
        // A click at (90, 5) with Rice in hand leaves the inventory at 2 Rice, and the room still
        // shows [Rice].
        var missed = Player.Play("mouse 90 5", "click");
        Assert.Contains("2  Rice", missed);
        Assert.Contains("│ [Rice]", missed);
    }

    [Fact]
    public void TastingJudgesTheInventoryAgainstTheRecipe()
    {
        Player.ToKitchen();
        Player.Drag("RoomRender", "KosherSalt", "PlayerInventoryRender", "I have:");
        var off = Player.Click("MainNavText", "Taste");
        Assert.Contains("Hm... somehow, it tastes off.", off);
        Assert.Contains("It seems to be lacking a sweet caramelized nuttiness, lacking a fresh vegetal finish", off);
        Assert.DoesNotContain("unseasoned", off);

        Player.ToKitchen();
        // Adding every ingredient RicePorridge requires, in its amounts, makes Taste end the game
        // with the recipe's closing text and no 'tastes off' verdict.
        foreach (var ingredient in new RicePorridge().RequiredIngredients)
        {
            WelvavelGameController.Instance.AddToPlayerInventory(ingredient.Key, ingredient.Value);
        }
        var done = Player.Click("MainNavText", "Taste");
        Assert.Contains("I’m done cooking!", done);
        Assert.Contains("Wow, this takes me back", done);
        Assert.DoesNotContain("tastes off", done);

        Player.ToKitchen();
        // TestRecipe replaces the porridge here. With only KosherSalt held, the screen lists the
        // still-missing Garlic (minced) and WhitePepper, but not the salt.
        WelvavelGameController.Instance.TargetRecipe = new TestRecipe();
        Player.Drag("RoomRender", "KosherSalt", "PlayerInventoryRender", "I have:");
        var list = Player.Click("MainNavText", "Taste");
        Assert.Contains("Garlic (minced) 1", list);
        Assert.Contains("WhitePepper 1", list);
        Assert.DoesNotContain("KosherSalt 1", list);
    }
}
