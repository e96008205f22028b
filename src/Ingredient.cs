/*
 * Models a named ingredient with a unit and an optional qualifier, plus a fixed list of base
 * ingredients. AddQualifier returns new qualified copies. Render writes an ingredient and amount
 * as a colored TextMeshPro link, and LinkToIngredient parses that link id back by matching against
 * AllIngredients. Equality and hashing use the name and qualifier, so qualified copies can serve
 * as dictionary keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Ingredient : System.Collections.Generic.IEqualityComparer<Ingredient>
{
    /// <summary>
    /// Every ingredient link id starts with this prefix, and LinkToIngredient strips exactly its
    /// length.
    /// </summary>
    public static readonly string Delimiter = "ingredient_";

    public static Ingredient Rice = new Ingredient("Rice", "");
    public static Ingredient Garlic = new Ingredient("Garlic", "");
    public static Ingredient SesameOil = new Ingredient("SesameOil", "");
    public static Ingredient Ginger = new Ingredient("Ginger", "");
    public static Ingredient FishSauce = new Ingredient("FishSauce", "");
    public static Ingredient KosherSalt = new Ingredient("KosherSalt", "");
    public static Ingredient WhitePepper = new Ingredient("WhitePepper", "");
    public static Ingredient ChickenBroth = new Ingredient("ChickenBroth", "");
    public static Ingredient GreenOnion = new Ingredient("GreenOnion", "");
    public static Ingredient Egg = new Ingredient("Egg", "");
    /// <summary>
    /// LinkToIngredient only resolves names in this list, so a new base ingredient must be added
    /// here as well.
    /// </summary>
    public static List<Ingredient> AllIngredients = new List<Ingredient>()
    {
        Rice,
        Garlic,
        SesameOil,
        Ginger,
        FishSauce,
        KosherSalt,
        WhitePepper,
        ChickenBroth,
        GreenOnion,
        Egg,
    };

    public string Name = "DEFAULT";
    public string Unit = "DEFAULT";
    public IngredientQualifier Qualifier { get; private set; }

    public Ingredient(string name, string unit, IngredientQualifier qualifier = null)
    {
        Name = name;
        Unit = unit;
        Qualifier = qualifier;
    }

    /// <summary>
    /// Returns a new Ingredient and leaves this one unchanged, so the shared static ingredients
    /// never gain qualifiers.
    /// </summary>
    public Ingredient AddQualifier(IngredientQualifier qualifier)
    {
        if (this.Qualifier != null)
        {
            // Qualifiers stack in call order: adding "a" then "b" gives one qualifier named "a,
            // b".
            qualifier = new IngredientQualifier($"{this.Qualifier.Name}, {qualifier.Name}");
        }
        return new Ingredient(this.Name, this.Unit, qualifier);
    }

    public override string ToString()
    {
        if (Qualifier != null)
        {
            return $"{Name} ({Qualifier.Name})";
        }

        return Name;
    }

    public string Render(int amount = -1)
    {
        // With the default amount of -1, or with zero, both the count and the unit are left out.
        var amountString = amount > 0 ? amount.ToString() : "";
        var amountUnit = amount > 0 ? (amount.ToString() + " " + Unit + " ") : "";
        var qualifier = Qualifier != null ? " (" + Qualifier.Name + ")" : "";

        // Garlic with qualifier "minced" gives "garlic_(minced)": the id is lowercased and its
        // spaces become underscores.
        string linkId = (Name + qualifier).ToLower().Replace(' ', '_');

        return $"<color=#B0E3FF><link={Delimiter}{linkId}|{amountString}>{amountUnit}{Name}{qualifier}</link></color>" ;
    }

    /// <summary>
    /// For "ingredient_garlic_(minced)|2", the name part is "garlic", the qualifier is "minced" and
    /// the amount is 2. The qualifier comes back lowercased.
    /// </summary>
    public static void LinkToIngredient(string linkText, out Ingredient ingredient, out int amount)
    {
        ingredient = null;
        linkText = linkText.Substring(Delimiter.Length);
        var linkData = linkText.Split('|');
        var linkKey = linkData[0];
        var linkKeyPieces = linkKey.Split('_');
        string ingredientName = linkKeyPieces[0];
        // Everything after the first underscore is rejoined with spaces and stripped of its
        // parentheses, so "(a,_b)" returns as "a, b".
        string qualifierName = linkKeyPieces.Length > 1 ? string.Join(" ", linkKeyPieces, 1, linkKeyPieces.Length - 1).Replace("(", "").Replace(")", "") : null;

        // An empty amount, which Render writes when the amount is not positive, falls back to 1.
        if (!int.TryParse(linkData[1], out amount))
        {
            amount = 1;
        }

        foreach (var ing in AllIngredients)
        {
            if (ing.Name.ToLower().Replace(" ", "_") == ingredientName.ToLower())
            {
                ingredient = ing;

                if (qualifierName != null)
                {
                    ingredient = ingredient.AddQualifier(new IngredientQualifier(qualifierName));
                }
            }
        }
    }

    /// <summary>
    /// If both are null they are equal. If only rhs is null, the instance Equals returns false. If
    /// only lhs is null, the result is false.
    /// </summary>
    public bool Equals(Ingredient lhs, Ingredient rhs)
    {
        if (lhs == null && rhs == null)
        {
            return true;
        }
        else if(lhs != null)
        {
            return lhs.Equals(rhs);
        }

        return false;
    }

    public int GetHashCode(Ingredient x)
    {
        return x.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        var ingredient = obj as Ingredient;
        if (ingredient == null)
        {
            return false;
        }

        // Two unqualified ingredients match. A qualified one matches only by its qualifier's own
        // Equals.
        bool containsSameQualifier = (this.Qualifier == null && ingredient.Qualifier == null) || (this.Qualifier != null && this.Qualifier.Equals(ingredient.Qualifier));

        return ingredient.Name == this.Name && containsSameQualifier;
    }

    public override int GetHashCode()
    {
        // Since the hash includes the qualifier's combined name, the order of AddQualifier calls
        // changes the key.
        return (this.Name + (this.Qualifier != null ? this.Qualifier.Name : "")).GetHashCode();
    }
}
