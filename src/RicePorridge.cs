/*
 * Defines the rice porridge recipe. Its required ingredients are base ingredients with station
 * success qualifiers stacked in a fixed order, each paired with a taste description for the end
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class RicePorridge : Recipe
{
    public override Dictionary<Ingredient, int> RequiredIngredients { get; }

    public override Dictionary<Ingredient, string> MissingIngredientDescriptions { get; }

    public override string Name { get; }
    public override string AltName { get; }
    public override string HintDescription { get; }
    public override string WinDescription { get; }

    public RicePorridge()
    {
        // Built from each station's Instance qualifier, so those instances must exist when the
        // recipe is constructed. Stacking order matters: garlic must be cut before it is sautéed
        // to produce the same combined qualifier name.
        RequiredIngredients = new Dictionary<Ingredient, int>()
        {
            {Ingredient.Garlic.AddQualifier(CuttingBoard.Instance.MinigameSuccessQualifier).AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.GreenOnion.AddQualifier(CuttingBoard.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.Ginger.AddQualifier(GraterStation.Instance.MinigameSuccessQualifier).AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.Rice.AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier).AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.FishSauce.AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.ChickenBroth.AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), 1},
            {Ingredient.KosherSalt, 1},
            {Ingredient.WhitePepper, 1},
        };

        // Every key in RequiredIngredients needs an entry here, because the end screen looks up a
        // description for each missing ingredient by key.
        MissingIngredientDescriptions = new Dictionary<Ingredient, string>()
        {
            {Ingredient.Garlic.AddQualifier(CuttingBoard.Instance.MinigameSuccessQualifier).AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier), "lacking a sweet caramelized nuttiness"},
            {Ingredient.GreenOnion.AddQualifier(CuttingBoard.Instance.MinigameSuccessQualifier), "lacking a fresh vegetal finish"},
            {Ingredient.Ginger.AddQualifier(GraterStation.Instance.MinigameSuccessQualifier).AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier), "lacking a warm heat"},
            {Ingredient.Rice.AddQualifier(SauteeStation.Instance.MinigameSuccessQualifier).AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), "lacking rice (this is supposed to be porridge, not soup!)"},
            {Ingredient.FishSauce.AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), "lacking umami and tastes flat"},
            {Ingredient.ChickenBroth.AddQualifier(ReducerStation.Instance.MinigameSuccessQualifier), "lacking mouthfeel and savoriness"},
            {Ingredient.KosherSalt, "unseasoned"},
            {Ingredient.WhitePepper, "lacking a mild pepperiness"},
        };

        Name = "Ba Ngoai's Chao";
        // AltName is lowercased into the intro and end screen texts.
        AltName = "Rice Porridge";
		// HintDescription fills the intro screen, and WinDescription fills the success ending.
		HintDescription = "It has rice, green onions, eggs, and is a little soupy. It tastes savory, full of umami. The texture is a little thick.";
		WinDescription = "Wow, this takes me back to when I was sick as a child and would stay home from school. Ba Ngoai would bring me a bowl of this porridge and I would instantly feel better again.";
    }
}
