/*
 * Room reached via its static Instance, linking the GrateMinigame scene object to a "grated"
 * success qualifier and no fail qualifier.
 */
using UnityEngine;

public class GraterStation : Room
{
    public override string MinigameObjectName { get => "GrateMinigame"; }

    public override IngredientQualifier MinigameSuccessQualifier { get; } = new IngredientQualifier("grated");

    protected GraterStation()
    {
    }

    public static readonly Room Instance = new GraterStation();
}
