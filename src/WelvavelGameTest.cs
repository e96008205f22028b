/*
 * Holds the ordered list of kitchen rooms and the index of the current one. It builds the
 * navigation text and switches rooms by name.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Handles the test data and game logic
/// </summary>
public class WelvavelGameTest
{
    public List<Room> Rooms { get; } = new List<Room>();
    /// <summary>
    /// Returns null when the index is outside the list.
    /// </summary>
    public Room CurrentRoom
    {
        get
        {
            if (currentRoomIndex < 0 || currentRoomIndex >= Rooms.Count)
            {
                return null;
            }

            return Rooms[currentRoomIndex];
        }
    }

    /// <summary>
    /// Starts at 0, so the first room added, the pantry, is the starting room.
    /// </summary>
    private int currentRoomIndex = 0;

    public WelvavelGameTest()
    {
        // This order sets both the starting room and the order of the nav list.
        Rooms.Add(Pantry.Instance);
        Rooms.Add(Refridgerator.Instance);
        Rooms.Add(Stove.Instance);
        Rooms.Add(CuttingBoard.Instance);
        Rooms.Add(GraterStation.Instance);
        Rooms.Add(ReducerStation.Instance);
        Rooms.Add(SauteeStation.Instance);
    }

    public void GoToRoom(string roomname)
    {
        roomname = roomname.ToLower();
        for (int i = 0; i < Rooms.Count; i++)
        {
            if (Rooms[i].Name.ToLower() == roomname)
            {
                // Exits the old room before entering the new one. If no name matches, nothing
                // changes.
                CurrentRoom.OnExitRoom();
                currentRoomIndex = i;
                CurrentRoom.OnEnterRoom();

                return;
            }
        }
    }

    public string RenderCurrentRoom()
    {
        // With no valid current room, the room panel is left blank.
        if (CurrentRoom == null)
        {
            return "";
        }

        return CurrentRoom.Render();
    }

    public string RenderNav()
    {
        string retNavStr = "MOVE TO:\n";

        foreach(var room in Rooms)
        {
            // Each room appears on its own line as a link built from its name.
            retNavStr += " >> " + room.MakeLink(room.Name) + "\n";
        }

        return retNavStr;
    }
}
