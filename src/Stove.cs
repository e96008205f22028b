/*
 * Storage room stocked with 100 garlic and 100 white pepper, reached via its static Instance.
 */
using UnityEngine;

public class Stove : StorageRoom
{
    protected Stove()
    {
        RoomInventory = new()
        {
            { Ingredient.Garlic, 100 },
            { Ingredient.WhitePepper, 100 },
        };
    }

    public static readonly Room Instance = new Stove();
}
