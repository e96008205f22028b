/*
 * Base for recipes: each subclass lists its required ingredient counts and its texts.
 * GetMissingIngredients compares a recipe with the player's inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Recipe
{
    public abstract Dictionary<Ingredient, int> RequiredIngredients { get; }
    public abstract string Name { get; }
    public abstract string AltName { get; }
    public abstract string HintDescription { get; }
    public abstract string WinDescription { get; }

    /// <summary>
    /// Not abstract, so a subclass that does not override it returns null.
    /// </summary>
    public virtual Dictionary<Ingredient, string> MissingIngredientDescriptions { get; }

    /// <summary>
    /// Gives each shortfall, for example needing 2 and having 1 yields 1. Ingredients held in full,
    /// and any extras in input, are left out.
    /// </summary>
    public Dictionary<Ingredient, int> GetMissingIngredients(Dictionary<Ingredient, int> input)
    {
        Dictionary<Ingredient, int> retDict = new Dictionary<Ingredient, int>();

        foreach(var requiredIngredient in RequiredIngredients)
        {
            if (!input.ContainsKey(requiredIngredient.Key))
            {
                retDict.Add(requiredIngredient.Key, requiredIngredient.Value);
            }
            else if (input[requiredIngredient.Key] < requiredIngredient.Value)
            {
                retDict.Add(requiredIngredient.Key, requiredIngredient.Value-input[requiredIngredient.Key]);
            }
        }

        return retDict;
    }
}
