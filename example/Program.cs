/*
 * Starts the main menu, then plays each typed line as a command until quit is requested or input
 * ends.
 */
using System;
using UnityEngine;

Scenes.Register();
Shell.Start();
Console.Write(Shell.Screen());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    Console.Write(Shell.Run(line));
}
