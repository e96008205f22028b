/*
 * Base for the kitchen rooms: subclasses override the minigame object name and the qualifiers.
 * Start has to run before OnEnterRoom and OnExitRoom, since it looks up the minigame component and
 * hides it. Entering a room shows that component and exiting hides it again.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Room
{
    /// <summary>
    /// Defaults to the runtime type name, e.g. "Pantry" for Pantry.Instance; ToString returns the
    /// same value.
    /// </summary>
    public virtual string Name { get => this.GetType().ToString(); }
    public virtual string? MinigameObjectName { get => null; }

    /// <summary>
    /// Stays null when the room names no minigame object, which is why enter and exit check it.
    /// </summary>
    public Minigame? Minigame { get; protected set; } = null;

    public virtual IngredientQualifier? MinigameSuccessQualifier { get; } = null;
    public virtual IngredientQualifier? MinigameFailQualifier { get; } = null;

    /// <summary>
    /// StorageRoom.Render uses these values for the frame's rule width and its row count.
    /// </summary>
    protected int ScreenCharWidth = 45;
    protected int ScreenCharHeight = 25;

    protected Dictionary<Ingredient, int> RoomInventory = new Dictionary<Ingredient, int>();

    protected Room()
    {
    }

    public override string ToString()
    {
        return Name;
    }

    public virtual void Start()
    {
        if(MinigameObjectName != null) 
            Minigame = GameObject.Find(MinigameObjectName).GetComponent<Minigame>();

        if(Minigame != null)
            Minigame.gameObject.SetActive(false);
    }

    public virtual void OnEnterRoom()
    {
        if(Minigame != null) Minigame.gameObject.SetActive(true);
    }

    public virtual void OnExitRoom()
    {
        if(Minigame != null) Minigame.gameObject.SetActive(false);
    }

    public string MakeLink(string text, string? linkId = null)
    {
        if(linkId == null) linkId = text;
        // The id gets a "room_" prefix, e.g. MakeLink("Rice") gives link id room_Rice around the
        // colored text "Rice".
        return $"<color=#F0D0FF><link=room_{linkId}>{text}</link></color>";
    }

    public virtual string Render()
    {
        return this.Name + "\r\n";
    }

    public void OnDropIngredient(Ingredient i, int amount)
    {
        Debug.LogFormat("ROOM INGREDIENT: {0} {1}", i.Name, amount);

    }
}
