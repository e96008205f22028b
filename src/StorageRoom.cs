/*
 * Draws a storage room as text. The output is the name, then a frame ScreenCharHeight rows tall
 * whose top border is ScreenCharWidth rule characters. Each inventory ingredient gets its own row,
 * followed by a divider rule.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class StorageRoom : Room
{
    protected StorageRoom()
    {
    }

    public override string Render()
    {
        string render = this.Name + "\r\n";

        // Only the keys are drawn, so stock amounts never appear.
        List<Ingredient> ingredients = RoomInventory.Select(kv => kv.Key).ToList();

        int currentIngredientIndex = 0;

        for(int i=0; i<ScreenCharHeight; ++i)
        {
            if(i == 0 || i == ScreenCharHeight - 1)
            {
                for(int j=0; j<ScreenCharWidth; ++j)
                {
                    render += "─";
                }
            }
            else
            {
                render += "│";

                // Once the ingredients run out, rows draw only the left edge character.
                if (currentIngredientIndex < ingredients.Count)
                {
                    render += $" [{ingredients[currentIngredientIndex].Render(-1)}]" + "\n";
                    currentIngredientIndex++;

                    for (int j = 0; j < ScreenCharWidth; ++j)
                    {
                        render += "─";
                    }

                    // The divider counts as a row, so ingredients land on rows 1, 3, 5 and so on;
                    // with height 25 the last one is row 23, which allows at most 12.
                    i++;
                }
            }

            render += "\r\n";
        }

        return render;
    }
}
