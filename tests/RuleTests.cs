/*
 * Checks ingredient and recipe rules directly, without driving the screen. One test reads an
 * inventory link back to its ingredient and count; the other checks which ingredients a recipe
 * still needs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class RuleTests
{
    [Fact]
    public void InventoryLinkReadsBackTheIngredientWithItsQualifiersAndCount()
    {
        var garlic = Ingredient.Garlic.AddQualifier(new IngredientQualifier("minced")).AddQualifier(new IngredientQualifier("sauteed"));
        var link = garlic.Render(3);
        // Qualifiers survive the round trip. Minced, sauteed garlic reads back equal, with amount
        // 3, and RicePorridge requires that exact ingredient.
        Ingredient.LinkToIngredient(Regex.Match(link, "<link=([^>]*)>").Groups[1].Value, out var read, out var amount);
        Assert.Equal(garlic, read);
        Assert.Equal(3, amount);
        Assert.Contains(read, new RicePorridge().RequiredIngredients.Keys);
    }

    [Fact]
    public void MissingIngredientsCountOnlyTheQualifiedOnes()
    {
        var missing = new TestRecipe().GetMissingIngredients(new Dictionary<Ingredient, int>
        {
            { Ingredient.KosherSalt, 1 },
            { Ingredient.Garlic, 1 },
        });
        // Plain Garlic does not count toward the minced garlic TestRecipe wants, and the
        // KosherSalt held drops out of the result.
        Assert.Equal(new Dictionary<Ingredient, int>
        {
            { Ingredient.Garlic.AddQualifier(new IngredientQualifier("minced")), 1 },
            { Ingredient.WhitePepper, 1 },
        }, missing);
    }
}
