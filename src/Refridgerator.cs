/*
 * Storage room stocked with 100 green onions and 100 eggs, reached via its static Instance.
 */
using UnityEngine;

public class Refridgerator : StorageRoom
{
    protected Refridgerator()
    {
        RoomInventory = new()
        {
            { Ingredient.GreenOnion, 100 },
            { Ingredient.Egg, 100 },
        };
    }

    public static readonly Room Instance = new Refridgerator();
}
