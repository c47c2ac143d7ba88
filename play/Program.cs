using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: it does the Unity player's part. It builds the scene, runs the frames and takes the
// typed commands on standard input, printing the screen after each.
bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Village");
Host.Frame();
Console.Write(Commands.Screen());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.Error.WriteLine(e.Message);
    }
    if (!quit) Console.Write(Commands.Screen());
}
