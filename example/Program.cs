using System;
using UnityEngine;

// The game's start: loads the scene, runs its first frame, then one typed command a line.
Scene.Build();
PlayerLoop.RunFrame();
Console.WriteLine(Commands.Help);
Console.Write(Commands.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine($"cannot do '{line}': {e.Message}");
    }
    Console.Write(Commands.Screen());
}
