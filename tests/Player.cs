using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's scene with the start's commands, as a player types them.</summary>
public static class Player
{
    public static string Start()
    {
        Scene.Build();
        PlayerLoop.RunFrame();
        return Commands.Screen();
    }

    /// <summary>From the start through the intro into the kitchen.</summary>
    public static string ToKitchen()
    {
        Start();
        Click("IntroNavText", "Begin");
        return Click("IntroNavText", "kitchen");
    }

    public static string Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Commands.Run(line);
        }
        return Commands.Screen();
    }

    /// <summary>The command that moves the pointer onto the word where the screen shows it.</summary>
    public static string PointAt(string objectName, string word)
    {
        var lines = Commands.Screen().Split('\n');
        int header = Array.FindIndex(lines, l => l.StartsWith(objectName + " at ("));
        float x = float.Parse(lines[header].Split('(', ',')[1], CultureInfo.InvariantCulture);
        foreach (var row in lines.Skip(header + 1).TakeWhile(l => l.StartsWith(" ")))
        {
            int column = row.IndexOf(word, 9);
            if (column >= 0)
            {
                return $"mouse {x + column - 9} {row.Substring(0, 6).Trim()}";
            }
        }
        throw new ArgumentException($"'{word}' is not shown in {objectName}");
    }

    /// <summary>Drags the word out of one text and drops it on another's word.</summary>
    public static string Drag(string fromObject, string word, string toObject, string toWord)
    {
        Click(fromObject, word);
        return Click(toObject, toWord);
    }

    /// <summary>
    /// Takes the ingredient from the room shown, walks to the station and drops it there out of
    /// "I have:".
    /// </summary>
    public static string Cook(string ingredient, string station)
    {
        Drag("RoomRender", ingredient, "PlayerInventoryRender", "I have:");
        Click("NavRender", station);
        return Drag("PlayerInventoryRender", ingredient, "RoomRender", station);
    }

    /// <summary>Clicks the word in the named text.</summary>
    public static string Click(string objectName, string word)
    {
        return Play(PointAt(objectName, word), "click");
    }
}
