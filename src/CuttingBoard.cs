/*
 * Room reached via its static Instance, linking the ChopMinigame scene object to a "minced"
 * success qualifier and no fail qualifier.
 */
using UnityEngine;

public class CuttingBoard : Room
{
    public override string MinigameObjectName { get => "ChopMinigame"; }

    public override IngredientQualifier MinigameSuccessQualifier { get; } = new IngredientQualifier("minced");

    protected CuttingBoard()
    {
    }
    
    public static readonly Room Instance = new CuttingBoard();
}
