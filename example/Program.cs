using System;
using UnityEngine;

// Plays the game in a terminal: each line of standard input names a button to click. The screen is
// printed at the start and after each click; play stops at the end of the input or on Exit.
var scene = new GameScene();
bool quit = false;
Application.quitting += () => quit = true;
Console.WriteLine(scene.Screen());
for (string line = Console.ReadLine(); line != null && !quit; line = Console.ReadLine())
{
    try
    {
        if (!scene.Click(line.Trim()))
        {
            Console.WriteLine($"No shown, interactable button is named \"{line.Trim()}\".");
            continue;
        }
    }
    catch (Exception exception)
    {
        // As Unity's console does, the exception is printed and play goes on.
        Console.WriteLine(exception);
    }
    if (!quit)
    {
        Console.WriteLine(scene.Screen());
    }
}
