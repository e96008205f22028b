/*
 * Room reached via its static Instance that links the SauteeMinigame scene object, with "sauteed"
 * as its success qualifier and "burnt" as its fail qualifier.
 */
using UnityEngine;

public class SauteeStation : Room
{
    public override string MinigameObjectName { get => "SauteeMinigame"; }

    public override IngredientQualifier MinigameSuccessQualifier { get; } = new IngredientQualifier("sauteed");
    public override IngredientQualifier MinigameFailQualifier { get; } = new IngredientQualifier("burnt");

    protected SauteeStation()
    {
    }

    public static readonly Room Instance = new SauteeStation();
}
