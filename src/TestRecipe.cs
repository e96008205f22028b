/*
 * Defines a small test recipe that needs only cut garlic, salt and pepper.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestRecipe : Recipe
{
    public override Dictionary<Ingredient, int> RequiredIngredients { get; }

    public override string Name { get; }
    public override string AltName { get; }
    public override string HintDescription { get; }
    public override string WinDescription { get; }

    public TestRecipe()
    {
        // MissingIngredientDescriptions is not overridden, so it stays null and the end screen
        // lists shortfalls by name and count instead.
        RequiredIngredients = new Dictionary<Ingredient, int>()
        {
            {Ingredient.Garlic.AddQualifier(CuttingBoard.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.KosherSalt, 1},
            {Ingredient.WhitePepper, 1},
        };

        Name = "Ba Ngoai's Chao (TEST)";
        AltName = "Rice Porridge (TEST)";
		HintDescription = "It has rice, green onions, eggs, and is a little soupy. It tastes savory, full of umami. The texture is a little thick.";
		WinDescription = "Wow, this takes me back to when I was sick as a child and would stay home from school. Ba Ngoai would bring me a bowl of this porridge and I would instantly feel better again.";
    }
}
