/*
 * Storage room reached via its static Instance. Its constructor replaces the base class's empty
 * inventory with eight ingredients at 100 each, which StorageRoom.Render then lists by name.
 */
using System.Collections.Generic;
using UnityEngine;


public class Pantry : StorageRoom
{
    protected Pantry()
    {
        RoomInventory = new Dictionary<Ingredient, int>
        {
            { Ingredient.Rice, 100 },
            { Ingredient.Garlic, 100 },
            { Ingredient.SesameOil, 100 },
            { Ingredient.Ginger, 100 },
            { Ingredient.FishSauce, 100 },
            { Ingredient.KosherSalt, 100 },
            { Ingredient.WhitePepper, 100 },
            { Ingredient.ChickenBroth, 100 },
        };
    }

    public static readonly Room Instance = new Pantry();
}
