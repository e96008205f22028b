/*
 * Room reached via its static Instance that links the ReduceMinigame scene object and sets both
 * qualifiers: "cooked" on success and "burnt" on failure.
 */
using UnityEngine;

public class ReducerStation : Room
{
    public override string MinigameObjectName { get => "ReduceMinigame"; }
    public override IngredientQualifier MinigameSuccessQualifier { get; } = new IngredientQualifier("cooked");
    public override IngredientQualifier MinigameFailQualifier { get; } = new IngredientQualifier("burnt");

    protected ReducerStation()
    {
    }

    public static readonly Room Instance = new ReducerStation();
}
