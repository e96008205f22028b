/*
 * Wraps a name so that equality and hashing depend only on that string, letting equal names match
 * in hashed collections.
 */
using UnityEngine;

public class IngredientQualifier
{
    public string Name { get; private set; }
    public IngredientQualifier(string name)
    {
        this.Name = name;
    }
    public override bool Equals(object obj)
    {
        IngredientQualifier iq = obj as IngredientQualifier;
        return iq != null && iq.Name == Name;
    }
    public override int GetHashCode()
    {
        // A null Name hashes to 0, which is consistent with Equals treating two null-named
        // qualifiers as equal.
        return Name != null ? Name.GetHashCode() : 0;
    }
}
